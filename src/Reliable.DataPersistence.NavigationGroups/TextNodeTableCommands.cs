/*
 * Writes text node changes for a navigation group, running each batch on the thread pool against a
 * single context opened for that batch. Adding, updating and deleting are all delegated to one
 * text node updater built from property, associated object and font copiers. A LINQ to SQL
 * ChangeConflictException becomes a partial or false result instead of a faulted task, while any
 * other exception still faults the task.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Reliable.BusinessDomains.NavigationGroups;
using Reliable.BusinessDomains.NavigationGroups.NodeConfiguration;
using Reliable.CrossCuttingServices.HexColours;
using Reliable.DataPersistence.NavigationGroups.Internal.DataTransferring;

namespace Reliable.DataPersistence.NavigationGroups
{
    public class TextNodeTableCommands : INavigationGroupTextNodeUpdater
    {
        private readonly INavigationGroupDatabaseContextProvider contextProvider;
        private readonly TextNodeUpdater textNodeUpdater;

        public TextNodeTableCommands(INavigationGroupDatabaseContextProvider contextProvider, IHexColourFormatter hexColourFormatter)
        {
            this.contextProvider = contextProvider;
            textNodeUpdater = new TextNodeUpdater(new TextNodePropertiesCopier(), new AssociatedObjectCopier(),
                new FontCopier(hexColourFormatter));
        }

        public Task<IReadOnlyCollection<long?>> TryBulkAddTextNode(int groupId, IEnumerable<ITextNodeUpdate> changeData, CancellationToken token)
        {
            return Task.Run<IReadOnlyCollection<long?>>(() =>
            {
                // Declared outside the try so the catch can return the ids gathered before a
                // conflict: with three changes and a conflict on the third, two ids come back.
                var addedNodeIds = new List<long?>();

                try
                {
                    using (var dataContext = contextProvider.GetContextForNewThread())
                    {
                        foreach (var change in changeData)
                        {
                            var addedNodeId = textNodeUpdater.Add(dataContext, groupId, change);
                            // Entries keep the input order and may be null, because the updater
                            // returns a nullable id.
                            addedNodeIds.Add(addedNodeId);
                        }

                        return addedNodeIds.AsReadOnly();
                    }
                }
                catch (System.Data.Linq.ChangeConflictException)
                {
                    return addedNodeIds.AsReadOnly();
                }
            }, token);
        }

        public Task<bool> TryBulkTextNodeUpdate(int groupId, IEnumerable<ITextNodeUpdate> changeData, CancellationToken token)
        {
            return Task.Run(() =>
            {
                try
                {
                    using (var dataContext = contextProvider.GetContextForNewThread())
                    {
                        // Changes are applied one at a time, so a conflict ends the loop and the
                        // remaining changes are not attempted.
                        foreach (var change in changeData)
                        {
                            textNodeUpdater.Update(dataContext, groupId, change);
                        }

                        return true;
                    }
                }
                catch (System.Data.Linq.ChangeConflictException)
                {
                    return false;
                }
            }, token);
        }

        public Task<bool> TryDeleteTextNodeAsync(int groupId, IEnumerable<long> nodeIds, CancellationToken token)
        {
            return Task.Run(() =>
            {
                try
                {
                    using (var dataContext = contextProvider.GetContextForNewThread())
                    {
                        // Deletes all the given ids in one call scoped to the group; true means
                        // that call returned without a change conflict.
                        textNodeUpdater.Delete(dataContext, groupId, nodeIds);
                        return true;
                    }
                }
                catch (System.Data.Linq.ChangeConflictException)
                {
                    return false;
                }
            }, token);
        }
    }
}
