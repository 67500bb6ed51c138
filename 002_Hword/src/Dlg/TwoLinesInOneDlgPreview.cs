/*
 * Paints a preview that HwordApp.Marker.DrawPreviewAsianCombine renders from the current parameter
 * set. The widget owns Set: replacing it disposes the previous set, and disposing the widget
 * disposes the current one. Rendering converts the DIP bounds to pixels and requests a bitmap of
 * that size. It then copies the bitmap into a BitmapSource, deletes the native handle and scales
 * the image back into Bounds.
 */
namespace Hword.Dlg
{
    using Talretec.Controls;
    using Talretec.Controls.Native;
    using Talretec.Controls.Widgets;
    using TalretecParameterSetModule;
    using System.Windows.Interop;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    public sealed class TwoLinesInOneDlgPreview : OwnerDrawWidget
    {
        private TalretecParameterSet set;

        /// <summary>
        /// Assigning Set hands ownership to this widget, and the old value is disposed here. A
        /// caller must not keep using a set it assigned earlier.
        /// </summary>
        public TalretecParameterSet Set
        {
            get { return set; }
            set
            {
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

        public TwoLinesInOneDlgPreview(Talretec.Controls.Engine engine) : base(engine)
        {
            set = null;
            basePen = new Pen(new SolidColorBrush(Color.FromRgb(175, 175, 175)), 1.0);
            rectBounds = new System.Windows.Rect(0, 0, 0, 0);
        }

        private bool disposed = false;

        /// <summary>
        /// Repeat calls are no-ops. The set is released only on the explicit disposing path, before
        /// the base cleans up.
        /// </summary>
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
            rectBounds.Width = Talretec.Controls.CoordinateUtil.DipToPixel(this.Bounds.Width, true);
            rectBounds.Height = Talretec.Controls.CoordinateUtil.DipToPixel(this.Bounds.Height, false);

            TalretecParameterSet current = Set;

            nint hBitmap = HwordApp.Marker.DrawPreviewAsianCombine(current, (int)rectBounds.Width, (int)rectBounds.Height);
            BitmapSource bitmap = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, System.IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());

            NativeMethods.DeleteObject(hBitmap);

            dc.DrawImage(bitmap, this.Bounds);
        }
    }
}
