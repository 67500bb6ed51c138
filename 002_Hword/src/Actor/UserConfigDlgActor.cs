/*
 * Handles the user configuration command. It checks the DRM execute permission for the command,
 * then shows the user configuration dialog modally and disposes it.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Frame;
using Talretec.Frame.Dlg;
using Talretec.Util;
using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Actor
{
    internal class UserConfigDlgActor : IActor, IDisposable
    {
        public bool Run(RunEventArgs args)
        {
            // A refused permission check returns false before the dialog is created. No frame
            // window is passed to the check.
            if (!HwordApp.ControlEngine.FrameSite.CheckDRMExecute(args.Command, (FrameWindow)null))
            {
                return false;
            }
            using (UserConfigDlg dlg = new UserConfigDlg(args.Engine, HwordApp.Instance.FrameEngine))
            {
                dlg.ShowDialog();
                dlg.Dispose();
            }
            return true;
        }

        public void Dispose()
        {
        }
    }
}
