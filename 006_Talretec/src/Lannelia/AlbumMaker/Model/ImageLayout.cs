/*
 * Pairs a placement with an optional frame image id, used for page-layout slots and for per-photo
 * overrides.
 */
namespace Lannelia.AlbumMaker.Model
{
    public sealed class ImageLayout
    {
        public ImageLayout(LayoutInfo layoutInfo)
        {
            this.LayoutInfo = layoutInfo;
        }

        public LayoutInfo LayoutInfo;

        public string FrameImageId;
    }
}
