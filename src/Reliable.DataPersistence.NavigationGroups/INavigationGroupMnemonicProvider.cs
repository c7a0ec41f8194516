/*
 * Maps a navigation group name to its mnemonic string.
 */
namespace Reliable.DataPersistence.NavigationGroups
{
    public interface INavigationGroupMnemonicProvider
    {
        string GetMnemonic(string navigationGroupName);
    }
}
