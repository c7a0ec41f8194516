/*
 * Tests the animation node updater and configuration provider against the shared test database.
 * xUnit builds a new instance per test, so each test gets its own new group. AddNode fills one
 * node on that group with properties, four attributes of different data types, one linked object
 * and one click destination. Tests then change the node through the updater and read it back
 * through the configuration provider, or they check rows directly through Database. The last test
 * points the factory at an absent database to check that query errors are caught and logged.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RCWebViewDBLibrary.Database_Accessors;
using RCWebViewDBLibrary.Models;
using Reliable.BusinessDomains.NavigationGroups;
using Reliable.BusinessDomains.NavigationGroups.NodeConfiguration;
using Reliable.DataPersistence.NavigationGroups;
using SqlServerStandIn;
using Xunit;

namespace NavigationGroups.Tests
{
    public class AnimationNodeTests
    {
        private readonly INavigationGroupAnimationNodeUpdater updater;
        private readonly IAnimationNodeConfigurationProvider queries;
        /// <summary>
        /// Built per test instance, so per-group lookups and counts in one test never see another
        /// test's nodes.
        /// </summary>
        private readonly NavigationGroup group = Database.AddGroup();
        private readonly ExceptionLog log = new ExceptionLog();

        public AnimationNodeTests()
        {
            // The updater and the query side come from one factory, so both use the same context
            // provider and the same log.
            IAnimationNodeDataAccessorFactory factory = new AnimationNodeDataAccessorFactory(Database.ContextProvider, new AnimationNodeUpdaterFactory(new SystemObjectActionParser()), log);
            updater = factory.GetNodeUpdater();
            queries = factory.GetConfigurationProvider();
        }

        private static AnimationNodeAttribute Attribute(string name, string dataType, string value) =>
            new AnimationNodeAttribute { AttributeName = name, DataType = dataType, Value = value };

        /// <summary>
        /// Adds one node and returns its id. The systemId and mnemonic arguments vary the linked
        /// object, so two nodes on one group can be told apart.
        /// </summary>
        private async Task<long> AddNode(int systemId = 3, string mnemonic = "PUMP1")
        {
            var ids = await updater.TryBulkAddAnimationNode(group.Id, new[]
            {
                new AnimationNodeUpdate
                {
                    // "speed" is typed "Number" and "spin" is typed "number", so the read-back
                    // shows that type names are matched without regard to case. "spin" holds a
                    // value that is not a number. The linked object's name is HTML-encoded, and
                    // the test expects it back decoded as "Fan & motor".
                    UpdatedProperties = new Dictionary<string, object> { ["AnimationName"] = "Fan", ["VersionId"] = "v2", ["Width"] = 64f, ["AspectLocked"] = true, ["MapLocations"] = "north;south", ["DisplayIndex"] = 4 },
                    SpecialAttributes = new List<IAnimationNodeAttribute> { Attribute("speed", "Number", "2.5"), Attribute("spin", "number", "fast"), Attribute("visible", "bool", "True"), Attribute("label", "string", "Fan 1") },
                    LinkedObjectsMap = new List<IAssociatedObjectData> { new AssociatedObjectData { AssociationIndex = 0, SystemId = systemId, Mnemonic = mnemonic, Name = "Fan &amp; motor", IsEditable = true } },
                    ClickDestinationsMap = new List<IAssociatedObjectData> { new AssociatedObjectData { AssociationIndex = 0, SystemId = 5, Mnemonic = "VALVE1", IsEditable = true } }
                }
            }, CancellationToken.None);
            return ids.Single().Value;
        }

        [Fact]
        public async Task AddedAnimationNodeIsReadBackWithAttributesAndLinks()
        {
            long nodeId = await AddNode();
            long secondId = await AddNode(7, "TANK1");

            var node = await queries.GetAnimationNodeConfiguration(group.Id, nodeId, CancellationToken.None);
            var onGroup = await queries.GetAnimationNodesOnGroupAsync(group.Id, CancellationToken.None);

            // ConfigVersionId is expected to come from the "VersionId" key, so the property keys
            // and the read-back names need not match.
            Assert.Equal(("Fan", "v2", 64f, true, 4), (node.AnimationName, node.ConfigVersionId, node.Width, node.AspectLocked, node.DisplayIndex));
            // MapLocations is stored as one string and read back split at semicolons:
            // "north;south" gives two entries.
            Assert.Equal(new[] { "north", "south" }, node.MapLocations);
            // Number attributes come back as float.
            Assert.Equal(2.5f, node.AnimationAttributes["speed"]);
            // "fast" does not parse as a number, and the test expects 0f rather than an error.
            Assert.Equal(0f, node.AnimationAttributes["spin"]);
            Assert.Equal(true, node.AnimationAttributes["visible"]);
            Assert.Equal("Fan 1", node.AnimationAttributes["label"]);
            // Four attributes go in and four come out, so none is dropped or doubled by the type
            // conversion.
            Assert.Equal(4, node.GetAttributes().Count);
            var linked = Assert.Single(node.LinkedObjectsMap);
            Assert.Equal((3, "PUMP1", "Fan & motor", true), (linked.SystemId, linked.Mnemonic, linked.Name, linked.IsEditable));
            Assert.Equal("VALVE1", Assert.Single(node.ClickDestinationsMap).Mnemonic);
            // Both nodes on the group are listed. Ordering by NodeId removes any dependence on the
            // order the query returns.
            Assert.Equal(new[] { (nodeId, 64f), (secondId, 64f) }, onGroup.Select(read => (read.NodeId, read.Width)).OrderBy(read => read.NodeId));
            // A node asked for under another group id gives null rather than the node.
            Assert.Null(await queries.GetAnimationNodeConfiguration(group.Id + 1, nodeId, CancellationToken.None));
        }

        [Fact]
        public async Task UpdatingAnAnimationNodeMatchesAttributesByNameAndLinksByIndex()
        {
            long nodeId = await AddNode();
            // A second linked object at index 1 is written straight into the table, so the update
            // below has an existing link to remove.
            Database.Insert(new NavigationGroupAssociatedObject { NodeId = nodeId, AssociationIndex = 1, SystemId = 6, Mnemonic = "OLD1" });
            string navigation = $"NavigationGroup{group.Id}";

            // "speed" matches an existing attribute by name and is changed, while "colour" is new
            // and is added, so 4 attributes become 5. Among the links, index 0 replaces PUMP1 with
            // PUMP2, and the null entry is expected to remove the OLD1 row at index 1. A mnemonic
            // in the NavigationGroup{id} form and a keyword-only entry are expected back with
            // IsEditable false, the first with no SystemId.
            bool updated = await updater.TryUpdateAnimationNode(group.Id, new AnimationNodeUpdate
            {
                NodeId = nodeId,
                UpdatedProperties = new Dictionary<string, object> { ["Width"] = 80f },
                SpecialAttributes = new List<IAnimationNodeAttribute> { Attribute("speed", "number", "4"), Attribute("colour", "color", "#fff") },
                LinkedObjectsMap = new List<IAssociatedObjectData> { new AssociatedObjectData { AssociationIndex = 0, SystemId = 3, Mnemonic = "PUMP2" }, null },
                ClickDestinationsMap = new List<IAssociatedObjectData> { new AssociatedObjectData { AssociationIndex = 0, Mnemonic = navigation }, new AssociatedObjectData { AssociationIndex = 2, Keyword = "fans" } }
            }, CancellationToken.None);

            var node = await queries.GetAnimationNodeConfiguration(group.Id, nodeId, CancellationToken.None);
            Assert.True(updated);
            Assert.Equal((80f, "Fan"), (node.Width, node.AnimationName));
            Assert.Equal((4f, "#fff", 5), (node.AnimationAttributes["speed"], node.AnimationAttributes["colour"], node.GetAttributes().Count));
            var linked = Assert.Single(node.LinkedObjectsMap);
            // The update does not set IsEditable, yet the test expects it to stay true.
            Assert.Equal(("PUMP2", true), (linked.Mnemonic, linked.IsEditable));
            var destinations = node.ClickDestinationsMap.OrderBy(destination => destination.AssociationIndex).ToList();
            Assert.Equal((navigation, null, false), (destinations[0].Mnemonic, destinations[0].SystemId, destinations[0].IsEditable));
            Assert.Equal(("fans", false), (destinations[1].Keyword, destinations[1].IsEditable));
        }

        [Fact]
        public async Task UpdatingAnUnknownAnimationNodeFails()
        {
            long nodeId = await AddNode();

            // The node exists but not on group.Id + 1, so the update is refused rather than
            // applied.
            Assert.False(await updater.TryUpdateAnimationNode(group.Id + 1, new AnimationNodeUpdate { NodeId = nodeId }, CancellationToken.None));
        }

        [Fact]
        public async Task ReplacingAttributesDropsTheOldOnes()
        {
            long nodeId = await AddNode();

            // Replacing with one attribute should remove all four that AddNode added.
            Assert.True(await updater.TryReplaceNodesAttributes(group.Id, nodeId, new List<IAnimationNodeAttribute> { Attribute("level", "number", "7") }, CancellationToken.None));

            var node = await queries.GetAnimationNodeConfiguration(group.Id, nodeId, CancellationToken.None);
            Assert.Equal("level", Assert.Single(node.GetAttributes()).AttributeName);
            Assert.Equal(7f, node.AnimationAttributes["level"]);
        }

        [Fact]
        public async Task RemovingAllLinkedObjectsEmptiesBothMaps()
        {
            long nodeId = await AddNode();
            // The Guid is read before the change, so the test can see that it changes.
            string guid = Database.GuidOf(group.Id);

            Assert.True(await updater.TryRemoveAllLinkedObjects(group.Id, nodeId, CancellationToken.None));

            var node = await queries.GetAnimationNodeConfiguration(group.Id, nodeId, CancellationToken.None);
            Assert.Empty(node.LinkedObjectsMap);
            Assert.Empty(node.ClickDestinationsMap);
            // Removing the links is expected to give the group a new Guid.
            Assert.NotEqual(guid, Database.GuidOf(group.Id));
        }

        [Fact]
        public async Task DeletingAnimationNodesDeletesTheirRows()
        {
            long nodeId = await AddNode();

            // Deleting the node should also remove its attribute and click destination rows, which
            // are checked straight against the tables.
            Assert.True(await updater.TryDeleteAnimationNodeAsync(group.Id, new[] { nodeId }, CancellationToken.None));

            Assert.Empty(await queries.GetAnimationNodesOnGroupAsync(group.Id, CancellationToken.None));
            Assert.Empty(Database.Rows<NavigationGroupAnimationAttribute>(attribute => attribute.NodeId == nodeId));
            Assert.Empty(Database.Rows<NavigationGroupClickDestination>(destination => destination.NodeId == nodeId));
        }

        [Fact]
        public async Task LinkedSystemObjectsTakeEditableClickDestinations()
        {
            // Each AddNode also adds VALVE1 under system 5 as a click destination.
            long nodeId = await AddNode(5, "VALVE2");
            await AddNode(7, "TANK1");
            // An extra editable click destination brings system 8 into the result.
            Database.Insert(new NavigationGroupClickDestination { NodeId = nodeId, AssociationIndex = 1, SystemId = 8, Mnemonic = "GATE1", IsEditable = true });

            var linked = await queries.GetLinkedSystemObjectsForAnimationNodes(group.Id, CancellationToken.None);

            // System 5 holds VALVE2 from the linked object and VALVE1 from both nodes' click
            // destinations. VALVE1 is listed once, so entries are de-duplicated per system.
            Assert.Equal(new[] { "VALVE1", "VALVE2" }, linked[5].OrderBy(mnemonic => mnemonic));
            Assert.Equal(new[] { "TANK1" }, linked[7]);
            Assert.Equal(new[] { "GATE1" }, linked[8]);
        }

        [Fact]
        public async Task QueryErrorsAreLogged()
        {
            // The appended Database key names a database the test expects to be absent, so queries
            // fail when they connect.
            var unreachable = new NavigationGroupDatabaseContextProvider(new DatabaseAccessorProvider(() => new StandInConnection(Database.ConnectionString + ";Database=no_such_database")));
            var factory = new AnimationNodeDataAccessorFactory(unreachable, new AnimationNodeUpdaterFactory(new SystemObjectActionParser()), log);

            // The failure comes back as null rather than an exception, and exactly one exception
            // is logged.
            Assert.Null(await factory.GetConfigurationProvider().GetLinkedSystemObjectsForAnimationNodes(group.Id, CancellationToken.None));
            Assert.Single(log.Logged);
        }
    }
}
