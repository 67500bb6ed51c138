/*
 * Rebuilds an existing FrameWindow from a frame XML element, so the same window object can be
 * reloaded when the frame changes. Load first disposes and clears whatever the previous load left
 * behind: the title, menu, toolbox, toolbar and status bars, the floating toolbars and,
 * optionally, the workspace items. It then applies size and window-option attributes. Last, it
 * walks the child elements, hands each one to FrameEngine.UxXmlLoader.LoadView and stores the
 * returned view back on the window. The caller must pass the FrameWindow first and a boolean
 * second; the boolean controls both clearing the workspace items and recording the Workspace
 * element for lazy loading.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using static Talretec.Foundation.Interface.AttrType;
using Talretec.Frame.UxXml;
using System;
using System.Xml;

namespace Talretec.Frame.Loader
{
    #region 窗口加载器Frame(子窗口，一般窗口)
    /// <summary>
    /// 窗口加载器
    /// </summary>
    internal sealed class FrameLoader : ViewLoader
    {
        #region 构造方法
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="frameEngine"></param>
        public FrameLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }
        #endregion

        #region 实例方法

        #region 加载(XmlNode node, ContainerType containerType, params object[] args)
        /// <summary>
        /// Returns the same FrameWindow it received rather than a new view. An absent attribute
        /// leaves the window's current value in place, except IsCompact, which is reset to false. A
        /// window reused across loads therefore keeps its earlier width, height or button settings
        /// unless the new XML states them.
        /// </summary>
        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            //Arg0 - FrameWindge，Arg1 - 是否激活 workspaceManager 功能
            var frameWindow = args[0] as FrameWindow;
            // The cast unboxes directly, so the second argument must be a boxed bool; a missing
            // argument throws IndexOutOfRangeException, and null throws NullReferenceException.
            var isActiveWsMgr = (Boolean)args[1];
            // Each bar is disposed and its property nulled before the children are read. A frame
            // XML that omits, say, a MenuBar element leaves the window with no menu bar rather
            // than the previous frame's one.
            if (frameWindow.TitleBar != null)
            {
                frameWindow.TitleBar.Dispose();
                frameWindow.TitleBar = null;
            }
            if (frameWindow.MenuBar != null)
            {
                frameWindow.MenuBar.Dispose();
                frameWindow.MenuBar = null;
            }
            if (frameWindow.ToolBoxPanel != null)
            {
                frameWindow.ToolBoxPanel.Dispose();
                frameWindow.ToolBoxPanel = null;
            }
            if (frameWindow.ToolBarPanel != null)
            {
                frameWindow.ToolBarPanel.Dispose();
                frameWindow.ToolBarPanel = null;
            }
            if (frameWindow.StatusBarPanel != null)
            {
                frameWindow.StatusBarPanel.Dispose();
                frameWindow.StatusBarPanel = null;
            }

            //子窗口切换时，先激活业务模块之前的视图，再加载子窗口，在加载窗口时，因为当前视图的视图并不是业务模块中的视图，会在加载时出现异常，所有判断只有切换或者激活业务伝之前的视图时，才可以激活
            if (frameWindow.WorkspaceManager != null & isActiveWsMgr)
            {
                //删除之前的业务数据
                frameWindow.WorkspaceManager.DisposeWorkspaceItems();
            }

            //在窗口切换时删除浮动工具条
            if (frameWindow.GetFloatingToolBars() != null)
            {
                frameWindow.ClearFloatingToolBars();
            }

            // Numeric and flag attributes are read up front as nullable values; null means the
            // attribute was absent, and the matching property is left untouched below.
            var width = Loader.ConvertInt(node.Attributes[UxXml.AttributeName.Width]);
            var height = Loader.ConvertInt(node.Attributes[UxXml.AttributeName.Height]);
            var hasMin = Loader.ConvertNullableBool(node.Attributes[UxXml.AttributeName.HasMin]);
            var hasMax = Loader.ConvertNullableBool(node.Attributes[UxXml.AttributeName.HasMax]);
            var minWidth = Loader.ConvertInt(node.Attributes[UxXml.AttributeName.MinWidth]);
            var minHeight = Loader.ConvertInt(node.Attributes[UxXml.AttributeName.MinHeight]);
            var isSubModalFrame = Loader.ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsSubModalFrame]);
            var hasToolContextMenu = Loader.ConvertNullableBool(node.Attributes[UxXml.AttributeName.HasToolContextMenu]);
            var isResizable = Loader.ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsResizable]);
            var isCompact = Loader.ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsCompact]);
            this.SetViewAttrs(frameWindow, node);
            if (width != null)
            {
                frameWindow.Width = width.Value;
            }
            if (height != null)
            {
                frameWindow.Height = height.Value;
            }
            // Only when both width and height are given does the window stop defaulting to
            // maximized. For example, Width 800 with no Height sets Width but leaves
            // IsDefaultMaximize as it was.
            if (width != null && height != null)
            {
                frameWindow.IsDefaultMaximize = false;
            }
            if (hasMin != null)
            {
                frameWindow.IsMinimizeButton = hasMin.Value;
            }
            if (hasMax != null)
            {
                frameWindow.IsMaximizeButton = hasMax.Value;
            }
            if (minWidth != null)
            {
                frameWindow.MinWidth = minWidth.Value;
            }
            if (minHeight != null)
            {
                frameWindow.MinHeight = minHeight.Value;
            }
            if (isSubModalFrame != null)
            {
                frameWindow.IsSubModalFrame = isSubModalFrame.Value;
            }
            if (hasToolContextMenu != null)
            {
                frameWindow.HasToolContextMenu = hasToolContextMenu.Value;
            }
            if (isResizable != null)
            {
                frameWindow.IsResizable = isResizable.Value;
            }
            if (isCompact != null)
            {
                frameWindow.IsCompact = isCompact.Value;
            }
            else
            {
                // Unlike the other flags, IsCompact falls back to false when the attribute is
                // absent, so compact mode never carries over from a previous load.
                frameWindow.IsCompact = false;
            }
            // Children are matched by element name, and unknown elements are ignored. If a bar
            // element appears twice, the later result replaces the earlier one in the window
            // property.
            foreach (XmlNode child in node.ChildNodes)
            {
                #region 标题栏
                if (child.Name == ElementName.TitleBar)
                {
                    // The window is passed as the argument; TitleBarLoader returns null when it
                    // does not receive a FrameWindow.
                    frameWindow.TitleBar = this.FrameEngine.UxXmlLoader.LoadView(child, ContainerType.TitleBar, frameWindow) as TitleBar;
                }
                #endregion
                #region 菜单条
                else if (child.Name == ElementName.MenuBar)
                {
                    frameWindow.MenuBar = this.FrameEngine.UxXmlLoader.LoadView(child, args: frameWindow) as MenuBar;
                }
                #endregion
                #region 工具箱面板
                else if (child.Name == ElementName.ToolBoxes)
                {
                    frameWindow.ToolBoxPanel = this.FrameEngine.UxXmlLoader.LoadView(child, args: frameWindow) as ToolBoxPanel;
                }
                #endregion
                #region 工具条面板
                else if (child.Name == ElementName.ToolBars)
                {
                    frameWindow.ToolBarPanel = this.FrameEngine.UxXmlLoader.LoadView(child, args: frameWindow) as ToolBarPanel;
                }
                #endregion
                #region 状态条面板
                else if (child.Name == ElementName.StatusBars)
                {
                    // The status bar panel is loaded without the window argument, unlike the
                    // title, menu, toolbox and toolbar panels.
                    frameWindow.StatusBarPanel = this.FrameEngine.UxXmlLoader.LoadView(child) as StatusBarPanel;
                }
                #endregion
                #region 加载工作空间内容
                else if (child.Name == ElementName.Workspace)
                {
                    // The workspace is not built here. When it has child nodes and the workspace
                    // manager flag is set, its full XML is stored on the WorkspaceManager through
                    // SetLazyViewInfo; otherwise the element is skipped.
                    if (child.HasChildNodes && isActiveWsMgr)
                    {
                        this.SetLazyViewInfo(frameWindow.WorkspaceManager, child.OuterXml);
                    }
                }
                #endregion
                #region 浮动工具条面板
                else if (child.Name == ElementName.FloatingToolBars)
                {
                    if (child.HasChildNodes)
                    {
                        foreach (XmlNode toolBarNode in child.ChildNodes)
                        {
                            // Only FloatingToolBar children are loaded and added; any other node
                            // inside FloatingToolBars is skipped.
                            if (toolBarNode.Name == ElementName.FloatingToolBar)
                            {
                                frameWindow.AddFloatingToolBar(this.FrameEngine.UxXmlLoader.LoadView(toolBarNode) as FloatingToolBar);
                            }
                        }
                    }
                }
                #endregion
                #region 起始页面
                else if (child.Name == ElementName.StartPage)
                {
                    // The start page is loaded with the Launcher container type and handed to the
                    // window's CreateLauncher.
                    frameWindow.CreateLauncher(this.FrameEngine.UxXmlLoader.LoadView(child, ContainerType.Launcher) as Talretec.Controls.Native.Launcher);
                }
                #endregion
            }
            return frameWindow;
        }
        #endregion
        #endregion

    }
    #endregion
}
