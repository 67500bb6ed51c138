/*
 * Creates toolbars in two passes. The first call builds the ToolBar with its caption and view
 * attributes. When the node has element children other than CompatOptions, it stores the node's
 * XML through SetLazyViewInfo instead of loading those children. A later call that passes the
 * ToolBar as the only argument fills it with child widgets via LoadChildren.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using static Talretec.Foundation.Interface.AttrType;
using Talretec.Frame.UxXml;
using System.Xml;

namespace Talretec.Frame.Loader
{
    #region 工具条加载器
    /// <summary>
    /// 工具条加载器
    /// </summary>
    internal sealed class ToolBarLoader : ViewLoader
    {
        #region 构造方法
        /// <summary>
        /// 构造方法
        /// </summary>
        public ToolBarLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }
        #endregion

        #region 实例方法
        #region 加载(XmlNode node, ContainerType containerType, params object[] args)
        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            #region 延迟加载
            // On this path the node is used as given, and a Source attribute is not resolved.
            if (args.Length == 1 && args[0] is ToolBar)
            {
                this.LoadChildren(args[0] as ToolBar, node);
                return args[0] as View;
            }
            #endregion
            if (node.Attributes[AttributeName.Source] != null)
            {
                node = CreateXmlNodeByFileName(node.Attributes[AttributeName.Source].Value);
            }

            var toolBar = ToolBar.Create(this.FrameEngine.ControlEngine);
            var caption = this.GetCaption(node, node.Attributes[AttributeName.Caption], containerType);
            this.SetViewAttrs(toolBar, node);
            if (caption != null)
            {
                toolBar.Caption = caption;
            }
            if (HasChildNodes(node))
            {
                this.SetLazyViewInfo(toolBar, node.OuterXml);
            }
            return toolBar;
        }
        #endregion
        #region 获取子控件(ToolBar toolBar, XmlNode node）
        private void LoadChildren(ToolBar toolBar, XmlNode node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                // Children are loaded with the ToolBar container type, cast to Widget and added in
                // document order.
                toolBar.Add(this.FrameEngine.UxXmlLoader.LoadView(child, ContainerType.ToolBar) as Widget);
            }
        }
        #endregion
        #endregion
    }
    #endregion
}
