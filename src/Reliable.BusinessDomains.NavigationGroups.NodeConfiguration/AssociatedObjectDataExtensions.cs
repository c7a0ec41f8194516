/*
 * Classifies an associated object by which fields are set; empty strings count as absent, and the
 * checks are independent, so one object may pass several.
 */
namespace Reliable.BusinessDomains.NavigationGroups.NodeConfiguration
{
    public static class AssociatedObjectDataExtensions
    {
        public static bool IsSystemObject(this IAssociatedObjectData associatedObject)
        {
            return associatedObject.SystemId.HasValue && !string.IsNullOrEmpty(associatedObject.Mnemonic);
        }

        public static bool IsSiteObject(this IAssociatedObjectData associatedObject)
        {
            // Mnemonic "A" with SystemId 3 is a system object; with SystemId null it is a site
            // object.
            return !associatedObject.SystemId.HasValue && !string.IsNullOrEmpty(associatedObject.Mnemonic);
        }

        public static bool IsKeywordObject(this IAssociatedObjectData associatedObject)
        {
            return !string.IsNullOrEmpty(associatedObject.Keyword);
        }

        public static bool IsUrlObject(this IAssociatedObjectData associatedObject)
        {
            return !string.IsNullOrEmpty(associatedObject.Url);
        }
    }
}
