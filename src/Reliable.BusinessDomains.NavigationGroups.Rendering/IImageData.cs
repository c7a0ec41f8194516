/*
 * Image content as a byte array with its file extension.
 */
namespace Reliable.BusinessDomains.NavigationGroups.Rendering
{
    public interface IImageData
    {
        string FileExtension { get; }

        byte[] GetImageData();
    }
}
