/*
 * Shows the window list dialog modally with the app's control engine, disposes it once it closes
 * and returns true whatever the user chose.
 */
using System.Windows.Forms;




namespace Hword.Actor.View
{
    /// <summary>
    /// 窗口对话框Actor
    /// </summary>
    internal class WindowListDlgActor : HwordFrameActor
    {

        #region 功能处理
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            // 打开窗口对话框
            Hword.Dlg.WindowListDlg dlg = new Hword.Dlg.WindowListDlg(HwordApp.ControlEngine);
            dlg.ShowDialog();
            dlg.Dispose();

            return true;
        }

        #endregion

    }
}
