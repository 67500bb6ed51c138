/*
 * Builds a TitleBar for the FrameWindow passed as the first argument, applying the shared view
 * attributes, an optional caption and a title alignment. QuickMenu children are loaded as
 * toolbar-type widgets and FrameMenu children as title-bar widgets. Each group is added to its own
 * area of the title bar.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using static Talretec.Foundation.Interface.AttrType;
using Talretec.Frame.UxXml;
using System.Xml;

namespace Talretec.Frame.Loader
{
    #region 标题栏(TitleBar)加载器
    /// <summary>
    /// 标题栏加载器
    /// </summary>
    internal sealed class TitleBarLoader : ViewLoader
    {
        #region 构造方法
        /// <summary>
        /// 构造方法
        /// </summary>
        public TitleBarLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }
        #endregion

        #region 实例方法
        #region 加载(XmlNode node, ContainerType containerType, params object[] args)
        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            // args must hold at least one element. If the first element is not a FrameWindow, the
            // loader returns null and no title bar is created.
            var frame = args[0] as FrameWindow;
            if (frame == null) { return null; }
            var titleBar = new TitleBar(this.FrameEngine.ControlEngine, frame);
            this.SetViewAttrs(titleBar, node);
            // The caption is resolved by GetCaption with the incoming container type and applied
            // only when it is not null. A TitleAlign of None means the attribute was absent, and
            // the default alignment is kept.
            var caption = this.GetCaption(node, node.Attributes[AttributeName.Caption], containerType);
            var titleAlign = Loader.ConvertHorizAlign(node.Attributes[AttributeName.TitleAlign]);
            if (caption != null)
            {
                titleBar.Caption = caption;
            }
            if (titleAlign != HorizAlign.None)
            {
                titleBar.TitleAlignment = titleAlign;
            }
            foreach (XmlNode child in node.ChildNodes)
            {
                #region 快速菜单
                if (child.Name == ElementName.QuickMenu)
                {
                    foreach (XmlNode itemNode in child.ChildNodes)
                    {
                        // Quick menu items are loaded with the ToolBar container type, while the
                        // frame menu items below use TitleBar.
                        titleBar.AddQuickMenu(this.FrameEngine.UxXmlLoader.LoadView(itemNode, ContainerType.ToolBar) as Widget);
                    }
                }
                #endregion
                #region 其他菜单
                else if (child.Name == ElementName.FrameMenu)
                {
                    foreach (XmlNode itemNode in child.ChildNodes)
                    {
                        titleBar.AddFrameMenu(this.FrameEngine.UxXmlLoader.LoadView(itemNode, ContainerType.TitleBar) as Widget);
                    }
                }
                #endregion
            }
            return titleBar;
        }
        #endregion
        #endregion
    }
    #endregion
}
