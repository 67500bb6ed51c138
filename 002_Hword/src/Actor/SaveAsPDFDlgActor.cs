/*
 * Saves the active document as a PDF. When the document's path contains the Netffice server URL
 * and a session for that drive is found, it uses a Netffice save dialog and a virtual file-system
 * save. Otherwise it uses the local PDF save dialog, reports failures by error code, and can open
 * the result afterwards. The nested SavePdfSettingActor maps the PDF option items and validates
 * the page range the user types.
 */
using System;
using System.IO;
using System.Windows;
using Talretec.Controls;
using Talretec.Frame;
using Talretec.Office.Util;
using TalretecOfficeModule;
using HwordAppModule;
using TalretecParameterSetModule;
using Talretec.Office.Dlg;
using Hword.Dlg;

namespace Hword.Actor
{
    class SaveAsPDFDlgActor : HwordFrameActor
    {
        #region 重载方法
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        protected override bool OnInit(HwordCommand command)
        {
            // Initialisation fails if the base fails or the internal add-in module cannot be
            // loaded. A zero handle is treated as failure.
            if (!base.OnInit(command))
                return false;

            IntPtr resId = Talretec.Util.InternalAddin.TalretecLoadInternalAddinModule("${Common}\\HNCE2PTP.dll", "IDS_SaveAsPDFDlg", true);
            if (resId == IntPtr.Zero)
                return false;

            return true;
        }

        /// <summary>
        /// 执行
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            HwordFrame frame = null;
            frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return false;

            //将当前活动文档保存为PDF文件
            HwordDocProxy hwordDoc = frame.Document;
            bool result = false;

            #region 判断是不是网络文档
            // Netffice handling applies only to a non-empty path that contains the server URL as a
            // substring. Any other document goes straight to the local dialog.
            if (!(string.IsNullOrEmpty(hwordDoc.GetFilePath())) && hwordDoc.GetFilePath().Contains(HwordApp.PathManager.NetfficeServerUrl))
            {
                NetfficeUtilProxy proxy = new NetfficeUtilProxy();

                // If the proxy is unusable or its protocol module fails to start, the save ends
                // here without falling back to the local dialog.
                if (!proxy.IsUsable())
                    return false;

                if (!proxy.InitProtocolModule())
                    return false;

                // If no session matches, the proxy is disposed and the local dialog is used even
                // for a path on the server.
                if (proxy.FindSessionByNetfficeDriveUrl())
                {
                    proxy.Dispose();
                    return OpenNetfficeFileDialog();
                }
                else
                {
                    proxy.Dispose();
                }
            }
            #endregion

            HwordFileDialogManager.HwordFileDialogInfo info = null;
            string defName = HwordUtil.GetSaveFileName(frame);
            string path = string.Empty;

            // The start folder is the document's folder only when its file exists on disk. The
            // suggested name comes from HwordUtil.
            if (hwordDoc.GetFilePath().Length > 0 && File.Exists(hwordDoc.GetFilePath()))
            {
                path = Path.GetDirectoryName(hwordDoc.GetFilePath());
            }

            string fileName = string.Empty;

            if (HwordFileDialogManager.Instance.OnPopupDialog(HwordFileDialogManager.Type.FileSavePDF, path, defName, out info, frame.GetWindowHandle()))
            {
                if (info == null)
                    return false;

                fileName = info.FileName;
                // A cancelled dialog or a null info returns false before any save is attempted.
                result = hwordDoc.SaveAsPdf(fileName);
            }
            else
            {
                return false;
            }

            //保存PDF失败时提示
            if (result == false)
            {
                uint lastError = hwordDoc.GetDocLastError();
                // Read-only access gets its own warning. A save the user stopped gets no message
                // at all. Any other error gets the generic save-failure warning. Each of these
                // returns false.
                if (lastError == (uint)WordHresult.STG_E_ACCESSDENIED_READONLY)
                {
                    HwordApp.Framework.WarningMessageUsingKey("IDS_DOC_READONLY_SAVE_FAIL_MESSAGE");
                }
                else if (lastError != (uint)WordHresult.HWD_E_USER_STOPED)
                {
                    HwordApp.Framework.WarningMessageUsingKey("IDS_DOC_SAVE_FAIL_MESSAGE");
                }

                return false;
            }

            // Opening the PDF depends on the SaveAndOpen choice in the dialog result and happens
            // only after a successful save.
            if(info.SaveAndOpen)
            {
                OfficeUtil.OpenPdfFile(HwordApp.Instance.FrameEngine.ControlEngine, fileName);
            }

            return true;
        }

        /// <summary>
        /// Shows the Netffice save dialog with a single PDF filter and a suggested name. It saves
        /// through the frame's virtual file-system call and registers the path on success. The
        /// dialog is disposed on each path out of this method.
        /// </summary>
        private bool OpenNetfficeFileDialog()
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return false;

            string defName = HwordUtil.GetSaveFileName(frame);
            // Only the extension is swapped, so a suggested "Notes.txt" becomes "Notes.pdf".
            defName = Path.ChangeExtension(defName, ".pdf");

