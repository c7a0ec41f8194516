/*
 * Reads animation node configuration asynchronously, by single node or whole group, and maps the
 * linked system objects of a group's animation nodes from int keys to sets of strings.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Reliable.BusinessDomains.NavigationGroups.NodeConfiguration;

namespace Reliable.BusinessDomains.NavigationGroups
{
    public interface IAnimationNodeConfigurationProvider
    {
        Task<IAnimationNodeConfiguration> GetAnimationNodeConfiguration(int groupId, long nodeId, CancellationToken token);
        Task<IEnumerable<IAnimationNodeConfiguration>> GetAnimationNodesOnGroupAsync(int groupId, CancellationToken token);
        Task<IReadOnlyDictionary<int, ISet<string>>> GetLinkedSystemObjectsForAnimationNodes(int groupId, CancellationToken token);
    }
}
