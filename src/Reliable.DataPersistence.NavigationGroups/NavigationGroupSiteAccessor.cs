/*
 * Looks up the site id for a navigation group or a node, and a group's decoded site base URL; each
 * call opens and disposes its own database context.
 */
using Reliable.BusinessDomains.NavigationGroups;
using System.Linq;

namespace Reliable.DataPersistence.NavigationGroups {
    public class NavigationGroupSiteAccessor : INavigationGroupSiteAccessor {
        private readonly INavigationGroupDatabaseContextProvider dataContextProvider;

        public NavigationGroupSiteAccessor(INavigationGroupDatabaseContextProvider dataContextProvider) {
            this.dataContextProvider = dataContextProvider;
        }

        public int GetSiteIdForGroup(int groupId) {
            using (var dbContext = this.dataContextProvider.GetContextForNewThread()) {
                // Rows with a null SiteId are filtered out before reading .Value, so an unknown
                // group or one without a site returns 0.
                var id = (from ng in dbContext.NavigationGroups
                          where ng.Id == groupId && ng.SiteId != null
                          select ng.SiteId.Value).FirstOrDefault();

                return id;
            }
        }

        public int GetSiteIdForNode(int nodeId) {
            using (var dbContext = this.dataContextProvider.GetContextForNewThread()) {
                // The site is reached through the node's navigation group; an unknown node or a
                // group with no site gives 0.
                var id = (from node in dbContext.Nodes
                          where node.Id == nodeId && node.NavigationGroup.SiteId != null
                          select node.NavigationGroup.SiteId.Value).FirstOrDefault();

                return id;
            }
        }

        public string GetSiteBaseUrlForGroup(int groupId) {
            using (var dbContext = this.dataContextProvider.GetContextForNewThread()) {
                // Returns null when no group has this id, since FirstOrDefault yields the string
                // default.
                var baseUrl = (from navigationGroup in dbContext.NavigationGroups
                               where navigationGroup.Id == groupId
                               select navigationGroup.Site.BaseUrlDecoded).FirstOrDefault();

                return baseUrl;
            }
        }
    }
}
