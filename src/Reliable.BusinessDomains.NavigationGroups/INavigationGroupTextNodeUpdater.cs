/*
 * Asynchronous writes on a group's text nodes: bulk add, bulk update and delete by ids; add
 * returns a collection of nullable longs, the others a success flag.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Reliable.BusinessDomains.NavigationGroups.NodeConfiguration;

namespace Reliable.BusinessDomains.NavigationGroups
{
    public interface INavigationGroupTextNodeUpdater
    {
        Task<IReadOnlyCollection<long?>> TryBulkAddTextNode(int groupId, IEnumerable<ITextNodeUpdate> changeData, CancellationToken token);
        Task<bool> TryBulkTextNodeUpdate(int groupId, IEnumerable<ITextNodeUpdate> changeData, CancellationToken token);
        Task<bool> TryDeleteTextNodeAsync(int groupId, IEnumerable<long> nodeIds, CancellationToken token);
    }
}
