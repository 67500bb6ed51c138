/*
 * Draws an album page preview, obtained from DrawPreviewIntf by AlbumId and PageIndex. The image
 * is scaled to fit inside the widget with its aspect ratio kept, and centred along the axis that
 * has spare room. Nothing is drawn until DrawPreviewIntf is set, or when it returns no image.
 */
using Hsl.Controls.Widget;
using System.Windows;
using System.Windows.Media;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Lannelia.Controls.Widget
{
    public class LanneliaPreviewAlbum : OwnerDrawWidget
    {
        public IHslPreviewAlbum DrawPreviewIntf { get; set; }
        public int PageIndex { get; set; } = -1;
        public string AlbumId { get; set; }

        public LanneliaPreviewAlbum(Engine engine) : base(engine)
        {
            this.PageIndex = -1;
            this.DrawPreviewIntf = null;
        }

        protected override void OnRender(DrawingContext dc)
        {
            if (DrawPreviewIntf != null)
            {
                var image = DrawPreviewIntf.GetPageImage(AlbumId, PageIndex, this.Bounds.Width, this.Bounds.Height);
                if (image != null)
                {
                    var src = this.Bounds;
                    int width = image.PixelWidth;
                    int height = image.PixelHeight;
                    // Fits by width first; if that makes the image too tall, it refits by height.
                    // Example: a 600x800 image in 400x400 bounds gives ratio 1.5 and height 533.3.
                    // It refits to 300 wide, centred by moving X 50.
                    double ratioX = width / src.Width;
                    double newHeight = height / ratioX;
                    if (newHeight > src.Height)
                    {
                        ratioX = newHeight / src.Height;
                        double newWidth = src.Width / ratioX;
                        src.X += (src.Width - newWidth) / 2;
                        src.Width = newWidth;
                    }
                    else
                    {
                        src.Y += (src.Height - newHeight) / 2;
                        src.Height = newHeight;
                    }
                    dc.DrawImage(image, src);
                }
            }
        }
    }
}
