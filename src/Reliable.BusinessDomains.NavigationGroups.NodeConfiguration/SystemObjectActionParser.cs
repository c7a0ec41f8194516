/*
 * Recognises mnemonics made of NavigationGroup followed by digits only: "NavigationGroup12"
 * matches, while "NavigationGroup", "NavigationGroupA", null and empty give false.
 */
using System.Text.RegularExpressions;

namespace Reliable.BusinessDomains.NavigationGroups.NodeConfiguration
{
    public class SystemObjectActionParser
    {
        private static readonly Regex NavigationGroupMnemonic = new Regex(@"^NavigationGroup\d+$");

        public bool IsObjectForNavigation(string mnemonic)
        {
            return !string.IsNullOrEmpty(mnemonic) && NavigationGroupMnemonic.IsMatch(mnemonic);
        }
    }
}
