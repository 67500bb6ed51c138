/*
 * Builds a StyleDlgPreview widget from an XML layout element, applying the shared widget
 * attributes and an optional border flag.
 */
using System.Xml;

using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

using Talretec.Frame;
using Talretec.Frame.Loader;
using Talretec.Frame.UxXml;



namespace Hword.Dlg
{
    public class StyleDlgPreviewLoader : ViewLoader
    {
        public StyleDlgPreviewLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            // Any other element name yields null, so this loader builds only StyleDlgPreview
            // nodes.
            if (node == null || "StyleDlgPreview" != node.Name)
            {
                return null;
            }

            StyleDlgPreview view = new StyleDlgPreview(FrameEngine.ControlEngine);

            SetWidgetAttrs(view, node);

            bool? hasBorder = Loader.ConvertNullableBool(node.Attributes[AttributeName.HasBorder]);
            // Only a converted, non-null value changes the border; otherwise the widget keeps its
            // default.
            if (hasBorder != null)
            {
                view.BorderVisibility = (bool)hasBorder;
            }

            return view;
        }
    }
}
