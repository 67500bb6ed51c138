/*
 * Draws a preview of character formatting for the font dialog, and builds that preview from an
 * element of the dialog's XML description. FontDlgPreview owns one parameter set, which it
 * disposes when replaced or when the widget is disposed. Each render sizes a native bitmap from
 * the widget's bounds in pixels and has HwordApp.Marker.DrawPreviewFont draw the set into it. The
 * bitmap is then copied into a BitmapSource, its handle deleted and the image drawn into the
 * bounds. FontDlgPreviewLoader creates the widget only for an element named FontDlgPreview and
 * applies the element's widget attributes.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Frame;
using Talretec.Frame.Loader;
using TalretecParameterSetModule;

namespace Hword.Dlg
{
    /// <summary>
    /// Preview of the character properties of the font dialog: the engine draws the dialog's set into a bitmap of the widget's size.
    /// </summary>
    public sealed class FontDlgPreview : OwnerDrawWidget
    {
        /// <summary>
        /// Owned here: the setter and Dispose both dispose it, so whoever assigns a set gives it
        /// up.
        /// </summary>
        private TalretecParameterSet set = null;
        /// <summary>
        /// Holds the pixel size between renders; its position is never changed from 0,0.
        /// </summary>
        private Rect rectBounds;
        private bool disposed;

        /// <summary>
        /// The engine-form set drawn; a new set replaces (and disposes) the previous one.
        /// </summary>
        public TalretecParameterSet Set
        {
            get => set;
            set
            {
                if (set != null)
                {
                    set.Dispose();
                }
                set = value;
            }
        }

        public FontDlgPreview(Engine engine) : base(engine)
        {
            rectBounds = new Rect(0, 0, 0, 0);
        }

        protected override void Dispose(bool disposing)
        {
            // A repeated Dispose returns at once, so nothing is released twice.
            if (disposed)
            {
                return;
            }
            // Released only on an explicit dispose and then cleared, so a later render finds no
            // set and draws nothing.
            if (disposing && set != null)
            {
                set.Dispose();
                set = null;
            }
            base.Dispose(disposing);
            disposed = true;
        }

        protected override void OnRender(DrawingContext dc)
        {
            // No set means nothing to draw, so the widget stays blank.
            if (Set == null)
            {
                return;
            }
            // Bounds is in DIPs and the engine wants pixels, so each side is converted before the
            // bitmap is requested.
            rectBounds.Width = CoordinateUtil.DipToPixel(Bounds.Width, true);
            rectBounds.Height = CoordinateUtil.DipToPixel(Bounds.Height, false);
            // The sizes are truncated, so a height of 40.9 pixels becomes 40.
            IntPtr bmp = HwordApp.Marker.DrawPreviewFont(Set, (int)rectBounds.Width, (int)rectBounds.Height);
            if (bmp == IntPtr.Zero)
            {
                return;
            }
            // The pixels are copied into the BitmapSource first, so the native bitmap can be
            // deleted right after without affecting the image.
            BitmapSource bmps = Imaging.CreateBitmapSourceFromHBitmap(bmp, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            NativeMethods.DeleteObject(bmp);
            // Drawing into Bounds lets WPF scale the pixel-sized image back to the widget's DIP
            // area.
            dc.DrawImage(bmps, Bounds);
        }
    }

    /// <summary>
    /// Builds the FontDlgPreview element of the dialog description.
    /// </summary>
    public class FontDlgPreviewLoader : ViewLoader
    {
        public FontDlgPreviewLoader(FrameEngine frameEngine) : base(frameEngine) { }

        public override Talretec.Controls.Views.View Load(XmlNode node,
                                                     Talretec.Controls.ContainerType containerType = Talretec.Controls.ContainerType.None,
                                                     params object[] args)
        {
            // A missing node, or any other element name, gives null and no widget.
            if (node == null || node.Name != "FontDlgPreview")
            {
                return null;
            }
            FontDlgPreview preview = new FontDlgPreview(FrameEngine.ControlEngine);
            SetWidgetAttrs(preview, node);
            return preview;
        }
    }
}
