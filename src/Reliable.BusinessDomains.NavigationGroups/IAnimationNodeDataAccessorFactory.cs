/*
 * Hands out the three animation node services: configuration reading, group aggregates and node
 * updates.
 */
namespace Reliable.BusinessDomains.NavigationGroups
{
    public interface IAnimationNodeDataAccessorFactory
    {
        IAnimationNodeConfigurationProvider GetConfigurationProvider();
        INavigationGroupAggregatesProvider GetGroupAggregatesProvider();
        INavigationGroupAnimationNodeUpdater GetNodeUpdater();
    }
}
