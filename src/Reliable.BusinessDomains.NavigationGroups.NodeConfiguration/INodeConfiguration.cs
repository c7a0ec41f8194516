/*
 * Fields shared by text and animation node configurations: the node's id, optional display order
 * and its box position and size.
 */
namespace Reliable.BusinessDomains.NavigationGroups.NodeConfiguration
{
    public interface INodeConfiguration
    {
        long NodeId { get; }
        int? DisplayIndex { get; }
        float PositioningLeft { get; }
        float PositioningTop { get; }
        float Width { get; }
        float Height { get; }
    }
}
