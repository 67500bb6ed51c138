/*
 * Loads and saves the catalog, album and layout data files at the fixed DocumentInfo paths, each
 * through one shared static document object. The catalog and album loaders create a missing file
 * from its embedded template. If Load then throws, they show an error box, keep the damaged file
 * as a copy with a GUID added to its name, recreate the file from the template and load that
 * instead. LoadLayout rewrites the layout file from the template on every call.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using Talretec.Base.Type;
using Lannelia.AlbumMaker.Model;

namespace Lannelia.AlbumMaker.Filter.Pipe
{
    public class DocumentManager
    {
        private static CatalogDocument catalogDocument = new CatalogDocument();
        private static AlbumDocument albumDocument = new AlbumDocument();
        private static LayoutDocument layoutDocument = new LayoutDocument();

        public static Catalog LoadCatalog()
        {
            Catalog catalog = null;

            if (!System.IO.File.Exists(DocumentInfo.CatalogFilePath))
                catalogDocument.Create(DocumentInfo.CatalogFilePath);

            try
            {
                catalog = catalogDocument.Load(DocumentInfo.CatalogFilePath);
            }
            catch
            {
                MessageBox.Show("사진목록 데이터가 손상되었습니다. 데이터가 초기화됩니다.", "Drameza Album Maker", MessageBoxButton.OK, MessageBoxImage.Error);

                // Example: Catalog.xml is copied to Catalog-<guid>.xml, so repeated failures never
                // overwrite an earlier copy. If loading the fresh template also throws, that
                // exception reaches the caller.
                System.IO.File.Copy(DocumentInfo.CatalogFilePath, DocumentInfo.CatalogFilePath.Replace(".xml", "") + "-" + Guid.NewGuid().ToString() + ".xml");
                System.IO.File.Delete(DocumentInfo.CatalogFilePath);
                catalogDocument.Create(DocumentInfo.CatalogFilePath);
                catalog = catalogDocument.Load(DocumentInfo.CatalogFilePath);
            }

            return catalog;
        }

        public static Dictionary<String, Album> LoadAlbums()
        {
            Dictionary<String, Album> albums = null;

            if (!System.IO.File.Exists(DocumentInfo.AlbumFilePath))
                albumDocument.Create(DocumentInfo.AlbumFilePath);

            try
            {
                albums = albumDocument.Load(DocumentInfo.AlbumFilePath);
            }
            catch
            {
                MessageBox.Show("앨범 데이터가 손상되었습니다. 데이터가 초기화됩니다.", "Drameza Album Maker", MessageBoxButton.OK, MessageBoxImage.Error);

                // Uses the same recovery as LoadCatalog, here for Album.xml.
                System.IO.File.Copy(DocumentInfo.AlbumFilePath, DocumentInfo.AlbumFilePath.Replace(".xml", "") + "-" + Guid.NewGuid().ToString() + ".xml");
                System.IO.File.Delete(DocumentInfo.AlbumFilePath);
                albumDocument.Create(DocumentInfo.AlbumFilePath);
                albums = albumDocument.Load(DocumentInfo.AlbumFilePath);
            }

            return albums;
        }

        public static Layouts LoadLayout()
        {
            // The layout file on disk is overwritten from the embedded resource before each load,
            // so changes made to the file are not kept.
            layoutDocument.Create(DocumentInfo.LayoutFilePath);
            return layoutDocument.Load(DocumentInfo.LayoutFilePath);
        }

        public static void SaveCatalog(Catalog catalog)
        {
            Debug.AssertThrow(catalog != null, ErrorCode.E_INVALIDARG);

            // Always writes to the default catalog path through the one-argument Save, as
            // SaveAlbums does for albums.
            catalogDocument.Save(catalog);
        }

        public static void SaveAlbums(Dictionary<String, Album> albums)
        {
            Debug.AssertThrow(albums != null, ErrorCode.E_INVALIDARG);

            albumDocument.Save(albums);
        }

    }
}
