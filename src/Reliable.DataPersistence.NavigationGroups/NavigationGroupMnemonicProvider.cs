/*
 * Maps a navigation group name to a mnemonic built from the group's database id, opening and
 * disposing a separate database context on each call.
 */
using Reliable.BusinessDomains.NavigationGroups;
using System.Linq;

namespace Reliable.DataPersistence.NavigationGroups {
    public class NavigationGroupMnemonicProvider : INavigationGroupMnemonicProvider {
        private readonly INavigationGroupDatabaseContextProvider dataContext;

        public NavigationGroupMnemonicProvider(INavigationGroupDatabaseContextProvider dataContext) {
            this.dataContext = dataContext;
        }
        public string GetMnemonic(string navigationGroupName) {
            using (var dbContext = this.dataContext.GetContextForNewThread()) {
                var id = (from navigationGroup in dbContext.NavigationGroups
                          where navigationGroup.Name == navigationGroupName
                          select navigationGroup.Id).FirstOrDefault();

                // FirstOrDefault gives 0 when no group has this name, so unknown names return
                // null; for example, id 12 yields "NavigationGroup12". If several groups share a
                // name, the query's first row wins.
                if (id > 0) {
                    return $"NavigationGroup{id}";
                }

                return null;
            }
        }
    }
}
