/*
 * Maps a navigation node row, the hub the other node tables hang from: it belongs to a group
 * through NavigationGroupId, and its database-assigned Id keys an optional text detail row, an
 * optional animation detail row and two child sets, associated objects and click destinations,
 * each joined on their NodeId.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace RCWebViewDBLibrary.Models
{
    [Table]
    public class NavigationGroupNode2
    {
        private EntityRef<NavigationGroup> navigationGroup;
        private EntityRef<NavigationGroupTextNode> navigationGroupTextNode;
        private EntityRef<NavigationGroupAnimationNode> navigationGroupAnimationNode;
        private EntitySet<NavigationGroupAssociatedObject> navigationGroupAssociatedObjects = new EntitySet<NavigationGroupAssociatedObject>();
        private EntitySet<NavigationGroupClickDestination> navigationGroupClickDestinations = new EntitySet<NavigationGroupClickDestination>();

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public long Id { get; set; }

        [Column]
        public int NavigationGroupId { get; set; }

        [Column]
        public int? DisplayIndex { get; set; }

        [Association(Storage = nameof(navigationGroup), ThisKey = nameof(NavigationGroupId), OtherKey = nameof(Models.NavigationGroup.Id), IsForeignKey = true)]
        public NavigationGroup NavigationGroup => navigationGroup.Entity;

        /// <summary>
        /// IsUnique marks a one-to-one link whose foreign key sits on the text row, so this side
        /// holds no key column.
        /// </summary>
        [Association(Storage = nameof(navigationGroupTextNode), ThisKey = nameof(Id), OtherKey = nameof(Models.NavigationGroupTextNode.NodeId), IsUnique = true)]
        public NavigationGroupTextNode NavigationGroupTextNode
        {
            get => navigationGroupTextNode.Entity;
            // Sets only this side; the text row's own NavigationGroupNode2 setter also sets the
            // back-reference and NodeId, so links are made from there.
            set => navigationGroupTextNode.Entity = value;
        }

        [Association(Storage = nameof(navigationGroupAnimationNode), ThisKey = nameof(Id), OtherKey = nameof(Models.NavigationGroupAnimationNode.NodeId), IsUnique = true)]
        public NavigationGroupAnimationNode NavigationGroupAnimationNode
        {
            get => navigationGroupAnimationNode.Entity;
            // As with the text node, this setter touches only this side, while the animation row's
            // setter links both sides and copies the key.
            set => navigationGroupAnimationNode.Entity = value;
        }

        [Association(Storage = nameof(navigationGroupAssociatedObjects), ThisKey = nameof(Id), OtherKey = nameof(NavigationGroupAssociatedObject.NodeId))]
        public EntitySet<NavigationGroupAssociatedObject> NavigationGroupAssociatedObjects => navigationGroupAssociatedObjects;

        [Association(Storage = nameof(navigationGroupClickDestinations), ThisKey = nameof(Id), OtherKey = nameof(NavigationGroupClickDestination.NodeId))]
        public EntitySet<NavigationGroupClickDestination> NavigationGroupClickDestinations => navigationGroupClickDestinations;
    }
}
