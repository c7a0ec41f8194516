/*
 * Identifies a system object by system id, mnemonic and owner id.
 */
namespace Reliable.BusinessDomains.SystemObjectProperties
{
    public interface IReferencedSystemObjectIdentity
    {
        int SystemId { get; }
        string Mnemonic { get; }
        int OwnerId { get; }
    }
}
