/*
 * Updaters that refresh a frame widget's state: checked flag, tooltip, image, caption, enabled
 * flag or visibility. Each one overrides Update(widget, flag); the base Update does nothing, so
 * subclasses with empty bodies leave widgets untouched. Several updaters call CheckDRMEnable first
 * and stop when it returns false, and the flag is passed only to that check. The state itself
 * comes from the widget's Engine: the frame site and current frame, the skin, string and image
 * managers, the recent file manager and framework options.
 */
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using System.Text;
using Talretec.Controls.Manager;
using System.Windows;

namespace Talretec.Frame.Updater
{
    /// <summary>
    /// FrameUpdater 클래스
    /// </summary>
    public class FrameUpdater : IUpdater
    {
        /// <summary>
        /// Command DRM 처리하는 부분 추가
        /// </summary>
        /// <param name="widget"></param>
        /// <param name="flag"></param>
        /// <returns>DRM에 의해 사용할 수 없는 기능이면 false, 사용할 수 있으면 true</returns>
        protected bool CheckDRMEnable(Widget widget, int flag)
        {
            // A null widget or engine counts as not allowed, so updaters that call this return
            // without touching the widget.
            if (widget == null) return false;
            // When CommandRef is null, the check below is skipped and the widget counts as
            // allowed; otherwise the frame site decides for the command, the flag and the current
            // frame.
            if (widget.Engine == null) return false;

            //CommandRef가 null이면(함수 실행위치를 이상하게 만든 것이 있다.)
            //체크하지 않고 true
            if (widget.CommandRef == null)
                return true;

            //체크부분
            return widget.Engine.FrameSite.CheckDRMEnable(widget.CommandRef, flag, widget.Engine.FrameSite.CurrentFrame);
        }
        /// <summary>
        /// Widget Update
        /// </summary>
        /// <param name="widget">Widget</param>
        /// <param name="flag">플래그</param>
        public virtual void Update(Widget widget, int flag)
        {
        }
    }

    #region TitleBarViewLargeUpdater
    /// <summary>
    /// TitleBarViewLargeUpdater 클래스
    /// </summary>
    internal sealed class TitleBarViewLargeUpdater : FrameUpdater
    {
        /// <summary>
        /// Update
        /// </summary>
        /// <param name="widget">Widget</param>
        /// <param name="flag">플래그</param>
        public override void Update(Widget widget, int flag)
        {
            // The DRM check comes first; if the command is blocked, the button keeps whatever
            // state it already had.
            if (!this.CheckDRMEnable(widget, flag))
                return;

            Button button = widget as Button;

            // In touch skin mode the button shows as checked and offers the normal view; otherwise
            // it is unchecked and offers the large view. Tooltip and image are both looked up by
            // fixed resource names.
            if (widget.Engine.SkinManager.IsTouch)
            {
                button.IsChecked = true;
                button.ToolTip = widget.Engine.StringManager.GetString("IDS_NormalView");
                button.Image = widget.Engine.ImageManager.GetImage("titlebutton_viewnormal.png");
            }
            else
            {
                button.IsChecked = false;
                button.ToolTip = widget.Engine.StringManager.GetString("IDS_ViewLarge");
                button.Image = widget.Engine.ImageManager.GetImage("titlebutton_viewlarge.png");
            }
        }
    }
    #endregion

    #region TitleBarFullScreenUpdater
    /// <summary>
    /// TitleBarFullScreenUpdater 클래스
    /// </summary>
    internal sealed class TitleBarFullScreenUpdater : FrameUpdater
    {
        /// <summary>
        /// Update
        /// </summary>
        /// <param name="widget">Widget</param>
        /// <param name="flag">플래그</param>
        public override void Update(Widget widget, int flag)
        {
            if (!this.CheckDRMEnable(widget, flag))
                return;

            Button button = widget as Button;

            // Mirrors the current frame's full-screen state: checked, with the close tooltip and
            // image, while full screen; unchecked, with the enter tooltip and image, otherwise.
            if (widget.Engine.FrameSite.CurrentFrame.IsFullScreen)
            {
                button.IsChecked = true;
                button.ToolTip = widget.Engine.StringManager.GetString("IDS_CloseFullScreen");
                button.Image = widget.Engine.ImageManager.GetImage("titlebutton_fullscreen_close.png");
            }
            else
            {
                button.IsChecked = false;
                button.ToolTip = widget.Engine.StringManager.GetString("IDS_FullScreen");
                button.Image = widget.Engine.ImageManager.GetImage("titlebutton_fullscreen.png");
            }

        }
    }
    #endregion

