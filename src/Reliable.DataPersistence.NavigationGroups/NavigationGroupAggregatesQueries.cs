/*
 * Finds the largest display index among a group's nodes, running the query on a worker thread with
 * its own short-lived context.
 */
using Reliable.BusinessDomains.NavigationGroups;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Reliable.DataPersistence.NavigationGroups {
    public class NavigationGroupAggregatesQueries : INavigationGroupAggregatesProvider {
        private readonly INavigationGroupDatabaseContextProvider dataContext;

        public NavigationGroupAggregatesQueries(INavigationGroupDatabaseContextProvider dataContext) {
            this.dataContext = dataContext;
        }

        public Task<int?> GetHighestDisplayIndexForGroup(int groupId, CancellationToken token) {
            return Task.Run(
                () => {
                    using (var dbContext = this.dataContext.GetContextForNewThread()) {
                        // Sorting descending and taking the first row gives the maximum: indexes
                        // 0, 3 and 7 give 7. A group with no nodes yields the default of the
                        // column's type.
                        var highestIndex = (from nd in dbContext.Nodes
                                            where nd.NavigationGroupId == groupId
                                            orderby nd.DisplayIndex descending
                                            select nd.DisplayIndex).FirstOrDefault();

                        return highestIndex;
                    }
                },
                token);
        }
    }
}
