/*
 * Describes an album template: id, display name, thumbnail path, the page size in layout units
 * that rendering scales from, and the page layouts that a Page selects by index.
 */
namespace Lannelia.AlbumMaker.Model
{
    using System.Collections.Generic;

    public sealed class AlbumLayout
    {
        public AlbumLayout(string id, string name, string thumbnailImagePath, double pageWidth, double pageHeight)
        {
            this.Id = id;
            this.Name = name;
            this.ThumbnailImagePath = thumbnailImagePath;
            this.PageWidth = pageWidth;
            this.PageHeight = pageHeight;
        }

        public string Id { get; private set; }

        public string Name { get; private set; }

        public string ThumbnailImagePath { get; private set; }

        public double PageWidth { get; private set; }

        public double PageHeight { get; private set; }

        public List<PageLayout> PageLayouts = new List<PageLayout>();
    }
}
