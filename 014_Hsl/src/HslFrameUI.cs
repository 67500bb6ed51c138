/*
 * Controls which ribbon tabs the main frame window shows and which tab is selected, for two kinds
 * of change: a change of view layout (UpdateToolboxTab) and a change of selected object
 * (UpdateToolboxObjectTab). The constructor fills two fixed lookup tables: layout number to tab
 * ids, and primary object tab id to its group of tab ids. Both update methods turn table entries
 * into a list passed to ShowMenuTabs, then choose a tab to select. Entering layout 7 hides the
 * menu items that carry automation info and saves the current selection, and leaving it restores
 * both. Dispose clears the tables and drops the window reference.
 */
using Talretec.Controls.Views;
using System;
using System.Collections.Generic;
using Talretec.Controls.Widgets;
using Talretec.Controls.Native;
using static Talretec.Foundation.Interface.AttrType;

namespace Hsl
{
    /// <summary>
    /// 动画应用模块界面管理类
    /// </summary>
    public class HslFrameUI : IDisposable
    {
        /// <summary>
        /// 主界面窗体
        /// </summary>
        private FrameWindow m_FrameWindow;
        /// <summary>
        /// 版式功能区映射表
        /// </summary>
        private Dictionary<int, List<String>> m_LayoutTabs;
        /// <summary>
        /// 对象功能区映射表
        /// </summary>
        private Dictionary<string, List<string>> m_ObjectTabs;
        /// <summary>
        /// 无障碍所需的被隐藏的菜单页签备份表
        /// </summary>
        private Dictionary<MenuItemBase, Visibility> m_AutomationTabs;
        /// <summary>
        /// Set by the first Dispose, so repeat calls return immediately.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// Selected tab id saved when layout 7 is entered. It is reselected the next time a layout
        /// other than 4, 5, 6 or 7 is shown.
        /// </summary>
        private string OldSelectedMenuTabId { get; set; }
        /// <summary>
        /// Last tab id saved alongside OldSelectedMenuTabId. It is written back to the window only
        /// if it is non-empty.
        /// </summary>
        private string OldLastMenuTabId { get; set; }
        /// <summary>
        /// True from entering layout 7 until a later layout outside 4 to 7 uses the saved ids.
        /// Switching from 7 to layout 4, 5 or 6 leaves it set.
        /// </summary>
        private bool IsOldPreview { get; set; }


        /// <summary>
        /// The window is stored before the tables are built. After construction, only Dispose
        /// changes the tables.
        /// </summary>
        public HslFrameUI(FrameWindow frameWindow)
        {
            m_FrameWindow = frameWindow;
            InitLayoutTabs();
            InitObjectTabs();
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (this.disposed) return;
            if (disposing)
            {
                // Only drops the reference and does not dispose the window. Any update method
                // called afterwards fails on the null window.
                m_FrameWindow = null;

                if (m_LayoutTabs != null)
                {
                    m_LayoutTabs.Clear();
                    m_LayoutTabs = null;
                }

                if (m_ObjectTabs != null)
                {
                    m_ObjectTabs.Clear();
                    m_ObjectTabs = null;
                }

                if (m_AutomationTabs != null)
                {
                    m_AutomationTabs.Clear();
                    m_AutomationTabs = null;
                }
            }

            this.disposed = true;
        }

