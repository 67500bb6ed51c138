/*
 * Renders a border preview. On each render the application marker paints the held parameter set
 * into a native bitmap sized to the widget minus a 5-unit margin per side. The bitmap is converted
 * to a WPF image and drawn at (5,5).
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
    public sealed class BorderDlgPreview : OwnerDrawWidget
    {
        private TalretecParameterSet set;
        private Pen basePen;
        private Rect rectBounds;

        private bool disposed = false;

        public TalretecParameterSet Set
        {
            get { return set; }
            // Assigning a new set disposes the previous one, so the widget owns whatever set it is
            // given.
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

        public BorderDlgPreview(Engine engine)
            : base(engine)
        {
            set = null;
            basePen = new Pen(new SolidColorBrush(Color.FromRgb(0x00, 0x00, 0x00)), 1);
            rectBounds = new Rect(0, 0, 0, 0);
        }

        /// <summary>
        /// The flag turns repeat calls into no-ops, and the held set is released only on the
        /// disposing path.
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
            this.rectBounds.Width = this.Bounds.Width - 10;
            this.rectBounds.Height = this.Bounds.Height - 10;

            TalretecParameterSet set = Set; //문단 테두리 설정

            // DIP to pixel
            var rect = CoordinateUtil.DipRectToPixelRect(rectBounds);

           
            // Only the width and height of the converted rect reach the marker. Bounds of 200x100
            // give a 190x90 DIP area, which is turned into pixels for the bitmap.
            var hBitmap = HwordApp.Marker.DrawPreviewBorders(set, (int)rect.Width, (int)rect.Height);
            var image = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            // The bitmap source keeps its own copy, so the GDI handle is freed at once. Without
            // this, each render would leak one GDI object.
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
