/*
 * Asynchronous writes on a group's animation nodes: bulk add, delete by ids, clearing linked
 * objects, replacing attributes and updating one node. Most return a success flag; bulk add
 * returns a collection of nullable longs.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Reliable.BusinessDomains.NavigationGroups.NodeConfiguration;

namespace Reliable.BusinessDomains.NavigationGroups
{
    public interface INavigationGroupAnimationNodeUpdater
    {
        Task<IReadOnlyCollection<long?>> TryBulkAddAnimationNode(int groupId, IEnumerable<IAnimationNodeUpdateData> changeData, CancellationToken token);
        Task<bool> TryDeleteAnimationNodeAsync(int groupId, IEnumerable<long> nodeIds, CancellationToken token);
        Task<bool> TryRemoveAllLinkedObjects(int groupId, long nodeId, CancellationToken token);
        Task<bool> TryReplaceNodesAttributes(int groupId, long nodeId, IList<IAnimationNodeAttribute> updatedAttributes, CancellationToken token);
        Task<bool> TryUpdateAnimationNode(int groupId, IAnimationNodeUpdateData changeData, CancellationToken token);
    }
}
