using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Talretec.Presenter
{
    /// <summary>
    /// The pixels of an image, or of a rectangle of one, as 32-bit BGRA (straight alpha, 4 bytes a
    /// pixel, rows of Stride bytes), so icons can be cut out of image strips and recoloured.
    /// </summary>
    public sealed class Pixels
    {
        public Pixels(int width, int height, double dpiX, double dpiY)
        {
            Width = width;
            Height = height;
            DpiX = dpiX;
            DpiY = dpiY;
            Stride = width * 4;
            Data = new byte[Stride * height];
        }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public int Stride { get; private set; }

        public double DpiX { get; private set; }

        public double DpiY { get; private set; }

        public byte[] Data { get; private set; }
    }

    public static class PixelsUtil
    {
        public static Pixels BitmapSourceToPixels(BitmapSource source)
        {
            return BitmapSourceToPixels(source, new Int32Rect(0, 0, source.PixelWidth, source.PixelHeight));
        }

        /// <summary>
        /// The pixels of the rectangle (in pixels of the source), which must lie inside the source.
        /// </summary>
        public static Pixels BitmapSourceToPixels(BitmapSource source, Int32Rect rect)
        {
            BitmapSource bgra = source.Format == PixelFormats.Bgra32 ? source : new FormatConvertedBitmap(source, PixelFormats.Bgra32, null, 0);
            Pixels pixels = new Pixels(rect.Width, rect.Height, source.DpiX, source.DpiY);
            bgra.CopyPixels(rect, pixels.Data, pixels.Stride, 0);
            return pixels;
        }

        /// <summary>
        /// A frozen bitmap of the pixels, at their DPI.
        /// </summary>
        public static BitmapSource PixelsToBitmapSource(Pixels pixels)
        {
            BitmapSource bitmap = BitmapSource.Create(pixels.Width, pixels.Height, pixels.DpiX, pixels.DpiY, PixelFormats.Bgra32, null, pixels.Data, pixels.Stride);
            bitmap.Freeze();
            return bitmap;
        }
    }

    /// <summary>
    /// Recolours an image to one colour, keeping each pixel's alpha: the grey icons of the dark
    /// skin are made this way.
    /// </summary>
    public static class TintColor
    {
        public static void Apply(Pixels pixels, byte r, byte g, byte b)
        {
            byte[] data = pixels.Data;
            for (int i = 0; i + 3 < data.Length; i += 4)
            {
                data[i] = b;
                data[i + 1] = g;
                data[i + 2] = r;
            }
        }
    }
}
