/*
 * Renders a small preview image of a colour scheme: a bordered background in the scheme's window
 * colour, a bold sample character in its text colour, and a row of square swatches, one per editor
 * style from Editor_Text through Editor_GuidingLines. GetBitmap draws everything into one
 * DrawingVisual through RenderScheme, which calls DrawBackground, then DrawText, then DrawRect for
 * each style. The visual is then rasterised into a frozen 126×26 bitmap.
 */
namespace Hsl.Controls.Widget
{
    using Talretec.Controls;
    using Talretec.Controls.Manager;
    using Talretec.Controls.Widgets;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    public static class HslColorSchemeImage
    {
        /// <summary>
        /// Returns a frozen bitmap so the image is read-only and can be shared across threads; the
        /// fixed 96 dpi makes one drawing unit equal one pixel.
        /// </summary>
        public static BitmapSource GetBitmap(StringManager stringManager, ColorScheme colorScheme)
        {
            var drawingVisual = new DrawingVisual();

            var bitmapWidth = 126;
            var bitmapHeight = 26;

            var dpi = 96.0;
            var rect = new Rect(0, 0, bitmapWidth, bitmapHeight);

            // The drawing context must be closed, here by the using block, before the visual is
            // rendered, or its content is not committed.
            using (var dc = drawingVisual.RenderOpen())
            {
                RenderScheme(stringManager, dc, colorScheme, rect);
            }

            var renderBitmap = new RenderTargetBitmap(bitmapWidth, bitmapHeight, dpi, dpi, PixelFormats.Default);
            renderBitmap.Render(drawingVisual);

            if (renderBitmap.CanFreeze)
            {
                renderBitmap.Freeze();
            }

            return renderBitmap;
        }

        private static void RenderScheme(StringManager stringManager, DrawingContext dc, ColorScheme colorScheme, Rect rect)
        {
            DrawBackground(dc, colorScheme[ColorSchemeStyle.View_Window], rect);
            DrawText(stringManager, dc, colorScheme[ColorSchemeStyle.View_Text], rect);

            var margin = new Size(6.0, 6.0);
            var textMarin = 16;

            // The swatch area is inset 6 on each side, plus another 6 and 16 on the left to clear
            // the sample character: in the 126×26 rect it runs from (28, 6) to (120, 20), so it is
            // 14 high.
            var start = new Point(rect.Left + margin.Width * 2 + textMarin, rect.Top + margin.Height);
            var end = new Point(rect.Right - margin.Width, rect.Bottom - margin.Height);

            var rectScheme = new Rect(start, end);
            for (var item = ColorSchemeStyle.Editor_Text; item <= ColorSchemeStyle.Editor_GuidingLines; item++)
            {
                // The index is the style's offset from Editor_Text, so the first swatch sits at
                // the area's left edge.
                DrawRect(dc, colorScheme[item], rectScheme, (int)item - (int)ColorSchemeStyle.Editor_Text);
            }
        }

        private static void DrawBackground(DrawingContext dc, System.Windows.Media.Color brushColor, Rect rect)
        {
            var borderPen = new Pen(new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 180, 180, 180)), 1.0);
            borderPen.Freeze();

            var backgroundBrush = new SolidColorBrush(brushColor);
            // The window colour is drawn slightly translucent inside a gray 1-pixel border.
            backgroundBrush.Opacity = 0.9;
            backgroundBrush.Freeze();

            dc.DrawRectangle(backgroundBrush, borderPen, rect);
        }

        private static void DrawText(StringManager stringManager, DrawingContext dc, System.Windows.Media.Color brushColor, Rect rect)
        {
            var defaultChar = stringManager.GetString("IDS_ColorSetGroupPickerDefaultChar", false);
            var cultureInfo = new CultureInfo("en-us");
            var fs = FlowDirection.LeftToRight;
            var tf = new Typeface(stringManager.GetString("IDS_ColorSetGroupPickerDefaultFont", false));
            var size = 16.0;
            var brush = new SolidColorBrush(brushColor);

            var text = new FormattedText(defaultChar, cultureInfo, fs, tf, size, brush, CoordinateUtil.PixelsPerDip);
            text.SetFontWeight(FontWeights.Bold);

            var padding = new Size(6.0, 4.0);
            var point = new Point(rect.Left + padding.Width, rect.Top + padding.Height);
            dc.DrawText(text, point);
        }

        private static void DrawRect(DrawingContext dc, System.Windows.Media.Color brushColor, Rect rect, int index)
        {
            var gaps = 1;
            var rectWidth = 14.0;
            // Swatches are 14 square with a gap of 1, so index n starts 15n to the right of
            // rect.Left: with Left at 28, index 2 starts at 58. Only Left and Top of rect are
            // used, so its width does not limit the row.
            var start = new Point(rect.Left + (rectWidth + gaps) * index, rect.Top);

            var rectScheme = new Rect(start, new Size(rectWidth, rectWidth));
            var brush = new SolidColorBrush(brushColor);
            brush.Freeze();

            dc.DrawRectangle(brush, null, rectScheme);
        }
    }
}
