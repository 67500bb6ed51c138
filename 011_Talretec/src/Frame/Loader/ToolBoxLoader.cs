/*
 * Creates toolboxes in two passes, like the toolbar loader. The first call builds the ToolBox with
 * view attributes and caption. When the node has element children other than CompatOptions, it
 * stores the node's XML through SetLazyViewInfo. A later call that passes the ToolBox as the only
 * argument loads the children, choosing a container type for each one.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using static Talretec.Foundation.Interface.AttrType;
using Talretec.Frame.UxXml;
using System.Xml;

namespace Talretec.Frame.Loader
{
    #region 工具箱(ToolBox)加载器
    /// <summary>
    /// 工具箱加载器
    /// </summary>
    internal sealed class ToolBoxLoader : ViewLoader
    {
        #region 构造方法
        /// <summary>
        /// 构造方法
        /// </summary>
        public ToolBoxLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }
        #endregion

        #region 实例方法
        #region 加载(XmlNode node, ContainerType containerType, params object[] args)
        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            #region 延迟加载
            if (args.Length == 1 && args[0] is ToolBox)
            {
                // A None container type is replaced by ToolBoxSmall, so a lazy call without an
                // explicit type loads every child with ToolBoxSmall.
                this.LoadChildren(args[0] as ToolBox, node, containerType == ContainerType.None ? ContainerType.ToolBoxSmall : containerType);
                return args[0] as View;
            }
            #endregion
            if (node.Attributes[AttributeName.Source] != null)
            {
                node = CreateXmlNodeByFileName(node.Attributes[AttributeName.Source].Value);
            }

            var toolBox = new ToolBox(this.FrameEngine.ControlEngine);
            this.SetViewAttrs(toolBox, node);
            var caption = this.GetCaption(node, node.Attributes[AttributeName.Caption], containerType);
            if (caption != null)
            {
                toolBox.Caption = caption;
            }
            if (HasChildNodes(node))
            {
                SetLazyViewInfo(toolBox, node.OuterXml);
            }
            return toolBox;
        }
        #endregion
        #region 加载子控件(ToolBox toolBox, XmlNode node)
        private void LoadChildren(ToolBox toolBox, XmlNode node, ContainerType type)
        {
            var containerType = type;
            foreach (XmlNode child in node.ChildNodes)
            {
                // containerType is reset from type on every child, so a Linear or Grid override
                // applies only to that child. Example: with type ToolBox, a Grid child is loaded
                // as ToolBoxSmall, while the next non-layout child is loaded as ToolBox again.
                containerType = type;
                if (containerType == ContainerType.ToolBox)
                {
                    if (ElementName.Linear == child.Name || ElementName.Grid == child.Name)
                    {
                        containerType = ContainerType.ToolBoxSmall;
                    }
                }
                toolBox.Add(this.FrameEngine.UxXmlLoader.LoadView(child, containerType) as Widget);
            }
        }
        #endregion
        #endregion
    }
    #endregion
}
