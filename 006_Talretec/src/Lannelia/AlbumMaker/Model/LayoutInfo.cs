/*
 * Holds a placement rectangle, a rotation angle in degrees and a flag; when IsRelative is set,
 * DrawAlbumImage treats each value as a factor on the slot's own value.
 */
namespace Lannelia.AlbumMaker.Model
{
    public sealed class LayoutInfo
    {
        public LayoutInfo(double x, double y, double width, double height, double angle, bool isRelative)
        {
            this.X = x;
            this.Y = y;
            this.Width = width;
            this.Height = height;
            this.Angle = angle;

            this.IsRelative = isRelative;
        }

        public double X;

        public double Y;

        public double Width;

        public double Height;

        public double Angle;

        public bool IsRelative;
    }
}
