/*
 * Toggles the login state handled by NetfficeUtil from a frame command. After the proxy checks, an
 * existing drive session leads to a yes/no logout prompt, and no session leads to a login attempt.
 * Either branch is refused with a message while CommCtrlManager reports communication in progress.
 * bState records the outcome: false after logout, true after login, and null when the user
 * declined or login failed. Bindings are then refreshed, and the chat bot item is told the new
 * state only when it is visible and bState has a value.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Manager;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using TalretecOfficeModule;
using Hsl.Dlg;

namespace Hsl.Actor.Tool
{
    class LogInNetfficeActor : HslFrameActor//登录功能，注销功能
    {
        protected override bool OnRun(RunEventArgs args)
        {
            NetfficeUtilProxy netfficeUtilProxy = new NetfficeUtilProxy();

            if (!netfficeUtilProxy.IsUsable())
            {
                return false;
            }

            if (!netfficeUtilProxy.InitProtocolModule())
            {
                return false; 
            }

            bool? bState = null;//为了判断用户是否在聊天机器人中
            if (netfficeUtilProxy.FindSessionByNetfficeDriveUrl())
            {
                if (CommCtrlManager.Instance.IsCommunicating())
                {
                    //提示消息：正在连接
                    CommCtrlManager.Instance.MsgCommunicatingNetfficeLogout();
                    return false;
                }

                string strMsg = HslApp.ControlEngine.StringManager.GetString("IDS_LogoutMsg", false);
                string strTitle = HslApp.ControlEngine.StringManager.AppName;
                if (HslApp.ControlEngine.Framework.WarningMessage(strMsg, strTitle, DialogResponse.YesNo) == DialogResponse.Yes)
                {
                    NetfficeUtil.LogoutNetffice();
                    bState = false;
                }
            }
            else
            {
                if (CommCtrlManager.Instance.IsCommunicating())
                {
                    //提示消息：正在连接
                    CommCtrlManager.Instance.MsgCommunicatingNetfficeLogin();
                    return false;
                }

                if (NetfficeUtil.LoginNetffice())
                {
                    bState = true;
                }
            }

            HslApp.Framework.Update(FrameworkUpdateFlag.UpdateBindingConsumer);

            WorkspaceItem item = HslApp.ControlEngine.FrameSite.CurrentFrame.WorkspaceManager.Find("IDC_ChatBot", true) as WorkspaceItem;
            if (item != null && item.VisibilityStatus == AttrType.Visibility.Visible && bState.HasValue)
            {
                // Because HasValue was checked, bState.ToString() gives "True" or "False" here.
                HslApp.ControlEngine.Framework.ExecuteCommand("TalretecChatBot_LogInNetffice", bState.ToString());
            }
            return true;
        }

        protected override bool OnIsShowLauncher()
        {
            return true;
        }
    }
}
