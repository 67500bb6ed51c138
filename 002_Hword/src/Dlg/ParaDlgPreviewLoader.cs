/*
 * Builds ParaDlgPreview widgets from layout XML. Load returns null for a null node or for any
 * element not named ParaDlgPreview. Otherwise it creates the widget on the frame's control engine
 * and applies the shared widget attributes. It sets the border only when the HasBorder attribute
 * converts to a value, so the widget keeps its own default when the attribute is absent.
 */
using Talretec.Frame;
using Talretec.Frame.Loader;
using System.Xml;

namespace Hword.Dlg
{
    public class ParaDlgPreviewLoader : ViewLoader
    {
        public ParaDlgPreviewLoader(FrameEngine frameEngine) : base(frameEngine) { }
        public override Talretec.Controls.Views.View Load(XmlNode node,
                                                     Talretec.Controls.ContainerType containerType = Talretec.Controls.ContainerType.None,
                                                     params object[] args)
        {
            if (node == null || node.Name != "ParaDlgPreview")
            {
                return null;
            }

            ParaDlgPreview preview = new ParaDlgPreview(FrameEngine.ControlEngine);
            SetWidgetAttrs(preview, node);

            // 设置边框
            var hasBorder = Loader.ConvertNullableBool(node.Attributes[Talretec.Frame.UxXml.AttributeName.HasBorder]);
            if (hasBorder.HasValue)
            {
                preview.BorderVisibility = hasBorder.Value;
            }
            return preview;
        }
    }
}
