/*
 * Checks three rules without a database: formatting colours as six hex digits, deciding which
 * mnemonics are navigation targets, and deciding which fields of a linked object are kept when its
 * values are copied onto a row.
 */
using RCWebViewDBLibrary.Models;
using Reliable.BusinessDomains.NavigationGroups.NodeConfiguration;
using Reliable.CrossCuttingServices.HexColours;
using Reliable.DataPersistence.NavigationGroups.Internal.DataTransferring;
using Xunit;

namespace NavigationGroups.Tests
{
    public class RuleTests
    {
        /// <summary>
        /// Three digits expand digit by digit, so "#f80" becomes "FF8800". Six digits are
        /// uppercased. Five digits, a colour name or null fail and give null.
        /// </summary>
        [Theory]
        [InlineData("#f80", "FF8800")]
        [InlineData("00ff7F", "00FF7F")]
        [InlineData("#12345", null)]
        [InlineData("red", null)]
        [InlineData(null, null)]
        public void ColoursAreFormattedAsSixHexDigits(string colour, string expected)
        {
            var formatter = new HexColourFormatter();

            Assert.Equal(expected != null, formatter.TryFormatAsSixCharacterHexString(colour, out string result));
            Assert.Equal(expected, result);
            formatter.TryFormatAsSixCharacterHexStringPlusLeadingHash(colour, out string withHash);
            // The hash variant gives the same result with a leading "#", or null on failure.
            Assert.Equal(expected == null ? null : "#" + expected, withHash);
        }

        /// <summary>
        /// The prefix must be followed by a number, so "NavigationGroup" alone is not a navigation
        /// mnemonic.
        /// </summary>
        [Theory]
        [InlineData("NavigationGroup12", true)]
        [InlineData("PUMP1", false)]
        [InlineData("NavigationGroup", false)]
        [InlineData("", false)]
        [InlineData(null, false)]
        public void OnlyNavigationGroupMnemonicsAreForNavigation(string mnemonic, bool expected)
        {
            Assert.Equal(expected, new SystemObjectActionParser().IsObjectForNavigation(mnemonic));
        }

        /// <summary>
        /// Each row copies one kind of link onto a row that starts with every field filled. A
        /// system object keeps SystemId and Mnemonic. A navigation mnemonic keeps its Mnemonic and
        /// takes the source Name "Plant". A keyword or URL keeps only itself. Every other field is
        /// cleared.
        /// </summary>
        [Theory]
        [InlineData(3, "PUMP1", null, null, 3, "PUMP1", null, null, null)]
        [InlineData(null, "NavigationGroup4", null, null, null, "NavigationGroup4", "Plant", null, null)]
        [InlineData(null, null, "pumps", null, null, null, null, "pumps", null)]
        [InlineData(null, null, null, "http://example.org", null, null, null, null, "http://example.org")]
        public void LinkedObjectsKeepOnlyTheFieldsOfTheirKind(int? systemId, string mnemonic, string keyword, string url,
            int? expectedSystemId, string expectedMnemonic, string expectedName, string expectedKeyword, string expectedUrl)
        {
            var destination = new NavigationGroupAssociatedObject { Name = "Old", SystemId = 9, Mnemonic = "OLD", Keyword = "old", Url = "old" };

            new AssociatedObjectCopier().CopyLinkedObjectValues(destination,
                new AssociatedObjectData { SystemId = systemId, Mnemonic = mnemonic, Keyword = keyword, Url = url, Name = "Plant" });

            Assert.Equal((expectedSystemId, expectedMnemonic, expectedName, expectedKeyword, expectedUrl),
                (destination.SystemId, destination.Mnemonic, destination.Name, destination.Keyword, destination.Url));
        }
    }
}
