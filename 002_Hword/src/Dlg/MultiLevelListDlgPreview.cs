/*
 * Owner-drawn widget that paints a multi-level list preview. On each render it asks the engine to
 * draw the held parameter set for Level into a native bitmap sized to the widget's bounds. That
 * bitmap is converted to a WPF image, its native handle is deleted, and the image is drawn inside
 * a thin black frame. The widget owns its set: assigning a new set disposes the old one, and
 * disposal releases the current one.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Native;
using TalretecParameterSetModule;

using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Interop;

namespace Hword.Dlg
{
    public sealed class MultiLevelListDlgPreview : OwnerDrawWidget
    {
        private TalretecParameterSet set;      
        private Pen             basePen;
        private Rect            rectBounds;

        private bool disposed = false;

        #region Property Function
        /// <summary>
        /// The old set is disposed even when the new value is the same object, so callers pass a
        /// new instance each time, as ToEngineSet results are.
        /// </summary>
        public TalretecParameterSet Set
        {
            get 
            { 
                return set; 
            }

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

        public int Level
        {
            get;
            set;
        }
        #endregion 
        
        #region Public Function
        public MultiLevelListDlgPreview(Talretec.Controls.Engine engine)
            : base(engine)
        {
            set = null;
            // A 0.1-wide black pen, used only for the frame.
            basePen = new Pen(new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 0, 0)), 0.1);         
            rectBounds = new Rect(0, 0, 0, 0);
        }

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
        #endregion

        #region Protected Function
        protected override void OnRender(System.Windows.Media.DrawingContext dc)
        {
            // Bounds is read again on every render so the bitmap follows the current size. Sizes
            // are truncated, so a width of 200.6 requests 200 pixels.
            rectBounds.Width  = Bounds.Width;  
            rectBounds.Height = Bounds.Height; 
            TalretecParameterSet paraSet = Set;
            IntPtr hBitmap    = HwordApp.Marker.DrawPreviewMultistageList(paraSet, (int)rectBounds.Width, (int)rectBounds.Height, Level);            
            BitmapSource soureBmp = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());

            // The native bitmap is deleted right after conversion; only the converted source is
            // used from here on.
            Talretec.Controls.Native.NativeMethods.DeleteObject(hBitmap);

            dc.DrawImage(soureBmp, rectBounds);
            dc.DrawRectangle(null, basePen, rectBounds);
        }
        #endregion
    }
}
