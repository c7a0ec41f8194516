/*
 * Text node display kinds; only DisplayName, explicitly 0, is defined.
 */
namespace Reliable.BusinessDomains.NavigationGroups.NodeConfiguration
{
    public enum DisplayAsType
    {
        DisplayName = 0
    }
}
