/*
 * Describes a frame picture by id and source path, with margins that extend the drawn frame beyond
 * its photo slot on each side.
 */
namespace Lannelia.AlbumMaker.Model
{
    public sealed class FrameImage
    {
        public FrameImage(string id, string sourcePath)
        {
            this.Id = id;
            this.SourcePath = sourcePath;
        }

        public string Id { get; private set; }

        public string SourcePath { get; private set; }

        public double LeftMargin;

        public double TopMargin;

        public double RightMargin;

        public double BottomMargin;
    }
}
