/*
 * Copies identifying fields from IAssociatedObjectData onto a navigation group linked object, in
 * two modes. CopyAllAssociatedObjectValues copies every field as given. CopyLinkedObjectValues
 * first clears the six link fields, then fills only those that belong to the kind of object the
 * source reports itself to be.
 */
namespace Reliable.DataPersistence.NavigationGroups.Internal.DataTransferring
{
    using RCWebViewDBLibrary.Models;
    using Reliable.BusinessDomains.NavigationGroups.NodeConfiguration;
    using System.Web;

    public class AssociatedObjectCopier : IAssociatedObjectCopier
    {
        public void CopyAllAssociatedObjectValues(INavigationGroupLinkedObject destination, IAssociatedObjectData sourceData)
        {
            destination.AssociationIndex = sourceData.AssociationIndex;
            // Only this path HTML-decodes the name, so an encoded "A &amp; B" is stored as "A &
            // B". CopyFromSiteObject copies Name undecoded.
            destination.Name = HttpUtility.HtmlDecode(sourceData.Name);
            destination.SystemId = sourceData.SystemId;
            destination.Mnemonic = sourceData.Mnemonic;
            destination.IsEditable = sourceData.IsEditable;
            destination.Keyword = sourceData.Keyword;
            destination.Url = sourceData.Url;
        }

        public void CopyLinkedObjectValues(INavigationGroupLinkedObject destination, IAssociatedObjectData sourceData)
        {
            // Clearing first stops values left over from a previous object kind from surviving;
            // AssociationIndex is not touched. If no kind check passes, all six fields stay null.
            NullOutValues(destination);

            // Kinds are tested in this order, so a source for which more than one check passes is
            // copied as the first kind that matches.
            if (sourceData.IsSystemObject())
            {
                CopyFromSystemObject(destination, sourceData);
            }
            else if (sourceData.IsSiteObject())
            {
                CopyFromSiteObject(destination, sourceData);
            }
            else if (sourceData.IsKeywordObject())
            {
                CopyFromKeywordObject(destination, sourceData);
            }
            else if (sourceData.IsUrlObject())
            {
                CopyFromUrlObject(destination, sourceData);
            }
        }

        private void CopyFromKeywordObject(INavigationGroupLinkedObject destination, IAssociatedObjectData keyword)
        {
            destination.Keyword = keyword.Keyword;
        }

        private void CopyFromSiteObject(INavigationGroupLinkedObject destination, IAssociatedObjectData siteObject)
        {
            destination.Name = siteObject.Name;
            destination.Mnemonic = siteObject.Mnemonic;
        }

        private void CopyFromSystemObject(INavigationGroupLinkedObject destination, IAssociatedObjectData systemObject)
        {
            destination.SystemId = systemObject.SystemId;
            destination.Mnemonic = systemObject.Mnemonic;
            destination.IsEditable = systemObject.IsEditable;
        }

        private void CopyFromUrlObject(INavigationGroupLinkedObject destination, IAssociatedObjectData url)
        {
            destination.Url = url.Url;
        }

        private void NullOutValues(INavigationGroupLinkedObject destination)
        {
            destination.Keyword = null;
            destination.Name = null;
            destination.Mnemonic = null;
            destination.IsEditable = null;
            destination.SystemId = null;
            destination.Url = null;
        }
    }
}
