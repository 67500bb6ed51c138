/*
 * Describes one album page: which album layout and which of its page layouts it uses, an optional
 * background override and the photo mappings.
 */
namespace Lannelia.AlbumMaker.Model
{
    using System.Collections.Generic;

    public sealed class Page
    {
        public Page(string albumLayoutId, int pageLayoutIndex)
        {
            this.AlbumLayoutId = albumLayoutId;
            this.PageLayoutIndex = pageLayoutIndex;
        }

        public string AlbumLayoutId;

        public int PageLayoutIndex;

        public string BackgroundImagePath;

        public List<MappingInfo> MappingInfos = new List<MappingInfo>();
    }
}