        /// <summary>
        /// 更新工具箱中的[对象]工具栏区域
        /// </summary>
        /// <param name="objectType">对象类型</param>
        /// <param name="showTabs">展示类型</param>
        public void UpdateToolboxObjectTab(int objectType, int showTabs, bool isSelect)
        {
            m_FrameWindow.MenuBar.HideObjectMenuItems();

            //如果形状和相关功能区页签不能同时存在，那么默认先展开相关功能区，形状功能区将无权访问
            List<string> tabs = CollectShowObjectTabs(showTabs);
            // Example: showTabs = 64 + 512 gives [IDC_Picture, IDC_PictureBackgroundRemoval]. The
            // 512 bit adds no tabs here, but case 7 below reads it again. If
            // ContainsObjectMainMenuItem returns false for the list, IDC_Shape is appended and
            // disabled. Otherwise the Shape tab is enabled, and it is in the list only if bit 128
            // put it there.
            if (tabs != null)
            {
                var shapeMenu = m_FrameWindow.FindMenuItem("IDC_Shape");
                if (shapeMenu != null)
                {
                    if (!m_FrameWindow.ContainsObjectMainMenuItem(tabs))
                    {
                        tabs.Add("IDC_Shape");
                        shapeMenu.IsEnabled = false;
                    }
                    else
                    {
                        shapeMenu.IsEnabled = true;
                    }
                }

                // The list can hold duplicates. For example, showTabs = 3 yields IDC_ChartDesign
                // twice plus IDC_ChartFormat, and 8 + 64 yields IDC_Picture twice.
                m_FrameWindow.ShowMenuTabs(tabs.ToArray(), false);
            }

            string activeTabId = string.Empty;
            string toolBoxId = string.Empty;
            // Maps the object type to the tab to activate and its toolbox id. Types not listed,
            // including 0, leave both empty, and the final else then reselects LastMenuTabId.
            switch (objectType)
            {
                case 1://chart
                case 2://chartex
                    activeTabId = "IDC_ChartDesign";
                    toolBoxId = "IDC_ChartDesignToolBox";
                    // Only the first menu item whose ToolBoxId is the chart design toolbox is
                    // restyled: Object for type 1, ObjectLeft for type 2. The inner break leaves
                    // only the foreach, and the break after it leaves the switch.
                    foreach (var item in m_FrameWindow.MenuBar.Children)
                    {
                        if (item is MainMenuItem menu)
                        {
                            if (menu.ToolBoxId == "IDC_ChartDesignToolBox")
                            {
                                if (objectType == 1)
                                {
                                    menu.ItemStyle = MainMenuItemStyle.Object;
                                }
                                else
                                {
                                    menu.ItemStyle = MainMenuItemStyle.ObjectLeft;
                                }
                                break;
                            }
                        }
                    }
                    break;
                case 4://多媒体
                    activeTabId = "IDC_Multimedia";
                    toolBoxId = "IDC_MultimediaToolBox";
                    break;
                case 5://音频
                    activeTabId = "IDC_Audio";
                    toolBoxId = "IDC_AudioToolBox";
                    break;
                case 6://表格
                    activeTabId = "IDC_TableDesign";
                    toolBoxId = "IDC_TableDesignToolBox";
                    break;
                case 7://图片
                    // Bit 512 picks the background removal variant: IDC_Picture is styled
                    // ObjectLeft and IDC_PictureBackgroundRemoval becomes active. Without that
                    // bit, the removal tab is collapsed and IDC_Picture, styled Object, becomes
                    // active.
                    if ((showTabs & 512) != 0)
                    {
                        var tab = m_FrameWindow.FindMenuItem("IDC_Picture");
                        if (tab != null)
                        {
                            tab.ItemStyle = MainMenuItemStyle.ObjectLeft;
                        }
                        activeTabId = "IDC_PictureBackgroundRemoval";
                        toolBoxId = "IDC_PictureBackgroundRemovalToolBox";
                    }
                    else
                    {
                        var tab = m_FrameWindow.FindMenuItem("IDC_PictureBackgroundRemoval");
                        if (tab != null)
                        {
                            tab.Visibility = Visibility.Collapsed;
                        }

                        var pictureTab = m_FrameWindow.FindMenuItem("IDC_Picture");
                        if (pictureTab != null)
                        {
                            pictureTab.ItemStyle = MainMenuItemStyle.Object;
                        }
                        activeTabId = "IDC_Picture";
                        toolBoxId = "IDC_PictureToolBox";
                    }

                    break;
                case 3://线
                case 8://形状
                    activeTabId = "IDC_Shape";
                    toolBoxId = "IDC_ShapeToolBox";
                    break;
                case 9://关系图
                    activeTabId = "IDC_Diagram";
                    toolBoxId = "IDC_DiagramToolBox";
                    break;
                default:
                    break;
            }

            // With isSelect, activeTabId is selected directly. Otherwise the outcome depends on
            // the current selection. If it is an object-styled tab of the same toolbox,
            // activeTabId is selected. If it is an object tab of another toolbox, the style-based
            // SelectMenuTab overload is called with that tab's style. If it is not an object tab,
            // LastMenuTabId is reselected.
            if (!string.IsNullOrEmpty(activeTabId))
            {
                if (isSelect)
                {
                    m_FrameWindow.SelectMenuTab(activeTabId, true, false);
                }
                else
                {
                    var menu = m_FrameWindow.FindMenuItem(m_FrameWindow.SelectedMenuTabId);
                    if (menu != null
                        && (menu.ItemStyle == MainMenuItemStyle.Object || menu.ItemStyle == MainMenuItemStyle.ObjectLeft || menu.ItemStyle == MainMenuItemStyle.ObjectRight))
                    {
                        if (menu.ToolBoxId == toolBoxId)
                        {
                            m_FrameWindow.SelectMenuTab(activeTabId, true, false);
                        }
                        else
                        {
                            m_FrameWindow.SelectMenuTab(menu.ItemStyle, true);
                        }
                    }
                    else
                    {
                        m_FrameWindow.SelectMenuTab(m_FrameWindow.LastMenuTabId, true, false);
                    }
                }
            }
            else
            {
                m_FrameWindow.SelectMenuTab(m_FrameWindow.LastMenuTabId, true, false);
            }
        }


