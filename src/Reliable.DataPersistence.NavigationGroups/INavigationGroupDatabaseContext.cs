/*
 * Abstracts the navigation group data store as one queryable set per record type, plus add and
 * delete operations and a save step. The context is disposable, so whoever obtains one owns its
 * lifetime.
 */
namespace Reliable.DataPersistence.NavigationGroups
{
    using RCWebViewDBLibrary.Models;
    using System;
    using System.Linq;

    public interface INavigationGroupDatabaseContext : IDisposable
    {
        IQueryable<NavigationGroupAnimationAttribute> AnimationAttributes { get; }
        IQueryable<NavigationGroupAnimationNode> AnimationNodes { get; }
        IQueryable<NavigationGroupAssociatedObject> AssociatedObjects { get; }
        IQueryable<NavigationGroupClickDestination> ClickDestinations { get; }
        IQueryable<NavigationGroupFont> Fonts { get; }
        IQueryable<NavigationGroup> NavigationGroups { get; }
        IQueryable<NavigationGroupNode2> Nodes { get; }
        /// <summary>
        /// Text nodes, animation nodes and uploaded files are query-only here, because the
        /// interface offers no add or delete method for them.
        /// </summary>
        IQueryable<NavigationGroupTextNode> TextNodes { get; }
        IQueryable<UploadedFile> UploadedFiles { get; }

        /// <summary>
        /// Add methods take one record at a time.
        /// </summary>
        void AddAnimationAttribute(NavigationGroupAnimationAttribute animationAttribute);
        void AddAssociatedObject(NavigationGroupAssociatedObject objectToAdd);
        void AddClickDestination(NavigationGroupClickDestination objectToAdd);
        void AddFont(NavigationGroupFont fontToAdd);
        void AddNode(NavigationGroupNode2 nodeToAdd);

        /// <summary>
        /// Delete methods take a query rather than single records, so all rows matched by a filter
        /// over one of the sets above can be removed in one call.
        /// </summary>
        void DeleteAnimationAttributes(IQueryable<NavigationGroupAnimationAttribute> animationAttributes);
        void DeleteAssociatedObjects(IQueryable<NavigationGroupAssociatedObject> objectsToDelete);
        void DeleteClickDestinations(IQueryable<NavigationGroupClickDestination> objectsToDelete);
        void DeleteFonts(IQueryable<NavigationGroupFont> fontsToDelete);
        void DeleteNodes(IQueryable<NavigationGroupNode2> nodesToDelete);
        
        /// <summary>
        /// Commits the adds and deletes made through this context.
        /// </summary>
        void SaveChanges();
    }
}
