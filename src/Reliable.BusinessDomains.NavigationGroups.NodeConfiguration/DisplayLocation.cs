/*
 * Display locations; NodeLabel, explicitly 0, is the only one defined.
 */
namespace Reliable.BusinessDomains.NavigationGroups.NodeConfiguration
{
    public enum DisplayLocation
    {
        NodeLabel = 0
    }
}
