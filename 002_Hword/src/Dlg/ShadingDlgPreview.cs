/*
 * Renders a shading preview. It asks the application marker to paint the held parameter set into a
 * native bitmap, converts that to a WPF image and draws it inside the widget with a 5-unit margin.
 */
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Hword.Dlg
{
    public sealed class ShadingDlgPreview : OwnerDrawWidget
    {
        private TalretecParameterSet set;
        private Pen basePen;
        private Rect rectBounds;

        private bool disposed = false;

        public TalretecParameterSet Set
        {
            get { return set; }
            // The setter disposes the old set, so callers hand over ownership and must not reuse a
            // set after replacing it.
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

        public ShadingDlgPreview(Engine engine)
            : base(engine)
        {
            set = null;
            basePen = new Pen(new SolidColorBrush(Color.FromRgb(0x00, 0x00, 0x00)), 1);
            rectBounds = new Rect(0, 0, 0, 0);
        }

        /// <summary>
        /// The disposed flag makes this idempotent, and the set is disposed only on the managed
        /// path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                if (this.set != null)
                {
                    this.set.Dispose();
                }
                this.set = null;
            }
            base.Dispose(disposing);

            disposed = true;
        }

        protected override void OnRender(DrawingContext dc)
        {
            // DIP to pixel
            this.rectBounds.Width = CoordinateUtil.DipToPixel(this.Bounds.Width - 10, true);
            this.rectBounds.Height = CoordinateUtil.DipToPixel(this.Bounds.Height - 10, false);

            TalretecParameterSet set = Set; //배경 설정

            // Width and height first carry the pixel size: Bounds of 120x80 become 110x70 DIP,
            // then pixels, for the bitmap. Below they revert to DIP so the image is scaled to fill
            // that area.
            var hBitmap = HwordApp.Marker.DrawPreviewShading(set, (int)this.rectBounds.Width, (int)this.rectBounds.Height);
            var image = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            // The WPF image keeps its own copy, so the native bitmap is deleted at once.
            NativeMethods.DeleteObject(hBitmap);

            // pixel to DIP
            this.rectBounds.Width = this.Bounds.Width - 10;
            this.rectBounds.Height = this.Bounds.Height - 10;
            this.rectBounds.X = 5;
            this.rectBounds.Y = 5;

            dc.DrawImage(image, rectBounds);
        }
    }
}
