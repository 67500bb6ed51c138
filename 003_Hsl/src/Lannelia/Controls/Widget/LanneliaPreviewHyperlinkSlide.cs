/*
 * Renders a slide thumbnail for PageIndex. The slide's aspect ratio from DrawPreviewIntf sets the
 * largest size that fits within the bounds less a 4-pixel margin. The image is requested at that
 * size, drawn centred, then disposed. Zero-width or zero-height bounds stop rendering before any
 * call to the interface.
 */
using Hsl.Controls.Widget;
using System.Windows;
using System.Windows.Media;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Lannelia.Controls.Widget
{
    public class LanneliaPreviewHyperlinkSlide : OwnerDrawWidget
    {
        public IHslDrawPreviewHyperlinkSlide DrawPreviewIntf { get; set; }
        public int PageIndex { get; set; } = -1;

        public LanneliaPreviewHyperlinkSlide(Engine engine) : base(engine)
        {
            this.PageIndex = -1;
            this.DrawPreviewIntf = null;
            this.Impl.SnapsToDevicePixels = true;
        }

        protected override void OnRender(DrawingContext dc)
        {
            if (DrawPreviewIntf != null)
            {
                if (this.Bounds.Width == 0 || this.Bounds.Height == 0)
                    return;

                double ratio = DrawPreviewIntf.GetPageRatio();
                Rect rect = this.Bounds;
                rect.Inflate(-4, -4);
                double width = rect.Width;
                // GetPageRatio is used as height over width. Example: bounds of 208x108 leave
                // 200x100; ratio 0.75 gives a height of 150, so the size scales to 133.3x100. The
                // Inflate below then trims 33.3 from each side to centre it.
                double height = width * ratio;
                if (height > rect.Height)
                {
                    double r = rect.Height / height;
                    width = width * r;
                    height = rect.Height;
                }
                Image image = DrawPreviewIntf.GetPageImage(PageIndex, width, height);
                if (image != null)
                {
                    rect.Inflate((width - rect.Width) / 2, (height - rect.Height) / 2);
                    dc.DrawImage(image.Source, rect);
                    image.Dispose();
                    image = null;
                }
            }
        }
    }
}
