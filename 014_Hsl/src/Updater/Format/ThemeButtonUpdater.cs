/*
 * Updaters for the theme and theme-colour panels: button enablement, the theme group Linear, three
 * theme lists and a colour-scheme Linear that builds its own expanders. ThemeLinearUpdater reloads
 * themes through the frame's UI helper and drops lists from the HslUpdateWidgetManager registry.
 * ThemeListBaseUpdater.OnInitList registers each list under its theme category, and each
 * subclass's OnCheckItemCount empties a list that the manager no longer holds. Both context-menu
 * handlers pick a menu name from the work page's slide type and the slide master count. The theme
 * handler also stores the clicked item and group in the manager's ThemeItemIndex and
 * ThemeGroupIndex. ThemeColorLinearUpdater rebuilds its expanders only when colour schemes were
 * reloaded or its Linear is not registered, then reselects the colour the helper reports.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using System.IO;
using HslAppModule;
using TalretecParameterSetModule;
using Hsl.Define;
using Talretec.Controls.Views;
using Talretec.Controls.Panels;
using System.Windows.Media;
using ThemeType = Hsl.Define.HslDef.ThemeType;
using HslSlideType = Hsl.Define.HslDef.HslSlideType;

namespace Hsl.Updater.Format
{
    /// <summary>
    /// 테마 변경 버튼 업데이트함수
    /// </summary>
    class ThemeButtonUpdater : HslUpdater
    {
        /// <summary>
        /// Disabled when the base updater disables it or there is no current frame; otherwise the
        /// result is whatever the frame reports for action 33974.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;
            return frame.IsEnabledAction(33974, true);
        }
    }

    /// <summary>
    /// 테마 합쳐보기의 Linear 업데이트함수
    /// </summary>
    class ThemeLinearUpdater : HslOwnerDrawUpdater
    { 
        /// <summary>
        /// Acts only on a Linear widget and needs a current frame and UI helper. It reloads the
        /// themes, drops the matching lists from the widget manager, and then shows the user-theme
        /// expander only if at least one user theme exists.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;
            if (!(widget is Linear))
                return;
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;
            HslUIHelper helper = frame.GetUIHelper();
            if (helper == null)
                return;
            bool isUserRemoved = false;
            // ReloadTheme returns whether the themes were reloaded and reports through
            // isUserRemoved whether user themes were removed; clearing a category makes that
            // list's OnCheckItemCount see it as unregistered.
            if (helper.ReloadTheme(ref isUserRemoved))
            {
                HslUpdateWidgetManager.Instance.ClearCtrl(HslUpdateWidgetManager.CtrlType.CurrentTheme);
                HslUpdateWidgetManager.Instance.ClearCtrl(HslUpdateWidgetManager.CtrlType.UserTheme);
            }
            // Default-theme lists are dropped only on user removal, because
            // ThemeDefaultListUpdater.OnGetGroupIndex returns 2 or 1 depending on whether user
            // themes exist.
            if (isUserRemoved)
            {
                HslUpdateWidgetManager.Instance.ClearCtrl(HslUpdateWidgetManager.CtrlType.DefalutTheme);
            }
            // Hide unless the helper counts more than zero user themes; for example, a count of 0
            // leaves the expander hidden.
            AttrType.Visibility  visibility = AttrType.Visibility.Hide;
            if (helper.GetThemeCount((int)HslAppModule.ThemeType.UserTheme) > 0)
            {
                visibility = AttrType.Visibility.Show;
            }
            Expander userThemeExpander = widget.Find("IDC_UserThemeGroupExpander") as Expander;
            // Only a change of visibility is applied; when the expander turns hidden, its child
            // List, if there is one, is emptied as well.
            if (userThemeExpander != null && userThemeExpander.Visibility != visibility)
            {
                userThemeExpander.Visibility = visibility;
                if (visibility != AttrType.Visibility.Show)
                {
                    List list = userThemeExpander.Child as List;
                    if (list != null)
                        list.Clear();
                }
            }
        }
        /// <summary>
        /// Returns true unconditionally; what that means is decided by the base updater.
        /// </summary>
        protected override bool IsDisableUpdate()
        {
            return true;
        }

    }
    /// <summary>
    /// Shared behaviour for the current, user and default theme lists; subclasses supply the theme
    /// type and may override the group index, the selection and the registry check.
    /// </summary>
    abstract class ThemeListBaseUpdater : HslListOwnerDrawUpdater
    {
        /// <summary>
        /// Every derived list uses item images of 100 by 56.
        /// </summary>
        public ThemeListBaseUpdater()
        {
            ImageWidth = 100;
            ImageHeight = 56;
        }
        /// <summary>
        /// Besides base initialisation, attaches the context-menu handler and registers the list
        /// with the widget manager under the category matching GetThemeType; other ThemeType values
        /// register nothing.
        /// </summary>
        protected override void OnInitList(List list)
        {
            base.OnInitList(list);
            
            list.ExecuteContextMenu += new EventHandler(list_ExecuteContextMenu);
            switch (GetThemeType())
            {
                case ThemeType.CurrentTheme:
                    HslUpdateWidgetManager.Instance.AddCtrl(list, HslUpdateWidgetManager.CtrlType.CurrentTheme);
                    break;
                case ThemeType.UserTheme:
                    HslUpdateWidgetManager.Instance.AddCtrl(list, HslUpdateWidgetManager.CtrlType.UserTheme);
                    break;
                case ThemeType.DefaultTheme:
                    HslUpdateWidgetManager.Instance.AddCtrl(list, HslUpdateWidgetManager.CtrlType.DefalutTheme);
                    break;
            }
        }

        /// <summary>
        /// The enum value is cast to int and passed to helper.GetThemeCount, so the helper sees
        /// only its integer value.
        /// </summary>
        protected abstract ThemeType GetThemeType();
        /// <summary>
        /// Item count is the helper's theme count for this list's type, or 0 when there is no frame
        /// or helper.
        /// </summary>
        protected override int OnGetItemCount(string id)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return 0;
            HslUIHelper helper = frame.GetUIHelper();
            if (helper == null)
                return 0;
            return helper.GetThemeCount((int)GetThemeType());
        }

        /// <summary>
        /// Current-theme group is 0; the user list overrides this with 1 and the default list with
        /// 1 or 2.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            return 0;
        }
        /// <summary>
        /// -1 leaves nothing selected; only ThemeCurrentListUpdater reports a real selection.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            return -1;
        }

        protected override bool IsDisableUpdate()
        {
            return true;
        }

        protected override bool IsCheckVisibleWidget()
        {
            return false;
        }

        /// <summary>
        /// Detaches the handler added in OnInitList; a new delegate for the same method and
        /// instance compares equal, so -= removes the earlier subscription.
        /// </summary>
        protected void RemoveContextMenuHandler(List list)
        {
            if (list == null)
                return;
            list.ExecuteContextMenu -= new EventHandler(list_ExecuteContextMenu);
        }
        /// <summary>
        /// Records which item and group were right-clicked in the widget manager before opening the
        /// menu. It returns without opening anything if the frame, marker, helper or List is
        /// missing, or if the slide type is not handled.
        /// </summary>
        void list_ExecuteContextMenu(object sender, EventArgs e)
        {
            Widget list = sender as Widget;
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;
            HslMarker marker = frame.GetMarker();
            if (marker == null)
                return;
            HslUIHelper helper = frame.GetUIHelper();
            if (helper == null)
                return;
            var widget = list as List;
            if (widget == null)
            {
                return;
            }
            // Stored before the menu opens, so the index is already set in the manager when a menu
            // item runs.
            HslUpdateWidgetManager.Instance.ThemeItemIndex = widget.ExecuteIndex;
            // Group mapping matches the list updaters' OnGetGroupIndex: current 0, user 1, default
            // 1, or 2 when user themes exist. For example, with 3 user themes the default list
            // gets 2. Here the user count comes from the marker's theme manager proxy, not from
            // the helper.
            int groupIndex = 0;
            if (widget.Id == "IDC_UserThemeGroup")
            {
                groupIndex = 1;
            }
            else if (widget.Id == "IDC_DefaultThemeGroup")
            {
                groupIndex = 1;
                HslThemeManagerProxy proxy = marker.GetThemeManager();
                if (proxy != null)
                {
                    if (proxy.GetThemeCount(HslAppModule.ThemeType.UserTheme) > 0)
                    {
                        groupIndex = 2;
                    }
                }
            }
            HslUpdateWidgetManager.Instance.ThemeGroupIndex = groupIndex;
            // On a slide page, the current-theme list gets the theme page menus and other lists
            // get the default menus, each in a master variant when there is more than one slide
            // master; master and layout slides share one menu.
            HslSlideType slideType = frame.GetWorkPageSlideType();
            string strName;
            switch (slideType)
            {
                case HslSlideType.HslSlidePage:
                    if (widget.Id == "IDC_CurrentThemeGroup")
                    {
                        if (frame.GetSlideMasterCount() > 1) strName = "IDC_ThemeMasterPageMenu";
                        else strName = "IDC_ThemePageMenu";
                    }
                    else
                    {
                        if (frame.GetSlideMasterCount() > 1) strName = "IDC_ThemeMasterPageMasterDefaultMenu";
                        else strName = "IDC_ThemeMasterPageDefaultMenu";
                    }
                    break;
                case HslSlideType.HslSlideMaster: 
                case HslSlideType.HslSlideLayout:
                    strName = "IDC_ThemeMasterLayout";
                    break;
                default:
                    return;
            }
            // For the user list, the loaded menu gets an extra item bound to "RemoveTheme" when
            // the IDS_Remove string is non-empty; other lists open the named menu unchanged.
            if (widget.Id == "IDC_UserThemeGroup")
            {
                string strRemove = HslApp.StringManager.GetString("IDS_Remove");
                ContextMenu menu = HslApp.ContextMenuManager.Load(strName);
                if (!string.IsNullOrEmpty(strRemove))
                {
                    menu.Add(strRemove, "RemoveTheme");
                }
                HslApp.ContextMenuManager.Open(menu, list, list);
            }
            else
            {
                HslApp.ContextMenuManager.Open(strName, list, list, false);
            }
        }
    }

    /// <summary>
    /// 테마 합치기의 현재테마 List 업데이트함수
    /// </summary>
    class ThemeCurrentListUpdater : ThemeListBaseUpdater
    {
        /// <summary>
        /// Lists themes of the current type in group 0, the base default.
        /// </summary>
        protected override ThemeType GetThemeType()
        {
            return ThemeType.CurrentTheme;
        }
        /// <summary>
        /// The CurrentTheme category is cleared by ThemeLinearUpdater after a reload. Once this
        /// list is no longer registered, it is emptied and its context-menu handler detached.
        /// </summary>
        protected override void OnCheckItemCount(List list)
        {    
            if(!HslUpdateWidgetManager.Instance.IsContainCtrl(list, HslUpdateWidgetManager.CtrlType.CurrentTheme))
            {
                list.Clear();
                RemoveContextMenuHandler(list);
            }
        }
        /// <summary>
        /// Selection comes from GetCurrentThemeIndex(false) on the helper; -1 means no selection
        /// when there is no frame or helper.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return -1;
            HslUIHelper helper = frame.GetUIHelper();
            if (helper == null)
                return -1;
            return helper.GetCurrentThemeIndex(false);
        }
    }


    /// <summary>
    /// 테마 합치기의 사용자 테마 List 업데이트함수
    /// </summary>
    class ThemeUserListUpdater : ThemeListBaseUpdater
    {
        /// <summary>
        /// User-theme list, placed in group 1.
        /// </summary>
        protected override ThemeType GetThemeType()
        {
            return ThemeType.UserTheme;
        }
        /// <summary>
        /// Same check as the current list, but against the UserTheme category.
        /// </summary>
        protected override void OnCheckItemCount(List list)
        {    
            if(!HslUpdateWidgetManager.Instance.IsContainCtrl(list, HslUpdateWidgetManager.CtrlType.UserTheme))
            {
                list.Clear();
                RemoveContextMenuHandler(list);
            }
        }
        protected override int OnGetGroupIndex(string id)
        {
            return 1;
        }
    }

    /// <summary>
    /// 테마 합치기의 기본설치 테마 List 업데이트함수
    /// </summary>
    class ThemeDefaultListUpdater : ThemeListBaseUpdater
    {
        /// <summary>
        /// Default-theme list, whose group index depends on whether user themes exist.
        /// </summary>
        protected override ThemeType GetThemeType()
        {
            return ThemeType.DefaultTheme;
        }
        /// <summary>
        /// Same check against the default-theme category, which ThemeLinearUpdater clears only when
        /// user themes were removed.
        /// </summary>
        protected override void OnCheckItemCount(List list)
        {    
            if(!HslUpdateWidgetManager.Instance.IsContainCtrl(list, HslUpdateWidgetManager.CtrlType.DefalutTheme))
            {
                list.Clear();
                RemoveContextMenuHandler(list);
            }
        }
        /// <summary>
        /// Returns 2 when at least one user theme exists, because the user group then sits before
        /// it; otherwise 1, including when there is no frame or helper.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return 1;
            HslUIHelper helper = frame.GetUIHelper();
            if (helper == null)
                return 1;
            if (helper.GetThemeCount((int)HslAppModule.ThemeType.UserTheme) > 0)
            {
                return 2;
            }
            return 1;
        }
    }

    /// <summary>
    /// 테마 색 변경 버튼 업데이트함수
    /// </summary>
    class ThemeColorButtonUpdater : HslUpdater
    {
        /// <summary>
        /// Same pattern as ThemeButtonUpdater but checks action 33985, and also supplies a DRM
        /// command name to the base updater.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;
            return frame.IsEnabledAction(33985, true);
        }
        protected override string GetDRMCommandName()
        {
            return "ThemeColorButton";
        }
    }

    /// <summary>
    /// 테마 색 변경의 색상버튼 기본설치 테마 Linear 업데이트함수
    /// </summary>
    class ThemeColorLinearUpdater : HslUpdater
    {
        /// <summary>
        /// The scroll's default height is set only once per updater instance, on the first
        /// OnUpdate.
        /// </summary>
        bool m_isDefaultHeight = false;
        /// <summary>
        /// Order matters: every existing list's selection is cleared first, then the expanders are
        /// rebuilt if needed, the height is set once, and the helper's colour is reselected. Each
        /// child of the Linear is cast to Expander in the loop, so any other child type throws.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;
            Linear linear = widget as Linear;
            if (linear == null)
                return;

            foreach (Expander curpander in linear.Children) 
            {
                List list = curpander.Child as List;
                if (list != null) 
                {
                    list.SelectedIndex = -1;
                }
            }

            
            RearrangeControl(widget);
            if (!m_isDefaultHeight)
            {
                SetDefaultHeight(widget);
                m_isDefaultHeight = true;
            }
            SelectThemeFont(widget);
        }
        /// <summary>
        /// Constants only: lists use 2 columns, and the scroll height is 395 unless a single group
        /// holds exactly 8 items.
        /// </summary>
        private struct Enum
        {
            public const int ColCount = 2;
            public const int LightSizeCount = 8; // 경량화된요소갯수
            public const int DefaultHeight = 395;
            public const double DefaultLightSizeHeight = 215.4;
        }
        /// <summary>
        /// Needs a parent holding a Scroll named IDC_ThemeColorList. For example, one expander with
        /// 8 items gives 215.4; one with 5 items, two or three expanders, or no expanders give 395.
        /// </summary>
        void SetDefaultHeight(Widget widget)
        {
            Scroll scroll = widget.Parent.Find("IDC_ThemeColorList") as Scroll;
            if (scroll == null)
                return;
            Linear linear = widget as Linear;
            if (linear == null)
                return;
            if (linear.Children.Count == 1)
            {
                foreach (Expander expander in linear.Children)
                {
                    List list = expander.Child as List;
                    if (list != null)
                    {
                        if (list.Count == Enum.LightSizeCount)
                        {
                            scroll.DefaultHeight = Enum.DefaultLightSizeHeight;
                        }
                        else
                        {
                            scroll.DefaultHeight = Enum.DefaultHeight;
                        }
                    }
                }
            }
            else
            {
                scroll.DefaultHeight = Enum.DefaultHeight;
            }
            
        }
        /// <summary>
        /// Marks the colour reported by the helper; since OnUpdate cleared all selections first, at
        /// most this one item ends up selected.
        /// </summary>
        void SelectThemeFont(Widget widget)
        {
            Linear linear = widget as Linear;
            if (linear == null)
                return;
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;
            HslUIHelper helper = frame.GetUIHelper();
            if (helper == null)
                return;
            int expanderIndex = -1, itemIndex = -1;
            // expanderIndex picks the expander by position in the linear and itemIndex the item in
            // its list; they are applied only when the helper reports success.
            if (helper.GetThemeColorIndex(ref expanderIndex, ref itemIndex))
            {
                // The expander index is a position in the Linear, which depends on which groups
                // AddExpander actually added.
                Expander expander = linear.GetAt(expanderIndex) as Expander;
                if (expander == null)
                    return;
                List list = expander.Child as List;
                if (list == null)
                    return;
                list.SelectedIndex = itemIndex;
            }
        }
        /// <summary>
        /// Rebuilds only when the helper says colour schemes need reloading or a reload succeeds,
        /// or when the widget manager does not hold this Linear. ReloadColorScheme runs only if
        /// IsReloadColorScheme returned false.
        /// </summary>
        void RearrangeControl(Widget widget)
        {
            Linear linear = widget as Linear;
            if (linear == null)
                return;
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;
            HslUIHelper helper = frame.GetUIHelper();
            if (helper == null)
                return;
            bool isVisibleTheme = false;
            if (helper.IsReloadColorScheme() || helper.ReloadColorScheme())
            {
                // After a reload, every control registered under ThemeColor is dropped from the
                // manager.
                HslUpdateWidgetManager.Instance.ClearCtrl(HslUpdateWidgetManager.CtrlType.ThemeColor);
                isVisibleTheme = true;
            }
            else if (!HslUpdateWidgetManager.Instance.IsContainCtrl(widget, HslUpdateWidgetManager.CtrlType.ThemeColor))
            {
                isVisibleTheme = true;
            }
            if (!isVisibleTheme)
                return;
            // Groups are added in type order 2, 1, 0. groupIndex advances only when a group was
            // added, so list ids stay consecutive; for example, with no user schemes the type-2
            // list gets "0" and the type-0 list gets "1".
            linear.Clear();            
            int groupIndex = 0;

             
            if (AddExpander(linear, 2, groupIndex))
            {
                groupIndex++;
            }
            if (AddExpander(linear, 1, groupIndex))
            {
                groupIndex++;
            }
            AddExpander(linear, 0, groupIndex);
        }

        /// <summary>
        /// Adds one expander holding a list of the helper's colour schemes of this type, and
        /// returns false without adding anything when there is no frame or helper or the scheme
        /// count is 0. Type 2 is captioned as the current group, 1 as user and 0 as default; other
        /// types get no caption.
        /// </summary>
        bool AddExpander(Linear linear, int type , int groupIndex)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;
            HslUIHelper helper = frame.GetUIHelper();
            if (helper == null)
                return false;
            int sizeCount = helper.GetColorSchemeCount(type);
            if (sizeCount == 0)
                return false;

            Expander expander = Expander.Create(HslApp.ControlEngine);
            expander.ContainerType = ContainerType.ToolBox;
            switch (type)
            {
                case 1:
                    expander.Caption = HslApp.StringManager.GetString("IDS_UserDesignFile");
                    break;
                case 0:
                    expander.Caption = HslApp.StringManager.GetString("IDS_DefaultDesignFile");
                    break;
                case 2:
                    expander.Caption = HslApp.StringManager.GetString("IDS_CurrentThemeGroup");
                    break;
                default:
                    break;
            }


            List list = List.Create(HslApp.ControlEngine);

            // The id is the position among added groups, which IsUserGroup uses to find the user
            // group.
            list.Id = groupIndex.ToString();

            list.CommandRef = HslApp.CommandManager.GetCommand("ThemeColorList");
            list.ColCount = Enum.ColCount;
            list.IsFixColCount = true;
            list.Style = ListItemStyle.IconOnly;
            list.ItemSizeStyle = ItemSizeStyle.Normal;
            // A new List, and with it a new handler subscription, is created on each rebuild,
            // since RearrangeControl clears the Linear first.
            list.ExecuteContextMenu += new EventHandler(ThemeColorList_ExecuteContextMenu);
            list.ContainerType = ContainerType.ToolBox;


            // Null schemes are skipped, so list.Count can be smaller than sizeCount;
            // SetDefaultHeight compares list.Count with 8.
            for (int index = 0; index < sizeCount; ++index)
            {
                TalretecParameterSet colorScheme = helper.GetColorScheme(type, index);
                if (colorScheme != null)
                {
                    ColorScheme item = Talretec.Office.Util.ParameterSetUtil.ToColorScheme(colorScheme);
                    Data dt = new Data();
                    dt.Caption = item.Name;
                    dt.Image = new Talretec.Controls.Image(HslApp.ControlEngine, Hsl.Controls.Widget.HslColorSchemeImage.GetBitmap(HslApp.StringManager, item), null);
                    list.Add(dt);
                }
                
            }   
            expander.Child = list;
            linear.Add(expander);
            return true;
        }
        /// <summary>
        /// Picks a colour-set menu by slide type, using master or all variants when more than one
        /// slide master exists for page, master and layout slides; unhandled slide types open
        /// nothing.
        /// </summary>
        void ThemeColorList_ExecuteContextMenu(object sender, EventArgs e)
        {
            Widget widget = sender as Widget;
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;
            HslUIHelper helper = frame.GetUIHelper();
            if (helper == null)
                return;
            var list = widget as List;
            if (list == null)
            {
                return;
            }

            HslSlideType slideType = frame.GetWorkPageSlideType();
            string strName;
            switch (slideType)
            {
                case HslSlideType.HslSlidePage:
                    if (frame.GetSlideMasterCount() > 1) strName = "IDC_ColorSetMasterPageMenu";
                    else strName = "IDC_ColorSetPageMenu";
                    break;
                case HslSlideType.HslSlideMaster:
                    if (frame.GetSlideMasterCount() > 1) strName = "IDC_ColorSetMasterAllMenu";
                    else strName = "IDC_ColorSetMasterMenu";
                    break;
                case HslSlideType.HslSlideLayout:
                    if (frame.GetSlideMasterCount() > 1) strName = "IDC_ColorSetLayoutAllMenu";
                    else strName = "IDC_ColorSetLayoutMenu";
                    break;
                case HslSlideType.HslSlideNote:
                    strName = "IDC_ColorSetNoteMenu";
                    break;
                case HslSlideType.HslNoteMaster:
                    strName = "IDC_ColorSetNoteMasterMenu";
                    break;
                case HslSlideType.HslHandoutMaster:
                    strName = "IDC_ColorSetNoteHandoutMenu";
                    break;
                default:
                    return;
            }
            // Expects the parent chain list, then Expander, then Linear. If the grandparent is not
            // a Linear, linear is null, IsUserGroup returns false, and the plain menu opens.
            var linear = list.Parent.Parent as Linear;
            {
                // For the user group, the loaded menu gets edit and remove items bound to
                // "EditColorSet" and "RemoveColorSet", each added only when its string is
                // non-empty.
                if(IsUserGroup(linear, list))
                {
                    ContextMenu menu = HslApp.ContextMenuManager.Load(strName);
                    string strEdit = HslApp.StringManager.GetString("IDS_Edit");
                    if (!string.IsNullOrEmpty(strEdit))
                    {
                        menu.Add(strEdit, "EditColorSet");
                    }
                    string strRemove = HslApp.StringManager.GetString("IDS_Remove");
                    if (!string.IsNullOrEmpty(strRemove))
                    {
                        menu.Add(strRemove, "RemoveColorSet");
                    }
                    HslApp.ContextMenuManager.Open(menu, list, list);
                }
                else
                {
                    HslApp.ContextMenuManager.Open(strName, list, list, false);
                }
            }
        }

        /// <summary>
        /// Decides by expander count and list id. With two expanders, id "0" counts as the user
        /// group; with three (ids "0", "1", "2"), id "1" does. Any other count, or a null argument,
        /// gives false.
        /// </summary>
        bool IsUserGroup(Linear linear,List list)
        {
            if(linear != null && list != null)
            {
                if(linear.Count == 2)
                {
                    if(list.Id == "0")
                    {
                        return true;
                    }
                }
                else if(linear.Count == 3)
                {
                    if (list.Id == "1")
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
