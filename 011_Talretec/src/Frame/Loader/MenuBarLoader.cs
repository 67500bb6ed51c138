/*
 * Builds a MenuBar from XML and binds it to an owner FrameWindow when one is passed as the only
 * argument. After the shared view attributes, it applies the search, fold, close-document and
 * visibility options. Each child element is then loaded as a MenuBar item, wrapped in a
 * WidgetMenuItem unless it is already a MainMenuItem, given its compatibility options and added. A
 * menu bar left empty is collapsed.
 */
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using static Talretec.Foundation.Interface.AttrType;
using Talretec.Frame.UxXml;
using System.Xml;

namespace Talretec.Frame.Loader
{
    #region 菜单条(MenuBar)加载器
    /// <summary>
    /// 菜单条加载器
    /// </summary>
    internal sealed class MenuBarLoader : ViewLoader
    {
        #region 构造方法
        /// <summary>
        /// 构造方法
        /// </summary>
        public MenuBarLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }
        #endregion

        #region 实例方法
        #region 加载(XmlNode node, ContainerType containerType, params object[] args)
        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            FrameWindow ownerFrame = null;
            // The owner is taken only when args holds exactly one FrameWindow. With no arguments,
            // or with any other argument, the menu bar is created with a null owner.
            if (args != null && args.Length == 1 && args[0] is FrameWindow)
            {
                ownerFrame = args[0] as FrameWindow;
            }
            if (node.Attributes[AttributeName.Source] != null)
            {
                node = CreateXmlNodeByFileName(node.Attributes[AttributeName.Source].Value);
            }
            var menuBar = new MenuBar(this.FrameEngine.ControlEngine, ownerFrame);
            this.SetViewAttrs(menuBar, node);
            var hasSearch = Loader.ConvertNullableBool(node.Attributes[AttributeName.HasSearch]);
            var hasFold = Loader.ConvertNullableBool(node.Attributes[AttributeName.HasFold]);
            var hasCloseDoc = Loader.ConvertNullableBool(node.Attributes[AttributeName.HasCloseDoc]);
            var visibility = Loader.ConvertVisibility(node.Attributes[AttributeName.Visibility]);

            if (hasSearch != null)
            {
                menuBar.SearchVisibility = hasSearch.Value;
            }
            if (hasFold != null)
            {
                menuBar.FoldVisibility = hasFold.Value;
            }
            if (hasCloseDoc != null)
            {
                menuBar.CloseDocVisibility = hasCloseDoc.Value;
            }
            if (visibility != Visibility.None)
            {
                menuBar.Visibility = visibility;
            }
            foreach (XmlNode child in node.ChildNodes)
            {
                #region 获取控件
                var widget = this.FrameEngine.UxXmlLoader.LoadView(child, ContainerType.MenuBar) as Widget;
                #endregion
                #region WidgetMenuItem
                if (!(widget is MainMenuItem))
                {
                    // Any loaded widget that is not a MainMenuItem is wrapped by
                    // WidgetMenuItem.Create before it is added.
                    widget = WidgetMenuItem.Create(this.FrameEngine.ControlEngine, widget);
                }
                // Compatibility options are read only from the child's first child, so a
                // CompatOptions element must come first inside the item to take effect.
                SetCompatOptions(widget, child.FirstChild);
                #endregion
                menuBar.Add(widget as MenuItemBase);
            }
            // An empty menu bar is collapsed even if the Visibility attribute set it visible.
            if (menuBar.Count == 0)
            {
                menuBar.Visibility = Visibility.Collapsed;
            }
            return menuBar;
        }
        #endregion
        #endregion
    }
    #endregion
}
