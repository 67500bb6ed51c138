using System;
using System.Collections.Generic;
using Lannelia.AlbumMaker.Filter;
using Lannelia.AlbumMaker.Filter.Pipe;
using Lannelia.AlbumMaker.Model;

namespace Lannelia.AlbumMaker.DataAccess
{
    /// <summary>
    /// What changed in an album, passed with each update.
    /// </summary>
    public enum AlbumUpdateType
    {
        NameChanged,
        ThemeChanged,
        RefreshLayout,
        PhotoAdded,
        PhotoChanged,
        PhotoRemoved
    }

    /// <summary>
    /// Reads and writes albums in the album file. An image belongs to an album when its catalog
    /// entry carries the album id as a tag; every write sets those tags from the album's pages.
    /// </summary>
    public sealed class AlbumDataHandler
    {
        private static AlbumDataHandler instance;

        private AlbumDataHandler() { }

        public static AlbumDataHandler Instance
        {
            get
            {
                if (instance == null)
                    instance = new AlbumDataHandler();

                return instance;
            }
        }

        /// <summary>
        /// Null for an unknown id.
        /// </summary>
        public Album SelectAlbum(String id)
        {
            Album album;
            return LoadAlbums().TryGetValue(id, out album) ? album : null;
        }

        public Dictionary<String, Album> SelectAllAlbums()
        {
            return LoadAlbums();
        }

        public void InsertAlbum(Album album)
        {
            Dictionary<String, Album> albums = LoadAlbums();
            albums.Add(album.Id, album);
            DocumentManager.SaveAlbums(albums);

            LinkImages(album.Id, album);
        }

        /// <summary>
        /// Replaces the stored album by the given one. The details name what changed (the added
        /// image ids, the changed order and image id, or the removed orders); the pages already
        /// hold the result.
        /// </summary>
        public void UpdateAlbum(String id, AlbumUpdateType type, Album album, params object[] details)
        {
            Dictionary<String, Album> albums = LoadAlbums();
            albums[id] = album;
            DocumentManager.SaveAlbums(albums);

            LinkImages(id, album);
        }

        public void DeleteAlbum(String id)
        {
            Dictionary<String, Album> albums = LoadAlbums();
            albums.Remove(id);
            DocumentManager.SaveAlbums(albums);

            LinkImages(id, null);
        }

        /// <summary>
        /// Reads the album file; DocumentManager lays it down from the bundled data when it is
        /// missing and replaces it when it can't be read.
        /// </summary>
        private static Dictionary<String, Album> LoadAlbums()
        {
            if (System.IO.File.Exists(DocumentInfo.AlbumFilePath))
            {
                try
                {
                    return new AlbumDocument().Load(DocumentInfo.AlbumFilePath);
                }
                catch (Exception)
                {
                }
            }

            return DocumentManager.LoadAlbums();
        }

        /// <summary>
        /// Reads the catalog file the same way.
        /// </summary>
        internal static Catalog LoadCatalog()
        {
            if (System.IO.File.Exists(DocumentInfo.CatalogFilePath))
            {
                try
                {
                    return new CatalogDocument().Load(DocumentInfo.CatalogFilePath);
                }
                catch (Exception)
                {
                }
            }

            return DocumentManager.LoadCatalog();
        }

        /// <summary>
        /// Tags the catalog images on the album's pages with the album id and untags the rest; a
        /// null album untags all.
        /// </summary>
        private static void LinkImages(String albumId, Album album)
        {
            HashSet<String> imageIds = new HashSet<String>();
            if (album != null)
            {
                foreach (Page page in album.Pages)
                {
                    foreach (MappingInfo info in page.MappingInfos)
                        imageIds.Add(info.ImageId);
                }
            }

            Catalog catalog = LoadCatalog();
            foreach (Image image in catalog.Images.Values)
            {
                image.Tags.Remove(albumId);

                if (imageIds.Contains(image.Id))
                    image.Tags.Add(albumId);
            }
            DocumentManager.SaveCatalog(catalog);
        }
    }

    /// <summary>
    /// Reads the album layouts (themes), frames and stickers from the layout file that
    /// DocumentManager.LoadLayout lays down from the bundled data; it is laid down here when
    /// missing.
    /// </summary>
    public sealed class LayoutDataHandler
    {
        private static LayoutDataHandler instance;

        private Layouts layouts;

        private LayoutDataHandler() { }

        public static LayoutDataHandler Instance
        {
            get
            {
                if (instance == null)
                    instance = new LayoutDataHandler();

                return instance;
            }
        }

        public Layouts SelectLayouts()
        {
            if (layouts == null)
            {
                if (System.IO.File.Exists(DocumentInfo.LayoutFilePath))
                    layouts = new LayoutDocument().Load(DocumentInfo.LayoutFilePath);
                else
                    layouts = DocumentManager.LoadLayout();
            }

            return layouts;
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unknown layout id.
        /// </summary>
        public AlbumLayout SelectAlbumLayout(String id)
        {
            return SelectLayouts().AlbumLayouts[id];
        }
    }
}
