/*
 * Read-only view of one named animation attribute value and its type name.
 */
namespace Reliable.BusinessDomains.NavigationGroups.NodeConfiguration
{
    public interface IAnimationNodeAttribute
    {
        string AttributeName { get; }
        string DataType { get; }
        string Value { get; }
    }
}
