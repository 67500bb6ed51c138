using System.Globalization;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Hsl.Util
{
    /// <summary>
    /// Thumbnails of bullet characters for the bullet lists: the character drawn in black,
    /// centred in a square of BulletImageSize pixels, in the bullet's font (System.Drawing font
    /// face) at fontSize points, or the user interface font when none is given.
    /// </summary>
    public static class BulletUtil
    {
        /// <summary>Size in points a bullet character is drawn at.</summary>
        public const double fontSize = 20d;

        /// <summary>Edge of the square thumbnail, in pixels.</summary>
        public const int BulletImageSize = 32;

        public static Talretec.Controls.Image GetBulletImage(Talretec.Controls.Engine engine, string bullet, System.Drawing.Font font)
        {
            string face = font != null ? font.FontFamily.Name : SystemFonts.MessageFontFamily.Source;
            double emSize = (font != null ? font.SizeInPoints : fontSize) * 96d / 72d;
            FormattedText text = new FormattedText(bullet ?? string.Empty, CultureInfo.CurrentUICulture, FlowDirection.LeftToRight,
                new Typeface(face), emSize, Brushes.Black);

            DrawingVisual visual = new DrawingVisual();
            using (DrawingContext dc = visual.RenderOpen())
            {
                dc.DrawText(text, new Point((BulletImageSize - text.Width) / 2, (BulletImageSize - text.Height) / 2));
            }
            RenderTargetBitmap bitmap = new RenderTargetBitmap(BulletImageSize, BulletImageSize, 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(visual);
            bitmap.Freeze();
            return new Talretec.Controls.Image(engine, bitmap);
        }
    }
}
