/*
 * Looks up the site that owns a group or node by id, and a group's site base URL.
 */
namespace Reliable.DataPersistence.NavigationGroups
{
    public interface INavigationGroupSiteAccessor
    {
        int GetSiteIdForGroup(int groupId);
        int GetSiteIdForNode(int nodeId);
        string GetSiteBaseUrlForGroup(int groupId);
    }
}
