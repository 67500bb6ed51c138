/*
 * Defines one page design: a default background image path, the photo slots, and the stickers
 * drawn on it.
 */
namespace Lannelia.AlbumMaker.Model
{
    using System.Collections.Generic;

    public sealed class PageLayout
    {
        public string BackgroundImagePath;

        public List<ImageLayout> ImageLayouts = new List<ImageLayout>();

        public List<StickerLayout> StickerLayouts = new List<StickerLayout>();
    }
}
