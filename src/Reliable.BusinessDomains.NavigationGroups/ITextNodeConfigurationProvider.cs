/*
 * Reads text node configuration asynchronously, one node or a whole group, and maps the linked
 * system objects of the group's text nodes from int keys to string sets.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Reliable.BusinessDomains.NavigationGroups.NodeConfiguration;

namespace Reliable.BusinessDomains.NavigationGroups
{
    public interface ITextNodeConfigurationProvider
    {
        Task<IReadOnlyDictionary<int, ISet<string>>> GetLinkedSystemObjectsForTextNodes(int groupId, CancellationToken token);
        Task<ITextNodeConfiguration> GetTextNodeConfiguration(int groupId, int nodeId, CancellationToken token);
        Task<IEnumerable<ITextNodeConfiguration>> GetTextNodesOnGroupAsync(int groupId, CancellationToken token);
    }
}
