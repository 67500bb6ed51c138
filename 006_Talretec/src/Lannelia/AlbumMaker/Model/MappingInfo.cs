/*
 * Places one catalog image into a page-layout slot by index, and can override that slot's
 * placement and frame through ImageLayout.
 */
namespace Lannelia.AlbumMaker.Model
{
    public sealed class MappingInfo
    {
        public MappingInfo(int layoutIndex, string imageId)
        {
            this.LayoutIndex = layoutIndex;
            this.ImageId = imageId;
        }

        public int LayoutIndex { get; set; }

        public string ImageId { get; set; }

        public ImageLayout ImageLayout;
    }
}
