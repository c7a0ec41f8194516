/*
 * Maps one object linked to a navigation node, joined to NavigationGroupNode2 by NodeId, which
 * matches the node's Id; the database assigns this row's own Id.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace RCWebViewDBLibrary.Models
{
    [Table]
    public class NavigationGroupAssociatedObject : INavigationGroupLinkedObject
    {
        private EntityRef<NavigationGroupNode2> navigationGroupNode2;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public long Id { get; set; }

        [Column]
        public long NodeId { get; set; }

        /// <summary>
        /// Not part of the key, since only Id is, so the mapping itself lets two rows of one node
        /// share an index.
        /// </summary>
        [Column]
        public int AssociationIndex { get; set; }

        [Column]
        public string Name { get; set; }

        [Column]
        public int? SystemId { get; set; }

        [Column]
        public string Mnemonic { get; set; }

        [Column]
        public bool? IsEditable { get; set; }

        [Column]
        public string Keyword { get; set; }

        [Column]
        public string Url { get; set; }

        [Association(Storage = nameof(navigationGroupNode2), ThisKey = nameof(NodeId), OtherKey = nameof(Models.NavigationGroupNode2.Id), IsForeignKey = true)]
        public NavigationGroupNode2 NavigationGroupNode2 => navigationGroupNode2.Entity;
    }
}
