/*
 * Owner-drawn preview of a page's margins for the page setup dialog. The caller assigns a
 * parameter set to Set. Each render asks the marker for a bitmap of the margins at the widget's
 * size, draws it, then outlines it. The widget owns the assigned set: replacing it or disposing
 * the widget disposes the set it held.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using System.Windows.Media.Imaging;
using System.Windows.Media;

namespace Hword.Dlg
{
    /// <summary>
    /// 용지 설정 화면의 PreView 용 Widget
    /// </summary>
    public sealed class SetupPaperDlgPreview : Talretec.Controls.Widgets.OwnerDrawWidget
    {
        TalretecParameterSetModule.TalretecParameterSet set;
        private bool disposed = false;

        public TalretecParameterSetModule.TalretecParameterSet Set
        {
            get { return set; }
            // The old set is disposed before the new one is stored, so a set must not be used
            // elsewhere after it has been replaced.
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
        private Brush baseBrush;
        private System.Windows.Rect rectBounds;
        public int activeMargin { get; set; }
        public bool IsDontcare { get; set; }

        public SetupPaperDlgPreview(Talretec.Controls.Engine engine)
            : base(engine)
        {
            set = null;
            basePen = new Pen(new SolidColorBrush(System.Windows.Media.Color.FromRgb(0xCC, 0xCC, 0xCC)), 1.0);
            baseBrush = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0xF5, 0xF5, 0xF5)); ;
            rectBounds = new System.Windows.Rect(0, 0, 0, 0);
        }

        /// <summary>
        /// OwnerDrawWidget.Dispose( bool )
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The disposed flag makes repeated Dispose calls do nothing.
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

        protected override void OnRender(DrawingContext dc)
        {
            if (Set == null)
            {
                return;
            }
           
            rectBounds.X = 0;
            rectBounds.Y = 0;
            rectBounds.Width = this.Bounds.Width;
            rectBounds.Height = this.Bounds.Height;
            TalretecParameterSetModule.TalretecParameterSet paramSet = this.Set;

            // activeMargin and IsDontcare are passed through to the marker, which returns a native
            // bitmap sized to the widget bounds, truncated to whole pixels.
            System.IntPtr hBitmap = HwordApp.Marker.DrawPreviewPageMargin(paramSet, (int)rectBounds.Width, (int)rectBounds.Height, this.activeMargin, IsDontcare);
            BitmapSource imageSource  = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            // The WPF bitmap holds its own copy, so the native handle is deleted right after the
            // conversion.
            Talretec.Controls.Native.NativeMethods.DeleteObject(hBitmap);

            dc.DrawImage(imageSource, rectBounds);

            // The half-pixel shift puts the 1-pixel border on pixel centres so it draws sharply.
            rectBounds.X = 0.5;
            rectBounds.Y = 0.5;

            if (IsDontcare)
            {                
                // The opaque light fill is painted over the image, so when IsDontcare is set only
                // the flat fill and the border show.
                dc.DrawRectangle(baseBrush, basePen, rectBounds);
            }
            else
            {                
                dc.DrawRectangle(null, basePen, rectBounds);
            }
        }
    }
}
