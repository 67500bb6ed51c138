/*
 * Shows the user information dialog modally and disposes it once closed. The run returns true
 * whatever the user does in the dialog.
 */
using Talretec.Controls;
using Talretec.Frame;
using Talretec.Frame.Dlg;

namespace Hsl.Actor.Frame
{
    /// 사용자 정보 입력 창
    class UserConfigDlgActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            using (var dlg = new UserConfigDlg(args.Engine, (FrameEngine)HslApp.Instance.FrameEngine))
            {
                dlg.ShowDialog();
            }
            return true;
        }
    }
}
