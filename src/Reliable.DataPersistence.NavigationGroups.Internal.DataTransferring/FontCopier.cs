/*
 * Copies font settings from a node font onto a navigation group font record, writing only the
 * parts the source actually sets. The colour passes through the hex colour formatter on the way,
 * so the record holds the formatter's six-character form.
 */
using Reliable.BusinessDomains.NavigationGroups.NodeConfiguration;
using Reliable.CrossCuttingServices.HexColours;
using RCWebViewDBLibrary.Models;

namespace Reliable.DataPersistence.NavigationGroups.Internal.DataTransferring
{
    public class FontCopier : IFontCopier
    {
        private readonly IHexColourFormatter hexColourFormatter;

        public FontCopier(IHexColourFormatter hexColourFormatter)
        {
            this.hexColourFormatter = hexColourFormatter;
        }

        public void CopyFontsValues(NavigationGroupFont destination, INodeFont sourceFont)
        {
            // A null or empty colour leaves the destination colour as it was, but a non-empty
            // colour that the formatter rejects is written as null.
            if (!string.IsNullOrEmpty(sourceFont.Colour))
            {
                destination.Colour = FormatFontColour(sourceFont.Colour);
            }

            if (!string.IsNullOrEmpty(sourceFont.FontFamily))
            {
                destination.Family = sourceFont.FontFamily;
            }

            if (sourceFont.Size.HasValue)
            {
                destination.Size = (byte)sourceFont.Size.Value;
            }
        }

        private string? FormatFontColour(string colour)
        {
            return hexColourFormatter.TryFormatAsSixCharacterHexString(colour, out var output) ? output : null;
        }
    }
}
