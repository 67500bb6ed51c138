/*
 * Builds a Launcher start page from XML, optionally taking its content from the node named by a
 * Source attribute. The launcher receives the shared view attributes and a default command looked
 * up from the Command attribute. Then the FrameMenu, MenuTab, CategoryTop and CategoryBottom child
 * groups are loaded item by item through FrameEngine.UxXmlLoader and added to the matching
 * launcher area.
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
    #region 起始页面加载器(Launcher)
    /// <summary>
    /// 起始页面加载器
    /// </summary>
    internal sealed class LauncherLoader : ViewLoader
    {
        #region 构造方法
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="frameEngine"></param>
        public LauncherLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }
        #endregion

        #region 实例方法
        #region 加载(XmlNode node, ContainerType containerType, params object[] args)
        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            if (node.Attributes[AttributeName.Source] != null)
            {
                // When Source is set, the node returned by CreateXmlNodeByFileName replaces the
                // given one, so all later attributes and children are read from it.
                node = CreateXmlNodeByFileName(node.Attributes[AttributeName.Source].Value);
            }

            var launcher = new Launcher(this.FrameEngine.ControlEngine);
            this.SetViewAttrs(launcher, node);
            // The Command attribute is resolved through CommandManager, and whatever GetCommand
            // returns is assigned, also when the attribute is absent.
            var commandRef = this.FrameEngine.CommandManager.GetCommand(Loader.ConvertString(node.Attributes[UxXml.AttributeName.Command]));
            launcher.DefaultCommandRef = commandRef;
            foreach (XmlNode child in node.ChildNodes)
            {
                #region 标题栏
                if (child.Name == ElementName.FrameMenu)
                {
                    foreach (XmlNode itemNode in child.ChildNodes)
                    {
                        // FrameMenu items are loaded with the TitleBar container type. The other
                        // three groups use the containerType the launcher itself was loaded with.
                        launcher.AddFrameMenu(this.FrameEngine.UxXmlLoader.LoadView(itemNode, ContainerType.TitleBar) as Widget);
                    }
                }
                #endregion
                #region 菜单标签
                if (child.Name == ElementName.MenuTab)
                {
                    foreach (XmlNode itemNode in child.ChildNodes)
                    {
                        var widget = this.FrameEngine.UxXmlLoader.LoadView(itemNode, containerType) as Widget;
                        // Every widget in MenuTab, CategoryTop and CategoryBottom is given the
                        // same Width of -2 before it is added to its area.
                        widget.Width = -2;
                        launcher.AddMenuTabWidget(widget);
                    }
                }
                #endregion
                #region 顶部分类
                if (child.Name == ElementName.CategoryTop)
                {
                    foreach (XmlNode itemNode in child.ChildNodes)
                    {
                        var widget = this.FrameEngine.UxXmlLoader.LoadView(itemNode, containerType) as Widget;
                        widget.Width = -2;
                        launcher.AddWidget(widget);
                    }
                }
                #endregion
                #region 底部分类
                if (child.Name == ElementName.CategoryBottom)
                {
                    foreach (XmlNode itemNode in child.ChildNodes)
                    {
                        var widget = this.FrameEngine.UxXmlLoader.LoadView(itemNode, containerType) as Widget;
                        widget.Width = -2;
                        launcher.AddBottomWidget(widget);
                    }
                }
                #endregion

            }
            return launcher;
        }
        #endregion
        #endregion
    }
    #endregion
}
