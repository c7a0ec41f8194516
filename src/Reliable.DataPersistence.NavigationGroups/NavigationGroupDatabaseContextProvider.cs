/*
 * Hands out a new navigation group database context on each call, each wrapping a fresh accessor
 * from the accessor provider, so every caller owns its context and disposes it after one unit of
 * work, as the query and command classes here do with using.
 */
using RCWebViewDBLibrary.Database_Accessors;

namespace Reliable.DataPersistence.NavigationGroups
{
    public sealed class NavigationGroupDatabaseContextProvider : INavigationGroupDatabaseContextProvider
    {
        private readonly IDatabaseAccessorProvider databaseAccessorProvider;

        public NavigationGroupDatabaseContextProvider(IDatabaseAccessorProvider databaseAccessorProvider)
        {
            this.databaseAccessorProvider = databaseAccessorProvider;
        }

        public INavigationGroupDatabaseContext GetContextForNewThread()
        {
            return new NavigationGroupDatabaseContext(databaseAccessorProvider.GetDatabaseAccessor());
        }
    }
}
