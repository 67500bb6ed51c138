/*
 * Opens a document from the Netffice drive once the proxy is usable and its protocol module
 * initializes. An existing session, or a successful login, leads to a file-open dialog whose
 * chosen file opens in a new frame.
 */
using System.Text;
using Talretec.Controls;
using Talretec.Office.Dlg;
using Hword.Dlg;
using TalretecOfficeModule;
using Talretec.Office.Util;

namespace Hword.Actor.Tool
{
    class LoadNetfficeDlgActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            Engine eng = HwordApp.ControlEngine;
            NetfficeUtilProxy proxy = new NetfficeUtilProxy();
            if (!proxy.IsUsable()) return false;
            if (!proxy.InitProtocolModule()) return false;

            // Starts true, so a declined or failed login still reports success; only the dialog
            // path can turn it false.
            bool open_netffice_file_dialog = true;

            if (proxy.FindSessionByNetfficeDriveUrl())
            {
                open_netffice_file_dialog = OpenNetfficeFileDialog();
            }
            else
            {
                if (NetfficeUtil.Login(HwordApp.ControlEngine, true))
                    open_netffice_file_dialog = OpenNetfficeFileDialog();
            }

            return open_netffice_file_dialog;
        }

        private bool OpenNetfficeFileDialog()
        {
            bool ret = true;

            Engine engine = HwordApp.ControlEngine;

            NetfficeFileDlg dlg = new NetfficeFileDlg(HwordApp.ControlEngine, CommonNetfficeFileDlg.NetfficeDlgType.NETFFICE_OPEN);

            // An unusable dialog is disposed and reported as failure before any filter is set.
            if (!dlg.IsUsable())
            {
                dlg.Dispose();
                return false;
            }

            string strFilter = engine.StringManager.GetString("IDS_OPEN_FILE_FILTER");
            dlg.AddFilter(strFilter);
            // .docx is only the default extension; the filter text comes from the
            // IDS_OPEN_FILE_FILTER resource.
            dlg.SetDefaultExt(".docx");

            bool? result = dlg.ShowDialog();
            // Cancelling, or getting an empty path, leaves ret true; only OpenDocument's result
            // can make a chosen file fail.
            if (result == true)
            {
                string file_path = dlg.GetPathName();
                if (!string.IsNullOrEmpty(file_path))
                {
                    ret = HwordFrameManager.Instance.ActiveFrame.OpenDocument(file_path,
                        HwordDefine.OpenType.OPEN_NEWFRAME,
                        HwordDefine.OpenAttr.NETFFICE_OPEN, false);
                }
            }

            dlg.Dispose();
            return ret;
        }
    }
}