            Hword.Dlg.NetfficeFileDlg pFilePDFSaveDlg = new Hword.Dlg.NetfficeFileDlg(HwordApp.ControlEngine, Talretec.Office.Dlg.CommonNetfficeFileDlg.NetfficeDlgType.SaveFileDlg);

            if (!pFilePDFSaveDlg.IsUsable())
            {
                pFilePDFSaveDlg.Dispose();
                return false;
            }

            string pdfFilter = HwordApp.ControlEngine.StringManager.GetString("IDS_PDF_FILTER");

            pFilePDFSaveDlg.defaultFileTypeIndex = 0;
            pFilePDFSaveDlg.AddFilter(pdfFilter);
            pFilePDFSaveDlg.SetDefaultFileName(defName);

            if (pFilePDFSaveDlg.ShowDialog() == true)
            {
                string path = pFilePDFSaveDlg.GetPathName();

                if (!string.IsNullOrEmpty(path))
                {
                    // The extension without its dot, upper-cased, is the format passed to
                    // SaveVfsFile; for example, ".../Notes.pdf" gives "PDF".
                    string ext = Path.GetExtension(path).Substring(1).ToUpper();
                    bool ret = frame.FrameProxy.SaveVfsFile(frame.Document, path, ext, (uint)HwordDefine.SaveActionValue.SAVE_ACTION_SAVE_AS);

                    if (ret == true)
                    {
                        // The path is registered with the frame only when the save reports
                        // success.
                        frame.RegisterFilePath(path);
                    }
                    pFilePDFSaveDlg.Dispose();
                    return ret;
                }
            }
            pFilePDFSaveDlg.Dispose();
            return false;
        }
        #endregion

        #region 嵌套类, 保存PDF的PDF选项设置
        /**********************保存PDF的PDF选项设置***********************/

        private class SavePdfSettingActor : HwordDlgActor
        {
            protected override bool OnInit(HwordCommand command)
            {
                // IsInit is read before base.OnInit changes it, so the range handler is attached
                // only on the first initialisation. Without this, each later init would add
                // another handler and the warning would show more than once.
                bool isInit = IsInit;
                if (!base.OnInit(command))
                    return false;

                if (!isInit)
                {
                    // 范围检查事件
                    ((SavePDFSettingDlg)Dlg).CheckRange += new EventHandler<SavePDFSettingDlg.CheckRangeEventArgs>(SavePdfSettingActor_CheckRange);
                }

                return true;
            }

            protected override Talretec.Office.Dlg.IParameterSetConverter OnCreateParameterSetConverter()
            {
                ParameterSetConverter converter =
                   new ParameterSetConverter((int)HwordDlgSetId.HIDP_HWP_CLASS_FILE_SAVE_PDF, SetId);

                // The range items change names between the sides: RANGEOPTION becomes
                // PAGERANGEOPTION and RANGEPAGE becomes PAGERANGE. The other three items keep
                // their name and type.
                converter.Add((int)HwordDlgSetId.HIDP_HWP_FILE_SAVE_PDF_RANGEOPTION, (int)TalretecParameterInfo.UL, (int)HwordEngineSetId.HIDP_HWP_FILE_SAVE_PDF_PAGERANGEOPTION, (int)TalretecParameterInfo.UL);
                converter.Add((int)HwordDlgSetId.HIDP_HWP_FILE_SAVE_PDF_RANGEPAGE, (int)TalretecParameterInfo.TW, (int)HwordEngineSetId.HIDP_HWP_FILE_SAVE_PDF_PAGERANGE, (int)TalretecParameterInfo.TW);
                converter.Add((int)HwordDlgSetId.HIDP_HWP_FILE_SAVE_PDF_OPENONCOMPLETE, (int)TalretecParameterInfo.BL, (int)HwordEngineSetId.HIDP_HWP_FILE_SAVE_PDF_OPENONCOMPLETE, (int)TalretecParameterInfo.BL);
                converter.Add((int)HwordDlgSetId.HIDP_HWP_FILE_SAVE_PDF_PAGEWHICH, (int)TalretecParameterInfo.WI, (int)HwordEngineSetId.HIDP_HWP_FILE_SAVE_PDF_PAGEWHICH, (int)TalretecParameterInfo.WI);
                converter.Add((int)HwordDlgSetId.HIDP_HWP_FILE_SAVE_PDF_QUALITY, (int)TalretecParameterInfo.UL, (int)HwordEngineSetId.HIDP_HWP_FILE_SAVE_PDF_QUALITY, (int)TalretecParameterInfo.UL);

                return converter;
            }

            /// <summary>
            /// Same marker check as the print dialog, but it warns with the page-range error key.
            /// With no frame or null args, result is left untouched.
            /// </summary>
            private void SavePdfSettingActor_CheckRange(object sender, SavePDFSettingDlg.CheckRangeEventArgs args)
            {
                HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
                if (frame == null)
                    return;

                if (args != null)
                {
                    args.result = frame.Marker.IsValidPrintRange(args.rangeText);
                    if (!args.result)
                    {
                        HwordApp.Framework.WarningMessageUsingKey("IDS_ERR_PAGE_RANGE");
                    }
                }
            }
        }
        #endregion
    }
}
