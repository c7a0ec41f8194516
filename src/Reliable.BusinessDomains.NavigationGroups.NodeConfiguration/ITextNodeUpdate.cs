/*
 * Change set for one text node: updated properties keyed by name, plus a font and a primary link.
 */
using System.Collections.Generic;

namespace Reliable.BusinessDomains.NavigationGroups.NodeConfiguration
{
    public interface ITextNodeUpdate
    {
        long NodeId { get; }
        IDictionary<string, object> UpdatedProperties { get; }
        INodeFont UpdatedNodeFont { get; }
        IAssociatedObjectData PrimaryLink { get; }
    }
}
