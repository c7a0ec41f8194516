/*
 * Holds image bytes with their file extension as IImageData; the array reference is kept and
 * handed back as is, so callers share one array.
 */
using Reliable.BusinessDomains.NavigationGroups.Rendering;

namespace Reliable.DataPersistence.NavigationGroups {
    internal class ImageData : IImageData {
        private readonly byte[] imageData;

        public ImageData(byte[] data, string extension) {
            this.imageData = data;
            this.FileExtension = extension;
        }

        public string FileExtension { get; }

        public byte[] GetImageData() {
            return this.imageData;
        }
    }
}
