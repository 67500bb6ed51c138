/*
 * Places one sticker, named by StickerId, at a position, size and angle.
 */
namespace Lannelia.AlbumMaker.Model
{
    public sealed class StickerLayout
    {
        public StickerLayout(LayoutInfo layoutInfo)
        {
            this.LayoutInfo = layoutInfo;
        }

        public LayoutInfo LayoutInfo;

        public string StickerId;
    }
}
