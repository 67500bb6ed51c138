/*
 * Defines the actors that carry out frame-level commands: the base FrameActor and many small
 * subclasses for full screen, title bar buttons, workspaces, window arrangement, recent files,
 * focus and floating popups. Every subclass that overrides Run calls base.Run first. That call
 * rejects a missing command, marks the actor as initialized and asks the frame site whether the
 * command may run in the current frame. Only when the check passes does the subclass act on the
 * engine, its frame site, the current frame or the sending widget. Most actors return true once
 * they have acted, and false when the base check fails.
 */
using System;
using System.IO;
using System.Windows.Input;

using Talretec.Util;
using Talretec.Controls.Widgets;
using Talretec.Controls;
using Talretec.Frame.Dlg;
using Widgets = Talretec.Controls.Widgets;

namespace Talretec.Frame.Actor
{
    /// <summary>
    /// Main frame 모듈을 장착하면 Command를 수행할 Actor이다. 
    /// Actor를 등록하는 것은 ActorManager이고
    /// 장착 Actor에 따른 Command를 실행시키는 것은 CommandManager 이다. 
    /// Actor는 각각의 Command이름에 맞는 동작을 가지고 있다.
    /// 각 Command의 실행은 Run 함수가 콜백이 되며 Run 함수는 Actor의 Parent로부터 InvokeActor 함수가 호출되면서 Run 함수가 실행된다.
    /// </summary>
    public class FrameActor : IActor, IDisposable
    {
        #region private member valiable
        /// <summary>
        /// Set by the first Dispose call so later calls do nothing; OpenTitleBarHelpActor keeps a
        /// separate flag because this one is private.
        /// </summary>
        private bool disposed = false;
        #endregion
        #region protected property
        /// <summary>
        /// Set by OnInit on its first successful call. OnInit returns true whether or not the flag
        /// was already set, so it only records that initialization happened.
        /// </summary>
        protected bool IsInit { get; set; }
        #endregion

        #region public method
        /// <summary>
        /// Gates every command: a null command or a failed init returns false before OnRun, and
        /// OnRun's answer becomes the result that each subclass checks before doing its own work.
        /// </summary>
        public virtual bool Run(RunEventArgs args)
        {
            Command command = args.Command;

            if (!Init(command))
                return false;

            return OnRun(args);
        }

        /// <summary>
        /// Public, so an actor can be initialized without running. It adds only the null check
        /// before delegating to OnInit, which a subclass can override.
        /// </summary>
        public virtual bool Init(Command command)
        {
            if (command == null)
                return false;


            return OnInit(command);
        }

        #endregion

        #region protected method
        /// <summary>
        /// Returns the frame site's DRM check for this command in the current frame; a false result
        /// stops every subclass before it acts.
        /// </summary>
        protected virtual bool OnRun(RunEventArgs args)
        {
            return args.Engine.FrameSite.CheckDRMExecute(args.Command, args.Engine.FrameSite.CurrentFrame);
        }

        protected virtual bool OnInit(Command command)
        {
            if (command == null)
                return false;


            if (IsInit)
                return true;
            IsInit = true;

            return true;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Marks the actor disposed. The base holds no resources of its own, so an override
        /// releases its own references and then calls this.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            disposed = true;
        }
        #endregion

    }

    /// <summary>
    /// Skin 조정 Dialog를 실행시키는 Actor이다.
    /// </summary>
    internal class UserSkinDlgActor : FrameActor
    {
        #region override method
        public override bool Run(RunEventArgs args)
        {
            if (!base.Run(args))
                return false;

            // The dialog's outcome is not read; the actor returns true however the dialog was
            // closed.
            UserFrameDlg dlg = new UserFrameDlg(args.Engine);
            dlg.ShowDialog();


            return true;
        }

