/*
 * Paints a preview bitmap that HwordApp.Marker renders from the current Set at the widget's size,
 * and provides a loader that creates the widget from dialog XML nodes. Unlike the other two
 * previews here, Set is a plain auto-property. Assigning it does not dispose the previous set, and
 * this class never disposes it.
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

    public sealed class CombineCharsDlgPreview : OwnerDrawWidget
    {
        public TalretecParameterSet Set { get; set; }

        private Pen basePen;
        private System.Windows.Rect rectBounds;

        public  CombineCharsDlgPreview (Talretec.Controls.Engine engine) : base(engine)
        {
            basePen = new Pen(new SolidColorBrush(Color.FromRgb(175, 175, 175)), 1.0);
            rectBounds = new System.Windows.Rect(0, 0, 0, 0);
        }

        // Perform drawing.
        protected override void OnRender(DrawingContext dc)
        {
            // Sizes come straight from Bounds with no pixel conversion, so the bitmap is requested
            // in DIP units. The int casts truncate fractions, so a width of 120.7 becomes 120, and
            // the image is then drawn into that same rectangle.
            rectBounds.Width = this.Bounds.Width;
            rectBounds.Height = this.Bounds.Height;

            TalretecParameterSet clone = Set;

            nint hBitmap = HwordApp.Marker.DrawPreviewCombineChars(clone, (int)rectBounds.Width, (int)rectBounds.Height);
            // The BitmapSource holds its own copy of the pixels, so the native bitmap is deleted
            // immediately to avoid leaking one handle per repaint.
            BitmapSource bitmap = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, System.IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());

            NativeMethods.DeleteObject(hBitmap);

            dc.DrawImage(bitmap, rectBounds);
        }
    }

    public class CombineCharsDlgPreviewLoader : ViewLoader
    {
        public CombineCharsDlgPreviewLoader(FrameEngine frameEngine) : base(frameEngine)
        {
        }

        /// <summary>
        /// Returns null for a null node or one with any other name. HasBorder is applied only when
        /// the attribute converts to a non-null value.
        /// </summary>
        public override Talretec.Controls.Views.View Load(System.Xml.XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            if (node == null || "CombineCharsDlgPreview" != node.Name)
            {
                return null;
            }
            CombineCharsDlgPreview widget = new CombineCharsDlgPreview(FrameEngine.ControlEngine);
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
