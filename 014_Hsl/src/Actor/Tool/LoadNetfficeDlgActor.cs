/*
 * Opens the remote file-open dialog from a frame command. It returns false when the proxy is
 * unusable or its protocol module fails to initialise. Otherwise it shows the dialog if a drive
 * session already exists, or after a successful login. Bindings are refreshed and true is returned
 * even when login fails and no dialog appears.
 */
using Talretec.Controls;
using TalretecOfficeModule;
using Hsl.Dlg;
using System.Resources;

namespace Hsl.Actor.Tool
{
    class LoadNetfficeDlgActor : HslFrameActor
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

            if (netfficeUtilProxy.FindSessionByNetfficeDriveUrl())
            {
                NetfficeUtil.ShowNetfficeOpenDlg();
            }
            else if (NetfficeUtil.LoginNetffice())
            {
                NetfficeUtil.ShowNetfficeOpenDlg();
            }

            HslApp.Framework.Update(FrameworkUpdateFlag.UpdateBindingConsumer);

            return true;
        }

        protected override bool OnIsShowLauncher()
        {
            return true;
        }
    }
}