        /// <summary>
        /// 更新工具箱显示区域
        /// </summary>
        /// <param name="layoutType">版式类型</param>
        /// <param name="isChangedTheme">是否切换了主题</param>
        public void UpdateToolboxTab(int layoutType, int oldLayoutType, bool isChangedTheme = false)
        {
            // A theme change disables the Shape tab first. For layouts other than 7, the branch
            // further down enables it again when the layout's tabs pass
            // ContainsObjectMainMenuItem.
            if (isChangedTheme)
            {
                m_FrameWindow.FindMenuItem("IDC_Shape").IsEnabled = false;
            }
            // Layout 7 hides the toolbar panel and the automation-tagged menu items. Every other
            // layout shows the panel and restores those items, which does nothing if none were
            // hidden.
            if (layoutType == 7)
            {
                m_FrameWindow.ShowToolBarPanel(false);
                HideAutomationTabs();
            }
            else
            {
                m_FrameWindow.ShowToolBarPanel(true);
                RestoreAutomationTabs();
            }
            // TryGetValue replaces this empty list. A layout number outside 1 to 8 leaves tabs
            // null and skips ShowMenuTabs, but the selection logic below still runs.
            List<string> tabs = new List<string>();
            if (m_LayoutTabs.TryGetValue(layoutType, out tabs))
            {
                // Copied so that appending IDC_Shape does not alter the stored table entry.
                // Without the copy, each call would add another IDC_Shape to that layout's list.
                List<string> visibleTabs = new List<string>(tabs);
                if (layoutType == 7)
                {
                    // Saves the selection from before the preview so it can be restored later.
                    // Entering layout 7 again before leaving it overwrites these values with the
                    // preview's own ids.
                    OldSelectedMenuTabId = m_FrameWindow.SelectedMenuTabId;
                    OldLastMenuTabId = m_FrameWindow.LastMenuTabId;
                    IsOldPreview = true;
                }
                else
                {
                    var shapeMenu = m_FrameWindow.FindMenuItem("IDC_Shape");
                    if (shapeMenu != null)
                    {
                        if (!m_FrameWindow.ContainsObjectMainMenuItem(visibleTabs))
                        {
                            visibleTabs.Add("IDC_Shape");
                            shapeMenu.IsEnabled = false;
                        }
                        else
                        {
                            shapeMenu.IsEnabled = true;
                        }
                    }
                }

                m_FrameWindow.ShowMenuTabs(visibleTabs.ToArray(), true);
            }

            // Layouts 4 to 7 clear LastMenuTabId and select by the Normal style. Other layouts
            // restore the saved ids if IsOldPreview is set, skipping empty ones, or else reselect
            // LastMenuTabId. Example: the sequence 1, 7, 4, 1 restores the selection saved on
            // entering 7, because layout 4 leaves IsOldPreview set.
            if (layoutType == 4 ||
                layoutType == 5 ||
                layoutType == 6 ||
                layoutType == 7)
            {
                m_FrameWindow.LastMenuTabId = string.Empty;
                m_FrameWindow.SelectMenuTab(MainMenuItemStyle.Normal, true);
            }
            else
            {
                if (IsOldPreview)
                {
                    IsOldPreview = false;
                    if (!string.IsNullOrEmpty(OldLastMenuTabId))
                    {
                        m_FrameWindow.LastMenuTabId = OldLastMenuTabId;
                    }
                    if (!string.IsNullOrEmpty(OldSelectedMenuTabId))
                    {
                        m_FrameWindow.SelectMenuTab(OldSelectedMenuTabId, true, false);
                    }
                }
                else
                {
                    m_FrameWindow.SelectMenuTab(m_FrameWindow.LastMenuTabId, true, false);
                }
            }
        }

