/*
 * Contract for writing changed property values, keyed by property name, onto a stored animation
 * node record.
 */
namespace Reliable.DataPersistence.NavigationGroups.Internal.DataTransferring
{
    using RCWebViewDBLibrary.Models;
    using System.Collections.Generic;

    public interface IAnimationNodePropertiesCopier
    {
        void CopyNodePropertiesValues(NavigationGroupAnimationNode destination, IDictionary<string, object> updatedProperties);
    }
}
