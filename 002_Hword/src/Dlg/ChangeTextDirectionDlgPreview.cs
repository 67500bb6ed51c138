/*
 * Shows a preview image that HwordApp.Marker renders from a parameter set, and provides the loader
 * that creates the widget from dialog XML. The dialog assigns Set each time its options change.
 * The widget owns that set and disposes it both on replacement and on disposal. OnRender requests
 * a bitmap sized to the pixel bounds, wraps it as a BitmapSource, frees the native handle and
 * stretches the image over the DIP bounds.
 */
namespace Hword.Dlg
{
    using Talretec.Controls;
    using Talretec.Controls.Native;
    using Talretec.Controls.Widgets;
    using Talretec.Frame;
    using Talretec.Frame.Loader;
    using Talretec.Frame.UxXml;
    using TalretecParameterSetModule;
    using System.Windows.Interop;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    public sealed class ChangeTextDirectionDlgPreview : OwnerDrawWidget
    {
        private TalretecParameterSet set;

        /// <summary>
        /// The setter disposes the previously held set before taking the new one. A caller must
        /// therefore hand over its own object each time and must not use the old one afterwards.
        /// </summary>
        public TalretecParameterSet Set { 
            get { return set; } 
            set {
                if (set != null)
                {
                    set.Dispose();
                    set = null;
                }
                set = value; 
            } 
        }

        private Pen basePen;
        private System.Windows.Rect rectBounds;

        public ChangeTextDirectionDlgPreview(Talretec.Controls.Engine engine) : base(engine)
        {
            set = null;
            basePen = new Pen(new SolidColorBrush(Color.FromRgb(175, 175, 175)), 1.0);
            rectBounds = new System.Windows.Rect(0, 0, 0, 0);
        }

        private bool disposed = false;

        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                if (set != null)
                {
                    set.Dispose();
                }
                set = null;
            }

            base.Dispose(disposing);

            disposed = true;
        }

        // Perform drawing.
        protected override void OnRender(DrawingContext dc)
        {
            // Bounds are in device-independent units. DipToPixel converts them, with true for the
            // horizontal axis and false for the vertical, so the requested bitmap matches device
            // pixels. DrawImage below scales it back into Bounds.
            rectBounds.Width = Talretec.Controls.CoordinateUtil.DipToPixel(this.Bounds.Width, true);
            rectBounds.Height = Talretec.Controls.CoordinateUtil.DipToPixel(this.Bounds.Height, false);

            int status = Set.GetInt((int)ChangeTextDirectionDlg.ItemId.ID_VerticalStatus);

            TalretecParameterSet clone = Set;

            nint hBitmap = HwordApp.Marker.DrawPreviewAsianVertical(clone, (int)rectBounds.Width, (int)rectBounds.Height);
            // CreateBitmapSourceFromHBitmap copies the pixels, so the GDI bitmap can be deleted
            // right away. Without DeleteObject, every repaint would leave one native handle
            // behind.
            BitmapSource bitmap = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, System.IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());

            NativeMethods.DeleteObject(hBitmap);

            dc.DrawImage(bitmap, this.Bounds);
        }
    }

    public class ChangeTextDirectionDlgPreviewLoader : ViewLoader
    {
        public ChangeTextDirectionDlgPreviewLoader(FrameEngine frameEngine) : base(frameEngine)
        {
        }

        /// <summary>
        /// Returns null for a null node or any node not named ChangeTextDirectionDlgPreview.
        /// Otherwise it applies the common widget attributes and then HasBorder, which is set only
        /// when the converted value is not null.
        /// </summary>
        public override Talretec.Controls.Views.View Load(System.Xml.XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            if (node == null || "ChangeTextDirectionDlgPreview" != node.Name)
            {
                return null;
            }
            ChangeTextDirectionDlgPreview widget = new ChangeTextDirectionDlgPreview(FrameEngine.ControlEngine);
            this.SetWidgetAttrs(widget, node);

            bool? hasBorder = Loader.ConvertNullableBool(node.Attributes[AttributeName.HasBorder]);
            if (hasBorder != null)
            {
                widget.BorderVisibility = hasBorder.Value;
            }

            return widget;
        }
    }
}
