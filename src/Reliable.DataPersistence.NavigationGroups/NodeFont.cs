/*
 * Turns a stored font row into the read-only font shape used by node configuration and normalises
 * its colour on the way.
 */
using Reliable.BusinessDomains.NavigationGroups.NodeConfiguration;
using Reliable.CrossCuttingServices.HexColours;
using RCWebViewDBLibrary.Models;

namespace Reliable.DataPersistence.NavigationGroups
{
    internal sealed class NodeFont : INodeFont {
        public NodeFont(IHexColourFormatter hexColourFormatter, NavigationGroupFont sourceFont) {
            // An empty colour skips the formatter; an empty or unformattable colour leaves Colour
            // null rather than passing the raw value through.
            if (!string.IsNullOrEmpty(sourceFont.Colour) && hexColourFormatter.TryFormatAsSixCharacterHexStringPlusLeadingHash(sourceFont.Colour, out string result)) {
                this.Colour = result;
            }
            else {
                this.Colour = null;
            }

            this.FontFamily = sourceFont.Family;
            this.Size = sourceFont.Size;
        }

        public string Colour { get; }
        public string FontFamily { get; }
        public int? Size { get; }
        public string Style { get; }
        public string Weight { get; }
    }
}
