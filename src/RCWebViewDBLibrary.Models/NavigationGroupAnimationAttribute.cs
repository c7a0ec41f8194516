/*
 * Maps one named, typed attribute value of an animation node, stored as text with its DataType
 * name beside it.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace RCWebViewDBLibrary.Models
{
    [Table]
    public class NavigationGroupAnimationAttribute
    {
        private EntityRef<NavigationGroupAnimationNode> navigationGroupAnimationNode;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public long Id { get; set; }

        [Column]
        public long NodeId { get; set; }

        [Column]
        public string AttributeName { get; set; }

        [Column]
        public string DataType { get; set; }

        [Column]
        public string Value { get; set; }

        /// <summary>
        /// Joins on the node's primary key NodeId; having no setter, the link is made by setting
        /// NodeId.
        /// </summary>
        [Association(Storage = nameof(navigationGroupAnimationNode), ThisKey = nameof(NodeId), OtherKey = nameof(Models.NavigationGroupAnimationNode.NodeId), IsForeignKey = true)]
        public NavigationGroupAnimationNode NavigationGroupAnimationNode => navigationGroupAnimationNode.Entity;
    }
}
