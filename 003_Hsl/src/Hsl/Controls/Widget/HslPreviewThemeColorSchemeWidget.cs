/*
 * Paints a color-scheme preview card straight into a drawing context. It draws a translucent
 * background, a bold sample line, an underlined link sample, an accent circle near the top right
 * and a row of six accent swatches along the bottom. Every brush comes from GetBrush, which picks
 * a slot of the assigned ColorSchemeRef and swaps the light and dark slots when IsDark is set, so
 * one layout previews both variants. Drawing order matters, because later shapes paint over the
 * background.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Media;

using Talretec.Controls;
using Talretec.Controls.Widgets;


namespace Hsl.Controls.Widget
{
    /// <summary>
    /// Color scheme
    /// </summary>
    public class HslPreviewThemeColorSchemeWidget : Talretec.Controls.Widgets.OwnerDrawWidget
    {
        #region Property
        /// <summary>
        /// 是否是黑色背景
        /// </summary>
        public bool IsDark { get; set; }

        /// <summary>
        /// 主体色
        /// </summary>
        public ColorScheme ColorSchemeRef { get; set; }

        #endregion Property

        #region Constructor

        public HslPreviewThemeColorSchemeWidget(Engine engine)
            : base(engine)
        {
            IsDark = false;
        }

        #endregion Constructor

        /// <summary>
        /// Every step except the swatch outlines indexes ColorSchemeRef without a null check, so
        /// ColorSchemeRef has to be assigned before the widget renders.
        /// </summary>
        protected override void OnRender(DrawingContext dc)
        {
            // Draw background
            DrawBackground(dc);

            // Draw main text
            DrawText(dc);

            // Draw hyperlink text
            DrawHyperlink(dc);

            // Draw ellipse
            DrawEllipse(dc);

            // Draw colors
            for (ColorSchemeStyle style = ColorSchemeStyle.Accent1; style <= ColorSchemeStyle.Accent6; ++style)
                DrawColor(dc, style);
        }

        /// <summary>
        /// Returns a new SolidColorBrush on every call, so a caller can change its Opacity without
        /// affecting other drawings. An unlisted type falls through with white.
        /// </summary>
        private Brush GetBrush(BrushType type)
        {
            Color color = System.Windows.Media.Colors.White;
            switch (type)
            {
                case BrushType.Background:
                    // A light scheme uses Light1 for the background and Dark1 for the text. A dark
                    // scheme uses Dark2 for the background and Light2 for the text.
                    if (IsDark)
                        color = ColorSchemeRef[ColorSchemeStyle.Dark2];
                    else
                        color = ColorSchemeRef[ColorSchemeStyle.Light1];
                    break;

                case BrushType.Text:
                    if (IsDark)
                        color = ColorSchemeRef[ColorSchemeStyle.Light2];
                    else
                        color = ColorSchemeRef[ColorSchemeStyle.Dark1];
                    break;

                case BrushType.Hyperlink:
                    color = ColorSchemeRef[ColorSchemeStyle.Hyperlink];
                    break;

                case BrushType.Ellipse:
                    color = ColorSchemeRef[ColorSchemeStyle.Accent1];
                    break;

                case BrushType.ColorRect:
                    // Swatch outlines contrast with the background choice: white on dark, black on
                    // light.
                    if (IsDark)
                        color = System.Windows.Media.Colors.White;
                    else
                        color = System.Windows.Media.Colors.Black;
                    break;
            }

            return new SolidColorBrush(color);
        }

        private void DrawBackground(DrawingContext dc)
        {
            Brush brush = GetBrush(BrushType.Background);
            // At 90% opacity, whatever lies under the widget shows faintly through the background.
            brush.Opacity = 0.9;
            dc.DrawRectangle(brush, null, this.Bounds);
        }

        private void DrawText(DrawingContext dc)
        {
            // Get text and format
            string text = Engine.StringManager.GetString("IDS_PreviewContent");
            CultureInfo culture = new CultureInfo("en-us");
            FlowDirection direction = System.Windows.FlowDirection.LeftToRight;
            // The font family name is read from a string resource, so it can vary with
            // localization. The culture passed to FormattedText stays en-us whatever the UI
            // language.
            Typeface typeface = new Typeface(Engine.StringManager.GetString("IDS_ColorSetGroupPickerDefaultFont"));
            double emSize = 17;
            Brush foreground = GetBrush(BrushType.Text);

            FormattedText formatedText = new FormattedText(text, culture, direction, typeface, emSize, foreground, CoordinateUtil.PixelsPerDip);
            formatedText.SetFontWeight(FontWeights.Bold);

            // Get origin point
            Size textOffset = new Size(12, 14);
            Point origin = new Point(Bounds.Left + textOffset.Width, Bounds.Top + textOffset.Height);

            dc.DrawText(formatedText, origin);
        }

        private void DrawHyperlink(DrawingContext dc)
        {
            // Get text and format
            string text = Engine.StringManager.GetString("IDS_Hyperlink");
            CultureInfo culture = new CultureInfo("en-us");
            FlowDirection direction = System.Windows.FlowDirection.LeftToRight;
            Typeface typeface = new Typeface(Engine.StringManager.GetString("IDS_ColorSetGroupPickerDefaultFont"));
            double emSize = 12;
            Brush foreground = GetBrush(BrushType.Hyperlink);
            TextDecoration decoration = new TextDecoration();
            decoration.Location = TextDecorationLocation.Underline;
            // A PenOffset of 1 moves the underline one unit below its default position.
            decoration.PenOffset = 1;

            FormattedText formatedText = new FormattedText(text, culture, direction, typeface, emSize, foreground, CoordinateUtil.PixelsPerDip);
            formatedText.SetTextDecorations(new TextDecorationCollection() { decoration });

            // Get origin point
            Size textOffset = new Size(12, 37);
            Point origin = new Point(Bounds.Left + textOffset.Width, Bounds.Top + textOffset.Height);

            dc.DrawText(formatedText, origin);
        }

        private void DrawEllipse(DrawingContext dc)
        {
            double width = 19d;
            double xOffset = 10d;
            double yOffset = 14d;

            Brush fill = GetBrush(BrushType.Ellipse);
            Pen pen = new Pen(new SolidColorBrush(System.Windows.Media.Colors.Black) { Opacity = 0.5 }, 1);

            // WPF DrawEllipse takes this point as the center, and both radii are 19. The circle
            // therefore covers from 48 to 10 units left of the right edge and from 14 to 52 units
            // below the top.
            Point topLeft = new Point(Bounds.Right - xOffset - width, Bounds.Top + yOffset + width);
            dc.DrawEllipse(fill, pen, topLeft, width, width);
        }

        private void DrawColor(DrawingContext dc, ColorSchemeStyle style)
        {
            SolidColorBrush brush = new SolidColorBrush(ColorSchemeRef[style]);
            Pen pen = new Pen(GetBrush(BrushType.ColorRect), 1);

            Rect rect = GetDrawStyleRect(style);
            // Shifting by half a unit makes the 1-unit outline fall on whole device pixels instead
            // of blurring across two, at the default 96 DPI.
            rect.Offset(0.5, 0.5);

            dc.DrawRectangle(brush, pen, rect);
        }

        private Rect GetDrawStyleRect(ColorSchemeStyle style)
        {
            // Draw color rect
            const double GAP = 2;
            const double xOffset = 10;
            const double yOffset = 10;
            const double height = 14;
            const double width = 20;

            // The two corners span from Left+10, Bottom-24 to Right-10, Bottom-14. Rect normalizes
            // them, and only the left and top of this band are used below.
            Point topLeft = new Point(Bounds.Left + xOffset, Bounds.Bottom - height - yOffset);
            Point topRight = new Point(Bounds.Right - yOffset, Bounds.Bottom - height);
            Rect colorRangeRect = new Rect(topLeft, topRight);

            int index = (int)style - (int)ColorSchemeStyle.Accent1;
            // Swatches step 22 units apart (20 wide plus a gap of 2) and are 10 tall. For Accent3,
            // index 2 gives a swatch from Left+54 to Left+74, and the six swatches together end at
            // Left+140.
            Point rectTopLeft = new Point(colorRangeRect.Left + (width + GAP) * index, colorRangeRect.Top);
            Point rectTopRight = new Point(rectTopLeft.X + width, rectTopLeft.Y + yOffset);
            return new Rect(rectTopLeft, rectTopRight);
        }

        #region Inner Enum
        enum BrushType
        {
            Text,
            Hyperlink,
            Background,
            Ellipse,
            ColorRect
        }
        #endregion Inner Enum
    }
}
