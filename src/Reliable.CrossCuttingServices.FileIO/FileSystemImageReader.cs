/*
 * Loads an image from a file named relative to a working directory, returning null instead of
 * throwing when the file name is null or empty, the path is invalid, or the file does not exist.
 */
namespace Reliable.CrossCuttingServices.FileIO
{
    using System;
    using System.Drawing;
    using System.IO;

    [ProvidesCrossCuttingService]
    public class FileSystemImageReader : IFileSystemImageReader
    {
        public Image ReadImageFromWorkingDirectory(string workingDirectory, string fileName)
        {
            Image imageFile = null;

            if (!string.IsNullOrEmpty(fileName))
            {
                string fileNameWithDirectory = Path.Combine(workingDirectory, fileName);

                // Only these two exception types are swallowed; any other exception thrown by
                // Image.FromFile still reaches the caller.
                try
                {
                    imageFile = Image.FromFile(fileNameWithDirectory);
                }
                catch (ArgumentException)
                {
                }
                catch (FileNotFoundException)
                {
                }
            }

            return imageFile;
        }
    }
}
