/*
 * Hex colour normalisation, with and without a leading hash; HexColourFormatter implements it.
 */
namespace Reliable.CrossCuttingServices.HexColours
{
    [ProvidesCrossCuttingService]
    public interface IHexColourFormatter
    {
        bool TryFormatAsSixCharacterHexString(string colour, out string result);
        bool TryFormatAsSixCharacterHexStringPlusLeadingHash(string colour, out string result);
    }
}
