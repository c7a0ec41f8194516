/*
 * Gives the tests one shared context provider and small helpers that write and read rows directly.
 * Each helper uses its own short-lived DatabaseAccessor, so the rows a test sets up are saved
 * before the library's code reads them. The classes below are property bags for the library's
 * update interfaces, plus a logger that keeps exceptions in a list for the tests to count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RCWebViewDBLibrary.Database_Accessors;
using RCWebViewDBLibrary.Models;
using Reliable.BusinessDomains.NavigationGroups;
using Reliable.BusinessDomains.NavigationGroups.NodeConfiguration;
using Reliable.DataPersistence.NavigationGroups;
using SqlServerStandIn;

namespace NavigationGroups.Tests
{
    // The real wiring over the SQL Server stand-in, on the database that NAVIGATION_GROUPS_CONNECTION names,
    // and the rows that the tests make for themselves.
    internal static class Database
    {
        public static readonly string ConnectionString = Environment.GetEnvironmentVariable("NAVIGATION_GROUPS_CONNECTION")
            ?? "Server=localhost;Database=navigation_groups;User ID=navigation_groups;Password=navigation_groups";

        /// <summary>
        /// Static, so every test class shares one provider. It is given a factory that makes a new
        /// connection on each call.
        /// </summary>
        public static readonly INavigationGroupDatabaseContextProvider ContextProvider =
            new NavigationGroupDatabaseContextProvider(new DatabaseAccessorProvider(() => new StandInConnection(ConnectionString)));

        public static NavigationGroup AddGroup(string graphicFile = null, int? siteId = null)
        {
            // The Guid in the name keeps names unique across runs, and lookups by name such as
            // GetMnemonic rely on that.
            var group = new NavigationGroup { Name = "Group " + System.Guid.NewGuid(), Guid = System.Guid.NewGuid().ToString(), GraphicFile = graphicFile, SiteId = siteId };
            Insert(group);
            return group;
        }

        public static void Insert<TEntity>(TEntity entity) where TEntity : class
        {
            using (var accessor = new DatabaseAccessor(new StandInConnection(ConnectionString)))
            {
                accessor.GetTable<TEntity>().InsertOnSubmit(entity);
                // SubmitChanges writes the row and fills in its generated key, so callers can use
                // group.Id or site.Id right after.
                accessor.SubmitChanges();
            }
        }

        public static List<TEntity> Rows<TEntity>(Func<TEntity, bool> predicate) where TEntity : class
        {
            using (var accessor = new DatabaseAccessor(new StandInConnection(ConnectionString)))
            {
                // The predicate is a Func, not an expression, so the whole table is fetched and
                // filtered in memory. ToList runs before the accessor is disposed.
                return accessor.GetTable<TEntity>().AsEnumerable().Where(predicate).ToList();
            }
        }

        /// <summary>
        /// Single throws when the group row is absent, so a test fails here instead of comparing
        /// against null.
        /// </summary>
        public static string GuidOf(int groupId) => Rows<NavigationGroup>(group => group.Id == groupId).Single().Guid;
    }

    internal class TextNodeUpdate : ITextNodeUpdate
    {
        public long NodeId { get; set; }
        public IDictionary<string, object> UpdatedProperties { get; set; }
        public INodeFont UpdatedNodeFont { get; set; }
        public IAssociatedObjectData PrimaryLink { get; set; }
    }

    internal class Font : INodeFont
    {
        public string Colour { get; set; }
        public string FontFamily { get; set; }
        public int? Size { get; set; }
        public string Style { get; set; }
        public string Weight { get; set; }
    }

    internal class AnimationNodeUpdate : IAnimationNodeUpdateData
    {
        public long NodeId { get; set; }
        public IDictionary<string, object> UpdatedProperties { get; set; }
        public IList<IAnimationNodeAttribute> SpecialAttributes { get; set; }
        public IList<IAssociatedObjectData> LinkedObjectsMap { get; set; }
        public IList<IAssociatedObjectData> ClickDestinationsMap { get; set; }
    }

    internal class ExceptionLog : IExceptionLogger
    {
        public List<Exception> Logged { get; } = new List<Exception>();
        /// <summary>
        /// Collects exceptions rather than printing them, so tests can assert how many were logged.
        /// </summary>
        public void Log(Exception exception) => Logged.Add(exception);
    }
}
