/*
 * Settable implementation of IReferencedSystemObjectIdentity, carrying the three identity values.
 */
namespace Reliable.BusinessDomains.SystemObjectProperties
{
    public class ReferencedSystemObject : IReferencedSystemObjectIdentity
    {
        public int SystemId { get; set; }
        public string Mnemonic { get; set; }
        public int OwnerId { get; set; }
    }
}