        #endregion
    }
    /// <summary>
    /// 전체화면으로 전환시키는 Actor이다.
    /// </summary>
    internal sealed class FullScreenKeyActor : FrameActor
    {
        #region override method
        public override bool Run(RunEventArgs args)
        {
            if (!base.Run(args))
                return false;

            // Flips the current frame between full screen and normal; either branch returns true.
            if (args.Engine.FrameSite.CurrentFrame.IsFullScreen == false)
            {
                args.Engine.FrameSite.CurrentFrame.IsFullScreen = true;
                return true;
            }
            else
                if (args.Engine.FrameSite.CurrentFrame.IsFullScreen == true)
            {
                args.Engine.FrameSite.CurrentFrame.IsFullScreen = false;
                return true;
            }

            return false;
        }
        #endregion
    }

    /// <summary>
    /// 전체화면에서 해제 시키는 Actor이다.
    /// </summary>
    internal sealed class CancelFullScreenActor : FrameActor
    {
        #region override method
        public override bool Run(RunEventArgs args)
        {
            if (!base.Run(args))
                return false;

            // Only leaves full screen. When the frame is not in full screen nothing changes and
            // the result is false, unlike the toggle actor above.
            if (args.Engine.FrameSite.CurrentFrame.IsFullScreen == true)
            {
                args.Engine.FrameSite.CurrentFrame.IsFullScreen = false;
                return true;
            }

            return false;
        }
        #endregion
    }

    /// <summary>
    /// Ribbon 역할을 하는영역에서 Viewmode를 Large로 바꾸는 Actor이다.
    /// </summary>
    internal sealed class TitleBarViewLargeActor : FrameActor
    {
        #region override method
        public override bool Run(RunEventArgs args)
        {
            if (!base.Run(args))
                return false;

            // The sender is the title bar button itself. Its checked state decides the direction
            // and is flipped together with the touch skin so the two stay in step.
            Widgets.Button viewLarge = args.Sender as Widgets.Button;
            if (viewLarge.IsChecked == false)
            {
                args.Engine.SkinManager.ChangeTouchSkin(true);
                viewLarge.IsChecked = true;
            }
            else
                if (viewLarge.IsChecked == true)
            {
                args.Engine.SkinManager.ChangeTouchSkin(false);
                viewLarge.IsChecked = false;
            }

            // Runs after either branch so the title bar reflects the skin that was just applied.
            args.Engine.FrameSite.CurrentFrame.UpdateTitleBar();
            return true;
        }
        #endregion
    }

    /// <summary>
    /// Ribbon 역할을 하는영역에서 전체화면으로 토글하는 Actor이다.
    /// </summary>
    internal sealed class TitleBarFullScreenActor : FrameActor
    {
        #region override method
        public override bool Run(RunEventArgs args)
        {
            if (!base.Run(args))
                return false;

            // Same toggle as FullScreenKeyActor, but driven by the button's checked state rather
            // than the frame's, and the button is re-checked to match.
            Widgets.Button fullScreen = args.Sender as Widgets.Button;
            if (fullScreen.IsChecked == false)
            {
                args.Engine.FrameSite.CurrentFrame.IsFullScreen = true;
                fullScreen.IsChecked = true;
            }
            else
                if (fullScreen.IsChecked == true)
            {
                args.Engine.FrameSite.CurrentFrame.IsFullScreen = false;
                fullScreen.IsChecked = false;
            }

            return true;
        }
        #endregion
    }

    /// <summary>
    /// Ribbon 역할을 하는영역에서 도움말을 여는 Actor이다.
    /// </summary>
    internal sealed class OpenTitleBarHelpActor : FrameActor
    {
        #region private member valiable

        /// <summary>
        /// Cached after the first successful lookup by menu id, so later runs skip the search;
        /// cleared on dispose.
        /// </summary>
        private Widgets.Button helpButton;

        /// <summary>
        /// Separate from the base flag, which is private, so this override can guard against repeat
        /// calls itself.
        /// </summary>
        private bool disposed = false;
        #endregion

