/*
 * Common shape of a stored linked object; NavigationGroupAssociatedObject implements it, keeping
 * SystemId and IsEditable nullable as in the table.
 */
namespace RCWebViewDBLibrary.Models
{
    public interface INavigationGroupLinkedObject
    {
        int AssociationIndex { get; set; }
        string Name { get; set; }
        int? SystemId { get; set; }
        string Mnemonic { get; set; }
        bool? IsEditable { get; set; }
        string Keyword { get; set; }
        string Url { get; set; }
    }
}
