/*
 * Maps the text part of a navigation node as a one-to-one extension of NavigationGroupNode2
 * sharing its key, plus a required link to a NavigationGroupFont through FontId. Box position and
 * size, display options and the display name live here.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace RCWebViewDBLibrary.Models
{
    [Table]
    public class NavigationGroupTextNode
    {
        private EntityRef<NavigationGroupNode2> navigationGroupNode2;
        private EntityRef<NavigationGroupFont> navigationGroupFont;

        [Column(IsPrimaryKey = true)]
        public long NodeId { get; set; }

        [Column]
        public string DisplayName { get; set; }

        [Column]
        public float PositioningLeft { get; set; }

        [Column]
        public float PositioningTop { get; set; }

        [Column]
        public float Width { get; set; }

        [Column]
        public float Height { get; set; }

        [Column]
        public bool? ShowUnits { get; set; }

        [Column]
        public byte DisplayAsType { get; set; }

        [Column]
        public bool? ModifiableByEndUser { get; set; }

        [Column]
        public int FontId { get; set; }

        [Association(Storage = nameof(navigationGroupNode2), ThisKey = nameof(NodeId), OtherKey = nameof(Models.NavigationGroupNode2.Id), IsForeignKey = true)]
        public NavigationGroupNode2 NavigationGroupNode2
        {
            get => navigationGroupNode2.Entity;
            set
            {
                navigationGroupNode2.Entity = value;
                // Links back as well, so the node's NavigationGroupTextNode is this object; a null
                // value is dereferenced here and so is not accepted.
                value.NavigationGroupTextNode = this;
                NodeId = value.Id;
            }
        }

        [Association(Storage = nameof(navigationGroupFont), ThisKey = nameof(FontId), OtherKey = nameof(Models.NavigationGroupFont.Id), IsForeignKey = true)]
        public NavigationGroupFont NavigationGroupFont
        {
            get => navigationGroupFont.Entity;
            set
            {
                navigationGroupFont.Entity = value;
                // Unlike the node setter, a null font is allowed: FontId becomes 0 because the
                // column is non-nullable, while a font with Id 4 gives FontId 4.
                FontId = value?.Id ?? 0;
            }
        }
    }
}