        #region override method
        public override bool Run(RunEventArgs args)
        {
            if (!base.Run(args))
                return false;

            // Only a run with no sending widget opens the help menu; when a sender is present the
            // actor does nothing and still returns true.
            if (args.Sender == null)
            {
                if (this.helpButton == null && helpButton == null && args.Engine.FrameSite.CurrentFrame != null)
                {
                    // Left null if the frame has no menu with this id or that menu is not a
                    // Button, in which case the next run searches again.
                    helpButton = args.Engine.FrameSite.CurrentFrame.FindFrameMenu("IDC_TitleBarHelp") as Widgets.Button;
                }

                if (helpButton != null)
                {
                    helpButton.Focus();
                    // Toggles the submenu, so running twice closes it again; keyboard focus then
                    // moves into the first submenu item.
                    helpButton.IsSubmenuOpen = !helpButton.IsSubmenuOpen;
                    helpButton.FocusFirstSubmenu();
                }
            }

            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            // References are dropped only on an explicit Dispose, while the base is called either
            // way.
            if (disposing)
            {
                helpButton = null;
            }

            base.Dispose(disposing);

            disposed = true;
        }
        #endregion
    }

    /// <summary>
    /// Ribbon 역할을 하는영역의 보이기/숨기기를 토글하는 Actor이다.
    /// </summary>
    internal sealed class ToggleToolAreaActor : FrameActor
    {
        #region override method
        public override bool Run(RunEventArgs args)
        {
            if (!base.Run(args))
                return false;

            // Returns false without toggling when the engine, frame site or current frame is
            // missing.
            if (args == null || args.Engine == null
              || args.Engine.FrameSite == null || args.Engine.FrameSite.CurrentFrame == null)
                return false;

            args.Engine.FrameSite.CurrentFrame.ToggleToolArea();
            return true;
        }
        #endregion
    }

    /// <summary>
    /// Ribbon 영역에서 Tab버튼을 선택할때마다 ToolBar가 변경시키는 Actor이다.
    /// </summary>
    internal sealed class ToolBarListActor : FrameActor
    {
        #region private member valiable
        #endregion
    }

    /// <summary>
    /// View-Workspace Menu에서 workspace item의 creation, destruction, change하는 Actor이다.
    /// </summary>
    internal sealed class WorkspaceListActor : FrameActor
    {
        #region private member valiable
        #endregion

        #region override method
        public override bool Run(RunEventArgs args)
        {
            if (!base.Run(args))
                return false;

            // The sender is the workspace list. When it sits in a menu item that itself has a
            // parent, that outer parent's Update is called with -1.
            VisibilityList sender = args.Sender as VisibilityList;
            WidgetMenuItem parent = sender.Parent as WidgetMenuItem;
            if (parent != null && parent.Parent != null)
            {
                parent.Parent.Update(-1);
            }


            return true;
        }
        #endregion
    }

    /// <summary>
    /// View-Workspace Menu에서 workspace를 전부 닫게하는 Actor이다.
    /// </summary>
    internal sealed class CloseAllWorkspacesActor : FrameActor
    {
        #region private member valiable
        #endregion

        #region override method
        public override bool Run(RunEventArgs args)
        {
            if (!base.Run(args))
                return false;

            // After every workspace is closed, focus goes back to the editing view.
            args.Engine.FrameSite.CurrentFrame.WorkspaceManager.CloseAllWorkspaces();
            args.Engine.FrameSite.CurrentFrame.FocusEditingView();

            return true;
        }
        #endregion
    }

    /// <summary>
    /// workspace를 움직이게 하는 Actor이다.
    /// </summary>
    internal sealed class MoveWorkspaceActor : FrameActor
    {
        #region private member valiable
        #endregion

        #region override method
        public override bool Run(RunEventArgs args)
        {
            if (!base.Run(args))
                return false;

            // Only a MenuItemBase sender is passed to the workspace manager; any other sender is
            // ignored, but the run still returns true.
            MenuItemBase menuItemBase = args.Sender as MenuItemBase;
            if (menuItemBase != null)
            {
                args.Engine.FrameSite.CurrentFrame.WorkspaceManager.MoveContextMenuItem(menuItemBase);
            }

            return true;
        }
        #endregion
    }

    /// <summary>
    /// workspace의 내용을 변경하는 Actor이다.
    /// </summary>
    internal sealed class WorkspaceSizeActor : FrameActor
    {
        #region private member valiable
        #endregion

