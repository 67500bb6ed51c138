/*
 * Creates a SetupPaperDlgPreview widget from a layout XML node of that name and applies the node's
 * attributes to it through SetWidgetAttrs.
 */
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Frame.Loader;

namespace Hword.Dlg
{
    /// <summary>
    /// PreviewWindow Loader
    /// </summary>
    public class SetupPaperDlgPreviewLoader : ViewLoader
    {
        public SetupPaperDlgPreviewLoader(Talretec.Frame.FrameEngine frameEngine) : base(frameEngine)
        {
        }

        /// <summary>
        /// ViewLoader.Load( XmlNode , ContainerType , params object[])
        /// </summary>
        public override View Load(XmlNode node, Talretec.Controls.ContainerType containerType = Talretec.Controls.ContainerType.Normal, params object[] args)
        {
            // A null node, or one with any other name, gets null back and no widget is created.
            if (null == node || "SetupPaperDlgPreview" != node.Name)
            {
                return null;
            }

            var widget = new SetupPaperDlgPreview(base.FrameEngine.ControlEngine);
            base.SetWidgetAttrs(widget, node);

            return widget;
        }
    }
}
