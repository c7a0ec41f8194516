/*
 * Read view of a text node: shared box fields, a security level, display name and type, font, two
 * link slots and flags.
 */
namespace Reliable.BusinessDomains.NavigationGroups.NodeConfiguration
{
    public interface ITextNodeConfiguration : INodeConfiguration, INodeSecurityFields
    {
        string DisplayName { get; }
        DisplayAsType DisplayType { get; }
        bool? ModifiableByEndUser { get; }
        INodeFont NodeFont { get; }
        IAssociatedObjectData PrimaryLink { get; }
        IAssociatedObjectData SecondaryLink { get; }
        bool ShowUnits { get; }
    }
}
