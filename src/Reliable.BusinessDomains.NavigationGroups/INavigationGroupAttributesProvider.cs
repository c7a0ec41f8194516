/*
 * Reads per-group rendering data asynchronously: the background image as bytes with extension, the
 * group's details and its Guid string.
 */
using System.Threading;
using System.Threading.Tasks;
using Reliable.BusinessDomains.NavigationGroups.Rendering;

namespace Reliable.BusinessDomains.NavigationGroups
{
    public interface INavigationGroupAttributesProvider
    {
        Task<IImageData> GetBackgoundImageAsync(int groupId, CancellationToken token);
        Task<IGroupDetails> GetGroupDetailsAsync(int groupId, CancellationToken token);
        Task<string> GetGroupGuidAsync(int groupId, CancellationToken token);
    }
}
