/*
 * Gives a group's highest display index asynchronously, as a nullable int.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Reliable.BusinessDomains.NavigationGroups
{
    public interface INavigationGroupAggregatesProvider
    {
        Task<int?> GetHighestDisplayIndexForGroup(int groupId, CancellationToken token);
    }
}
