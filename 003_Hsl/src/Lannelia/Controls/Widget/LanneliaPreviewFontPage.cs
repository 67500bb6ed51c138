/*
 * Draws a font preview page from DrawPreviewIntf, stretched to the same bounds it was requested
 * for with no aspect correction. The image is disposed after each render.
 */
using Hsl.Controls.Widget;
using System.Windows;
using System.Windows.Media;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Lannelia.Controls.Widget
{
    public class LanneliaPreviewFontPage : OwnerDrawWidget
    {
        public IHslDrawPreviewFontPage DrawPreviewIntf { get; set; }

        public LanneliaPreviewFontPage(Engine engine) : base(engine)
        {
            this.DrawPreviewIntf = null;
        }

        protected override void OnRender(DrawingContext dc)
        {
            if (DrawPreviewIntf != null)
            {
                var image = DrawPreviewIntf.GetPageImage(this.Bounds.Width, this.Bounds.Height);
                if (image != null)
                {
                    dc.DrawImage(image.Source, this.Bounds);
                    image.Dispose();
                    image = null;
                }
            }
        }
    }
}
