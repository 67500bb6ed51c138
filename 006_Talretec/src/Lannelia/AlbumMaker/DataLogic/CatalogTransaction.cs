using System;
using System.Collections.Generic;
using Lannelia.AlbumMaker.Filter.Pipe;
using Lannelia.AlbumMaker.Model;

namespace Lannelia.AlbumMaker.DataLogic
{
    /// <summary>
    /// The photo catalog: images are found by id or file path, and an album's images are those
    /// tagged with its id.
    /// </summary>
    public sealed class CatalogTransaction
    {
        private static CatalogTransaction instance;

        private CatalogTransaction() { }

        public static CatalogTransaction Instance
        {
            get
            {
                if (instance == null)
                    instance = new CatalogTransaction();

                return instance;
            }
        }

        public Catalog GetCatalog()
        {
            return DataAccess.AlbumDataHandler.LoadCatalog();
        }

        /// <summary>
        /// The image with this id, else the first whose file path is this; null when none.
        /// </summary>
        public Image GetImage(String idOrPath)
        {
            Catalog catalog = GetCatalog();

            Image image;
            if (catalog.Images.TryGetValue(idOrPath, out image))
                return image;

            foreach (Image item in catalog.Images.Values)
            {
                if (idOrPath.Equals(item.Path) || idOrPath.Equals(item.SourcePath))
                    return item;
            }

            return null;
        }

        /// <summary>
        /// Adds the file to the catalog under a new id and returns the id.
        /// </summary>
        public String AddImage(String path)
        {
            Catalog catalog = GetCatalog();
            Image image = new Image(Guid.NewGuid().ToString(), path);
            catalog.Images.Add(image.Id, image);
            DocumentManager.SaveCatalog(catalog);

            return image.Id;
        }

        /// <summary>
        /// Null for an id the catalog doesn't hold.
        /// </summary>
        public String GetImagePath(String id)
        {
            Image image;
            return GetCatalog().Images.TryGetValue(id, out image) ? image.Path : null;
        }

        /// <summary>
        /// The album's images in catalog order.
        /// </summary>
        public IList<Image> GetImages(String albumId)
        {
            List<Image> images = new List<Image>();
            foreach (Image image in GetCatalog().Images.Values)
            {
                if (image.Tags.Contains(albumId))
                    images.Add(image);
            }

            return images;
        }
    }

    /// <summary>
    /// The album layouts (themes) with their frames and stickers.
    /// </summary>
    public sealed class LayoutTransaction
    {
        private static LayoutTransaction instance;

        private LayoutTransaction() { }

        public static LayoutTransaction Instance
        {
            get
            {
                if (instance == null)
                    instance = new LayoutTransaction();

                return instance;
            }
        }

        public Layouts GetLayouts()
        {
            return DataAccess.LayoutDataHandler.Instance.SelectLayouts();
        }

        public AlbumLayout GetAlbumLayout(String id)
        {
            return DataAccess.LayoutDataHandler.Instance.SelectAlbumLayout(id);
        }

        public FrameImage GetFrameImage(String id)
        {
            return GetLayouts().FrameImages[id];
        }
    }
}
