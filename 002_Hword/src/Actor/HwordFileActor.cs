/*
 * Command actors for the document frame. They cover the YandexDisk cloud dialogs and log-in,
 * closing the active document, exiting, creating a document from a template, and three save
 * commands: plain save, block save and save-as. Each actor receives a RunEventArgs and reports
 * success as a bool, and the close, template and save actors work on
 * HwordFrameManager.Instance.ActiveFrame and its HwordDocProxy. The save actors share one
 * sequence: choose a path and an upper-cased extension, check the ODT converter, and ask about
 * compatibility, macros or passwords. They then write by format: PDF, HWP through a temporary DOCX
 * and an external converter process, HTML, or doc.Save. Finally they report failures from
 * doc.GetDocLastError, or register the saved path with the frame.
 */
using System;
using System.Text;
using System.IO;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Widgets;
using static Talretec.Controls.Util;
using Talretec.Util;
using Talretec.Office.Util;
using Microsoft.Win32;
using HwordAppModule;
using Hword.Dlg;
using HwordDefine;

using PathUtil = Talretec.Office.Util.PathUtil;

namespace Hword.Actor
{
    /// <summary>
    /// Hands the whole save to the network save dialog for the YandexDisk service type and returns
    /// that dialog's result unchanged.
    /// </summary>
    class SaveYandexDiskDlgActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            return NetworkFileDlgUtil.ShowNetworkFileSaveDlg(TalretecOfficeModule.CloudServiceType.YandexDisk);
        }
    }


    /// <summary>
    /// Same as the save actor, but shows the network open dialog; the command's success is whatever
    /// that dialog returns.
    /// </summary>
    class OpenYandexDiskDlgActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            return NetworkFileDlgUtil.ShowNetworkFileOpenDlg(TalretecOfficeModule.CloudServiceType.YandexDisk);
        }
    }

    /// <summary>
    /// Calls LogInOut for the YandexDisk service type, then returns what the base actor's OnRun
    /// returns rather than anything from LogInOut.
    /// </summary>
    class LogInYandexDiskDlgActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            NetworkFileDlgUtil.LogInOut(TalretecOfficeModule.CloudServiceType.YandexDisk);

            return base.OnRun(args);
        }
    }


    internal class CloseDocumentActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // The close is queued on the WPF dispatcher at Normal priority instead of running
            // inline, so OnRun returns true before anything is closed. ActiveFrame is read inside
            // the lambda, so the frame that is active when the queued action runs is the one
            // closed.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() => 
            {
                HwordFrameManager.Instance.ActiveFrame.CloseDocument();
            }), System.Windows.Threading.DispatcherPriority.Normal);
            return true;
        }
    }

    class ExitActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // Queued on the dispatcher like CloseDocumentActor, so the true result means the exit
            // was scheduled, not that the frames are closed.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {

                // isAsyncAllClose is true only for the duration of the CloseAllFrame call and is
                // set back to false right after it.
                HwordApp.FrameManager.isAsyncAllClose = true;
                HwordFrameManager.Instance.CloseAllFrame();
                HwordApp.FrameManager.isAsyncAllClose = false;
            }), System.Windows.Threading.DispatcherPriority.Normal);
            return true;
        }
    }

    /// <summary>
    /// Implements IActor directly rather than deriving from HwordFrameActor, so it performs its own
    /// DRM check before doing any work.
    /// </summary>
    internal class TemplateDlgActor : IActor
    {
        #region IActor 멤버

        public bool Run(RunEventArgs args)
        {
            // A failed DRM check for this command ends the run with false before the template
            // dialog is created.
            if (!HwordApp.ControlEngine.FrameSite.CheckDRMExecute(args.Command, null))
                return false;

            bool ret = false;
            string savePath = string.Empty;

            using (var dlg = new FileTemplateDlg(args.Engine))
            {
                // The chosen path is copied out only when the dialog was accepted, and it is read
                // before the using block disposes the dialog.
                ret = dlg.ShowDialog().Value;

                if (ret)
                    savePath = dlg.savePath;

                dlg.Dispose();
            }

            // A cancelled dialog still returns true. When accepted, the template path opens in a
            // new frame with TEMPLATEFILE_OPEN, and that open's result becomes the command's
            // result.
            if (ret)
            {
                HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
                return frame.OpenDocument(savePath, OpenType.OPEN_NEWFRAME, OpenAttr.TEMPLATEFILE_OPEN, false);
            }

            return true;
        }
        /// <summary>
        /// Holds no resources of its own, so there is nothing to release here.
        /// </summary>
        public void Dispose()
        {
        }
        #endregion
    }

    /// <summary>
    /// Saves the active document to its current path when that path is usable, and falls back to a
    /// save dialog otherwise. Non-local and BlockFile documents are routed through VFS writes
    /// instead of the local pipeline.
    /// </summary>
    internal class SaveActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            if (activeFrame == null)
                return false;

            string savePath = string.Empty;
            string fileType = string.Empty;

            HwordDocProxy doc = activeFrame.Document;

            bool isSupportExportType = HwordUtil.IsSupportExportType(doc.GetFilePath());
            // firstSave is true when there is no usable existing target: an empty path, an
            // auto-saved or backup file, or an extension that IsSupportExportType rejects. For
            // example, a new document with path "" always goes through the dialog.
            bool firstSave = (doc.GetFilePath().Length == 0) ||
                            HwordUtil.IsAutoSavedFile(doc.GetFilePath()) ||
                            HwordUtil.IsBackupFile(doc.GetFilePath()) ||
                            !isSupportExportType;

            int savedFilterIndex = -1;
            SaveAttr saveWhere = SaveAttr.NONE;

            HwordMarkerProxy marker = activeFrame.Marker;
            var selectionsType = marker.GetSelectionType();
            savePath = doc.GetFilePath();

            if (!firstSave)
            {
                // fileType is the extension without its dot, upper-cased; for example
                // "C:\docs\report.docx" gives "DOCX". Every later branch compares against these
                // upper-case names.
                fileType = Path.GetExtension(savePath).Substring(1).ToUpper();

                bool isLocalPath = activeFrame.FrameProxy.IsURILocalPath(savePath);

                // A non-local path is written through SaveVfsFile with flag value 64 and returns
                // at once, skipping the converter, password, backup and upload steps below. The
                // path is registered with the frame only if that write succeeds.
                if (!isLocalPath)
                {
                    bool ret = activeFrame.FrameProxy.SaveVfsFile(doc, savePath, fileType, 64u);
                    if (ret)
                    {
                        activeFrame.RegisterFilePath(savePath);
                    }
                    return ret;
                }
                else
                {
                    FileInfo fi = new FileInfo(savePath);

                    // A local target that no longer exists is refused rather than recreated. The
                    // warning text is formatted with the path, and the method returns false.
                    if (!fi.Exists)
                    {
                        string caption = HwordApp.StringManager.GetString("IDS_APP_TITLE");
                        string message = HwordApp.StringManager.GetString("IDS_ERR_NOT_WRITE_FOLDER").ToCSharpFormat(savePath);
                        HwordApp.Framework.WarningMessage(message, caption);
                        return false;
                    }

                    // 수정 모드이고 읽기 전용으로 저장된 파일을 연 경우에, 기존 파일에 저장하지 못한다.
                    if (doc.GetReadOnlyMode() || doc.GetReadOnlyFile())
                    {
                        string strCaption = HwordApp.StringManager.GetString("IDS_APP_TITLE");
                        string strNotifyReadOnly = HwordApp.StringManager.GetString("IDS_NOTIFYSAVEREADONLY");
                        // The resource string carries a C-style %s placeholder. It is rewritten to
                        // {0} so string.Format can insert the document path.
                        strNotifyReadOnly = strNotifyReadOnly.Replace("%s", "{0}");
                        string strQuestion = string.Format(strNotifyReadOnly, doc.GetFilePath());
                        // Answering No, or cancelling the save dialog, aborts with false. Only a
                        // path picked in that dialog lets a read-only document continue. Picking
                        // HWP there sets saveWhere to exactly SaveAttr.HWP rather than OR-ing the
                        // flag in.
                        if (HwordApp.Framework.WarningMessage(strQuestion, strCaption, MessageButtons.YESNO) == MessageButtonResult.YES)
                        {
                            if (activeFrame.DoSaveFileDlg(ref savePath, ref fileType, ref saveWhere, ref savedFilterIndex))
                            {
                                if (fileType == "HWP")
                                {
                                    saveWhere = SaveAttr.HWP;
                                }
                            }
                            else
                                return false;
                        }
                        else
                            return false;
                    }
                }
            }
            else
            {
                // Netffice문서는 Netffice에서만 저장 가능
                if (doc.GetDocumentType() == (uint)FileKind.BlockFile || !activeFrame.FrameProxy.IsURILocalPath(savePath))
                {
                    // Documents of kind BlockFile, and documents whose path is not local, can only
                    // be saved through NetfficeFileDlg. This branch returns its own result and
                    // never reaches the common steps below.
                    bool ret = false;

                    var netfficeFileDlg = new NetfficeFileDlg(HwordApp.ControlEngine, Talretec.Office.Dlg.CommonNetfficeFileDlg.NetfficeDlgType.Save);
                    // If the dialog reports it cannot be used, it is disposed and the save fails
                    // without showing anything.
                    if (!netfficeFileDlg.IsUsable())
                    {
                        netfficeFileDlg.Dispose();
                        return false;
                    }
                    string saveFilter = HwordApp.StringManager.GetString("IDS_SAVE_FILE_FILTER_NETFFICE");
                    netfficeFileDlg.AddFilter(saveFilter);

                    // 파일 다이얼로그 기본 파일이름 설정
                    string fileName = savePath.Substring(savePath.LastIndexOf("/") + 1, savePath.Length - savePath.LastIndexOf("/") - 1);
                    // The default name is the segment after the last '/', with its extension
                    // replaced by .docx. For example, "folder/memo.txt" becomes "memo.docx". A
                    // path without any '/' is used whole, because LastIndexOf returns -1 and
                    // Substring then starts at 0.
                    fileName = Path.ChangeExtension(fileName, ".docx");
                    netfficeFileDlg.SetDefaultFileName(fileName);

                    if (netfficeFileDlg.ShowDialog() == true)
                    {
                        string strPathName = netfficeFileDlg.GetPathName();
                        string strFilePath = Path.GetExtension(strPathName).Substring(1).ToUpper();
                        // The extension of the picked name decides the format. NETFFICE is OR-ed
                        // into saveWhere, and the combined flags are passed to SaveVfsFile.
                        saveWhere |= SaveAttr.NETFFICE;
                        ret = activeFrame.FrameProxy.SaveVfsFile(doc, strPathName, strFilePath, (uint)saveWhere);
                        if (ret)
                        {
                            activeFrame.RegisterFilePath(strPathName);
                        }
                    }
                    // The dialog is disposed on both accept and cancel; on cancel ret is still
                    // false, which becomes the result.
                    netfficeFileDlg.Dispose();

                    return ret;
                }

                // 파일 저장 대화상자 상자 보이기
                if (activeFrame.DoSaveFileDlg(ref savePath, ref fileType, ref saveWhere, ref savedFilterIndex))
                {
                    // When the current extension is not a supported export type, a positive macro
                    // size selects MACRO and anything else selects COMPATIBLE. These flags decide
                    // which warning appears further down.
                    if (!isSupportExportType)
                    {
                        int macroSize = marker.GetMacroSize();
                        if (macroSize > 0)
                        {
                            saveWhere |= SaveAttr.MACRO;
                        }
                        else
                        {
                            saveWhere |= SaveAttr.COMPATIBLE;
                        }
                    }
                    // Here HWP is OR-ed in, so it can combine with MACRO or COMPATIBLE, unlike the
                    // read-only path above where it replaces saveWhere.
                    if (fileType == "HWP")
                    {
                        saveWhere |= SaveAttr.HWP;
                    }
                }
                else
                    return false;
            }

            // ODT saving needs both the converter library and the converter executable present. If
            // either is missing, TalretecDownloadInternalAddin is called and this save returns
            // false, so the command has to be run again.
            if (fileType == "ODT")
            {
                bool hasODTConverter = InternalAddin.TalretecExistInternalAddin(@"${Common}\TalretecOdfConverter.dll");
                bool hasODTConverterExe = InternalAddin.TalretecExistInternalAddin(@"${Common}\OdfConverter.exe");
                if (!hasODTConverter || !hasODTConverterExe)
                {
                    InternalAddin.TalretecDownloadInternalAddin("IDS_Save");
                    return false;
                }
            }

            // Image targets replace every other flag with IMAGE. PNG and JPG therefore skip the
            // compatibility and macro prompts, and later leave the document status untouched.
            if (fileType == "PNG" || fileType == "JPG")
            {
                saveWhere = SaveAttr.IMAGE;
            }
            else
            {
                bool moveFile = (fileType != "PDF") && (fileType != "DOCX") && (fileType != "HWDT"); // pdf형태나 docx로 저장할 때는 주의창이 안떠야 한다.
                // Both prompts test saveWhere for equality, not for a bit. COMPATIBLE alone with a
                // ".txt" target prompts, but COMPATIBLE|HWP does not match and shows no prompt.
                // The same holds for MACRO.
                if (moveFile && (saveWhere == SaveAttr.COMPATIBLE))
                {
                    if (HwordApp.Framework.WarningMessageUsingKey("IDS_CHECK_COMPATIBILE_DOCUMENT_STRING", "", MessageButtons.OKCANCEL) != MessageButtonResult.OK)
                    {
                        return false;
                    }
                }

                if (saveWhere == SaveAttr.MACRO)
                {
                    if (HwordApp.Framework.WarningMessageUsingKey("IDS_CHECK_MACRO_DOCUMENT_STRING", "", MessageButtons.OKCANCEL) != MessageButtonResult.OK)
                        return false;
                }
            }

            bool saveSucceed = false;
            // For any format other than DOCX, DOC or HWDT, a non-empty result from the Password
            // query with -2 or with 2 needs the user's OK. On OK the two calls with 1 follow;
            // Cancel ends the save with false.
            if (fileType != "DOCX" && fileType != "DOC" && fileType != "HWDT")
            {
                string emptyPassword = "";
                if ((!string.IsNullOrEmpty(doc.Password(emptyPassword, -2))) || (!string.IsNullOrEmpty(doc.Password(emptyPassword, 2))))
                {
                    if (HwordApp.Framework.WarningMessageUsingKey("IDS_DO_SAVE_NORWPASSWORD_DOC", "", MessageButtons.OKCANCEL) == MessageButtonResult.OK)
                    {
                        doc.Password(emptyPassword, 1);
                        doc.Password(emptyPassword, 1);
                    }
                    else
                    {
                        return false;
                    }
                }

            }

            // PDF export goes through SaveAsPdf with the path alone; the flag set is not passed to
            // it.
            if (fileType == "PDF")
            {
                if (doc.GetDocumentType() == (uint)FileKind.TempHwpFile)
                {
                    saveWhere |= SaveAttr.TEMP;
                }
                saveSucceed = doc.SaveAsPdf(savePath);
            }
            else if (fileType == "HWP")
            {
                string sSrcFileName = string.Empty;
                int count = 0;

                // Finds a free temporary name by counting up (Temp[0].hwp, Temp[1].hwp, and so on)
                // in a subfolder of the system temp path, creating the folder if needed. The file
                // receives DOCX content despite its .hwp name.
                do
                {
                    sSrcFileName = System.IO.Path.GetTempPath() + "Hword\\";
                    System.IO.Directory.CreateDirectory(sSrcFileName);
                    sSrcFileName = string.Format("{0}Temp[{1}].hwp", sSrcFileName, count++);
                } while (System.IO.File.Exists(sSrcFileName));
                string strTmpFileName = sSrcFileName;

                saveSucceed = doc.Save(sSrcFileName, "DOCX", (uint)saveWhere);
                bool converterFailed = false;
                if (saveSucceed)
                {
                    // HwpConverter.exe from the program folder receives the temporary file and the
                    // target as two quoted arguments, and this thread waits for it to exit.
                    // exitCode starts at 2, and any exception while starting or waiting becomes 4,
                    // so both outcomes are failures below. Any other code, such as 1, counts as
                    // converted.
                    string strFilePath = PathManager.ExeDir + "HwpConverter.exe";
                    System.Diagnostics.Process pr = new System.Diagnostics.Process();
                    int exitCode = 2;
                    try
                    {
                        pr.StartInfo.FileName = strFilePath;

                        pr.StartInfo.Arguments = "\"" + strTmpFileName + "\" \"" + savePath + "\"";
                        pr.Start();
                        pr.WaitForExit();
                        exitCode = pr.ExitCode;
                    }
                    catch
                    {
                        exitCode = 4;
                    }
                    // Exit codes 0, 2 and 4 show the save-failed message, and 5 shows the
                    // open-document overwrite message. Each of these codes marks the save as
                    // failed, and the method returns once the temporary file is removed.
                    if (exitCode == 0 || exitCode == 4 || (exitCode == 2))
                    {
                        HwordApp.Framework.WarningMessageUsingKey("IDS_DOC_SAVE_FAIL_MESSAGE");
                        converterFailed = true;
                    }
                    else if (exitCode == 5)
                    {
                        StringBuilder strMessage = new StringBuilder();
                        strMessage.AppendFormat(HwordApp.StringManager.GetFormatString("IDS_ERR_OVERWRITE_OPENDOC"), savePath);
                        HwordApp.Framework.WarningMessage(strMessage.ToString());
                        converterFailed = true;
                    }
                }
                // OnDocumentSaved runs whether or not the DOCX write or the conversion succeeded,
                // and the temporary file is deleted before any failure return. If the DOCX write
                // itself failed, converterFailed stays false and the common failure report below
                // shows the message.
                activeFrame.OnDocumentSaved(doc);

                System.IO.File.Delete(strTmpFileName);
                if (converterFailed)
                    return false;
            }
            else if ((saveWhere & SaveAttr.HTML_SAVE_RICH_WEB_PAGE) != 0)
            {
                // 웹페이지 (*.htm;*.html) 일 경우
                saveSucceed = doc.SaveHtml(savePath, -1, -1, (saveWhere & SaveAttr.HTML_SAVE_PER_PAGE) != 0);
            }
            else
            {
                // The previous status is captured so a failed write can restore it. The target is
                // backed up first, and for non-image saves the status is cleared to STATUS_NONE
                // before writing.
                var docStatus = doc.GetDocStatus();
                HwordUtil.CreateBackupFile(savePath);
                if (saveWhere != SaveAttr.IMAGE)
                {
                    doc.SetDocStatus((uint)DocStatus.STATUS_NONE);
                }
                saveSucceed = doc.Save(savePath, fileType, (uint)saveWhere);
                if (!saveSucceed)
                {
                    doc.SetDocStatus(docStatus);
                }
            }

            if (!saveSucceed)
            {
                // The document's last error picks the message. A read-only target gets its own
                // text, ERR_DETECT_APP shows nothing here, and every other code gets the generic
                // save-failed text. All three cases return false.
                uint LastError = doc.GetDocLastError();
                if (LastError == (uint)DocErrorType.ERR_READONLY_FILE)
                {
                    HwordApp.Framework.WarningMessageUsingKey("IDS_DOC_READONLY_SAVE_FAIL_MESSAGE");
                }
                else if (LastError != (uint)DocErrorType.ERR_DETECT_APP)
                {
                    HwordApp.Framework.WarningMessageUsingKey("IDS_DOC_SAVE_FAIL_MESSAGE");
                }
                return false;
            }
            else
            {
                // 쓰기 전용으로 저장하면 읽기 전용 파일이라는 정보를 초기화해준다.
                doc.SetReadOnlyFile(false);
            }

            // The caption is left as it is when NETFFICE or USERDATA is set. In every case that
            // gets this far, the path is still registered and then passed to
            // VfsManager.UploadFile.
            if ((saveWhere & (SaveAttr.NETFFICE | SaveAttr.USERDATA)) == 0)
            {
                activeFrame.SetCaptionTitle(doc);
            }

            activeFrame.RegisterFilePath(savePath);

            HwordApp.ControlEngine.VfsManager.UploadFile(savePath);
            return true;
        }
    }
    /// <summary>
    /// Saves through a dialog of type FileSaveBlock, or through NetfficeFileDlg for BlockFile and
    /// non-local documents. It uses raw uint flags: SaveSaveAs starts at 0x0001, gains 0x0004 for
    /// HWP and gains 0x0040 on the NetfficeFileDlg branch.
    /// </summary>
    internal class SaveBlockDlgActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            if (activeFrame == null)
                return false;

            HwordDocProxy doc = activeFrame.Document;
            string strSaveFile = doc.GetFilePath();
            string fileType = string.Empty;
            uint SaveSaveAs = 0x0001;
            string initialDir = string.Empty;
            // initialDir stays empty for an unsaved document and is passed to the dialog manager
            // as it is.
            if (doc.GetFilePath().Length > 0)
            {
                initialDir = Path.GetDirectoryName(doc.GetFilePath());
            }

            // 네트핏에서 출력 시작
            if (doc.GetDocumentType() == (uint)FileKind.BlockFile || !activeFrame.FrameProxy.IsURILocalPath(strSaveFile))
            {
                // BlockFile and non-local documents are written only through NetfficeFileDlg with
                // SaveVfsFile. The result is returned directly, and the path is registered only
                // when the write succeeded.
                bool isSavedNetffice = false;

                var netfficeFileDlg = new NetfficeFileDlg(HwordApp.ControlEngine, Talretec.Office.Dlg.CommonNetfficeFileDlg.NetfficeDlgType.Save);
                if (!netfficeFileDlg.IsUsable())
                {
                    netfficeFileDlg.Dispose();
                    return false;
                }
                string saveFilter = HwordApp.StringManager.GetString("IDS_SAVE_FILE_FILTER_BLOCK");
                netfficeFileDlg.AddFilter(saveFilter);

                // Default name as in SaveActor: the text after the last '/', with its extension
                // changed to .docx.
                string fileName = strSaveFile.Substring(strSaveFile.LastIndexOf("/") + 1, strSaveFile.Length - strSaveFile.LastIndexOf("/") - 1);
                fileName = Path.ChangeExtension(fileName, ".docx");
                netfficeFileDlg.SetDefaultFileName(fileName);

                if (netfficeFileDlg.ShowDialog() == true)
                {
                    string strPathName = netfficeFileDlg.GetPathName();
                    string strFilePath = Path.GetExtension(strPathName).Substring(1).ToUpper();
                    SaveSaveAs |= 0x0040;
                    isSavedNetffice = activeFrame.FrameProxy.SaveVfsFile(doc, strPathName, strFilePath, SaveSaveAs);
                    if (isSavedNetffice)
                    {
                        activeFrame.RegisterFilePath(strPathName);
                    }
                }
                netfficeFileDlg.Dispose();

                return isSavedNetffice;
            }

            // 문서의 저장 시작
            HwordFileDialogManager.HwordFileDialogInfo selectInfo = null;
            // A true result from OnPopupDialog with a null selectInfo is still treated as a cancel
            // and returns false.
            if (HwordFileDialogManager.Instance.OnPopupDialog(HwordFileDialogManager.Type.FileSaveBlock, initialDir, string.Empty, out selectInfo, activeFrame.GetWindowHandle()))
            {
                if (selectInfo == null)
                {
                    return false;
                }

                strSaveFile = selectInfo.FileName;
                fileType = Path.GetExtension(strSaveFile).Substring(1).ToUpper();

                if (fileType == "HWP")
                {
                    SaveSaveAs |= 0x0004;
                }

                // 다른 창에 해당 문서가 열려있는지 검사한다.
                if (activeFrame.IsOpenedDoc(strSaveFile))
                {
                    // When IsOpenedDoc is true for the chosen path, that path is allowed only if
                    // it is this document's own path and the document is not read-only. Any other
                    // document's path is refused with the overwrite message formatted with that
                    // path.
                    if (strSaveFile.Equals(doc.GetFilePath()))
                    {
                        if (doc.GetReadOnlyMode() || doc.GetReadOnlyFile())
                        {
                            HwordApp.Framework.InfoMessageUsingKey("IDS_CannotSaveReadOnlyFileUnderTheSameName");
                            return false;
                        }
                    }
                    else
                    {
                        StringBuilder strMessage = new StringBuilder();
                        strMessage.AppendFormat(HwordApp.StringManager.GetFormatString("IDS_ERR_OVERWRITE_OPENDOC"), strSaveFile);
                        HwordApp.Framework.WarningMessage(strMessage.ToString());
                        return false;
                    }
                }
            }
            else
                return false;

            if (fileType == "ODT")
            {
                bool hasODTConverter = InternalAddin.TalretecExistInternalAddin(@"${Common}\TalretecOdfConverter.dll");
                bool hasODTConverterExe = InternalAddin.TalretecExistInternalAddin(@"${Common}\OdfConverter.exe");
                if (!hasODTConverter || !hasODTConverterExe)
                {
                    InternalAddin.TalretecDownloadInternalAddin("IDS_Save");
                    return false;
                }
            }

            // The compatibility prompt here depends only on the extension. Anything other than
            // PDF, DOCX, HWDT, PNG or JPG needs OK first. This actor has no macro prompt.
            if ((fileType != "PDF") && (fileType != "DOCX") && (fileType != "HWDT") && (fileType != "PNG") && (fileType != "JPG"))
            {
                if (HwordApp.Framework.WarningMessageUsingKey("IDS_CHECK_COMPATIBILE_DOCUMENT_STRING", "", MessageButtons.OKCANCEL) != MessageButtonResult.OK)
                {
                    return false;
                }
            }

            bool saveSucceed = false;
            if (fileType != "DOCX" && fileType != "DOC" && fileType != "HWDT")
            {
                string emptyPassword = "";
                if ((!string.IsNullOrEmpty(doc.Password(emptyPassword, -2))) || (!string.IsNullOrEmpty(doc.Password(emptyPassword, 2))))
                {
                    if (HwordApp.Framework.WarningMessageUsingKey("IDS_DO_SAVE_NORWPASSWORD_DOC", "", MessageButtons.OKCANCEL) == MessageButtonResult.OK)
                    {
                        doc.Password(emptyPassword, 1);
                        doc.Password(emptyPassword, 1);
                    }
                    else
                    {
                        return false;
                    }
                }

            }

            // Unlike SaveActor, a TempHwpFile gets no extra flag before PDF export.
            if (fileType == "PDF")
            {
                saveSucceed = doc.SaveAsPdf(strSaveFile);
            }
            else if (fileType == "HWP")
            {
                string strSrcFileName = string.Empty;
                int count = 0;
                do
                {
                    strSrcFileName = System.IO.Path.GetTempPath() + "Hword\\";
                    System.IO.Directory.CreateDirectory(strSrcFileName);
                    strSrcFileName = String.Format("{0}Temp[{1}].hwp", strSrcFileName, count++);
                } while (System.IO.File.Exists(strSrcFileName));
                string strTmpFileName = strSrcFileName;

                saveSucceed = doc.Save(strSrcFileName, "DOCX", SaveSaveAs);
                bool converterFailed = false;
                if (saveSucceed)
                {
                    string strFilePath = PathManager.ExeDir + "HwpConverter.exe";
                    System.Diagnostics.Process pr = new System.Diagnostics.Process();
                    // Exit codes are handled as in SaveActor: 0, 2 and 4 fail with the save-failed
                    // message, 5 fails with the overwrite message, and any other code counts as
                    // converted.
                    int exitCode = 2;
                    try
                    {
                        pr.StartInfo.FileName = strFilePath;

                        pr.StartInfo.Arguments = "\"" + strTmpFileName + "\" \"" + strSaveFile + "\"";
                        pr.Start();
                        pr.WaitForExit();
                        exitCode = pr.ExitCode;
                        pr.Dispose();
                    }
                    catch
                    {
                        exitCode = 4;
                    }
                    if (exitCode == 0 || exitCode == 4 || (exitCode == 2))
                    {
                        HwordApp.Framework.WarningMessageUsingKey("IDS_DOC_SAVE_FAIL_MESSAGE");
                        converterFailed = true;
                    }
                    else if (exitCode == 5)
                    {
                        StringBuilder strMessage = new StringBuilder();
                        strMessage.AppendFormat(HwordApp.StringManager.GetFormatString("IDS_ERR_OVERWRITE_OPENDOC"), strSaveFile);
                        HwordApp.Framework.WarningMessage(strMessage.ToString());
                        converterFailed = true;
                    }
                }
                activeFrame.OnDocumentSaved(doc);
                System.IO.File.Delete(strTmpFileName);
                if (converterFailed)
                    return false;
            }
            else
            {
                // Other formats are written directly. Unlike SaveActor, no backup is made, and
                // unlike the other two save actors the document status is neither cleared nor
                // restored.
                saveSucceed = doc.Save(strSaveFile, fileType, SaveSaveAs);
            }

            if (!saveSucceed)
            {
                uint LastError = doc.GetDocLastError();
                if (LastError == (uint)DocErrorType.ERR_READONLY_FILE)
                {
                    HwordApp.Framework.WarningMessageUsingKey("IDS_DOC_READONLY_SAVE_FAIL_MESSAGE");
                }
                else if (LastError != (uint)DocErrorType.ERR_DETECT_APP)
                {
                    HwordApp.Framework.WarningMessageUsingKey("IDS_DOC_SAVE_FAIL_MESSAGE");
                }
                return false;
            }

            if ((SaveSaveAs & 0x0005) == 0)
            {
                activeFrame.SetCaptionTitle(doc);
            }

            // The chosen path is registered with the frame; unlike SaveActor, nothing is passed to
            // VfsManager.UploadFile here.
            activeFrame.RegisterFilePath(strSaveFile);

            return true;
        }
    }
    /// <summary>
    /// Always asks for a target, choosing the dialog type from the current extension. It then
    /// writes to the chosen path, moves the frame's registered path there and, in most cases,
    /// releases the locks on the old path.
    /// </summary>
    internal class SaveAsDlgActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {            
            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            if (activeFrame == null)
                return false;
            HwordDocProxy doc = activeFrame.Document;
            string strSaveFile = string.Empty;
            string fileType = string.Empty;
            string initaldir = string.Empty;
            uint SaveSaveAs = 0x0000;
            bool saveSucceed = false;
            int savedFilterIndex = -1;

            string docFileName = doc.GetFilePath();
            HwordFileDialogManager.Type type = HwordFileDialogManager.Type.FileSave;

            // For an existing path, web and VFS paths get no initial folder. The extension picks
            // the dialog type: for example, "letter.dot" gives "DOT" and FileSaveDOC, while
            // "report.pdf" matches no case and falls back to FileSave.
            if (doc.GetFilePath().Length == 0)
                type = HwordFileDialogManager.Type.FileSave;
            else
            {
                string strFile = doc.GetFilePath();

                if (!PathUtil.IsWebPath(strFile) && !PathUtil.IsVfsPath(strFile))
                {
                    initaldir = Path.GetDirectoryName(strFile);
                }

                fileType = Path.GetExtension(strFile).Substring(1).ToUpper();

                if (fileType == "DOC" || fileType == "DOT")
                {
                    type = HwordFileDialogManager.Type.FileSaveDOC;
                }

                else if (fileType == "HWDT")
                {
                    type = HwordFileDialogManager.Type.FileSaveHWDT;
                }

                else if (fileType == "HWP")
                {
                    type = HwordFileDialogManager.Type.FileSaveHWP;
                }

                else if (fileType == "TXT")
                {
                    type = HwordFileDialogManager.Type.FileSaveTXT;
                }

                else if (fileType == "ODT")
                {
                    type = HwordFileDialogManager.Type.FileSaveODT;
                }
                else if (fileType == "HTML")
                {
                    type = HwordFileDialogManager.Type.FileSaveHTML;
                }
                else if (fileType == "HTM" || fileType == "HTML")
                {
                    type = HwordFileDialogManager.Type.FileSaveHTM;
                }
                else
                {
                    type = HwordFileDialogManager.Type.FileSave;
                }
            }

            HwordFileDialogManager.HwordFileDialogInfo selectInfo = null;
            // The initial file name comes from HwordUtil.GetSaveFileName. IsReadOnly is set on the
            // shared dialog manager from this document's read-only state before the popup opens.
            string initialFile = HwordUtil.GetSaveFileName(activeFrame);
            HwordFileDialogManager.Instance.IsReadOnly = doc.GetReadOnlyMode() || doc.GetReadOnlyFile();
            if (HwordFileDialogManager.Instance.OnPopupDialog(type, initaldir, initialFile, out selectInfo, activeFrame.GetWindowHandle()))
            {
                if (selectInfo == null)
                {
                    return false;
                }

                // Dialog choices become raw bits: 0x0200 for per-page saving, 0x0400 for the
                // ".html" extension, 0x0800 for the "*.htm;*.html" filter and 0x0004 for HWP. Only
                // 0x0400 selects the SaveHtml branch below, and 0x0200 is then passed to it.
                if (selectInfo.IsSavePerPage)
                {
                    SaveSaveAs |= 0x0200;
                }

                if (selectInfo.Extension == ".html")
                {
                    SaveSaveAs |= 0x0400; // 웹페이지(*.html)일 경우
                }
                else if (selectInfo.Extension == "*.htm;*.html")
                {
                    SaveSaveAs |= 0x0800;      // 웹페이지 (*.htm;*.html) 일 경우
                }

                strSaveFile = selectInfo.FileName;
                fileType = Path.GetExtension(strSaveFile).Substring(1).ToUpper();
                savedFilterIndex = selectInfo.FilterIndex;

                if (fileType == "HWP")
                {
                    SaveSaveAs |= 0x0004;
                }

                // 다른 창에 해당 문서가 열려있는지 검사한다.
                if (activeFrame.IsOpenedDoc(strSaveFile))
                {
                    // Same open-document rule as the block save. Saving over this document's own
                    // path is refused only when it is read-only, and any other document's path is
                    // refused with the overwrite message.
                    if (strSaveFile.Equals(doc.GetFilePath()))
                    {
                        if (doc.GetReadOnlyMode() || doc.GetReadOnlyFile())
                        {
                            HwordApp.Framework.WarningMessageUsingKey("IDS_CannotSaveReadOnlyFileUnderTheSameName");
                            return false;
                        }
                    }
                    else
                    {
                        StringBuilder strMessage = new StringBuilder();
                        strMessage.AppendFormat(HwordApp.StringManager.GetFormatString("IDS_ERR_OVERWRITE_OPENDOC"), strSaveFile);
                        HwordApp.Framework.WarningMessage(strMessage.ToString());
                        return false;
                    }
                }
            }
            else
                return false;

            if (fileType == "ODT")
            {
                bool hasODTConverter = InternalAddin.TalretecExistInternalAddin(@"${Common}\TalretecOdfConverter.dll");
                bool hasODTConverterExe = InternalAddin.TalretecExistInternalAddin(@"${Common}\OdfConverter.exe");
                if (!hasODTConverter || !hasODTConverterExe)
                {
                    InternalAddin.TalretecDownloadInternalAddin("IDS_Save");
                    return false;
                }
            }

            // Image targets overwrite SaveSaveAs with 0x1000, which drops the per-page, HTML and
            // HWP bits and skips the compatibility prompt. That value later keeps the document
            // status from being cleared.
            if (fileType == "PNG" || fileType == "JPG")
            {
                // 그림 파일 형식으로 저장되는 정보 설정
                SaveSaveAs = 0x1000;
            }
            else
            {
                bool moveFile = (fileType != "PDF") && (fileType != "DOCX") && (fileType != "HWDT"); // pdf형태나 docx로 저장할 때는 주의창이 안떠야 한다.
                // Here the compatibility prompt depends on the extension alone, not on any flag
                // chosen earlier.
                if (moveFile && (HwordApp.Framework.WarningMessageUsingKey("IDS_CHECK_COMPATIBILE_DOCUMENT_STRING", "", MessageButtons.OKCANCEL) != MessageButtonResult.OK))
                {
                    return false;
                }
            }

            // The macro prompt is independent of the format: any document with a positive macro
            // size needs OK, even when saving to PNG or JPG.
            HwordMarkerProxy marker = activeFrame.Marker;
            var macroresult = marker.GetMacroSize();
            if (macroresult > 0 && HwordApp.Framework.WarningMessageUsingKey("IDS_CHECK_MACRO_DOCUMENT_STRING", "", MessageButtons.OKCANCEL) != MessageButtonResult.OK)
            {
                return false;
            }

            if (fileType != "DOCX" && fileType != "DOC" && fileType != "HWDT")
            {
                string emptyPassword = "";
                if ((!string.IsNullOrEmpty(doc.Password(emptyPassword, -2))) || (!string.IsNullOrEmpty(doc.Password(emptyPassword, 2))))
                {
                    if (HwordApp.Framework.WarningMessageUsingKey("IDS_DO_SAVE_NORWPASSWORD_DOC", "", MessageButtons.OKCANCEL) == MessageButtonResult.OK)
                    {
                        // This pair differs from the other save commands, which call
                        // Password(emptyPassword, 1) twice.
                        doc.Password(emptyPassword, 1);
                        doc.Password(emptyPassword, -1);
                    }
                    else
                    {
                        return false;
                    }
                }

            }

            if (fileType == "PDF")
            {
                // A TempHwpFile sets bit 0x0020, which later keeps the caption update and lock
                // release from running.
                if (doc.GetDocumentType() == (uint)FileKind.TempHwpFile)
                {
                    SaveSaveAs |= 0x0020;
                }
                saveSucceed = doc.SaveAsPdf(strSaveFile);
            }
            else if (fileType == "HWP")
            {
                string strSrcFileName = string.Empty;
                int count = 0;
                do
                {
                    strSrcFileName = System.IO.Path.GetTempPath() + "Hword\\";
                    System.IO.Directory.CreateDirectory(strSrcFileName);
                    strSrcFileName = String.Format("{0}Temp[{1}].hwp", strSrcFileName, count++);
                } while (System.IO.File.Exists(strSrcFileName));
                string strTmpFileName = strSrcFileName;

                saveSucceed = doc.Save(strSrcFileName, "DOCX", SaveSaveAs);
                bool converterFailed = false;
                if (saveSucceed)
                {
                    // Conversion is handled as in SaveActor: a temporary DOCX goes to
                    // HwpConverter.exe, and exit codes 0, 2, 4 and 5 are failures.
                    string strFilePath = PathManager.ExeDir + "HwpConverter.exe";
                    System.Diagnostics.Process pr = new System.Diagnostics.Process();
                    int exitCode = 2;
                    try
                    {
                        pr.StartInfo.FileName = strFilePath;

                        pr.StartInfo.Arguments = "\"" + strTmpFileName + "\" \"" + strSaveFile + "\"";
                        pr.Start();
                        pr.WaitForExit();
                        exitCode = pr.ExitCode;
                    }
                    catch
                    {
                        exitCode = 4;
                    }
                    if (exitCode == 0 || exitCode == 4 || (exitCode == 2))
                    {
                        HwordApp.Framework.WarningMessageUsingKey("IDS_DOC_SAVE_FAIL_MESSAGE");
                        converterFailed = true;
                    }
                    else if (exitCode == 5)
                    {
                        StringBuilder strMessage = new StringBuilder();
                        strMessage.AppendFormat(HwordApp.StringManager.GetFormatString("IDS_ERR_OVERWRITE_OPENDOC"), strSaveFile);
                        HwordApp.Framework.WarningMessage(strMessage.ToString());
                        converterFailed = true;
                    }
                }
                activeFrame.OnDocumentSaved(doc);
                System.IO.File.Delete(strTmpFileName);
                if (converterFailed)
                    return false;
            }
            else if ((SaveSaveAs & 0x0400) != 0)
            {
                // 웹페이지 (*.htm;*.html) 일 경우
                saveSucceed = doc.SaveHtml(strSaveFile, -1, -1, (SaveSaveAs & 0x0200) != 0);
            }
            else
            {
                // The status is saved and restored around the write, as in SaveActor, but no
                // backup file is made here.
                var docStatus = doc.GetDocStatus();
                if (SaveSaveAs != 0x1000)
                {
                    doc.SetDocStatus((uint)DocStatus.STATUS_NONE);
                }
                saveSucceed = doc.Save(strSaveFile, fileType, SaveSaveAs);
                if (!saveSucceed)
                {
                    doc.SetDocStatus(docStatus);
                }
            }

            if (!saveSucceed)
            {
                uint LastError = doc.GetDocLastError();
                if (LastError == (uint)DocErrorType.ERR_READONLY_FILE)
                {
                    HwordApp.Framework.WarningMessageUsingKey("IDS_DOC_READONLY_SAVE_FAIL_MESSAGE");
                }
                else if (LastError != (uint)DocErrorType.ERR_DETECT_APP)
                {
                    HwordApp.Framework.WarningMessageUsingKey("IDS_DOC_SAVE_FAIL_MESSAGE");
                }
                return false;
            }
            else
            {
                // 수정 모드이고 읽기 전용으로 저장된 파일을 쓰기 속성으로 저장해서 다른 이름으로 저장하려고 하는 경우
                doc.SetReadOnlyFile(false);
            }

            // Mask 0x0024 tests the HWP bit and the temp-PDF bit. For example, saving to "x.hwp"
            // sets 0x0004, so the caption stays and the old path's locks are kept. Saving to
            // "x.docx" sets neither bit, so the caption updates and the locks are released.
            if ((SaveSaveAs & 0x0024) == 0)
            {
                activeFrame.SetCaptionTitle(doc);

                // The server lock is released only when the old path contains NetfficeServerUrl
                // and the new one does not. The VFS lock on the old path is released whenever this
                // block runs.
                if (docFileName.Contains(HwordApp.ControlEngine.PathManager.NetfficeServerUrl) && !strSaveFile.Contains(HwordApp.ControlEngine.PathManager.NetfficeServerUrl))
                {
                    NetfficeUtil.FileUnlock(HwordApp.ControlEngine, docFileName);
                }
                HwordApp.ControlEngine.VfsManager.UnLockFile(docFileName);
            }
            activeFrame.RegisterFilePath(strSaveFile);
            // SaveAndOpen opens the saved file only for PDF targets; for every other format the
            // flag has no effect here.
            if (selectInfo.SaveAndOpen)
            {
                if (fileType == "PDF")
                {
                    Talretec.Office.Util.OfficeUtil.OpenPdfFile(HwordApp.Instance.FrameEngine.ControlEngine, strSaveFile);
                }
            }

            return true;
        }
    }
}
