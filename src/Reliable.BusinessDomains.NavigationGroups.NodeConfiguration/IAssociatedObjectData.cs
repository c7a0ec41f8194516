/*
 * Read view of an object linked to a node; only IsEditable can also be set through it.
 */
namespace Reliable.BusinessDomains.NavigationGroups.NodeConfiguration
{
    public interface IAssociatedObjectData
    {
        int AssociationIndex { get; }
        string Name { get; }
        int? SystemId { get; }
        string Mnemonic { get; }
        bool IsEditable { get; set; }
        string Keyword { get; }
        string Url { get; }
    }
}
