/*
 * Exercises the album service end to end against the real XML store. A static constructor seeds
 * the store before any test runs. Each test writes small solid-colour PNGs into one shared
 * temporary folder, then drives album creation, renaming, theme changes, additions and deletions
 * through the AlbumTransaction singleton and reads results back with GetAlbum. All tests share the
 * singleton and the store, so they use different image file names and album names, and each
 * asserts only on the album id its own CreateAlbum returned.
 */
using System;
using System.IO;
using Lannelia.AlbumMaker.DataLogic;
using Lannelia.AlbumMaker.Model;
using Xunit;
using Path = System.IO.Path;

namespace Model.Tests
{
    /// <summary>
    /// The album maker's store lives under the application data folder; the bundled data files are
    /// laid down there first, as the album dialog does when it opens.
    /// </summary>
    public class AlbumTests
    {
        /// <summary>
        /// Created once for the whole class, and every test writes its images here. That is why
        /// each test uses its own file names.
        /// </summary>
        static readonly string Images = TestFiles.NewFolder();

        /// <summary>
        /// Runs before the first test touches the store. Copying with overwrite set to true
        /// replaces files left by an earlier run, so each run starts from the bundled Album,
        /// Catalog and Layout data.
        /// </summary>
        static AlbumTests()
        {
            string store = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\TALRETEC\Utils\AlbumMaker";
            // CreateDirectory does nothing when the folder already exists, so repeated runs reach
            // the copy step unchanged.
            Directory.CreateDirectory(store);
            foreach (string name in new[] { "Album.xml", "Catalog.xml", "Layout.xml" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name), store + @"\" + name, true);
        }

        [Fact]
        public void AlbumIsCreatedRenamedReThemedAndExtended()
        {
            // The sizes give one landscape image (40x30), one portrait image (30x40) and one
            // square image (40x40).
            string a = TestFiles.Png(Images, "a.png", 40, 30, System.Drawing.Color.Red);
            string b = TestFiles.Png(Images, "b.png", 30, 40, System.Drawing.Color.Green);
            string c = TestFiles.Png(Images, "c.png", 40, 40, System.Drawing.Color.Blue);
            AlbumTransaction albums = AlbumTransaction.Instance;

            // Returns the new album's id, and every later call uses it as the key.
            string id = albums.CreateAlbum("Trip", "1", "Friends at home", new[] { a, b });
            // Theme 1 holds one photo on its first page and two on each later page.
            Album album = albums.GetAlbum(id);
            Assert.Equal(2, album.Pages.Count);
            // The first mapped image on page 0 resolves back to the path of a, which shows photos
            // are placed in the order given.
            Assert.Equal(a, CatalogTransaction.Instance.GetImagePath(album.Pages[0].MappingInfos[0].ImageId));

            albums.ChangeAlbumName(id, "Holiday");
            Assert.Equal("Holiday", albums.GetAlbumName(id));

            // Theme 2 takes both photos on its first page.
            albums.ChangeAlbumTheme(id, "2");
            // Fetched again after the theme change, so the test does not rely on the earlier Album
            // instance being updated.
            album = albums.GetAlbum(id);
            Assert.Single(album.Pages);
            Assert.Equal("2", album.Pages[0].AlbumLayoutId);
            Assert.Equal(2, album.Pages[0].MappingInfos.Count);
            // The description given at creation survives the theme change.
            Assert.Equal("Friends at home", album.Description);

            // The third photo does not fit on theme 2's first page. A second page appears with
            // layout index 1, and GetPageIndexs reports page 1 for c's image id.
            albums.AddImages(id, new[] { c });
            album = albums.GetAlbum(id);
            Assert.Equal(2, album.Pages.Count);
            Assert.Equal(1, album.Pages[1].PageLayoutIndex);
            Assert.Equal(3, albums.GetImageCount(id));
            Assert.Equal(new[] { 1 }, albums.GetPageIndexs(id, album.Pages[1].MappingInfos[0].ImageId));
            // ExportToHShow and ExportToPng size the photos with WPF (BitmapImage, RenderTargetBitmap),
            // which Mono lacks; they are checked by the build only.
        }

        [Fact]
        public void DeletingEveryPhotoEmptiesTheAlbum()
        {
            string a = TestFiles.Png(Images, "f.png", 40, 30, System.Drawing.Color.Red);
            string b = TestFiles.Png(Images, "g.png", 30, 40, System.Drawing.Color.Green);

            // This CreateAlbum overload takes no description.
            string id = AlbumTransaction.Instance.CreateAlbum("Empty", "2", new[] { a, b });
            // The list holds the indexes of the two photos added above.
            AlbumTransaction.Instance.DeleteImages(id, new System.Collections.Generic.List<int> { 0, 1 });

            // The first page is kept but left with no mappings; the album does not lose the page
            // itself.
            Assert.Empty(AlbumTransaction.Instance.GetAlbum(id).Pages[0].MappingInfos);
            Assert.Equal(0, AlbumTransaction.Instance.GetImageCount(id));
        }

        [Fact]
        public void ChosenFrameIsKeptThroughSaveAndReload()
        {
            string a = TestFiles.Png(Images, "h.png", 40, 30, System.Drawing.Color.Blue);
            string id = AlbumTransaction.Instance.CreateAlbum("Framed", "1", new[] { a });
            Album album = AlbumTransaction.Instance.GetAlbum(id);
            // The frame is set only on the object returned by GetAlbum and reaches the store
            // through the UpdateAlbum call below.
            album.Pages[0].MappingInfos[0].ImageLayout = new ImageLayout(new LayoutInfo(1, 1, 1, 1, 1, true)) { FrameImageId = "gold" };

            // The change is written with PhotoChanged and then read through the next GetAlbum,
            // which checks that FrameImageId is persisted and not just held in memory.
            Lannelia.AlbumMaker.DataAccess.AlbumDataHandler.Instance.UpdateAlbum(id, Lannelia.AlbumMaker.DataAccess.AlbumUpdateType.PhotoChanged, album);

            Assert.Equal("gold", AlbumTransaction.Instance.GetAlbum(id).Pages[0].MappingInfos[0].ImageLayout.FrameImageId);
        }

        [Fact]
        public void UnknownAlbumIdFindsNothing()
        {
            // Unknown ids yield null from both lookups rather than an exception.
            Assert.Null(AlbumTransaction.Instance.GetAlbum("no-such-album"));
            Assert.Null(AlbumTransaction.Instance.GetPageIndexs("no-such-album", "x"));
        }

        [Fact]
        public void MissingImageFileIsLeftOutOfTheAlbum()
        {
            string a = TestFiles.Png(Images, "d.png", 40, 30, System.Drawing.Color.Yellow);

            // The missing path comes first, so the test also shows that a skipped file does not
            // stop later images from being added.
            string id = AlbumTransaction.Instance.CreateAlbum("Gaps", "2", new[] { Path.Combine(Images, "missing.png"), a });

            Assert.Equal(1, AlbumTransaction.Instance.GetImageCount(id));
            Assert.Single(AlbumTransaction.Instance.GetAlbum(id).Pages[0].MappingInfos);
        }
    }
}
