/*
 * Overrides SaveActor's OnPopup to show the remote-drive save dialog. After the proxy checks, it
 * shows the dialog with the engine set if a session exists or a login succeeds, then refreshes
 * bindings. It returns 0 on every path, so the result does not tell callers whether a dialog was
 * shown.
 */
using TalretecParameterSetModule;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Views;
using TalretecOfficeModule;
using Hsl.Actor.File;
using Hsl.Dlg;
using System.Resources;

namespace Hsl.Actor.Tool
{
    class SaveNetfficeDlgActor : SaveActor
    {
        protected override int OnPopup(ref TalretecParameterSet engineSet)
        {
            NetfficeUtilProxy netfficeUtilProxy = new NetfficeUtilProxy();

            if (!netfficeUtilProxy.IsUsable())
            {
                return 0;
            }

            if (!netfficeUtilProxy.InitProtocolModule())
            {
                return 0;
            }

            if (netfficeUtilProxy.FindSessionByNetfficeDriveUrl())
            {
                NetfficeUtil.ShowNetfficeSaveDlg(engineSet);
            }
            else if (NetfficeUtil.LoginNetffice())
            {
                NetfficeUtil.ShowNetfficeSaveDlg(engineSet);
            }

            HslApp.Framework.Update(FrameworkUpdateFlag.UpdateBindingConsumer);

            return 0;
        }
    }
}
