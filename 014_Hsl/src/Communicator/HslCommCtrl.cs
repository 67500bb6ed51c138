/*
 * Supplies the communication control used by the office dialogs. The creator wraps the current
 * frame's CommCtrlProxy in HslCommCtrl and returns null when the frame gives none. The control
 * moves focus back to the editor view each time its loading dialog is shown or hidden. The creator
 * also runs the log-in actor when the launcher opens or closes, and shows login and logout notices
 * with a timeout.
 */
using Talretec.Controls;
using Talretec.Office.Dlg;
using TalretecOfficeModule;
using System;

namespace Hsl.Communicator
{
    public sealed class HslCommCtrl : Talretec.Office.Dlg.CommCtrl
    {
        public HslCommCtrl(Engine engine, CommCtrlProxy commCtrlProxy)
            : base(engine, commCtrlProxy)
        {
        }

        public override void ShowCommLoadingDlg(bool isShow)
        {
            base.ShowCommLoadingDlg(isShow);
            
            // The base call runs first and isShow is not checked here, so focus returns to the
            // editor after both showing and hiding.
            HslApp.Instance.Current.SetFocusEditorView();
        }
    }

    public  sealed class HslCommCtrlCreater : ICommCtrlCreater
    {
        public HslCommCtrlCreater()
	    {
	    }

        public CommCtrl CretaeCommCtrl()
        {
            CommCtrlProxy cp = HslApp.Instance.Current.FrameProxy.GetCommCtrl();
            return cp == null ? null : new HslCommCtrl(HslApp.ControlEngine, cp);
        }

        public CommCtrl CretaeCommCtrl(IntPtr hwndParent)
        {
            CommCtrlProxy cp = HslApp.Instance.Current.FrameProxy.GetCommCtrl(hwndParent);
            return cp == null ? null : new HslCommCtrl(HslApp.ControlEngine, cp);
        }

        public void LauncherNetfficeOpen()
        {
            Actor.Tool.LogInNetfficeActor actor = new Actor.Tool.LogInNetfficeActor();
            // Open and close run the same actor with command 53398, so both paths behave the same;
            // the actor is disposed right after its run.
            actor.Run(new Talretec.Controls.RunEventArgs(HslApp.ControlEngine, HslApp.ControlEngine.FrameSite.GetCommand(53398)));
            actor.Dispose();
        }

        public void LauncherNetfficeClose()
        {
            Actor.Tool.LogInNetfficeActor actor = new Actor.Tool.LogInNetfficeActor();
            actor.Run(new Talretec.Controls.RunEventArgs(HslApp.ControlEngine, HslApp.ControlEngine.FrameSite.GetCommand(53398)));
            actor.Dispose();
        }

        public void MsgCommunicatingNetfficeLogin()
        {
            string message = HslApp.ControlEngine.StringManager.GetString("IDS_NETFFICE_LOGIN_COMM_MSG");
            string title = HslApp.ControlEngine.StringManager.GetString("IDS_NOTICE_TITLE");

            // Both notices use an OK button and pass 3 as the timeout argument to ShowMessageBox.
            ShowMessageBoxTimeout(message, title, 3);
        }

        public void MsgCommunicatingNetfficeLogout()
        {
            string message = HslApp.ControlEngine.StringManager.GetString("IDS_NETFFICE_LOGOUT_COMM_MSG");
            string title = HslApp.ControlEngine.StringManager.GetString("IDS_NOTICE_TITLE");

            ShowMessageBoxTimeout(message, title, 3);
        }

        void ShowMessageBoxTimeout(string message, string title, int timeout)
        {
            HslApp.ControlEngine.Framework.ShowMessageBox(message, title, Talretec.Controls.Framework.MB_OK, null, timeout);
        }

    }
}
