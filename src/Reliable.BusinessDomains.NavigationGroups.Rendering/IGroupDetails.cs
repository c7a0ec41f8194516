/*
 * Group-level rendering details: name and Guid, background image path, original file name and
 * size, and a default node font.
 */
using Reliable.BusinessDomains.NavigationGroups.NodeConfiguration;

namespace Reliable.BusinessDomains.NavigationGroups.Rendering
{
    public interface IGroupDetails
    {
        int BackgroundHeight { get; }
        string BackgroundImageOriginalName { get; }
        string BackgroundImagePath { get; }
        int BackgroundWidth { get; }
        INodeFont DefaultFont { get; }
        string Guid { get; }
        string Name { get; }
    }
}
