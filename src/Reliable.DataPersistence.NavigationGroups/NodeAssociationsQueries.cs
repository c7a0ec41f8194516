/*
 * Looks up the editable system object linked to a navigation group node and returns its system id,
 * mnemonic and owning navigation group id as a ReferencedSystemObject, or null when no row
 * qualifies. Each GetEditableObjectForNodeAsync overload runs its query inside Task.Run with a
 * fresh database context from the injected provider, and the using block disposes that context
 * when the query ends. The overloads differ only in how the row is chosen: the highest association
 * index, a given index with click destinations tried before associated objects, or an exact
 * mnemonic and system id match.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Reliable.BusinessDomains.NavigationGroups;
using Reliable.BusinessDomains.SystemObjectProperties;

namespace Reliable.DataPersistence.NavigationGroups
{
    public class NodeAssociationsQueries : INavigationGroupNodeAssociationsProvider
    {
        /// <summary>
        /// Shared by every call, but each call asks it for its own context, so no context is used
        /// by two tasks.
        /// </summary>
        private readonly INavigationGroupDatabaseContextProvider dataContext;
        public NodeAssociationsQueries(INavigationGroupDatabaseContextProvider dataContext)
        {
            this.dataContext = dataContext;
        }

        /// <summary>
        /// Only the row with the largest AssociationIndex is examined, so if that row is not
        /// editable or lacks a mnemonic the result is null even when a lower-indexed row would
        /// qualify.
        /// </summary>
        public Task<IReferencedSystemObjectIdentity> GetEditableObjectForNodeAsync(int nodeId, CancellationToken token)
        {
            // The token is passed only to Task.Run, so it can stop the task from starting but does
            // not cancel a query already running.
            return Task.Run(() =>
                {
                    IReferencedSystemObjectIdentity result = null;
                    using (INavigationGroupDatabaseContext contextScope = dataContext.GetContextForNewThread())
                    {
                        // Descending order plus FirstOrDefault picks the top index, for example
                        // rows with indexes 0, 1 and 2 yield row 2.
                        var editableObject = (from ao in contextScope.AssociatedObjects
                                              where ao.NodeId == nodeId
                                              orderby ao.AssociationIndex descending
                                              select new { ao.SystemId, ao.Mnemonic, ao.IsEditable, ao.NavigationGroupNode2.NavigationGroupId }).FirstOrDefault();

                        if (editableObject != null)
                        {
                            // SystemId is nullable and is checked here before .Value is read
                            // below.
                            if (editableObject.SystemId != null)
                            {
                                if (editableObject.IsEditable == true && !string.IsNullOrEmpty(editableObject.Mnemonic))
                                {
                                    result = new ReferencedSystemObject
                                    {
                                        SystemId = editableObject.SystemId.Value,
                                        Mnemonic = editableObject.Mnemonic,
                                        OwnerId = editableObject.NavigationGroupId                                        
                                    };
                                }
                            }                            
                        }
                    }
                    return result;
                }, token);
        }

        /// <summary>
        /// Unlike the first overload, the conditions are inside the query, so any qualifying row at
        /// exactly the given index is returned.
        /// </summary>
        public Task<IReferencedSystemObjectIdentity> GetEditableObjectForNodeAsync(int nodeId, int clickNodeAssociationIndex, CancellationToken token)
        {
            return Task.Run(() =>
            {
                IReferencedSystemObjectIdentity result = null;
                using (INavigationGroupDatabaseContext contextScope = dataContext.GetContextForNewThread())
                {
                    var editableObject = (from ao in contextScope.ClickDestinations
                                          where 
                                          (ao.NodeId == nodeId && ao.AssociationIndex == clickNodeAssociationIndex && 
                                          ao.SystemId != null && ao.IsEditable == true &&
                                          ao.Mnemonic != null && ao.Mnemonic.Length > 0)
                                          select new { ao.SystemId, ao.Mnemonic, ao.IsEditable, ao.NavigationGroupNode2.NavigationGroupId }).FirstOrDefault();
                    // The second query runs only when no click destination matched. Assigning its
                    // result to the same variable compiles because both anonymous types have the
                    // same member names and types in the same order.
                    if (editableObject == null)
                    {
                        editableObject = (from ao in contextScope.AssociatedObjects
                                          where
                                          (ao.NodeId == nodeId && ao.AssociationIndex == clickNodeAssociationIndex &&
                                          ao.SystemId != null && ao.IsEditable == true &&
                                          ao.Mnemonic != null && ao.Mnemonic.Length > 0)
                                          select new { ao.SystemId, ao.Mnemonic, ao.IsEditable, ao.NavigationGroupNode2.NavigationGroupId }).FirstOrDefault();
                    }
                    // SystemId.Value cannot throw here because both queries exclude rows with a
                    // null SystemId.
                    if (editableObject != null)
                        result = new ReferencedSystemObject
                        {
                            SystemId = editableObject.SystemId.Value,
                            Mnemonic = editableObject.Mnemonic,
                            OwnerId = editableObject.NavigationGroupId                            
                        };
                }
                return result;
            }, token);
        }

        /// <summary>
        /// A null or empty mne never matches, because the query also requires a non-null, non-empty
        /// mnemonic.
        /// </summary>
        public Task<IReferencedSystemObjectIdentity> GetEditableObjectForNodeAsync(int nodeId, string mne, int systemId, CancellationToken token)
        {
            return Task.Run(() =>
            {
                IReferencedSystemObjectIdentity result = null;
                using (INavigationGroupDatabaseContext contextScope = dataContext.GetContextForNewThread())
                {
                    var editableObject = (from ao in contextScope.AssociatedObjects
                                          where
                                          (ao.NodeId == nodeId && ao.Mnemonic == mne && ao.SystemId == systemId &&
                                          ao.IsEditable == true &&
                                          ao.Mnemonic != null && ao.Mnemonic.Length > 0)
                                          select new { ao.SystemId, ao.Mnemonic, ao.IsEditable, ao.NavigationGroupNode2.NavigationGroupId }).FirstOrDefault();
                    if (editableObject != null)
                        result = new ReferencedSystemObject
                        {
                            SystemId = editableObject.SystemId.Value,
                            Mnemonic = editableObject.Mnemonic,
                            OwnerId = editableObject.NavigationGroupId
                        };
                }
                return result;
            }, token);
        }
    }
}
