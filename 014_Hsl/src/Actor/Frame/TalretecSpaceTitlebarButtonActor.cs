/*
 * Handles the title bar space button. When no session is found for the drive URL, it either shows
 * a message that communication is in progress or starts a login. When there is a session and a
 * space config manager, it opens a context menu below the button, chosen by whether the button is
 * the launcher button. OnIsShowLauncher always returns true.
 */
using System.Windows;
using System.Windows.Controls.Primitives;

using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using Talretec.Office.Util;
using TalretecOfficeModule;

namespace Hsl.Actor.Frame
{
    /// 타이틀바의 Launcher Button
    class TalretecSpaceTitlebarButtonActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            var button = args.Sender as Button;
            if (button == null)
                return false;

            var netfficeProxy = new NetfficeUtilProxy();
            // With no session, a communication in progress yields the message and false. Otherwise
            // the login's own result is returned.
            if (!netfficeProxy.FindSessionByNetfficeDriveUrl())
            {
                if (CommCtrlManager.Instance.IsCommunicating())
                {
                    CommCtrlManager.Instance.MsgCommunicatingNetfficeLogin();
                    return false;
                }
                else
                {
                    // 스페이스 로그인
                    return NetfficeUtil.Login(HslApp.ControlEngine, true);
                }
            }
            else
            {
                // The session is checked a second time here. With a session but no config manager,
                // no menu opens, yet the run still returns true.
                if (netfficeProxy.FindSessionByNetfficeDriveUrl() && TalretecSpaceConfigUtil.HasTalretecSpaceConfigManager(HslApp.ControlEngine))
                {
                    // 스페이스 메뉴
                    ContextMenu contextMenu = null;
                    if (button.Id == "IDC_TalretecSpaceLauncherTitlebarButton")
                        contextMenu = HslApp.ControlEngine.ContextMenuManager.Load("IDC_DramezaSpaceLauncherTitleBarButtonMenu");
                    else
                        contextMenu = HslApp.ControlEngine.ContextMenuManager.Load("IDC_DramezaSpaceTitleBarButtonMenu");

                    if (contextMenu != null)
                    {
                        // The menu is anchored to the button's native WPF element and placed below
                        // it. An unknown menu id loads nothing and the step is skipped.
                        contextMenu.PlacementTarget = button.GetNativeImpl() as UIElement;
                        contextMenu.Placement = PlacementMode.Bottom;
                        contextMenu.StaysOpen = true;
                        contextMenu.IsOpen = true;
                    }
                }

                return true;
            }
        }

        protected override bool OnIsShowLauncher()
        {
            return true;
        }
    }
}
