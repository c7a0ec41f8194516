/*
 * Contract for loading an image by file name from a working directory.
 */
namespace Reliable.CrossCuttingServices.FileIO
{
    using System.Drawing;

    [ProvidesCrossCuttingService]
    public interface IFileSystemImageReader
    {
        Image ReadImageFromWorkingDirectory(string workingDirectory, string fileName);
    }
}
