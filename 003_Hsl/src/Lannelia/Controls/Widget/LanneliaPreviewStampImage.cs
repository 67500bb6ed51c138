/*
 * Draws a stamp image preview: a filled background with a one-pixel border across the bounds, then
 * the image loaded from ImageFilePath, shrunk to fit if needed and centred inside the border.
 * Guidelines at half-pixel offsets around the bounds are pushed for the whole render so the edges
 * snap to device pixels.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using System.Windows;
using System.Windows.Media;

namespace Lannelia.Controls.Widget
{
    public class LanneliaPreviewStampImage : OwnerDrawWidget
    {
        public string ImageFilePath { get; set; }

        public LanneliaPreviewStampImage(Engine engine) : base(engine)
        {
        }

        protected override void OnRender(DrawingContext dc)
        {
            GuidelineSet guidelines = new GuidelineSet();
            guidelines.GuidelinesX.Add(this.Bounds.Left - 0.5f);
            guidelines.GuidelinesY.Add(this.Bounds.Top - 0.5f);
            guidelines.GuidelinesX.Add(this.Bounds.Right + 0.5f);
            guidelines.GuidelinesY.Add(this.Bounds.Bottom + 0.5f);
            dc.PushGuidelineSet(guidelines);
            DrawBackground(dc);
            DrawImage(dc);
            dc.Pop();
        }
        private void DrawBackground(DrawingContext dc)
        {
            var bgBrush = new SolidColorBrush(Color.FromArgb(255, 200, 219, 240));
            var borderBrush = new SolidColorBrush(Color.FromArgb(255, 180, 180, 180));
            var borderPen = new Pen(borderBrush, 1);
            dc.DrawRectangle(bgBrush, borderPen, this.Bounds);
        }
        private void DrawImage(DrawingContext dc)
        {
            // Images smaller than the area keep their natural size; only oversize ones are shrunk,
            // first by width and then by height. The area is inset 1 pixel to stay inside the
            // border. Example: a 300x150 image in a 100x100 area becomes 100x50 and moves down 25
            // to centre.
            using (Image image = new Image(this.Engine, ImageFilePath))
            if (image != null)
            {
                var rect = this.Bounds;
                if (rect.IsEmpty == true)
                    return;

                rect.Inflate(-1, -1);
                double nWidth = image.Width;
                double nHeight = image.Height;
                double nRatioX = nWidth / rect.Width;
                if (nRatioX > 1)
                {
                    nWidth = rect.Width;
                    nHeight = nHeight / nRatioX;
                }
                double nRatioY = nHeight / rect.Height;
                if (nRatioY > 1)
                {
                    nWidth = nWidth / nRatioY;
                    nHeight = rect.Height;
                }
                rect.X += (rect.Width - nWidth) / 2;
                rect.Y += (rect.Height - nHeight) / 2;
                rect.Width = nWidth;
                rect.Height = nHeight;
                dc.DrawImage(image.Source, rect);
            }
        }
    }
}
