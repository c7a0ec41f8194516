/*
 * Read view of an animation node: the shared box fields from INodeConfiguration plus animation
 * name, attributes both as a name-keyed dictionary and through GetAttributes, and collections of
 * linked and click destination objects.
 */
using System.Collections.Generic;

namespace Reliable.BusinessDomains.NavigationGroups.NodeConfiguration
{
    public interface IAnimationNodeConfiguration : INodeConfiguration
    {
        IDictionary<string, object> AnimationAttributes { get; }
        string AnimationName { get; }
        bool AspectLocked { get; }
        ICollection<IAssociatedObjectData> ClickDestinationsMap { get; }
        string ConfigVersionId { get; }
        ICollection<IAssociatedObjectData> LinkedObjectsMap { get; }
        ICollection<string> MapLocations { get; }

        IList<IAnimationNodeAttribute> GetAttributes();
    }
}
