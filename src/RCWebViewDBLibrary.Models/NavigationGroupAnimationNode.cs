/*
 * Maps the animation part of a navigation node as a one-to-one extension of NavigationGroupNode2:
 * NodeId is both this row's primary key, not database-generated, and the node's Id, and it also
 * keys the child attribute rows.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace RCWebViewDBLibrary.Models
{
    [Table]
    public class NavigationGroupAnimationNode
    {
        private EntityRef<NavigationGroupNode2> navigationGroupNode2;
        private EntitySet<NavigationGroupAnimationAttribute> navigationGroupAnimationAttributes = new EntitySet<NavigationGroupAnimationAttribute>();

        [Column(IsPrimaryKey = true)]
        public long NodeId { get; set; }

        [Column]
        public string AnimationName { get; set; }

        [Column]
        public string ConfigVersionId { get; set; }

        [Column]
        public float PositioningLeft { get; set; }

        [Column]
        public float PositioningTop { get; set; }

        [Column]
        public float Width { get; set; }

        [Column]
        public float Height { get; set; }

        [Column]
        public bool MaintainAspectRatio { get; set; }

        [Column]
        public string MapLocations { get; set; }

        [Association(Storage = nameof(navigationGroupNode2), ThisKey = nameof(NodeId), OtherKey = nameof(Models.NavigationGroupNode2.Id), IsForeignKey = true)]
        public NavigationGroupNode2 NavigationGroupNode2
        {
            get => navigationGroupNode2.Entity;
            set
            {
                navigationGroupNode2.Entity = value;
                // Links the reverse side too, so both objects point at each other; a null value is
                // dereferenced here, so it is not accepted.
                value.NavigationGroupAnimationNode = this;
                // Copies the key from the node: a node with Id 57 gives NodeId 57, and an unsaved
                // node gives whatever Id it holds, 0 by default.
                NodeId = value.Id;
            }
        }

        [Association(Storage = nameof(navigationGroupAnimationAttributes), ThisKey = nameof(NodeId), OtherKey = nameof(NavigationGroupAnimationAttribute.NodeId))]
        public EntitySet<NavigationGroupAnimationAttribute> NavigationGroupAnimationAttributes => navigationGroupAnimationAttributes;
    }
}
