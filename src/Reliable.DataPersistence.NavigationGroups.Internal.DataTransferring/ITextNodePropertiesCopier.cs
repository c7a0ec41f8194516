/*
 * Contract for writing changed property values, keyed by property name, onto a stored text node
 * record.
 */
namespace Reliable.DataPersistence.NavigationGroups.Internal.DataTransferring
{
    using RCWebViewDBLibrary.Models;
    using System.Collections.Generic;

    public interface ITextNodePropertiesCopier
    {
        void CopyNodePropertiesValues(NavigationGroupTextNode destination, IDictionary<string, object> updatedProperties);
    }
}
