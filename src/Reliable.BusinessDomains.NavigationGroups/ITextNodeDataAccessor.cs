/*
 * Bundles the text node reading, updating, association and aggregate interfaces into one accessor
 * type.
 */
namespace Reliable.BusinessDomains.NavigationGroups
{
    public interface ITextNodeDataAccessor : ITextNodeConfigurationProvider, INavigationGroupTextNodeUpdater,
        INavigationGroupNodeAssociationsProvider, INavigationGroupAggregatesProvider
    {
    }
}
