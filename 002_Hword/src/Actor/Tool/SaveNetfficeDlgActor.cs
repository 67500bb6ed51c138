/*
 * Saves the active document to the Netffice drive. Once the proxy and protocol module are ready
 * and a session exists or a login succeeds, a save dialog picks the target and the frame proxy
 * writes the document there. The command reports success whenever the proxy checks pass, whether
 * or not anything was saved.
 */
using System;
using System.Text;
using Talretec.Controls;
using Hword.Dlg;
using Talretec.Controls.Manager;
using TalretecOfficeModule;
using Talretec.Office.Util;
using Talretec.Office.Dlg;
using HwordAppModule;

namespace Hword.Actor.Tool
{
    class SaveNetfficeDlgActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            Engine eng = HwordApp.ControlEngine;
            NetfficeUtilProxy proxy = new NetfficeUtilProxy();
            if (!proxy.IsUsable()) return false;
            if (!proxy.InitProtocolModule()) return false;

            if (proxy.FindSessionByNetfficeDriveUrl())
            {
                OpenNetfficeFileDialog();
            }
            else
            {
                if (NetfficeUtil.Login(eng, true))
                    OpenNetfficeFileDialog();
            }
            
            return true;
        }

        private void OpenNetfficeFileDialog()
        {
            Engine engine = HwordApp.ControlEngine;

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return;

            if (frame.Document == null)
                return;

            string filePath = frame.Document.GetFilePath();

            string fileName;
            // A document with a file path offers its current file name as the default, while one
            // without a path gets the name HwordUtil derives for the frame.
            if (!string.IsNullOrEmpty(filePath))
            {
                fileName = System.IO.Path.GetFileName(filePath);
            }
            else
            {
                fileName = HwordUtil.GetSaveFileName(frame); ;
            }

            NetfficeFileDlg dlg = new NetfficeFileDlg(engine, CommonNetfficeFileDlg.NetfficeDlgType.NETFFICE_SAVE);

            if (!dlg.IsUsable())
            {
                dlg.Dispose();
                return;
            }

            string strFilter = engine.StringManager.GetString("IDS_SAVE_FILE_FILTER_NETFFICE");
            dlg.AddFilter(strFilter);
            dlg.SetDefaultFileName(fileName);

            bool? result = dlg.ShowDialog();
            if (result == true)
            {
                string filepathName = dlg.GetPathName();
                HwordDocProxy curDoc = HwordFrameManager.Instance.ActiveFrame.Document;

                // The format name is the extension without its dot, in upper case. For example,
                // "Report.docx" gives "DOCX".
                string formatName = System.IO.Path.GetExtension(filepathName).Substring(1).ToUpper();
                uint vfsAttr = 64u;


                HwordFrameManager.Instance.ActiveFrame.FrameProxy.SaveVfsFile(curDoc, filepathName, formatName, vfsAttr);
            }

            // Disposed on both the cancel and save paths; only the unusable-dialog branch disposes
            // earlier.
            dlg.Dispose();
        }
    }
}