        #region override method
        public override bool Run(RunEventArgs args)
        {
            if (!base.Run(args))
                return false;

            // Same sender rule as MoveWorkspaceActor: a non-menu sender does nothing and still
            // returns true.
            MenuItemBase menuItemBase = args.Sender as MenuItemBase;
            if (menuItemBase != null)
            {
                args.Engine.FrameSite.CurrentFrame.WorkspaceManager.SizeContextMenuItem(menuItemBase);
            }

            return true;
        }
        #endregion
    }

    /// <summary>
    /// workspace를 닫게 하는 Actor이다.
    /// </summary>
    internal sealed class CloseWorkspaceActor : FrameActor
    {
        #region private member valiable
        #endregion

        #region override method
        public override bool Run(RunEventArgs args)
        {
            if (!base.Run(args))
                return false;

            MenuItemBase menuItemBase = args.Sender as MenuItemBase;
            if (menuItemBase != null)
            {
                // Focus returns to the editing view only when a close was actually requested
                // through a menu item.
                args.Engine.FrameSite.CurrentFrame.WorkspaceManager.CloseContextMenuItem(menuItemBase);
                args.Engine.FrameSite.CurrentFrame.FocusEditingView();
            }
            return true;
        }
        #endregion
    }

    /// <summary>
    /// 열린 창들을 가로로 배치시키는 Actor이다.
    /// </summary>
    internal sealed class ArrangeWindowsHorizActor : FrameActor
    {
        #region private member valiable
        #endregion

        #region override method
        public override bool Run(RunEventArgs args)
        {
            if (!base.Run(args))
                return false;

            // Passes 1 where ArrangeWindowsVertActor passes 0; the two actors differ only in this
            // argument.
            args.Engine.FrameSite.WindowAlignTile(1);
            return true;
        }
        #endregion
    }

    /// <summary>
    /// 열린 창들을 세로로 배치시키는 Actor이다.
    /// </summary>
    internal sealed class ArrangeWindowsVertActor : FrameActor
    {
        #region private member valiable
        #endregion

        #region override method
        public override bool Run(RunEventArgs args)
        {
            if (!base.Run(args))
                return false;

            args.Engine.FrameSite.WindowAlignTile(0);
            return true;
        }
        #endregion
    }

    /// <summary>
    /// 열린 창들을 겹쳐서 배치시키는 Actor이다.
    /// </summary>
    internal sealed class ArrangeWindowsCascadeActor : FrameActor
    {
        #region private member valiable
        #endregion

        #region override method
        public override bool Run(RunEventArgs args)
        {
            if (!base.Run(args))
                return false;

            args.Engine.FrameSite.WindowAlignCascade();
            return true;
        }
        #endregion
    }

    /// <summary>
    /// 열린 창을 전부 최소화시키는 Actor이다.
    /// </summary>
    internal sealed class ArrangeWindowsIconActor : FrameActor
    {
        #region private member valiable
        #endregion

        #region override method
        public override bool Run(RunEventArgs args)
        {
            if (!base.Run(args))
                return false;

            args.Engine.FrameSite.WindowMinimizeAll();
            return true;
        }
        #endregion
    }

    /// <summary>
    /// 프로그램의 최근 문서 리스트를 모두 취소시키는 Actor이다.
    /// </summary>
    internal sealed class EmptyRecentListActor : FrameActor
    {
        #region private member valiable
        #endregion

        #region override method
        /// <summary>
        /// Clears the recent list, using a null app name when the frame site shares another app's
        /// recent list. It then deletes every file directly inside the app's recent directory;
        /// subfolders stay because GetFiles is not recursive. The result is false when that
        /// directory does not exist, even though the recent list was still cleared.
        /// </summary>
        public override bool Run(RunEventArgs args)
        {
            if (!base.Run(args))
                return false;

            // 다른 App 최근 목록 사용
            string appName = args.Engine.FrameSite.UseOtherAppRecentFileList ? null : args.Engine.PathManager.AppName;

            // 레지스트리 정보 지우기
            args.Engine.RecentManager.ClearRecentFileList(appName);

            // 디렉토리 정보 지우기
            DirectoryInfo recentImageDir = new DirectoryInfo(args.Engine.PathManager.AppDataRecentDir);

            if (recentImageDir.Exists)
            {
                FileInfo[] fileInfos = recentImageDir.GetFiles();

                foreach (FileInfo fileInfo in fileInfos)
                {
                    // Skips a file that vanished after listing. Any exception from Delete leaves
                    // Run, and later files stay in place.
                    if (fileInfo.Exists)
                        fileInfo.Delete();
                }

                return true;
            }

            return false;
        }
        #endregion
    }

