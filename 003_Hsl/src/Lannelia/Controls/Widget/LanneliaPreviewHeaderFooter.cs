/*
 * Renders a header and footer preview. ActiveIndex and the four flags for header, footer, slide
 * number and date or time are passed to DrawPreviewIntf. The returned image is scaled to fit and
 * framed with a one-pixel border whose brush comes from the skin, then disposed after drawing.
 */
using Hsl.Controls.Widget;
using System.Windows;
using System.Windows.Media;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Lannelia.Controls.Widget
{
    public class LanneliaPreviewHeaderFooter : OwnerDrawWidget
    {
        public IHslDrawPreviewHeaderFooter DrawPreviewIntf { get; set; }
        public int ActiveIndex { get; set; } = -1;
        public bool IsHeader { get; set; } = false;
        public bool IsFooter { get; set; } = false;
        public bool IsSlideNum { get; set; } = false;
        public bool IsDateTime { get; set; } = false;

        public LanneliaPreviewHeaderFooter(Engine engine) : base(engine)
        {
            this.ActiveIndex = -1;
            this.IsHeader = false;
            this.IsFooter = false;
            this.IsSlideNum = false;
            this.IsDateTime = false;
            this.DrawPreviewIntf = null;
        }

        protected override void OnRender(DrawingContext dc)
        {
            var bound = this.Bounds;
            Image image = null;
            if (DrawPreviewIntf != null)
            {
                image = DrawPreviewIntf.GetPageImage(ActiveIndex, this.Bounds.Width, this.Bounds.Height, IsHeader, IsFooter, IsSlideNum, IsDateTime);
            }
            if (image != null)
            {
                double width = image.Width;
                double height = image.Height;
                // Fits by width, or by height when the width fit is too tall, but unlike the other
                // previews the result is not centred; it stays at the top-left of the bounds.
                // Example: a 200x300 image in 100x100 bounds gives height 150, so it refits to
                // 66.7x100 at the original X.
                double ratioX = width / bound.Width;
                double newHeight = height / ratioX;

                if (newHeight > bound.Height)
                {
                    ratioX = newHeight / bound.Height;
                    bound.Width = bound.Width / ratioX;
                }
                else
                {
                    bound.Height = newHeight;
                }

                bound.Inflate(-2, -2);//外边框有阴影
                dc.DrawImage(image.Source, bound);
                // Restores the size before DrawBorder, so the frame lies 2 pixels outside the
                // drawn image on each side.
                bound.Inflate(2, 2);
                DrawBorder(dc, bound);
                image.Dispose();
                image = null;
            }
        }
        private void DrawBorder(DrawingContext dc, Rect rect)
        {
            var border = new Pen(LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["_Border.Border.Default"] as Brush, 1);
            if (border.CanFreeze) border.Freeze();
            dc.DrawRectangle(null, border, rect);
        }
    }
}
