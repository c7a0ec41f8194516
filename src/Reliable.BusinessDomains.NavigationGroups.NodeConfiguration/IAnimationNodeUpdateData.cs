/*
 * Change set for one animation node: a dictionary of updated property values by name, plus lists
 * of special attributes, linked objects and click destinations.
 */
using System.Collections.Generic;

namespace Reliable.BusinessDomains.NavigationGroups.NodeConfiguration
{
    public interface IAnimationNodeUpdateData
    {
        long NodeId { get; }
        IDictionary<string, object> UpdatedProperties { get; }
        IList<IAnimationNodeAttribute> SpecialAttributes { get; }
        IList<IAssociatedObjectData> LinkedObjectsMap { get; }
        IList<IAssociatedObjectData> ClickDestinationsMap { get; }
    }
}
