/*
 * Reads the ids of all navigation groups into a set, synchronously, using a context that lives
 * only for this call.
 */
using Reliable.BusinessDomains.NavigationGroups;
using System.Collections.Generic;
using System.Linq;

namespace Reliable.DataPersistence.NavigationGroups {
    public class NavigationGroupIdsProvider : INavigationGroupIdsProvider {
        private readonly INavigationGroupDatabaseContextProvider dataContext;

        public NavigationGroupIdsProvider(
            INavigationGroupDatabaseContextProvider dataContext
            ) {
            this.dataContext = dataContext;
        }
        public ISet<int> GetNavigationGroupIds() {
            using (var dbContext = this.dataContext.GetContextForNewThread()) {
                // ToHashSet runs the query inside the using block, so the ids are loaded before
                // the context is disposed.
                var ids = (from navigationGroup in dbContext.NavigationGroups.OrderBy(navigationGroup => navigationGroup.Id)
                           select navigationGroup.Id).ToHashSet();
                return ids;
            }
        }
    }
}