    #region OpenTitleBarHelpUpdater
    /// <summary>
    /// OpenTitleBarHelpUpdater 클래스
    /// </summary>
    internal class OpenTitleBarHelpUpdater : FrameUpdater
    {
        /// <summary>
        /// Update
        /// </summary>
        /// <param name="widget">Widget</param>
        /// <param name="flag">플래그</param>
        public override void Update(Widget widget, int flag)
        {

            // DRM
            if (!this.CheckDRMEnable(widget, flag))
                return;

            // Widgets that are not buttons are left alone.
            Talretec.Controls.Widgets.Button button = widget as Talretec.Controls.Widgets.Button;
            if (button == null)
            {
                return;
            }

            // The shortcut is looked up under the command name OpenTitleBarHelp.
            string shortcutKey = widget.Engine.FrameSite.GetFirstShortCutString("OpenTitleBarHelp");

            if (!string.IsNullOrEmpty(shortcutKey))
            {
                // Appends the shortcut to the caption, e.g. caption Help and shortcut F1 give
                // "Help <F1>". Without a shortcut the tooltip is left as it was.
                button.ToolTip = string.Format("{0} <{1}>", button.Caption, shortcutKey);
            }
        }
    }
    #endregion

    /// <summary>
    /// HelpDlgUpdater 클래스
    /// </summary>
    internal class HelpDlgUpdater : FrameUpdater
    {
        /// <summary>
        /// Update
        /// </summary>
        /// <param name="widget">Widget</param>
        /// <param name="flag">플래그</param>
        public override void Update(Widget widget, int flag)
        {
            // There is no DRM check here. The widget is hidden when the DisableHelp option is set;
            // with the option off, this updater does not change visibility.
            if (widget.Engine.Framework.IsOption("DisableHelp"))
            {
                widget.Visibility = AttrType.Visibility.Hidden;
            }
        }
    }

    #region RecentFileListUpdater
    /// <summary>
    /// RecentFileListUpdater 클래스
    /// </summary>
    internal sealed class RecentFileListUpdater : FrameUpdater
    {
        /// <summary>
        /// Update
        /// </summary>
        /// <param name="widget">Widget</param>
        /// <param name="flag">플래그</param>
        public override void Update(Widget widget, int flag)
        {
            if (!this.CheckDRMEnable(widget, flag))
                return;

            RecentFileList recentFileList = widget as RecentFileList;
            
            // The list is reloaded on every update that passes the DRM check.
            recentFileList.Load();
        }
    }
    #endregion

    #region EmptyRecentListUpdater
    /// <summary>
    /// EmptyRecentListUpdater 클래스
    /// </summary>
    internal sealed class EmptyRecentListUpdater : FrameUpdater
    {
        /// <summary>
        /// Update
        /// </summary>
        /// <param name="widget">Widget</param>
        /// <param name="flag">플래그</param>
        public override void Update(Widget widget, int flag)
        {
            if (widget == null && widget is MenuItemBase)
                return;

            // CheckDRMEnable also returns false for a null widget, so the code below always has a
            // widget.
            if (!this.CheckDRMEnable(widget, flag))
                return;

            // With UseOtherAppRecentFileList both filters are null, so entries of every
            // application are counted; otherwise only entries for this application's name are
            // counted.
            int recentFileListCount = widget.Engine.FrameSite.UseOtherAppRecentFileList ?
                widget.Engine.RecentManager.GetRecentFileListInfos(null, null).Count :
                widget.Engine.RecentManager.GetRecentFileListInfos(widget.Engine.PathManager.AppName, null).Count;

            // The widget is enabled when at least one recent entry exists: a count of 0 disables
            // it and a count of 3 enables it.
            widget.IsEnabled = 0 < recentFileListCount ? true : false;
        }
    }
    #endregion
    
    /// <summary>
    /// CloseAllWorkspacesUpdater 클래스
    /// </summary>
    internal class CloseAllWorkspacesUpdater : FrameUpdater
    {
        /// <summary>
        /// Update
        /// </summary>
        /// <param name="widget">Widget</param>
        /// <param name="flag">플래그</param>
        public override void Update(Widget widget, int flag)
        {
            if (widget == null)
            {
                return;
            }

            if (!this.CheckDRMEnable(widget, flag))
                return;

            // The widget is enabled exactly while the current frame's workspace manager reports an
            // open workspace item.
            if (widget.Engine.FrameSite.CurrentFrame.WorkspaceManager.IsOpenWorkspaceItem())
            {
                widget.IsEnabled = true;
            }
            else
            {
                widget.IsEnabled = false;
            }
        }
    }
    
