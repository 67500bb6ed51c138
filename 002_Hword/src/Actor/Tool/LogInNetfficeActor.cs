/*
 * Toggles the Netffice sign-in. With a session it asks whether to log out; without one it runs the
 * login. The outcome is then forwarded to the IDC_ChatBot workspace if that workspace is showing.
 */
using System.Text;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Office.Util;
using TalretecOfficeModule;

namespace Hword.Actor.Tool
{
    class LogInNetfficeActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            NetfficeUtilProxy proxy = new NetfficeUtilProxy();
            if (!proxy.IsUsable()) return false;
            if (!proxy.InitProtocolModule()) return false;

            // Stays null when the user declines the logout or the login fails, which suppresses
            // the chat bot notification.
            bool? isLoginState = null;

            if (proxy.FindSessionByNetfficeDriveUrl())
            {
                string message = HwordApp.ControlEngine.StringManager.GetString("IDS_LogoutMsg");
                string title = HwordApp.ControlEngine.StringManager.AppName;

                // Only a WarningMessage result of 1 counts as confirmation; the space-config
                // logout runs before the Netffice logout.
                if ((int)HwordApp.ControlEngine.Framework.WarningMessage(message, title) == 1)
                {
                    TalretecSpaceConfigUtil.Logout(HwordApp.ControlEngine);
                    proxy.NetfficeLogout();
                    isLoginState = false;

                }
            }
            else
            {
                if (NetfficeUtil.Login(HwordApp.ControlEngine, true))
                {
                    isLoginState = true;
                }
            }

            WorkspaceItem workspace = HwordApp.ControlEngine.FrameSite.CurrentFrame.WorkspaceManager.Find("IDC_ChatBot", true) as WorkspaceItem;

            if (workspace != null && 
                workspace.VisibilityStatus == Talretec.Foundation.Interface.AttrType.Visibility.Show &&
                isLoginState != null)
            {
                // The nullable bool is sent as text, "True" or "False".
                HwordApp.ControlEngine.Framework.ExecuteCommand("TalretecChatBot_LogInNetffice", isLoginState.ToString());
            }

            // Returns true whenever the proxy checks pass, whatever the login outcome.
            return true;
        }
    }
}
