/*
 * Wraps an IDatabaseAccessor as the navigation-group data context. The read properties expose each
 * table as a query, and every add or delete method queues its change on the matching table and
 * submits at once. Because each mutation submits immediately, a caller making several changes gets
 * one submit per call rather than one batch. A failure in a later call therefore leaves earlier
 * ones saved. Disposing the context disposes the accessor it wraps.
 */
using System;
using System.Data.Linq;
using System.Linq;
using RCWebViewDBLibrary.Database_Accessors;
using RCWebViewDBLibrary.Models;

namespace Reliable.DataPersistence.NavigationGroups {
    public sealed class NavigationGroupDatabaseContext : INavigationGroupDatabaseContext, IDisposable {
        private readonly IDatabaseAccessor databaseAccessor;

        public NavigationGroupDatabaseContext(IDatabaseAccessor databaseAccessor) {
            this.databaseAccessor = databaseAccessor;
        }

        /// <summary>
        /// Each property fetches the table from the accessor on every read; queries built from them
        /// run only when enumerated, so they must be enumerated before Dispose.
        /// </summary>
        public IQueryable<NavigationGroupAnimationAttribute> AnimationAttributes => this.databaseAccessor.GetTable<NavigationGroupAnimationAttribute>();
        public IQueryable<NavigationGroupAnimationNode> AnimationNodes => this.databaseAccessor.GetTable<NavigationGroupAnimationNode>();
        public IQueryable<NavigationGroupAssociatedObject> AssociatedObjects => this.databaseAccessor.GetTable<NavigationGroupAssociatedObject>();
        public IQueryable<NavigationGroupClickDestination> ClickDestinations => this.databaseAccessor.GetTable<NavigationGroupClickDestination>();
        public IQueryable<NavigationGroupFont> Fonts => this.databaseAccessor.GetTable<NavigationGroupFont>();
        public IQueryable<NavigationGroup> NavigationGroups => this.databaseAccessor.GetTable<NavigationGroup>();
        public IQueryable<NavigationGroupNode2> Nodes => this.databaseAccessor.GetTable<NavigationGroupNode2>();
        public IQueryable<NavigationGroupTextNode> TextNodes => this.databaseAccessor.GetTable<NavigationGroupTextNode>();
        public IQueryable<UploadedFile> UploadedFiles => this.databaseAccessor.GetTable<UploadedFile>();

        public void AddAnimationAttribute(NavigationGroupAnimationAttribute animationAttribute) {
            // The queued insert is written only by the SaveChanges call that follows, so a
            // conflict there surfaces from this Add method.
            this.databaseAccessor.GetTable<NavigationGroupAnimationAttribute>().InsertOnSubmit(animationAttribute);
            this.SaveChanges();
        }

        public void AddAssociatedObject(NavigationGroupAssociatedObject objectToAdd) {
            this.databaseAccessor.GetTable<NavigationGroupAssociatedObject>().InsertOnSubmit(objectToAdd);
            this.SaveChanges();
        }

        public void AddClickDestination(NavigationGroupClickDestination objectToAdd) {
            this.databaseAccessor.GetTable<NavigationGroupClickDestination>().InsertOnSubmit(objectToAdd);
            this.SaveChanges();
        }

        public void AddFont(NavigationGroupFont fontToAdd) {
            this.databaseAccessor.GetTable<NavigationGroupFont>().InsertOnSubmit(fontToAdd);
            this.SaveChanges();
        }

        public void AddNode(NavigationGroupNode2 nodeToAdd) {
            this.databaseAccessor.GetTable<NavigationGroupNode2>().InsertOnSubmit(nodeToAdd);
            this.SaveChanges();
        }

        public void DeleteAnimationAttributes(IQueryable<NavigationGroupAnimationAttribute> animationAttributes) {
            // DeleteAllOnSubmit enumerates the given query, so the rows to delete are read at this
            // point; an empty query queues no deletes.
            this.databaseAccessor.GetTable<NavigationGroupAnimationAttribute>().DeleteAllOnSubmit(animationAttributes);
            this.SaveChanges();
        }

        public void DeleteAssociatedObjects(IQueryable<NavigationGroupAssociatedObject> objectsToDelete) {
            this.databaseAccessor.GetTable<NavigationGroupAssociatedObject>().DeleteAllOnSubmit(objectsToDelete);
            this.SaveChanges();
        }

        public void DeleteClickDestinations(IQueryable<NavigationGroupClickDestination> objectsToDelete) {
            this.databaseAccessor.GetTable<NavigationGroupClickDestination>().DeleteAllOnSubmit(objectsToDelete);
            this.SaveChanges();
        }

        public void DeleteFonts(IQueryable<NavigationGroupFont> fontsToDelete) {
            this.databaseAccessor.GetTable<NavigationGroupFont>().DeleteAllOnSubmit(fontsToDelete);
            this.SaveChanges();
        }

        public void DeleteNodes(IQueryable<NavigationGroupNode2> nodesToDelete) {
            this.databaseAccessor.GetTable<NavigationGroupNode2>().DeleteAllOnSubmit(nodesToDelete);
            this.SaveChanges();
        }

        /// <summary>
        /// The accessor must implement IDisposable, or this cast throws InvalidCastException.
        /// </summary>
        public void Dispose() {
            ((IDisposable)this.databaseAccessor).Dispose();
        }

        public void SaveChanges() {
            // FailOnFirstConflict stops the submit at the first concurrency conflict and raises
            // ChangeConflictException, which callers such as AnimationNodeTablesCommands catch and
            // turn into a failure result.
            this.databaseAccessor.SubmitChanges(ConflictMode.FailOnFirstConflict);
        }
    }
}
