namespace Talretec.Base.Type
{
    /// <summary>
    /// A position in logical units.
    /// </summary>
    public sealed class Point
    {
        public int X { get; set; }

        public int Y { get; set; }

        private Point(int x, int y)
        {
            X = x;
            Y = y;
        }

        public static Point Create(int x, int y)
        {
            return new Point(x, y);
        }
    }

    /// <summary>
    /// An extent in logical units, named after DrawingML's cx and cy.
    /// </summary>
    public sealed class Size
    {
        public int CX { get; set; }

        public int CY { get; set; }

        private Size(int cx, int cy)
        {
            CX = cx;
            CY = cy;
        }

        public static Size Create(int cx, int cy)
        {
            return new Size(cx, cy);
        }
    }

    /// <summary>
    /// A rectangle in logical units. Width and Height may be negative until Normalize is called.
    /// </summary>
    public sealed class Rect
    {
        public int X { get; set; }

        public int Y { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        private Rect(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public static Rect Create(int x, int y, int width, int height)
        {
            return new Rect(x, y, width, height);
        }

        public Rect Clone()
        {
            return new Rect(X, Y, Width, Height);
        }

        /// <summary>
        /// Moves the origin to the top-left corner so that width and height are not negative.
        /// </summary>
        public void Normalize()
        {
            if (Width < 0)
            {
                X += Width;
                Width = -Width;
            }

            if (Height < 0)
            {
                Y += Height;
                Height = -Height;
            }
        }
    }
}