        /// <summary>
        /// 初始化版式的功能区成员
        /// </summary>
        private void InitLayoutTabs()
        {
            // One entry for each layout number from 1 to 8. Dictionary.Add throws on a duplicate
            // key, so each number can appear only once.
            m_LayoutTabs = new Dictionary<int, List<String>>();
            m_LayoutTabs.Add(1, GetLayoutTab(1));
            m_LayoutTabs.Add(8, GetLayoutTab(8));
            m_LayoutTabs.Add(2, GetLayoutTab(2));
            m_LayoutTabs.Add(4, GetLayoutTab(4));
            m_LayoutTabs.Add(6, GetLayoutTab(6));
            m_LayoutTabs.Add(5, GetLayoutTab(5));
            m_LayoutTabs.Add(3, GetLayoutTab(3));
            m_LayoutTabs.Add(7, GetLayoutTab(7));
        }

        /// <summary>
        /// 初始化工具箱中的[对象]区域的功能区信息
        /// </summary>
        private void InitObjectTabs()
        {
            // The keys are the primary tab ids that CollectShowObjectTabs looks up. The multimedia
            // and audio groups also include IDC_Picture, while the shape and diagram groups
            // contain only their own tab.
            m_ObjectTabs = new Dictionary<string, List<string>>();
            List<string> objectTabs = new List<string>();
            objectTabs.Add("IDC_ChartDesign");
            objectTabs.Add("IDC_ChartFormat");
            m_ObjectTabs.Add("IDC_ChartDesign", objectTabs);

            objectTabs = new List<string>();
            objectTabs.Add("IDC_Multimedia");
            objectTabs.Add("IDC_Picture");
            m_ObjectTabs.Add("IDC_Multimedia", objectTabs);

            objectTabs = new List<string>();
            objectTabs.Add("IDC_Audio");
            objectTabs.Add("IDC_Picture");
            m_ObjectTabs.Add("IDC_Audio", objectTabs);

            objectTabs = new List<string>();
            objectTabs.Add("IDC_TableDesign");
            objectTabs.Add("IDC_TableLayout");
            m_ObjectTabs.Add("IDC_TableDesign", objectTabs);

            objectTabs = new List<string>();
            objectTabs.Add("IDC_Picture");
            objectTabs.Add("IDC_PictureBackgroundRemoval");
            m_ObjectTabs.Add("IDC_Picture", objectTabs);

            objectTabs = new List<string>();
            objectTabs.Add("IDC_Shape");
            m_ObjectTabs.Add("IDC_Shape", objectTabs);

            objectTabs = new List<string>();
            objectTabs.Add("IDC_Diagram");
            m_ObjectTabs.Add("IDC_Diagram", objectTabs);
        }

