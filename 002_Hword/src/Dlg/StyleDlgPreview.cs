/*
 * Owner-drawn preview that asks the engine for a bitmap of the assigned parameter set at the
 * widget's pixel size, converts it for WPF and draws it over its bounds. It owns Set and disposes
 * it.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

using TalretecParameterSetModule;

using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;


namespace Hword.Dlg
{
    public sealed class StyleDlgPreview : OwnerDrawWidget
    {
        public StyleDlgPreview(Talretec.Controls.Engine engine) : base(engine)
        {
            Set = null;
            isPreset = false;
            presetText = "";
            rectBounds = new Rect(0, 0, 0, 0);
        }

        public TalretecParameterSet Set { get; set; }

        public string presetText { get; set; }

        public bool isPreset { get; set; }

        #region OwnerDrawWidget Methods

        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                Set?.Dispose();
                Set = null;
            }

            base.Dispose(disposing);

            disposed = true;
        }

        protected override void OnRender(System.Windows.Media.DrawingContext dc)
        {
            // The pixel size is recomputed on every render, before the null check, so it tracks
            // the current bounds even when nothing is drawn.
            rectBounds.Width = CoordinateUtil.DipToPixel(Bounds.Width, true);
            rectBounds.Height = CoordinateUtil.DipToPixel(Bounds.Height, false);

            TalretecParameterSet set = Set;
            if (set == null)
            {
                return;
            }

            IntPtr bitmap = HwordApp.Marker.DrawPreviewStyle(set, (int)rectBounds.Width, (int)rectBounds.Height, isPreset, presetText);
            // The GDI bitmap handle is freed right after conversion, so each render creates and
            // frees one native bitmap.
            BitmapSource bitmapSource = Imaging.CreateBitmapSourceFromHBitmap(bitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            NativeMethods.DeleteObject(bitmap);

            // The pixel-sized image is drawn into Bounds, so it is stretched to fill the widget's
            // area.
            dc.DrawImage(bitmapSource, Bounds);
        }

        #endregion

        #region Private Data

        private Rect rectBounds;

        private bool disposed;
        #endregion
    }
}
