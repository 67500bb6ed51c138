/*
 * Draws a template preview: a light gray panel with a 1-pixel border and, when Image is set, the
 * image scaled to fit within 186 by 186 and centered. The dialog sets Image and then calls
 * InvalidateVisual to redraw.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using System.Windows;
using System.Windows.Media;

namespace Hword.Dlg
{
    public sealed class FileTemplateDlgPreview : OwnerDrawWidget
    {
        public Image Image;

        private Rect rectBounds;
        private Pen basePen;
        private Brush baseBrush;

        public FileTemplateDlgPreview(Engine engine) : base(engine)
        {
            basePen = new Pen(new SolidColorBrush(Color.FromRgb(204, 204, 204)), 1);
            baseBrush = new SolidColorBrush(Color.FromRgb(245, 245, 245));

            rectBounds = new Rect(0, 0, 0, 0);
        }

        protected override void OnRender(DrawingContext dc)
        {
            // The 0.5 offsets put the 1-pixel border on pixel centers so that it renders as a
            // sharp line. The same is done for the image frame below.
            rectBounds.X = 0.5;
            rectBounds.Y = 0.5;
            rectBounds.Width = Bounds.Width;
            rectBounds.Height = Bounds.Height;

            dc.DrawRectangle(baseBrush, basePen, rectBounds);

            if (Image != null)
            {
                double imgWidth = Image.Width;
                double imgHeight = Image.Height;

                //가로가 길면 가로 기준으로 비율을 맞춘다
                if ((imgWidth >= imgHeight) && (imgWidth > 186))
                {
                    // For example, 372 x 248 becomes 186 x 124. An image with equal sides is
                    // scaled here as well.
                    imgHeight = ((imgHeight * 186) / imgWidth);
                    imgWidth = 186;
                }


                //세로가 길면 세로 기준으로 비율을 맞춘다
                if ((imgHeight > imgWidth) && (imgHeight > 186))
                {
                    imgWidth = ((imgWidth * 186) / imgHeight);
                    imgHeight = 186;
                }
                
                // The image is centered on whole pixels. For example, a width of 93 in a 200-wide
                // box gives X = Math.Round(53.5) = 54.
                rectBounds.X = Math.Round((Bounds.Width - imgWidth) / 2);
                rectBounds.Y = Math.Round((Bounds.Height - imgHeight) / 2);
                rectBounds.Width = imgWidth;
                rectBounds.Height = imgHeight;
                dc.DrawImage(Image.Source, rectBounds);

                rectBounds.X = Math.Round((Bounds.Width - imgWidth) / 2) + 0.5;
                rectBounds.Y = Math.Round((Bounds.Height - imgHeight) / 2) + 0.5;
                dc.DrawRectangle(null, basePen, rectBounds);
            }
        }
    }
}
