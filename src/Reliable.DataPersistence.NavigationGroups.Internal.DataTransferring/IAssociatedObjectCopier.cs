/*
 * Contract for copying associated object data onto a navigation group linked object, either as the
 * full set of values or only the linked object values.
 */
namespace Reliable.DataPersistence.NavigationGroups.Internal.DataTransferring
{
    using RCWebViewDBLibrary.Models;
    using Reliable.BusinessDomains.NavigationGroups.NodeConfiguration;

    public interface IAssociatedObjectCopier
    {
        void CopyAllAssociatedObjectValues(INavigationGroupLinkedObject destination, IAssociatedObjectData sourceData);
        void CopyLinkedObjectValues(INavigationGroupLinkedObject destination, IAssociatedObjectData sourceData);
    }
}
