/*
 * Association kinds; PrimaryLink, explicitly 0, is the only one defined.
 */
namespace Reliable.BusinessDomains.NavigationGroups.NodeConfiguration
{
    public enum AssociatedObjectType
    {
        PrimaryLink = 0
    }
}
