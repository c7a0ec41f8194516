/*
 * Tests the group-level queries: a group's details and background image, its Guid, the list of
 * group ids, mnemonic lookup by name, and site lookup by group and node. Each test instance makes
 * its own temporary folder and passes it to NavigationGroupAttributesQueries as the folder images
 * are read from. Dispose deletes the folder after the test. AddGroupWithImage writes a real PNG
 * there and records its stored and original names, so the sizes and bytes the queries return can
 * be checked against a known image.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RCWebViewDBLibrary.Models;
using Reliable.CrossCuttingServices.FileIO;
using Reliable.CrossCuttingServices.HexColours;
using Reliable.DataPersistence.NavigationGroups;
using Xunit;

namespace NavigationGroups.Tests
{
    public class GroupTests : IDisposable
    {
        /// <summary>
        /// A new folder per test instance. xUnit calls Dispose after each test, and Dispose deletes
        /// the folder with its contents.
        /// </summary>
        private readonly string workingDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "navigation-groups-" + Guid.NewGuid())).FullName;
        private readonly NavigationGroupAttributesQueries attributes;

        public GroupTests()
        {
            attributes = new NavigationGroupAttributesQueries(Database.ContextProvider, new FileSystemImageReader(), workingDirectory);
        }

        public void Dispose() => Directory.Delete(workingDirectory, true);

        private NavigationGroup AddGroupWithImage()
        {
            // The file is stored under a Guid name, while the UploadedFile row keeps the original
            // "plant.png" that the details should report.
            string storedName = Guid.NewGuid() + ".png";
            // A 30 by 20 bitmap, so the queries' width and height can be checked against known
            // numbers.
            using (var image = new Bitmap(30, 20))
            {
                image.Save(Path.Combine(workingDirectory, storedName), ImageFormat.Png);
            }
            Database.Insert(new UploadedFile { EncodedFileName = storedName, FileName = "plant.png" });
            return Database.AddGroup(storedName);
        }

        [Fact]
        public async Task GroupDetailsDescribeTheBackgroundImage()
        {
            var group = AddGroupWithImage();

            var details = await attributes.GetGroupDetailsAsync(group.Id, CancellationToken.None);

            Assert.Equal((group.Name, group.Guid), (details.Name, details.Guid));
            Assert.Equal((30, 20), (details.BackgroundWidth, details.BackgroundHeight));
            Assert.Equal((group.GraphicFile, "plant.png"), (details.BackgroundImagePath, details.BackgroundImageOriginalName));
            // The group has no font set, and the test expects Arial as the default family.
            Assert.Equal("Arial", details.DefaultFont.FontFamily);
        }

        [Fact]
        public async Task GroupWithoutImageIsEightHundredBySixHundred()
        {
            var group = Database.AddGroup();

            var details = await attributes.GetGroupDetailsAsync(group.Id, CancellationToken.None);

            // With no image, the details fall back to 800 by 600 with no original name, and the
            // image query gives null.
            Assert.Equal((800, 600, null), (details.BackgroundWidth, details.BackgroundHeight, details.BackgroundImageOriginalName));
            Assert.Null(await attributes.GetBackgoundImageAsync(group.Id, CancellationToken.None));
        }

        [Fact]
        public async Task BackgroundImageBytesAreTheImage()
        {
            var group = AddGroupWithImage();

            var imageData = await attributes.GetBackgoundImageAsync(group.Id, CancellationToken.None);

            // The returned bytes must decode to an image of the same 30 by 20 size.
            using (var image = Image.FromStream(new MemoryStream(imageData.GetImageData())))
            {
                Assert.Equal((30, 20), (image.Width, image.Height));
            }
        }

        [Fact]
        public async Task GroupGuidIsRead()
        {
            var group = Database.AddGroup();

            Assert.Equal(group.Guid, await attributes.GetGroupGuidAsync(group.Id, CancellationToken.None));
        }

        [Fact]
        public void AllGroupIdsAreListed()
        {
            var first = Database.AddGroup();
            var second = Database.AddGroup();

            var ids = new NavigationGroupIdsProvider(Database.ContextProvider).GetNavigationGroupIds();

            // Other tests add groups to the same database, so the test can only check that both
            // new ids are among those listed.
            Assert.Subset(ids, new HashSet<int> { first.Id, second.Id });
        }

        [Fact]
        public void MnemonicIsFoundByGroupName()
        {
            var group = Database.AddGroup();
            var provider = new NavigationGroupMnemonicProvider(Database.ContextProvider);

            // The mnemonic is NavigationGroup followed by the group id; an unknown name gives
            // null.
            Assert.Equal($"NavigationGroup{group.Id}", provider.GetMnemonic(group.Name));
            Assert.Null(provider.GetMnemonic("No such group " + Guid.NewGuid()));
        }

        [Fact]
        public async Task SiteIsFoundForGroupAndNode()
        {
            var site = new Site { BaseUrlDecoded = "http://plant.example.org/" };
            Database.Insert(site);
            var group = Database.AddGroup(siteId: site.Id);
            // An empty text node update is enough to make a node whose site is found through its
            // group.
            var ids = await new TextNodeDatabaseAccessor(new HexColourFormatter(), Database.ContextProvider)
                .TryBulkAddTextNode(group.Id, new[] { new TextNodeUpdate() }, CancellationToken.None);
            var accessor = new NavigationGroupSiteAccessor(Database.ContextProvider);

            Assert.Equal(site.Id, accessor.GetSiteIdForGroup(group.Id));
            Assert.Equal(site.Id, accessor.GetSiteIdForNode((int)ids.First().Value));
            Assert.Equal(site.BaseUrlDecoded, accessor.GetSiteBaseUrlForGroup(group.Id));
            // A group with no site gives 0, not null or an exception.
            Assert.Equal(0, accessor.GetSiteIdForGroup(Database.AddGroup().Id));
        }
    }
}