        /// <summary>
        /// 根据版式类型，获取功能区ID
        /// </summary>
        private List<string> GetLayoutTab(int layoutType)
        {
            // Layouts 1, 2 and 8 get the full tab set. Layout 4 puts its master tab first and
            // drops Transition, ViewSlideShow and Memo. Layouts 5 and 6 do the same and also drop
            // Animation. Layout 3 lacks Animation, Transition and Memo, and layout 7 shows only
            // IDC_Preview. Any other number returns an empty list.
            List<string> tabs = new List<string>();
            switch (layoutType)
            {
                case 1:
                case 2:
                case 8:
                    tabs.Add("IDC_File");
                    tabs.Add("IDC_Edit");
                    tabs.Add("IDC_View");
                    tabs.Add("IDC_Insert");
                    tabs.Add("IDC_Format");
                    tabs.Add("IDC_Animation");
                    tabs.Add("IDC_Transition");
                    tabs.Add("IDC_ViewSlideShow");
                    tabs.Add("IDC_Tool");
                    tabs.Add("IDC_Memo");
                    break;
                case 4:
                    tabs.Add("IDC_SlideMaster");
                    tabs.Add("IDC_File");
                    tabs.Add("IDC_Edit");
                    tabs.Add("IDC_View");
                    tabs.Add("IDC_Insert");
                    tabs.Add("IDC_Format");
                    tabs.Add("IDC_Animation");
                    tabs.Add("IDC_Tool");
                    break;
                case 6:
                    tabs.Add("IDC_NoteMaster");
                    tabs.Add("IDC_File");
                    tabs.Add("IDC_Edit");
                    tabs.Add("IDC_View");
                    tabs.Add("IDC_Insert");
                    tabs.Add("IDC_Format");
                    tabs.Add("IDC_Tool");
                    break;
                case 5:
                    tabs.Add("IDC_HandoutMaster");
                    tabs.Add("IDC_File");
                    tabs.Add("IDC_Edit");
                    tabs.Add("IDC_View");
                    tabs.Add("IDC_Insert");
                    tabs.Add("IDC_Format");
                    tabs.Add("IDC_Tool");
                    break;
                case 3:
                    tabs.Add("IDC_File");
                    tabs.Add("IDC_Edit");
                    tabs.Add("IDC_View");
                    tabs.Add("IDC_Insert");
                    tabs.Add("IDC_Format");
                    tabs.Add("IDC_ViewSlideShow");
                    tabs.Add("IDC_Tool");
                    break;
                case 7:
                    tabs.Add("IDC_Preview");
                    break;
                default:
                    break;
            }
            return tabs;
        }

        /// <summary>
        /// 根据版式类型获取，获取指定的选中版式
        /// </summary>
        private string GetLayoutDefaultTab(int layoutType)
        {
            // Returns IDC_Edit for layouts 1, 2, 3 and 8, the matching master tab for 4, 5 and 6,
            // IDC_Preview for 7, and an empty string for any other value.
            switch (layoutType)
            {
                case 1:
                case 2:
                case 3:
                case 8:
                    return "IDC_Edit";
                case 4:
                    return "IDC_SlideMaster";
                case 6:
                    return "IDC_NoteMaster";
                case 5:
                    return "IDC_HandoutMaster";
                case 7:
                    return "IDC_Preview";
                default:
                    return "";
            }
        }

