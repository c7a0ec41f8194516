/*
 * Adds an optional security level to node configurations; ITextNodeConfiguration takes it.
 */
namespace Reliable.BusinessDomains.NavigationGroups.NodeConfiguration
{
    public interface INodeSecurityFields
    {
        int? SecurityLevel { get; }
    }
}
