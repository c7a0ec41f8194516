/*
 * Normalises hex colour text to six upper-case digits, optionally with a leading hash; input may
 * carry a hash and three or six digits.
 */
namespace Reliable.CrossCuttingServices.HexColours
{
    using System.Linq;
    using System.Text.RegularExpressions;

    [ProvidesCrossCuttingService]
    public class HexColourFormatter : IHexColourFormatter
    {
        private static readonly Regex HexColour = new Regex("^#?([0-9a-fA-F]{6}|[0-9a-fA-F]{3})$");

        public bool TryFormatAsSixCharacterHexString(string colour, out string result)
        {
            result = null;
            // Null is matched as empty and so fails; on failure result stays null.
            Match match = HexColour.Match(colour ?? string.Empty);
            if (!match.Success)
            {
                return false;
            }

            string digits = match.Groups[1].Value.ToUpperInvariant();
            // Three digits are doubled one by one: "#a1F" gives "AA11FF", while "1a2b3c" gives
            // "1A2B3C".
            result = digits.Length == 3 ? string.Concat(digits.Select(digit => new string(digit, 2))) : digits;
            return true;
        }

        public bool TryFormatAsSixCharacterHexStringPlusLeadingHash(string colour, out string result)
        {
            bool formatted = TryFormatAsSixCharacterHexString(colour, out result);
            if (formatted)
            {
                result = "#" + result;
            }

            return formatted;
        }
    }
}