    /// <summary>
    /// QuickSearch로 FocusKeyboard를 이동시키는 Actor이다.
    /// </summary>
    internal sealed class MoveFocusQuickSearchActor : FrameActor
    {
        #region private member valiable
        #endregion

        #region override method
        public override bool Run(RunEventArgs args)
        {
            if (!base.Run(args))
                return false;

            args.Engine.FrameSite.CurrentFrame.MoveFocusQuickSearchEdit();
            return true;
        }
        #endregion
    }

    /// <summary>
    /// Lets a command behave as if Escape were pressed, after the usual base checks.
    /// </summary>
    internal sealed class OccurEscapeKeyEventActor : FrameActor
    {
        #region private member valiable
        #endregion

        #region override method
        public override bool Run(RunEventArgs args)
        {
            if (!base.Run(args))
                return false;

            // Raises an Escape key event through KeyUtil rather than acting on a specific control.
            KeyUtil.SendKeyEvent(Key.Escape);
            return true;
        }
        #endregion
    }

    /// <summary>
    /// Launcher를 visible/hide로 바꾸는 Actor이다.
    /// </summary>
    internal sealed class ShowLauncherActor : FrameActor
    {
        #region override method
        public override bool Run(RunEventArgs args)
        {
            if (!base.Run(args))
                return false;

            // Besides the frame chain, this also returns false when the current frame has no
            // launcher.
            if (args == null || args.Engine == null
              || args.Engine.FrameSite == null || args.Engine.FrameSite.CurrentFrame == null
              || args.Engine.FrameSite.CurrentFrame.Launcher == null)
                return false;

            args.Engine.FrameSite.CurrentFrame.Launcher.Show(null, false);


            return true;
        }
        #endregion
    }

    /// <summary>
    /// FloatingPopup item을 움직이게 하는 Actor이다.
    /// </summary>
    internal sealed class MoveFloatingPopupActor : FrameActor
    {
        #region private member valiable
        #endregion

        #region override method
        public override bool Run(RunEventArgs args)
        {
            if (!base.Run(args))
                return false;

            // Only a MenuItemBase sender reaches the floating popup manager; any other sender
            // leaves popups untouched and still returns true.
            MenuItemBase menuItemBase = args.Sender as MenuItemBase;
            if (menuItemBase != null)
            {
                args.Engine.FloatingPopupManager.MoveContextMenuItem(menuItemBase);
            }


            return true;
        }
        #endregion
    }

    /// <summary>
    /// FloatingPopup의 window를 닫게하는 Actor이다.
    /// </summary>
    internal sealed class CloseFloatingPopupActor : FrameActor
    {
        #region private member valiable
        #endregion

        #region override method
        public override bool Run(RunEventArgs args)
        {
            if (!base.Run(args))
                return false;

            MenuItemBase menuItemBase = args.Sender as MenuItemBase;
            if (menuItemBase != null)
            {
                // Focus returns to the editing view after the popup is closed.
                args.Engine.FloatingPopupManager.CloseContextMenuItem(menuItemBase);
                args.Engine.FrameSite.CurrentFrame.FocusEditingView();
            }
            return true;
        }
        #endregion
    }

    /// <summary>
    ///	추가 메뉴를 container menu로 추가하는 Actor이다.
    /// </summary>
    internal sealed class AddinMenusActor : FrameActor
    {
        #region private member valiable

        #endregion

        #region override method
        public override bool Run(RunEventArgs args)
        {
            if (!base.Run(args))
                return false;

            MenuItemBase menuItemContainer = (args.Sender as MenuItemBase);
            return true;
        }
        #endregion
    }
}
