/*
 * Tests the text node accessor against the shared database, each test on its own new group.
 * AddNode adds one node with a name, position, width, display index, font and primary link, and
 * returns its id. Tests then read nodes back, update or delete them, or query linked objects,
 * editable objects and display indexes. Some tests insert extra link rows straight through
 * Database to set up secondary links and click destinations that the accessor is then expected to
 * read or remove.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RCWebViewDBLibrary.Models;
using Reliable.BusinessDomains.NavigationGroups.NodeConfiguration;
using Reliable.CrossCuttingServices.HexColours;
using Reliable.DataPersistence.NavigationGroups;
using Xunit;

namespace NavigationGroups.Tests
{
    public class TextNodeTests
    {
        private readonly TextNodeDatabaseAccessor accessor = new TextNodeDatabaseAccessor(new HexColourFormatter(), Database.ContextProvider);
        private readonly NavigationGroup group = Database.AddGroup();

        private async Task<long> AddNode(string name, int systemId = 3, string mnemonic = "PUMP1", bool editable = true, byte displayIndex = 0)
        {
            var ids = await accessor.TryBulkAddTextNode(group.Id, new[]
            {
                new TextNodeUpdate
                {
                    // 12.3f has no exact binary form, so reading it back as equal checks that the
                    // float survives the round trip. Width is given as an int and is expected back
                    // as 40f. The short colour "#f80" is to be read back as "#FF8800".
                    UpdatedProperties = new Dictionary<string, object> { ["DisplayName"] = name, ["PositioningLeft"] = 12.3f, ["Width"] = 40, ["DisplayIndex"] = displayIndex },
                    UpdatedNodeFont = new Font { Colour = "#f80", FontFamily = "Courier", Size = 14 },
                    PrimaryLink = new AssociatedObjectData { SystemId = systemId, Mnemonic = mnemonic, IsEditable = editable }
                }
            }, CancellationToken.None);
            return ids.Single().Value;
        }

        [Fact]
        public async Task AddingTextNodesReturnsTheirIdsAndChangesTheGroupGuid()
        {
            var ids = await accessor.TryBulkAddTextNode(group.Id, new[]
            {
                new TextNodeUpdate { UpdatedProperties = new Dictionary<string, object> { ["DisplayName"] = "First" } },
                new TextNodeUpdate { UpdatedProperties = new Dictionary<string, object> { ["DisplayName"] = "Second" } }
            }, CancellationToken.None);

            // Two updates go in, and two different ids come back, each with exactly one text node
            // row.
            Assert.Equal(2, ids.Distinct().Count());
            Assert.All(ids, id => Assert.Single(Database.Rows<NavigationGroupTextNode>(node => node.NodeId == id)));
            // Adding nodes is expected to give the group a new Guid.
            Assert.NotEqual(group.Guid, Database.GuidOf(group.Id));
        }

        [Fact]
        public async Task TextNodesAreReadBackWithFontAndLinks()
        {
            long nodeId = await AddNode("Pump");
            long secondId = await AddNode("Tank");
            // A row at index 1 becomes the node's SecondaryLink; index 0 holds the primary link
            // that AddNode made.
            Database.Insert(new NavigationGroupAssociatedObject { NodeId = nodeId, AssociationIndex = 1, Keyword = "pumps" });

            var node = await accessor.GetTextNodeConfiguration(group.Id, (int)nodeId, CancellationToken.None);
            var onGroup = await accessor.GetTextNodesOnGroupAsync(group.Id, CancellationToken.None);

            // ShowUnits was never set and is expected to be true by default.
            Assert.Equal(("Pump", 12.3f, 40f, true), (node.DisplayName, node.PositioningLeft, node.Width, node.ShowUnits));
            Assert.Equal(("#FF8800", "Courier", 14), (node.NodeFont.Colour, node.NodeFont.FontFamily, node.NodeFont.Size));
            Assert.Equal((3, "PUMP1", true), (node.PrimaryLink.SystemId, node.PrimaryLink.Mnemonic, node.PrimaryLink.IsEditable));
            Assert.Equal("pumps", node.SecondaryLink.Keyword);
            Assert.Equal(new[] { (nodeId, 12.3f), (secondId, 12.3f) }, onGroup.Select(read => (read.NodeId, read.PositioningLeft)).OrderBy(read => read.NodeId));
            // A lookup under another group id gives null.
            Assert.Null(await accessor.GetTextNodeConfiguration(group.Id + 1, (int)nodeId, CancellationToken.None));
        }

        [Fact]
        public async Task UpdatingTextNodesChangesPropertiesFontAndPrimaryLink()
        {
            long nodeId = await AddNode("Pump");
            Database.Insert(new NavigationGroupAssociatedObject { NodeId = nodeId, AssociationIndex = 1, Keyword = "pumps" });

            bool updated = await accessor.TryBulkTextNodeUpdate(group.Id, new[]
            {
                new TextNodeUpdate
                {
                    // The key "displayName" differs in case from "DisplayName" yet still updates
                    // it. PositioningLeft is not in the update, so it keeps 12.3f. Only the colour
                    // is given and "Courier" is expected to stay, so fonts are merged rather than
                    // replaced. A URL-only link replaces the system object, and SystemId and
                    // Mnemonic come back null.
                    NodeId = nodeId,
                    UpdatedProperties = new Dictionary<string, object> { ["displayName"] = "Valve", ["ShowUnits"] = false },
                    UpdatedNodeFont = new Font { Colour = "00ff7f" },
                    PrimaryLink = new AssociatedObjectData { Url = "http://example.org/valve" }
                }
            }, CancellationToken.None);

            var node = await accessor.GetTextNodeConfiguration(group.Id, (int)nodeId, CancellationToken.None);
            Assert.True(updated);
            Assert.Equal(("Valve", false, 12.3f), (node.DisplayName, node.ShowUnits, node.PositioningLeft));
            Assert.Equal(("#00FF7F", "Courier"), (node.NodeFont.Colour, node.NodeFont.FontFamily));
            Assert.Equal((null, null, "http://example.org/valve"), (node.PrimaryLink.SystemId, node.PrimaryLink.Mnemonic, node.PrimaryLink.Url));
            // The index 1 link inserted above is expected to be gone after the update.
            Assert.Null(node.SecondaryLink);
        }

        [Fact]
        public async Task UpdatingATextNodeWithoutAFontGivesItOne()
        {
            // An empty update makes a node with no font.
            var ids = await accessor.TryBulkAddTextNode(group.Id, new[] { new TextNodeUpdate() }, CancellationToken.None);

            // Giving a font to a node that has none is expected to create one, so Size 9 reads
            // back.
            await accessor.TryBulkTextNodeUpdate(group.Id, new[] { new TextNodeUpdate { NodeId = ids.Single().Value, UpdatedNodeFont = new Font { Size = 9 } } }, CancellationToken.None);

            var node = await accessor.GetTextNodeConfiguration(group.Id, (int)ids.Single().Value, CancellationToken.None);
            Assert.Equal(9, node.NodeFont.Size);
        }

        [Fact]
        public async Task UpdatingAnUnknownTextNodeFails()
        {
            long nodeId = await AddNode("Pump");

            // The node exists but not on this group, so the update returns false.
            Assert.False(await accessor.TryBulkTextNodeUpdate(group.Id + 1, new[] { new TextNodeUpdate { NodeId = nodeId } }, CancellationToken.None));
        }

        [Fact]
        public async Task DeletingTextNodesDeletesTheirFonts()
        {
            long nodeId = await AddNode("Pump");
            // The font id is read before the delete, because the text node row that holds it is
            // deleted too.
            int fontId = Database.Rows<NavigationGroupTextNode>(node => node.NodeId == nodeId).Single().FontId;

            Assert.True(await accessor.TryDeleteTextNodeAsync(group.Id, new[] { nodeId }, CancellationToken.None));

            // The delete should remove the node, its text node row, its links and its font.
            Assert.Empty(Database.Rows<NavigationGroupNode2>(node => node.Id == nodeId));
            Assert.Empty(Database.Rows<NavigationGroupTextNode>(node => node.NodeId == nodeId));
            Assert.Empty(Database.Rows<NavigationGroupAssociatedObject>(link => link.NodeId == nodeId));
            Assert.Empty(Database.Rows<NavigationGroupFont>(font => font.Id == fontId));
        }

        [Fact]
        public async Task LinkedSystemObjectsAreGroupedBySystem()
        {
            await AddNode("A", 3, "PUMP1");
            await AddNode("B", 3, "PUMP2");
            await AddNode("C", 4, "TANK1");

            var linked = await accessor.GetLinkedSystemObjectsForTextNodes(group.Id, CancellationToken.None);

            // Both PUMP mnemonics fall under system 3 and TANK1 under system 4.
            Assert.Equal(new[] { "PUMP1", "PUMP2" }, linked[3].OrderBy(mnemonic => mnemonic));
            Assert.Equal(new[] { "TANK1" }, linked[4]);
        }

        [Fact]
        public async Task EditableObjectIsFoundInEachForm()
        {
            int nodeId = (int)await AddNode("Pump", 3, "PUMP1");
            int notEditable = (int)await AddNode("Tank", 4, "TANK1", editable: false);
            // A click destination at index 0, alongside the primary link PUMP1, also at index 0.
            Database.Insert(new NavigationGroupClickDestination { NodeId = nodeId, AssociationIndex = 0, SystemId = 5, Mnemonic = "FAN1", IsEditable = true });

            // The overloads differ. With no extra argument, the test expects the primary link,
            // with the group id as OwnerId. With index 0, it expects the click destination FAN1
            // rather than PUMP1. With a mnemonic and a system id, it expects that object.
            var last = await accessor.GetEditableObjectForNodeAsync(nodeId, CancellationToken.None);
            var byIndex = await accessor.GetEditableObjectForNodeAsync(nodeId, 0, CancellationToken.None);
            var byName = await accessor.GetEditableObjectForNodeAsync(nodeId, "PUMP1", 3, CancellationToken.None);

            Assert.Equal((3, "PUMP1", group.Id), (last.SystemId, last.Mnemonic, last.OwnerId));
            Assert.Equal((5, "FAN1"), (byIndex.SystemId, byIndex.Mnemonic));
            Assert.Equal((3, "PUMP1"), (byName.SystemId, byName.Mnemonic));
            // Links added with IsEditable false are returned by none of the three forms.
            Assert.Null(await accessor.GetEditableObjectForNodeAsync(notEditable, CancellationToken.None));
            Assert.Null(await accessor.GetEditableObjectForNodeAsync(notEditable, 0, CancellationToken.None));
            Assert.Null(await accessor.GetEditableObjectForNodeAsync(notEditable, "TANK1", 4, CancellationToken.None));
        }

        [Fact]
        public async Task HighestDisplayIndexIsTheGroupsLargest()
        {
            // Gives null before any node exists, not 0.
            Assert.Null(await accessor.GetHighestDisplayIndexForGroup(group.Id, CancellationToken.None));

            await AddNode("A", displayIndex: 7);
            await AddNode("B", displayIndex: 2);

            // The largest index is returned, not the last one added: adding 7 and then 2 gives 7.
            Assert.Equal(7, await accessor.GetHighestDisplayIndexForGroup(group.Id, CancellationToken.None));
        }
    }
}
