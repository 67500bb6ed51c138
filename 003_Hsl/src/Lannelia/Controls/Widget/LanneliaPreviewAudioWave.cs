/*
 * Draws an audio waveform image from DrawPreviewIntf, requested at the widget's size truncated to
 * whole pixels. The image is scaled to fit with its aspect ratio kept and centred. It is disposed
 * right after drawing, so each render asks for a new one.
 */
using Hsl.Controls.Widget;
using System.Windows;
using System.Windows.Media;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Lannelia.Controls.Widget
{
    public class LanneliaPreviewAudioWave : OwnerDrawWidget
    {
        public IHslDrawPreviewAudioWave DrawPreviewIntf { get; set; }

        public LanneliaPreviewAudioWave(Engine engine) : base(engine)
        {
            this.DrawPreviewIntf = null;
        }

        protected override void OnRender(DrawingContext dc)
        {
            if (DrawPreviewIntf != null)
            {
                var image = DrawPreviewIntf.GetWaveImage((int)this.Bounds.Width, (int)this.Bounds.Height);
                if (image != null)
                {
                    var src = this.Bounds;
                    double width = image.Width;
                    double height = image.Height;
                    // Example: an 800x200 image in 400x300 bounds gives ratio 2 and height 100,
                    // which fits. It is drawn 400x100 with Y moved down by 100 to centre it.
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
                    dc.DrawImage(image.Source, src);
                    image.Dispose();
                    image = null;
                }
            }
        }
    }
}
