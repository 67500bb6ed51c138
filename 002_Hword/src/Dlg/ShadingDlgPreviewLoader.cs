/*
 * Builds a ShadingDlgPreview widget from a UI XML element of that name and returns null for a null
 * node or any other element. Common widget attributes come first, then the optional border flag.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Frame;
using Talretec.Frame.Loader;
using System.Xml;

namespace Hword.Dlg
{
    public class ShadingDlgPreviewLoader : ViewLoader
    {
        public ShadingDlgPreviewLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        public override View Load(XmlNode node, ContainerType containerType = default(ContainerType), params object[] args)
        {
            if (node == null || "ShadingDlgPreview" != node.Name)
            {
                return null;
            }

            var re = new ShadingDlgPreview(FrameEngine.ControlEngine);
            SetWidgetAttrs(re, node);

            // BorderVisibility is touched only when the attribute converts to a value, so an
            // absent attribute leaves it as already set.
            bool? hasBorder = Loader.ConvertNullableBool(node.Attributes[Talretec.Frame.UxXml.AttributeName.HasBorder]);
            if (hasBorder.HasValue)
            {
                re.BorderVisibility = hasBorder.Value;
            }

            return re;
        }
    }
}
