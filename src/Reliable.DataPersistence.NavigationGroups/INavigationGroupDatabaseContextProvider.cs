/*
 * Hands out a database context meant for use on a new thread.
 */
namespace Reliable.DataPersistence.NavigationGroups
{
    public interface INavigationGroupDatabaseContextProvider
    {
        INavigationGroupDatabaseContext GetContextForNewThread();
    }
}
