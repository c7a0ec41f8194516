/*
 * Reads text node data for a navigation group, with each method running its query on the thread
 * pool against a context of its own that is disposed before the task completes. Results are
 * materialised inside the using block into a dictionary, a list or a single item, because a
 * deferred query left for the caller would run against a closed context. Text nodes are matched to
 * their group through NavigationGroupNode2. Read rows are wrapped as text node configurations that
 * share the injected hex colour formatter.
 */
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RCWebViewDBLibrary.Models;
using Reliable.BusinessDomains.NavigationGroups;
using Reliable.BusinessDomains.NavigationGroups.NodeConfiguration;
using Reliable.CrossCuttingServices.HexColours;

namespace Reliable.DataPersistence.NavigationGroups
{
    public class TextNodeQueries : ITextNodeConfigurationProvider
    {
        private readonly INavigationGroupDatabaseContextProvider dataContext;
        private readonly IHexColourFormatter hexColourFormatter;

        public TextNodeQueries(IHexColourFormatter hexColourFormatter, INavigationGroupDatabaseContextProvider dataContext)
        {
            this.hexColourFormatter = hexColourFormatter;
            this.dataContext = dataContext;
        }

        public Task<IReadOnlyDictionary<int, ISet<string>>> GetLinkedSystemObjectsForTextNodes(int groupId,
            CancellationToken token)
        {
            // The token only stops the task from starting; once it is running, the query is not
            // cancelled.
            return Task.Run(() =>
            {
                using (INavigationGroupDatabaseContext dataContext = this.dataContext.GetContextForNewThread())
                {
                    IQueryable<NavigationGroupTextNode> textNodes = from tn in dataContext.TextNodes
                        where tn.NavigationGroupNode2.NavigationGroupId == groupId
                        select tn;

                    IQueryable<NavigationGroupAssociatedObject> associatedObjects = dataContext.AssociatedObjects;

                    // Joins each text node in the group to its associated objects by node id,
                    // drops rows missing a system id or mnemonic, and groups the rest by system
                    // id.
                    var accumulateMnemonics = from tn in textNodes
                        join ao in associatedObjects on tn.NodeId equals ao.NodeId
                        where ao.SystemId != null && ao.Mnemonic != null
                        group ao by ao.SystemId
                        into mnemonicsBySystem
                        select mnemonicsBySystem;
                    
                    // Key.Value cannot throw because null system ids were filtered out above.
                    // Duplicate mnemonics collapse into one set: objects (1, "A"), (1, "A") and
                    // (2, "B") give {1: {"A"}, 2: {"B"}}.
                    return (IReadOnlyDictionary<int, ISet<string>>)
                        accumulateMnemonics.ToDictionary<IGrouping<int?, NavigationGroupAssociatedObject>, int, ISet<string>>(mnemonicGroup => mnemonicGroup.Key.Value,
                            m => m.ToHashSet().Select(ao => ao.Mnemonic).ToHashSet());
                }
            }, token);
        }


        public Task<ITextNodeConfiguration> GetTextNodeConfiguration(int groupId, int nodeId, CancellationToken token)
        {
            return Task.Run(() =>
            {
                using (var dataContext = this.dataContext.GetContextForNewThread())
                {
                    IQueryable<ITextNodeConfiguration> textNodesForNodeId = from tn in dataContext.TextNodes
                        where tn.NavigationGroupNode2.Id == nodeId && tn.NavigationGroupNode2.NavigationGroupId == groupId
                        select new TextNodeConfiguration(hexColourFormatter, tn, new AssociatedObjectBuilder()) as ITextNodeConfiguration;

                    // Yields null when no text node matches both the node id and the group id.
                    return textNodesForNodeId.FirstOrDefault();
                }
            }, token);
        }


        public Task<IEnumerable<ITextNodeConfiguration>> GetTextNodesOnGroupAsync(int groupId, CancellationToken token)
        {
            return Task.Run(() =>
            {
                using (var dataContext = this.dataContext.GetContextForNewThread())
                {
                    var associatedObjectBuilder = new AssociatedObjectBuilder();

                    IQueryable<ITextNodeConfiguration> textNodesForGroupId = from tn in dataContext.TextNodes
                        where tn.NavigationGroupNode2.NavigationGroupId == groupId
                        select new TextNodeConfiguration(hexColourFormatter, tn, associatedObjectBuilder) as ITextNodeConfiguration;

                    return (IEnumerable<ITextNodeConfiguration>)textNodesForGroupId.ToList();
                }
            }, token);
        }
    }
}