    /// <summary>
    /// MoveWorkspaceUpdater 클래스
    /// </summary>
    internal class MoveWorkspaceUpdater : FrameUpdater
    {
    }

    #region WorkspaceSizeUpdater
    /// <summary>
    /// WorkspaceSizeUpdater 클래스
    /// </summary>
    internal sealed class WorkspaceSizeUpdater : FrameUpdater
    {

    }
    #endregion

    #region CloseWorkspaceUpdater
    /// <summary>
    /// CloseWorkspaceUpdater 클래스
    /// </summary>
    internal sealed class CloseWorkspaceUpdater : FrameUpdater
    {
    }
    #endregion

    #region ShowLauncherUpdater
    /// <summary>
    /// ShowLauncherUpdater 클래스
    /// </summary>
    internal sealed class ShowLauncherUpdater : FrameUpdater
    {
        /// <summary>
        /// Update
        /// </summary>
        /// <param name="widget">Widget</param>
        /// <param name="flag">플래그</param>
        public override void Update(Widget widget, int flag)
        {
            if (!this.CheckDRMEnable(widget, flag))
                return;

            // The widget is enabled only when a current frame with a launcher exists and that
            // frame is not running as an OLE in-place server; every other case disables it.
            if (widget.Engine.FrameSite.CurrentFrame != null && widget.Engine.FrameSite.CurrentFrame.Launcher != null)
            {
                if (widget.Engine.FrameSite.CurrentFrame.IsOleInPlaceServer)
                {
                    widget.IsEnabled = false;
                }
                else
                {
                    widget.IsEnabled = true;
                }
            }
            else
            {
                widget.IsEnabled = false;
            }
        }
    }
    #endregion

    #region MoveFloatingPopupUpdater
    /// <summary>
    /// MoveFloatingPopupUpdater 클래스
    /// </summary>
    internal sealed class MoveFloatingPopupUpdater : FrameUpdater
    {

    }
    #endregion

    #region CloseFloatingPopupUpdater
    /// <summary>
    /// CloseFloatingPopupUpdater 클래스
    /// </summary>
    internal sealed class CloseFloatingPopupUpdater : FrameUpdater
    {
    }
    #endregion

    #region TitleBarTextUpdater
    /// <summary>
    /// TitleBarTextUpdater 클래스
    /// </summary>
    internal sealed class TitleBarTextUpdater : FrameUpdater
    {
        /// <summary>
        /// Update
        /// </summary>
        /// <param name="widget">Widget</param>
        /// <param name="flag">플래그</param>
        public override void Update(Widget widget, int flag)
        {
            // There is no DRM check here, and only Label widgets are handled.
            Label label = widget as Label;
            if (label != null)
            {
                // Walks up from the widget's native element to the nearest FrameWindowImpl and
                // copies its title; if none is found, the caption stays unchanged.
                FrameWindowImpl window = Controls.Util.FindParent<FrameWindowImpl>(widget.GetNativeImpl());
                if (null != window)
                {
                    label.Caption = window.Title;
                }
            }
        }
    }
    #endregion

    #region KeyboardTypeUpdater
    /// <summary>
    /// KeyboardTypeUpdater 클래스
    /// </summary>
    internal sealed class KeyboardTypeUpdater : FrameUpdater
    {
        /// <summary>
        /// 한국어 언어 ID
        /// </summary>
        private const int LangKorean = 1042;

        /// <summary>
        /// 영어 언어 ID
        /// </summary>
        private const int LangEnglish = 1033;

