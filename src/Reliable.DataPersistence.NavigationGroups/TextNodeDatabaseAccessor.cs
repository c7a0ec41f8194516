/*
 * Presents the text node data operations behind one interface by passing each call straight to one
 * of four helpers: association lookups, group aggregate queries, text node reads and text node
 * writes. All four are created in the constructor around the same context provider, so each call
 * opens its own database context inside the helper rather than sharing one here. Nothing is cached
 * or transformed on the way, so results, nulls and faulted tasks reach the caller exactly as the
 * helper produced them.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Reliable.BusinessDomains.NavigationGroups;
using Reliable.BusinessDomains.NavigationGroups.NodeConfiguration;
using Reliable.BusinessDomains.SystemObjectProperties;
using Reliable.CrossCuttingServices.HexColours;

namespace Reliable.DataPersistence.NavigationGroups
{
    public class TextNodeDatabaseAccessor : ITextNodeDataAccessor
    {
        private readonly NavigationGroupAggregatesQueries navigationGroupAggregatesQueries;
        private readonly NodeAssociationsQueries nodeAssociationsQueries;
        private readonly TextNodeQueries textNodeQueries;
        private readonly TextNodeTableCommands textNodeTableCommands;

        public TextNodeDatabaseAccessor(IHexColourFormatter hexColourFormatter,
            INavigationGroupDatabaseContextProvider contextProvider)
        {
            // The two helpers that need the formatter take their arguments in opposite orders: the
            // queries take the formatter first and the commands take the provider first.
            textNodeQueries = new TextNodeQueries(hexColourFormatter, contextProvider);
            textNodeTableCommands = new TextNodeTableCommands(contextProvider, hexColourFormatter);
            nodeAssociationsQueries = new NodeAssociationsQueries(contextProvider);
            navigationGroupAggregatesQueries = new NavigationGroupAggregatesQueries(contextProvider);
        }

        public Task<IReferencedSystemObjectIdentity> GetEditableObjectForNodeAsync(int nodeId, CancellationToken token)
        {
            return nodeAssociationsQueries.GetEditableObjectForNodeAsync(nodeId, token);
        }

        /// <summary>
        /// This overload narrows the lookup to the association picked by clickNodeAssociationIndex;
        /// the three overloads differ only in how much they pass on to the association queries.
        /// </summary>
        public Task<IReferencedSystemObjectIdentity> GetEditableObjectForNodeAsync(int nodeId,
            int clickNodeAssociationIndex
            , CancellationToken token)
        {
            return nodeAssociationsQueries.GetEditableObjectForNodeAsync(nodeId, clickNodeAssociationIndex, token);
        }

        public Task<IReferencedSystemObjectIdentity> GetEditableObjectForNodeAsync(int nodeId, string mne, int systemId, CancellationToken token)
        {
            return nodeAssociationsQueries.GetEditableObjectForNodeAsync(nodeId, mne, systemId, token);
        }

        /// <summary>
        /// The result is nullable, so callers must handle a null from the aggregate query.
        /// </summary>
        public Task<int?> GetHighestDisplayIndexForGroup(int groupId, CancellationToken token)
        {
            return navigationGroupAggregatesQueries.GetHighestDisplayIndexForGroup(groupId, token);
        }

        public Task<IReadOnlyDictionary<int, ISet<string>>> GetLinkedSystemObjectsForTextNodes(int groupId, CancellationToken token)
        {
            return textNodeQueries.GetLinkedSystemObjectsForTextNodes(groupId, token);
        }

        public Task<ITextNodeConfiguration> GetTextNodeConfiguration(int groupId, int nodeId, CancellationToken token)
        {
            return textNodeQueries.GetTextNodeConfiguration(groupId, nodeId, token);
        }


        public Task<IEnumerable<ITextNodeConfiguration>> GetTextNodesOnGroupAsync(int groupId, CancellationToken token)
        {
            return textNodeQueries.GetTextNodesOnGroupAsync(groupId, token);
        }

        /// <summary>
        /// Yields one entry per change processed and returns fewer than the input count if a change
        /// conflict interrupts the batch, so comparing the two counts detects a partial add.
        /// </summary>
        public Task<IReadOnlyCollection<long?>> TryBulkAddTextNode(int groupId, IEnumerable<ITextNodeUpdate> changeData, CancellationToken token)
        {
            return textNodeTableCommands.TryBulkAddTextNode(groupId, changeData, token);
        }

        public Task<bool> TryBulkTextNodeUpdate(int groupId, IEnumerable<ITextNodeUpdate> changeData, CancellationToken token)
        {
            return textNodeTableCommands.TryBulkTextNodeUpdate(groupId, changeData, token);
        }

        public Task<bool> TryDeleteTextNodeAsync(int groupId, IEnumerable<long> nodeIds, CancellationToken token)
        {
            return textNodeTableCommands.TryDeleteTextNodeAsync(groupId, nodeIds, token);
        }
    }
}
