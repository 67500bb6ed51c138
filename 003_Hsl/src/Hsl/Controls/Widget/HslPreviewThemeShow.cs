/*
 * Draws an image from the assigned DrawPreviewIntf, requested at the widget's current width and
 * height and stretched into Bounds. Nothing is drawn while the interface is unset or when it
 * returns null.
 */
using System.Windows;
using System.Windows.Media;

using Talretec.Controls;
using Talretec.Controls.Widgets;


namespace Hsl.Controls.Widget
{
    public class HslPreviewThemeShow : OwnerDrawWidget
    {
        #region Property

        public IHslDrawPreviewThemeShow DrawPreviewIntf { get; set; }

        #endregion Property

        #region Constructor

        public HslPreviewThemeShow(Engine engine)
            : base(engine)
        {
            DrawPreviewIntf = null;
        }

        #endregion Constructor

        protected override void OnRender(DrawingContext dc)
        {
            if (DrawPreviewIntf != null)
            {
                // The image is disposed as soon as it has been drawn, so a new one is requested on
                // every render.
                using (Talretec.Controls.Image image = DrawPreviewIntf.GetImage(Bounds.Width, Bounds.Height))
                {
                    if (image != null)
                    {
                        dc.DrawImage(image.Source, Bounds);
                    }
                }
            }
        }
    }
}