        /// <summary>
        /// Update
        /// </summary>
        /// <param name="widget">Widget</param>
        /// <param name="flag">플래그</param>
        public override void Update(Widget widget, int flag)
        {
            Label label = widget as Label;
            if (label != null)
            {
                // The input language and the keyboard layout id both come from the shared EditExt
                // instance.
                int himLang = Talretec.Controls.Manager.EditExt.Instance.GetHimLang();
                label.Caption = this.KeyboardToString(Talretec.Controls.Manager.EditExt.Instance.GetHimKeyboard(), widget.Engine, himLang);
                // An empty string means the language and id pair is not known, and the label is
                // then hidden rather than shown blank.
                if (label.Caption != string.Empty)
                {
                    label.Visibility = Foundation.Interface.AttrType.Visibility.Visible;
                }
                else
                {
                    label.Visibility = Foundation.Interface.AttrType.Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Maps a keyboard layout id to a localized name for the given language id. Korean accepts
        /// ids 0 to 7 and English accepts ids 0 and 1; any other language or id falls through to an
        /// empty string. For example, lang 1033 with id 1 gives the IDS_KeybordDvorak string, while
        /// lang 1033 with id 2 gives an empty string.
        /// </summary>
        private string KeyboardToString(int id, Engine engine, int lang)
        {
            if (lang == LangKorean)
            {
                switch(id)
                {
                    case 0:
                        return engine.StringManager.GetString("IDS_KeybordDubeolStandard");
                    case 1:
                        return engine.StringManager.GetString("IDS_KeybordDubeolStandard2");
                    case 2:
                        return engine.StringManager.GetString("IDS_KeybordDubeolNorthKorea");
                    case 3:
                        return engine.StringManager.GetString("IDS_KeybordDubeolOld");
                    case 4:
                        return engine.StringManager.GetString("IDS_KeybordSebeol390");
                    case 5:
                        return engine.StringManager.GetString("IDS_KeybordSebeolFinal");
                    case 6:
                        return engine.StringManager.GetString("IDS_KeybordSebeolOld");
                    case 7:
                        return engine.StringManager.GetString("IDS_KeybordSebeolNoShift");
                    default:
                        break;
                }
            }
            else if (lang == LangEnglish)
            {
                switch(id)
                {
                    case 0:
                        return engine.StringManager.GetString("IDS_KeybordQwerty");
                    case 1:
                        return engine.StringManager.GetString("IDS_KeybordDvorak");
                }
            }

            return string.Empty;
        }
    }
    #endregion

    #region AddinMenusUpdater
    /// <summary>
    /// AddinMenusUpdater 클래스
    /// </summary>
    internal sealed class AddinMenusUpdater : FrameUpdater
    {
        /// <summary>
        /// Update
        /// </summary>
        /// <param name="widget">Widget</param>
        /// <param name="flag">플래그</param>
        public override void Update(Widget widget, int flag)
        {
            // Add-in menus are added to the button on every call to Update; widgets that are not
            // buttons are ignored.
            Button menu = widget as Button;

            if (menu != null)
            {
                menu.Engine.FrameSite.AddinManager.AddAddinMenus(menu);
            }
        }
    }
    #endregion

    #region UserSkinDlgUpdater
    /// <summary>
    /// UserSkinDlgUpdater 클래스
    /// </summary>
    internal class UserSkinDlgUpdater : FrameUpdater
    {
        /// <summary>
        /// Update
        /// </summary>
        /// <param name="widget">Widget</param>
        /// <param name="flag">플래그</param>
        public override void Update(Widget widget, int flag)
        {
            // There is no DRM check here, and the same DisableUserSet option also drives
            // UserConfigDlgUpdater. Unlike HelpDlgUpdater, this updater makes the widget visible
            // again when the option is off.
            if (widget.Engine.Framework.IsOption("DisableUserSet"))
            {
                widget.Visibility = AttrType.Visibility.Hidden;
                return;
            }

            widget.Visibility = AttrType.Visibility.Visible;
        }
    }
    #endregion

    #region UserConfigDlgUpdater
    /// <summary>
    /// UserConfigDlgUpdater 클래스
    /// </summary>
    internal class UserConfigDlgUpdater : FrameUpdater
    {
        /// <summary>
        /// Update
        /// </summary>
        /// <param name="widget">Widget</param>
        /// <param name="flag">플래그</param>
        public override void Update(Widget widget, int flag)
        {
            // Follows the same rule as UserSkinDlgUpdater: hidden while DisableUserSet is set,
            // visible otherwise.
            if (widget.Engine.Framework.IsOption("DisableUserSet"))
            {
                widget.Visibility = AttrType.Visibility.Hidden;
                return;
            }

            widget.Visibility = AttrType.Visibility.Visible;
        }
    }
    #endregion

    #region TalroToWidgetUpdater
    /// <summary>
    /// TalroToWidgetUpdater 클래스
    /// </summary>
    internal class TalroToWidgetUpdater : FrameUpdater
    {
        /// <summary>
        /// Update
        /// </summary>
        /// <param name="widget">Widget</param>
        /// <param name="flag">플래그</param>
        public override void Update(Widget widget, int flag)
        {
            // With the TalroTo option set the widget is hidden; without it the widget is made
            // visible.
            if (widget.Engine.Framework.IsOption("TalroTo"))
            {
                widget.Visibility = AttrType.Visibility.Hidden;
                return;
            }

            widget.Visibility = AttrType.Visibility.Visible;
        }
    }
    #endregion
}
