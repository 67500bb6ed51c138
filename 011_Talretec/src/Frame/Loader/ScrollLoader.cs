/*
 * Builds a Scroll panel from UX XML and loads at most one child into it. The element name decides
 * orientation: a VertScroll element sets Vert, and inside a submenu it shows the vertical scroll
 * bar unless the XML sets the visibility. Default width and height are stored as nullable values.
 * The container type is recorded on the scroll and also passed to the child load.
 */
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using System.Windows.Controls;
using System.Xml;

namespace Talretec.Frame.Loader
{
    internal sealed class ScrollLoader : ViewLoader
    {
        public ScrollLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            Scroll scroll = Scroll.Create(this.FrameEngine.ControlEngine);

            // 计算属性
            bool? hasScrollSpace = ConvertNullableBool(node.Attributes[UxXml.AttributeName.HasScrollSpace]);
            bool? hasBorder = ConvertNullableBool(node.Attributes[UxXml.AttributeName.HasBorder]);
            double? defaultWidth =
                ConvertDouble(node.Attributes[UxXml.AttributeName.DefaultWidth]);
            double? defaultHeight =
                ConvertDouble(node.Attributes[UxXml.AttributeName.DefaultHeight]);
            ScrollBarVisibility? vertVisibility =
                ConvertScrollBarVisibility(node.Attributes[UxXml.AttributeName.VertScrollBarVisibility]);

            // 设置属性
            this.SetWidgetAttrs(scroll, node);
            // Vert is only ever set to true here; other element names leave the value that
            // Scroll.Create produced.
            if (UxXml.ElementName.VertScroll == node.Name) scroll.Vert = true;
            // 指定（首次）默认宽度或高度
            if (defaultWidth != null) scroll.DefaultWidth = defaultWidth;
            if (defaultHeight != null) scroll.DefaultHeight = defaultHeight;
            if (hasBorder != null) scroll.BorderVisibility = hasBorder.Value;
            if (hasScrollSpace != null) scroll.HasScrollSpace = hasScrollSpace.Value;
            if (vertVisibility != null)
            {
                scroll.VerticalScrollBarVisibility = vertVisibility.Value;
            }
            else
            {
                // This default applies only when VertScrollBarVisibility is absent; an explicit
                // value wins even inside a submenu.
                if (node.Name == UxXml.ElementName.VertScroll && containerType == ContainerType.Submenu)
                    scroll.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
            }

            scroll.ContainerType = containerType;
            // 设置界面内容
            if (HasChildNodes(node))
            {
                foreach (XmlNode childNode in node.ChildNodes)
                {
                    // Whatever the first child node loads as, including a null result, becomes
                    // Child.
                    scroll.Child =
                        this.FrameEngine.UxXmlLoader.LoadView(childNode, containerType);
                    break;  // 取第一个惟一子节点
                }
            }
            return scroll;
        }
    }
}
