/*
 * Finds a node's editable system object, returned as system id, mnemonic and owner id; overloads
 * add a click association index, or a mnemonic and system id.
 */
using System.Threading;
using System.Threading.Tasks;
using Reliable.BusinessDomains.SystemObjectProperties;

namespace Reliable.BusinessDomains.NavigationGroups
{
    public interface INavigationGroupNodeAssociationsProvider
    {
        Task<IReferencedSystemObjectIdentity> GetEditableObjectForNodeAsync(int nodeId, CancellationToken token);
        Task<IReferencedSystemObjectIdentity> GetEditableObjectForNodeAsync(int nodeId, int clickNodeAssociationIndex, CancellationToken token);
        Task<IReferencedSystemObjectIdentity> GetEditableObjectForNodeAsync(int nodeId, string mne, int systemId, CancellationToken token);
    }
}
