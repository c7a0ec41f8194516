/*
 * Plain settable carrier of IAssociatedObjectData values; IsEditable is a plain bool here, where
 * the stored row keeps it nullable.
 */
namespace Reliable.BusinessDomains.NavigationGroups.NodeConfiguration
{
    public class AssociatedObjectData : IAssociatedObjectData
    {
        public int AssociationIndex { get; set; }
        public string Name { get; set; }
        public int? SystemId { get; set; }
        public string Mnemonic { get; set; }
        public bool IsEditable { get; set; }
        public string Keyword { get; set; }
        public string Url { get; set; }
    }
}
