/*
 * Groups the frame, sticker and album layout definitions, each keyed by id, that page drawing
 * looks up while rendering.
 */
namespace Lannelia.AlbumMaker.Model
{
    using System.Collections.Generic;

    public sealed class Layouts
    {
        public Dictionary<string, FrameImage> FrameImages = new Dictionary<string, FrameImage>();

        public Dictionary<string, StickerImage> StickerImages = new Dictionary<string, StickerImage>();

        public Dictionary<string, AlbumLayout> AlbumLayouts = new Dictionary<string, AlbumLayout>();
    }
}
