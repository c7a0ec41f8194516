/*
 * Runs one pass over the navigation-group library against a live database. Main builds a context
 * provider and inserts a group row directly. It then adds one text node and one animation node
 * through the library's accessors and reads each back by the id its add returned. The group's
 * database Id is filled in when the insert is submitted, and every later call uses it, so the
 * insert must come first. The small classes at the end are property bags for the update data the
 * library's interfaces ask for, plus a logger that the animation node factory reports errors to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RCWebViewDBLibrary.Database_Accessors;
using RCWebViewDBLibrary.Models;
using Reliable.BusinessDomains.NavigationGroups;
using Reliable.BusinessDomains.NavigationGroups.NodeConfiguration;
using Reliable.CrossCuttingServices.FileIO;
using Reliable.CrossCuttingServices.HexColours;
using Reliable.DataPersistence.NavigationGroups;
using SqlServerStandIn;

namespace NavigationGroupsExample
{
    // The caller's part: a back-end service creates the library's classes over the database that
    // NAVIGATION_GROUPS_CONNECTION names, makes a group, adds a text node and an animation node to it and reads them back.
    internal static class Program
    {
        private static async Task Main()
        {
            // When the variable is unset, a local default connection string is used, the same one
            // the tests fall back to.
            string connectionString = Environment.GetEnvironmentVariable("NAVIGATION_GROUPS_CONNECTION")
                ?? "Server=localhost;Database=navigation_groups;User ID=navigation_groups;Password=navigation_groups";
            // The provider is given a factory rather than a connection, so each call of the lambda
            // makes a new connection.
            var contextProvider = new NavigationGroupDatabaseContextProvider(new DatabaseAccessorProvider(() => new StandInConnection(connectionString)));
            var token = CancellationToken.None;

            // Format "N" gives 32 hex digits with no hyphens, and the first eight make the group
            // name differ between runs. A second, separate Guid fills the group's Guid column.
            var group = new NavigationGroup { Name = "Example plant " + Guid.NewGuid().ToString("N").Substring(0, 8), Guid = Guid.NewGuid().ToString() };
            using (var accessor = new DatabaseAccessor(new StandInConnection(connectionString)))
            {
                // The group is saved before any node is added. LINQ to SQL fills the generated
                // group.Id on SubmitChanges, and every call below needs it.
                accessor.GetTable<NavigationGroup>().InsertOnSubmit(group);
                accessor.SubmitChanges();
            }

            var textNodes = new TextNodeDatabaseAccessor(new HexColourFormatter(), contextProvider);
            // One update in should give one id back; Single throws if the add returned none or
            // more than one.
            var textNodeIds = await textNodes.TryBulkAddTextNode(group.Id, new[]
            {
                new TextNodeUpdate
                {
                    // Properties are keyed by name, with positions given as floats.
                    UpdatedProperties = new Dictionary<string, object> { ["DisplayName"] = "Feed pump", ["PositioningLeft"] = 120f, ["PositioningTop"] = 80f },
                    UpdatedNodeFont = new NodeFont { Colour = "#06c", FontFamily = "Verdana", Size = 14 },
                    PrimaryLink = new AssociatedObjectData { SystemId = 1, Mnemonic = "PUMP1", IsEditable = true }
                }
            }, token);
            // The text node query takes an int node id, so the returned id is narrowed with a
            // cast.
            var textNode = await textNodes.GetTextNodeConfiguration(group.Id, (int)textNodeIds.Single().Value, token);

            // The updater and the configuration provider both come from this one factory, so they
            // share the context provider and the logger.
            var animationNodes = new AnimationNodeDataAccessorFactory(contextProvider, new AnimationNodeUpdaterFactory(new SystemObjectActionParser()), new ConsoleExceptionLogger());
            var animationNodeIds = await animationNodes.GetNodeUpdater().TryBulkAddAnimationNode(group.Id, new[]
            {
                new AnimationNodeUpdate
                {
                    UpdatedProperties = new Dictionary<string, object> { ["AnimationName"] = "Fan", ["Width"] = 64f, ["Height"] = 64f },
                    SpecialAttributes = new List<IAnimationNodeAttribute> { new AnimationNodeAttribute { AttributeName = "speed", DataType = "number", Value = "2.5" } },
                    LinkedObjectsMap = new List<IAssociatedObjectData> { new AssociatedObjectData { SystemId = 1, Mnemonic = "FAN1", IsEditable = true } }
                }
            }, token);
            var animationNode = await animationNodes.GetConfigurationProvider().GetAnimationNodeConfiguration(group.Id, animationNodeIds.Single().Value, token);

            // The image reader and the current directory are passed in for groups that have a
            // background image; this group sets no GraphicFile.
            var details = await new NavigationGroupAttributesQueries(contextProvider, new FileSystemImageReader(), Environment.CurrentDirectory).GetGroupDetailsAsync(group.Id, token);

            Console.WriteLine($"Group {group.Id} \"{details.Name}\": {details.BackgroundWidth}x{details.BackgroundHeight}, guid {details.Guid}");
            Console.WriteLine($"Text node {textNode.NodeId} \"{textNode.DisplayName}\" at ({textNode.PositioningLeft}, {textNode.PositioningTop}), " +
                $"font {textNode.NodeFont.FontFamily} {textNode.NodeFont.Size} {textNode.NodeFont.Colour}, linked to {textNode.PrimaryLink.Mnemonic}");
            Console.WriteLine($"Animation node {animationNode.NodeId} \"{animationNode.AnimationName}\" {animationNode.Width}x{animationNode.Height}, " +
                $"speed {animationNode.AnimationAttributes["speed"]}, linked to {string.Join(", ", animationNode.LinkedObjectsMap.Select(linked => linked.Mnemonic))}");
        }
    }

    /// <summary>
    /// Writes the whole exception, including its stack trace, to standard error.
    /// </summary>
    internal sealed class ConsoleExceptionLogger : IExceptionLogger
    {
        public void Log(Exception exception) => Console.Error.WriteLine(exception);
    }

    /// <summary>
    /// A plain property bag for an update; Main leaves NodeId at zero when adding.
    /// </summary>
    internal sealed class TextNodeUpdate : ITextNodeUpdate
    {
        public long NodeId { get; set; }
        public IDictionary<string, object> UpdatedProperties { get; set; }
        public INodeFont UpdatedNodeFont { get; set; }
        public IAssociatedObjectData PrimaryLink { get; set; }
    }

    internal sealed class NodeFont : INodeFont
    {
        public string Colour { get; set; }
        public string FontFamily { get; set; }
        public int? Size { get; set; }
        public string Style { get; set; }
        public string Weight { get; set; }
    }

    /// <summary>
    /// ClickDestinationsMap is left null in Main's animation node update.
    /// </summary>
    internal sealed class AnimationNodeUpdate : IAnimationNodeUpdateData
    {
        public long NodeId { get; set; }
        public IDictionary<string, object> UpdatedProperties { get; set; }
        public IList<IAnimationNodeAttribute> SpecialAttributes { get; set; }
        public IList<IAssociatedObjectData> LinkedObjectsMap { get; set; }
        public IList<IAssociatedObjectData> ClickDestinationsMap { get; set; }
    }
}
