/*
 * Runs animation-node writes for a navigation group off the calling thread and hands each change
 * to the injected AnimationNodeUpdater. Every public method wraps its work in Task.Run and opens a
 * fresh database context from the provider for that one task. The context is disposed when the
 * work ends, so no context is shared between calls. A ChangeConflictException becomes a failure
 * result (false, or a partial id list) instead of a faulted task; any other exception still faults
 * the returned task.
 */
using Reliable.BusinessDomains.NavigationGroups;
using Reliable.BusinessDomains.NavigationGroups.NodeConfiguration;
using System.Collections.Generic;
using System.Data.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Reliable.DataPersistence.NavigationGroups {
    public class AnimationNodeTablesCommands : INavigationGroupAnimationNodeUpdater {
        /// <summary>
        /// Does the actual row changes; every call passes it the context opened for the current
        /// task.
        /// </summary>
        private readonly AnimationNodeUpdater animationNodeUpdater;
        private readonly INavigationGroupDatabaseContextProvider contextProvider;

        public AnimationNodeTablesCommands(
            INavigationGroupDatabaseContextProvider contextProvider,
            AnimationNodeUpdater animationNodeUpdater) {
            this.contextProvider = contextProvider;
            this.animationNodeUpdater = animationNodeUpdater;
        }

        public Task<IReadOnlyCollection<long?>> TryBulkAddAnimationNode(
            int groupId,
            IEnumerable<IAnimationNodeUpdateData> changeData,
            CancellationToken token) {
            // The token only prevents the work if it is cancelled before Task.Run starts the
            // delegate; the loop never checks it, so a started bulk add runs to the end or to the
            // first conflict.
            return Task.Run<IReadOnlyCollection<long?>>(
                () => {
                    // Declared outside the try so the catch can still return the ids gathered
                    // before a conflict.
                    var createdNodeIds = new List<long?>();
                    try {
                        using (var dbContext = this.contextProvider.GetContextForNewThread()) {
                            // changeData is enumerated here on the worker thread, not when the
                            // method is called. Items are added one at a time in input order, so
                            // if the third of three items conflicts, the result holds only the ids
                            // returned for the first two.
                            foreach (var item in changeData) {
                                var nodeId = this.animationNodeUpdater.Add(dbContext, groupId, item);
                                // A null id from the updater is kept, so positions still line up
                                // with the input items.
                                createdNodeIds.Add(nodeId);
                            }

                            return createdNodeIds.AsReadOnly();
                        }
                    }
                    catch (ChangeConflictException) {
                        return createdNodeIds.AsReadOnly();
                    }
                },
                token);
        }

        /// <summary>
        /// nodeIds is passed to the updater unread, so any deferred sequence is enumerated on the
        /// worker thread.
        /// </summary>
        public Task<bool> TryDeleteAnimationNodeAsync(int groupId, IEnumerable<long> nodeIds, CancellationToken token) {
            return Task.Run(
                () => {
                    try {
                        using (var dbContext = this.contextProvider.GetContextForNewThread()) {
                            this.animationNodeUpdater.Delete(dbContext, groupId, nodeIds);
                            return true;
                        }
                    }
                    catch (ChangeConflictException) {
                        return false;
                    }
                },
                token);
        }

        public Task<bool> TryRemoveAllLinkedObjects(int groupId, long nodeId, CancellationToken token) {
            return Task.Run(
                () => {
                    try {
                        using (var dbContext = this.contextProvider.GetContextForNewThread()) {
                            this.animationNodeUpdater.RemoveAllLinkedObjects(dbContext, groupId, nodeId);
                            return true;
                        }
                    }
                    catch (ChangeConflictException) {
                        return false;
                    }
                },
                token);
        }

        public Task<bool> TryReplaceNodesAttributes(
            int groupId,
            long nodeId,
            IList<IAnimationNodeAttribute> updatedAttributes,
            CancellationToken token) {
            return Task.Run(
                () => {
                    try {
                        using (var dbContext = this.contextProvider.GetContextForNewThread()) {
                            this.animationNodeUpdater.ReplaceAttributes(dbContext, groupId, nodeId, updatedAttributes);
                            return true;
                        }
                    }
                    catch (ChangeConflictException) {
                        return false;
                    }
                },
                token);
        }

        public Task<bool> TryUpdateAnimationNode(int groupId, IAnimationNodeUpdateData changeData, CancellationToken token) {
            return Task.Run(
                () => {
                    try {
                        using (var dbContext = this.contextProvider.GetContextForNewThread()) {
                            this.animationNodeUpdater.Update(dbContext, groupId, changeData);
                            return true;
                        }
                    }
                    catch (ChangeConflictException) {
                        return false;
                    }
                },
                token);
        }
    }
}
