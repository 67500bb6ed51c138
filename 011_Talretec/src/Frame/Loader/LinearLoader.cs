/*
 * Builds a Linear panel from UX XML, applying orientation, border, radio ownership and background
 * before loading children. Each child is loaded with the container type and, when it is a Widget,
 * added in document order; other results are dropped. Inside toolbox containers, widgets other
 * than separators are vertically centred, and submenu buttons are switched to the submenu-panel
 * container type.
 */
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using System.Windows.Media;
using System.Xml;

namespace Talretec.Frame.Loader
{
    internal sealed class LinearLoader : ViewLoader
    {
        public LinearLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            // 创建布局
            Linear linear = Linear.Create(this.FrameEngine.ControlEngine);

            // 加载Command
            this.SetCommand(linear, node);

            // 计算属性
            bool? isVert = ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsVert]);
            bool? hasBorder = ConvertNullableBool(node.Attributes[UxXml.AttributeName.HasBorder]);
            bool? isRadioOwner = ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsRadioOwner]);
            Color? background = ConvertColor(node.Attributes[UxXml.AttributeName.Background]);

            // 设置属性
            this.SetPanelAttrs(linear, node);
            if (isVert != null) linear.Vert = isVert.Value;
            if (hasBorder != null) linear.BorderVisibility = hasBorder.Value;
            if (isRadioOwner != null) linear.IsRadioOwner = isRadioOwner.Value;
            // The parsed color is wrapped in a new SolidColorBrush before it is assigned to
            // Background.
            if (background != null) linear.Background = new SolidColorBrush(background.Value);

            // 设置属性
            foreach (XmlNode childNode in node.ChildNodes)
            {
                // This test reads linear.Vert, so it must run after the attributes are applied.
                // Once a horizontal panel switches ToolBoxSmall to ToolBoxHorizSmall, every later
                // child load and the toolbox test below use the new type.
                if ((containerType == ContainerType.ToolBoxSmall)
                    && !linear.Vert)
                {
                    /* 创建目的：为了把小图标按纵向布局并且列自动填满向横向扩展的容器生成布局。*/
                    containerType = ContainerType.ToolBoxHorizSmall;
                }

                Widget widget =
                    this.FrameEngine.UxXmlLoader.LoadView(childNode, containerType) as Widget;

                if (widget != null)
                {
                    if (containerType == ContainerType.Submenu && widget is Talretec.Controls.Widgets.Button)
                        (widget as Talretec.Controls.Widgets.Button).ContainerType = ContainerType.SubmenuPanel;

                    if (containerType == ContainerType.ToolBox
                        || containerType == ContainerType.ToolBoxSmall
                        || containerType == ContainerType.ToolBoxHorizSmall)
                    {
                        // Separators keep their own vertical alignment.
                        if (!(widget is Separator))
                            widget.VertAlign = Talretec.Foundation.Interface.AttrType.VertAlign.Center;
                    }

                    linear.Add(widget);
                }
            }

            return linear;
        }
    }
}
