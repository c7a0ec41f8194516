/*
 * Builds the read-only text-node configuration from a stored text-node row, its parent node row,
 * its optional font and its associated objects. All values are copied once in the constructor;
 * only Width and Height can change afterwards.
 */
using System;
using System.Linq;
using Reliable.BusinessDomains.NavigationGroups.NodeConfiguration;
using Reliable.BusinessDomains.NavigationGroups.Rendering;
using Reliable.CrossCuttingServices.HexColours;
using RCWebViewDBLibrary.Models;

namespace Reliable.DataPersistence.NavigationGroups {
    public class TextNodeConfiguration : ITextNodeConfiguration, INodeConfiguration, INodeSecurityFields {
        public TextNodeConfiguration(
            IHexColourFormatter hexColourFormatter,
            NavigationGroupTextNode sourceNode,
            AssociatedObjectBuilder associatedObjectBuilder) {
            // Security level is fixed at 0 here rather than read from the row.
            this.SecurityLevel = 0;
            this.NodeId = sourceNode.NodeId;
            this.PositioningTop = sourceNode.PositioningTop;
            this.PositioningLeft = sourceNode.PositioningLeft;
            this.Width = sourceNode.Width;
            this.Height = sourceNode.Height;
            // Reads through the NavigationGroupNode2 navigation, which must be loaded and
            // non-null, as must its associated-object collection below.
            this.DisplayIndex = sourceNode.NavigationGroupNode2.DisplayIndex;
            this.DisplayName = sourceNode.DisplayName;
            // A null ShowUnits counts as false.
            this.ShowUnits = sourceNode.ShowUnits.HasValue && sourceNode.ShowUnits.Value;
            this.ModifiableByEndUser = sourceNode.ModifiableByEndUser;

            int displayAs = sourceNode.DisplayAsType;
            // An unknown stored value falls back to DisplayName: a stored 99 that matches no
            // DisplayAsType member yields DisplayName, not an undefined enum value.
            if (Enum.IsDefined(typeof(DisplayAsType), displayAs)) {
                this.DisplayType = (DisplayAsType)displayAs;
            }
            else {
                this.DisplayType = DisplayAsType.DisplayName;
            }

            var font = sourceNode.NavigationGroupFont;
            // Without a font row NodeFont stays null.
            if (font != null) {
                this.NodeFont = new NodeFont(hexColourFormatter, font);
            }

            // assumes that primary is always index 0 and secondary is always 1
            if (sourceNode.NavigationGroupNode2.NavigationGroupAssociatedObjects.Any()) {
                // If several objects share an index, FirstOrDefault takes the first one returned;
                // with none, the link stays null.
                var primaryObject = sourceNode.NavigationGroupNode2.NavigationGroupAssociatedObjects.Where(ao => ao.AssociationIndex == (int)AssociatedObjectType.PrimaryLink).FirstOrDefault();
                if (primaryObject != null) {
                    this.PrimaryLink = associatedObjectBuilder.BuildAssociatedObject(primaryObject);
                }

                // The secondary match uses the literal 1, not an AssociatedObjectType member.
                var secondaryObject = sourceNode.NavigationGroupNode2.NavigationGroupAssociatedObjects.Where(ao => ao.AssociationIndex == 1).FirstOrDefault();
                if (secondaryObject != null) {
                    this.SecondaryLink = associatedObjectBuilder.BuildAssociatedObject(secondaryObject);
                }
            }
        }

        public int? DisplayIndex { get; }
        public string DisplayName { get; }
        public DisplayAsType DisplayType { get; }
        public float Height { get; set; }
        public bool? ModifiableByEndUser { get; }
        public INodeFont NodeFont { get; }
        public long NodeId { get; }
        public float PositioningLeft { get; }
        public float PositioningTop { get; }
        public IAssociatedObjectData PrimaryLink { get; }
        public IAssociatedObjectData SecondaryLink { get; }
        public int? SecurityLevel { get; }
        public bool ShowUnits { get; }
        public float Width { get; set; }
    }
}
