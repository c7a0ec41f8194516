/*
 * Contract for copying the values of a node font onto a stored navigation group font record.
 */
namespace Reliable.DataPersistence.NavigationGroups.Internal.DataTransferring
{
    using RCWebViewDBLibrary.Models;
    using Reliable.BusinessDomains.NavigationGroups.NodeConfiguration;

    public interface IFontCopier
    {
        void CopyFontsValues(NavigationGroupFont destination, INodeFont sourceFont);
    }
}
