/*
 * Settable implementation of IAnimationNodeAttribute; the interface itself exposes the three
 * values read-only.
 */
namespace Reliable.BusinessDomains.NavigationGroups.NodeConfiguration
{
    public class AnimationNodeAttribute : IAnimationNodeAttribute
    {
        public string AttributeName { get; set; }
        public string DataType { get; set; }
        public string Value { get; set; }
    }
}
