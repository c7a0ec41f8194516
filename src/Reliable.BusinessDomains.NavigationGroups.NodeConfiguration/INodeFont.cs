/*
 * Font settings of a node; Size is nullable and all are read-only.
 */
namespace Reliable.BusinessDomains.NavigationGroups.NodeConfiguration
{
    public interface INodeFont
    {
        string Colour { get; }
        string FontFamily { get; }
        int? Size { get; }
        string Style { get; }
        string Weight { get; }
    }
}
