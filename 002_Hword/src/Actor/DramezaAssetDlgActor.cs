/*
 * Shows the contents download dialog when DramezaAssetWrapper reports a web browser, then opens
 * any file it saved as a template in a new frame.
 */
using Talretec.Office.Util;
using Hword.Dlg;
using Talretec.Controls.Views;

namespace Hword.Actor
{
    class DramezaAssetDlgActor : HwordFrameActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            if (DramezaAssetWrapper.IsInstalledWebBrowser())
            {
                HwordContentsDownloadDlg dlg = new HwordContentsDownloadDlg(HwordApp.ControlEngine);
                dlg.ShowDialog();

                // A non-empty savePath means the dialog produced a file, and OpenDocument's result
                // becomes the command's result.
                if (!string.IsNullOrEmpty(dlg.savePath))
                {
                    HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
                    return frame.OpenDocument(dlg.savePath,
                        HwordDefine.OpenType.OPEN_NEWFRAME,
                        HwordDefine.OpenAttr.TEMPLATEFILE_OPEN,
                        false);
                }

                dlg.Dispose();

                return true;
            }

            // Without a browser the dialog is never shown and the command fails.
            return false;
        }
    }
}