        /// <summary>
        /// 根据条件收集功能区标签Id
        /// </summary>
        private List<string> CollectShowObjectTabs(int showTabs)
        {
            // Ids are appended in the order of the checks below, starting with Shape. Bit 128 adds
            // Shape; 1 adds ChartDesign alone; 2 adds ChartDesign plus ChartFormat; 8 adds
            // Multimedia plus Picture; 16 adds Audio plus Picture; 32 adds TableDesign plus
            // TableLayout; 64 adds Picture plus PictureBackgroundRemoval; 256 adds Diagram. Any
            // other bit adds nothing, and showTabs = 0 returns an empty list, not null.
            List<string> tabsIds = new List<string>();
            if ((showTabs & 128) != 0)
            {
                List<string> shapeTabs;
                // The result of TryGetValue is ignored. Each key looked up in this method is
                // registered by InitObjectTabs, so the list is found.
                m_ObjectTabs.TryGetValue("IDC_Shape", out shapeTabs);
                foreach (string shapeTab in shapeTabs)
                {
                    tabsIds.Add(shapeTab);
                }
            }

            if ((showTabs & 1) != 0)
            {
                tabsIds.Add("IDC_ChartDesign");
            }

            if ((showTabs & 2) != 0)
            {
                List<string> chartFormatTabs;
                m_ObjectTabs.TryGetValue("IDC_ChartDesign", out chartFormatTabs);
                foreach (string chartTab in chartFormatTabs)
                {
                    tabsIds.Add(chartTab);
                }
            }

            if ((showTabs & 8) != 0)
            {
                List<string> multimediaTabs;
                m_ObjectTabs.TryGetValue("IDC_Multimedia", out multimediaTabs);
                foreach (string multimediaTab in multimediaTabs)
                {
                    tabsIds.Add(multimediaTab);
                }
            }

            if ((showTabs & 16) != 0)
            {
                List<string> audioTabs;
                m_ObjectTabs.TryGetValue("IDC_Audio", out audioTabs);
                foreach (string audioTab in audioTabs)
                {
                    tabsIds.Add(audioTab);
                }
            }
            

            if ((showTabs & 32) != 0)
            {
                List<string> tableTabs;
                m_ObjectTabs.TryGetValue("IDC_TableDesign", out tableTabs);
                foreach (string tableTab in tableTabs)
                {
                    tabsIds.Add(tableTab);
                }
            }

            if ((showTabs & 64) != 0)
            {
                List<string> pictureTabs;
                m_ObjectTabs.TryGetValue("IDC_Picture", out pictureTabs);
                foreach (string pictureTab in pictureTabs)
                {
                    tabsIds.Add(pictureTab);
                }
            }

            if ((showTabs & 256) != 0)
            {
                List<string> diagramTabs;
                m_ObjectTabs.TryGetValue("IDC_Diagram", out diagramTabs);
                foreach (string diagramTab in diagramTabs)
                {
                    tabsIds.Add(diagramTab);
                }
            }

            return tabsIds;
        }

        /// <summary>
        /// 恢复被隐藏的菜单页签
        /// </summary>
        private void RestoreAutomationTabs()
        {
            // Null means HideAutomationTabs has never run, so there is nothing to restore.
            if (m_AutomationTabs == null)
            {
                return;
            }

            if (m_AutomationTabs.Count > 0)
            {
                // Writes back each item's saved visibility, then clears the backup so the next
                // HideAutomationTabs records fresh values.
                foreach (var item in m_AutomationTabs)
                {
                    item.Key.Visibility = item.Value;
                }
                m_AutomationTabs.Clear();
            }
        }

        /// <summary>
        /// 隐藏指定的菜单页签
        /// </summary>
        private void HideAutomationTabs()
        {
            if (m_AutomationTabs == null)
            {
                m_AutomationTabs = new Dictionary<MenuItemBase, Visibility>();
            }

            // Only items with AutomationInfo are hidden. The ContainsKey check keeps the first
            // saved visibility, so a second hide before a restore does not record Hidden as the
            // original value.
            foreach (var item in m_FrameWindow.MenuBar.MenuItems)
            {
                if (item.AutomationInfo != null)
                {
                    if (!m_AutomationTabs.ContainsKey(item))
                    {
                        m_AutomationTabs.Add(item, item.Visibility);
                        item.Visibility = Visibility.Hidden;
                    }
                }
            }
        }
    }
}
