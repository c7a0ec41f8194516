/*
 * Loads a navigation group's stored details and background image by combining database lookups
 * with a file read from a working directory. The lookups open their own contexts from the
 * provider, and the image read awaits the task that yields the stored file name, so the name
 * lookup, image read and original-name lookup can overlap. When the group row or image is absent,
 * GetGroupDetailsAsync fills in defaults: a fresh GUID, a name built from the id, and an 800 by
 * 600 size.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Threading.Tasks;
using Reliable.DataPersistence.Core;
using Reliable.BusinessDomains.NavigationGroups;
using Reliable.BusinessDomains.NavigationGroups.Rendering;
using RCWebViewDBLibrary.Models;
using Reliable.BusinessDomains.NavigationGroups.NodeConfiguration;
using System.Threading;
using Reliable.CrossCuttingServices.FileIO;
using System.Drawing;

namespace Reliable.DataPersistence.NavigationGroups
{
	public class NavigationGroupAttributesQueries: INavigationGroupAttributesProvider
	{
        private readonly INavigationGroupDatabaseContextProvider dataContext;
        private readonly IFileSystemImageReader imageReader;
        private readonly string workingDirectory;

        public NavigationGroupAttributesQueries(INavigationGroupDatabaseContextProvider dataContext, IFileSystemImageReader imageReader, string workingDirectory)
        {
            this.dataContext = dataContext;
            this.workingDirectory = workingDirectory;
            this.imageReader = imageReader;
        }

        /// <summary>
        /// Returns null when the read yields no Bitmap; otherwise re-encodes the bitmap in its own
        /// raw format into a byte array, tagged with that format's name, then disposes the bitmap.
        /// </summary>
        public async Task<IImageData> GetBackgoundImageAsync(int groupId, CancellationToken token)
        {
            ImageData imageData = null;
            var uploadedImageName = GetUploadedImageNameForBackground(groupId, token);
            if (await ReadImageFromFileSystem(uploadedImageName) is Bitmap image)
            {
                using(var stream = new System.IO.MemoryStream())
                {
                    image.Save(stream, image.RawFormat);
                    imageData = new ImageData(stream.ToArray(), image.RawFormat.ToString());
                    stream.Close();
                }
                image.Dispose();
            }
            return imageData;
        }

        public async Task<IGroupDetails> GetGroupDetailsAsync(int groupId, CancellationToken token)
        {
            // The name task starts first and feeds both the image read and the original-name
            // lookup, so the file name is queried once.
            var uploadedImageNameTask = GetUploadedImageNameForBackground(groupId, token);
            var readImageTask = ReadImageFromFileSystem(uploadedImageNameTask);

            NavigationGroup groupDetails;
           
            using (var context = dataContext.GetContextForNewThread())
            {
               // This query runs synchronously on the calling thread while the started tasks
               // proceed.
               groupDetails = context.NavigationGroups.Where(navGroup => navGroup.Id == groupId).FirstOrDefault();
            }


            var uploadedImageOriginalNameTask = GetOriginalNameOfUploadedFile(uploadedImageNameTask);

            // All three tasks must finish here so the Result reads below don't block.
            await Task.WhenAll(new List<Task> { readImageTask, uploadedImageNameTask, uploadedImageOriginalNameTask });

            var guid = groupDetails?.Guid;
            // A missing row or an empty Guid gets a new random GUID, which this code does not save
            // back.
            if (String.IsNullOrEmpty(guid))
            {
                guid = Guid.NewGuid().ToString();
            }
            var groupDescription = new GroupDetails()
            {
                BackgroundImageOriginalName = uploadedImageOriginalNameTask.Result,
                BackgroundImagePath = uploadedImageNameTask.Result,
                Name = groupDetails?.Name ?? $"NavigationGroup{groupId}",
                Guid = guid,
                BackgroundHeight = readImageTask.Result?.Height ?? 600,
                BackgroundWidth = readImageTask.Result?.Width ?? 800,
                DefaultFont = new DefaultFont()
            };

            // The image is needed only for its size, so it is disposed once measured.
            readImageTask.Result?.Dispose();
            return groupDescription;

        }
        /// <summary>
        /// Yields null when no group has that id; the token only stops the query if cancelled
        /// before it starts.
        /// </summary>
        public Task<string> GetGroupGuidAsync(int groupId, CancellationToken token)
        {
            return Task.Run(() => 
            {
                using (var context = dataContext.GetContextForNewThread())
                {
                    return context.NavigationGroups.Where(ng=>ng.Id == groupId).Select(ng => ng.Guid).FirstOrDefault();
                }
            }, token);
        }

        /// <summary>
        /// Maps the encoded stored name to the original file name through UploadedFiles, giving
        /// null when no row matches.
        /// </summary>
        private async Task<string> GetOriginalNameOfUploadedFile(Task<string> uploadedNameTask)
        {
            var uploadedName = await uploadedNameTask;
            using (var context = dataContext.GetContextForNewThread())
            {
                return context.UploadedFiles.Where(file => file.EncodedFileName == uploadedName).Select(file => file.FileName).FirstOrDefault();
            }
        }

        private Task<string> GetUploadedImageNameForBackground(int groupId, CancellationToken token)
        {
            return Task.Run(() =>
            {
                using (var context = dataContext.GetContextForNewThread())
                {
                    return context.NavigationGroups.Where(navGroup => navGroup.Id == groupId).Select(navGroup => navGroup.GraphicFile).FirstOrDefault();
                }

            }, token);
            
        }

        /// <summary>
        /// Waits for the name, then reads synchronously, passing a null name to the reader
        /// unchanged.
        /// </summary>
        private async Task<Image> ReadImageFromFileSystem(Task<string> imageNameTask)
        {
            var imageName = await imageNameTask;
            return imageReader.ReadImageFromWorkingDirectory(workingDirectory, imageName);
        }
	}
}
