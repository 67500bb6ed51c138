using System;
using System.IO;
using System.Text;

using Talretec.Foundation.UI;
using Talretec.Controls;
using Talretec.Controls.Views;
using Hsl.Define;
using Hsl.Util;
using TalretecParameterSetModule;
using HslAppModule;
using Talretec.Office.UI;

namespace Hsl.Actor.File
{
    /// <summary>
    /// Save dialog actor. SaveAsDlgActor reuses its dialog loop with isSaveAs set to true.
    /// </summary>
    class SaveActor : HslDlgActor
    {
        protected override int OnPopup(ref TalretecParameterSet engineSet)
        {
            if (engineSet == null)
                return 0;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return 0;

            HslMarker marker = frame.GetMarker();
            if (marker == null)
                return 0;

            // 파일 경로 세팅
            string docFilePath = frame.GetDocumentPath();

            // 파일 다이얼로그에 표시될 파일명 세팅
            if (!engineSet.ItemExist((int)HDEngineSet.eHDEngineSetId.HWPParam_m_bsUserFilePath))
            {
                // A default name is generated only when the caller has not supplied one, so a
                // given path is never overwritten here.
                string defaultSaveFileName = SaveActorUtil.MakeNewFileName(frame, docFilePath, frame.IsReadOnlyFile());
                engineSet.SetString((int)HDEngineSet.eHDEngineSetId.HWPParam_m_bsUserFilePath, defaultSaveFileName);
            }
            

            // 껍데기 문서의 경우 저장 다있얼로그없이 바로 저장
            if (engineSet.ItemExist((int)HDEngineSet.eHDEngineSetId.HWPParam_m_bWebSaveMode) &&
                engineSet.GetUInt((int)HDEngineSet.eHDEngineSetId.HWPParam_m_bWebSaveMode) == (int)HwpOpenEngine.eWebSaveMode.kWebSaveModeNoSaveNoDlg)
                return (int)Talretec.Office.Dlg.DialogResult.OK;



            // 저장 파일명 입력 대화상자 보여주기
            // 저장 대화상자가 열려 있는 동안 오토세이브가 끼어들지 않게 한다
            // 저장 대화상자 표시 다음에 저장 동작이 이루어지는 흐름인데
            // 다이얼로그 오픈후 시간내에 오토세이브가 저장될 수 있어 다이얼로그 오픈시간동안은 오토세이브 기능을 잠시 멈춘다
            frame.AutoSave.Pause();
            // Autosave stays paused for exactly this call; if SaveFileDialog throws, it is never
            // resumed.
            bool saveChecked = SaveFileDialog(marker, ref engineSet, docFilePath, false);
            frame.AutoSave.Resume();
            // 파일 다이얼로그에서 저장 버튼이 아닌 취소 버튼 혹은 닫기 버튼을 누른 경우.
            if (!saveChecked)
                return 0;
            
            // 사용자가 파일 다이얼로그에서 저장 버튼을 누른 경우 OK 버튼 반환값을 주어야 한다.
            return (int)Talretec.Office.Dlg.DialogResult.OK;
        }

        /// <summary>
        /// 저장을 위한 파일 다이얼로그 처리기.
        /// </summary>
        protected virtual bool SaveFileDialog(HslMarker marker, ref TalretecParameterSet engineSet, string docFilePath, bool isSaveAs)
        {
            // Read-only confirmation is asked once; after the user accepts, later iterations skip
            // the question.
            bool isCheckReadOnlyFirst = true;

            string newFilePath = engineSet.GetString((int)HDEngineSet.eHDEngineSetId.HWPParam_m_bsUserFilePath);

            string saveFilePath = null;

            // 파일 판단을 요구한 외부와 서로 통신( 서버와 통신 ) 하는 파일대화상자 열기.
            bool isCommuniting = false;
            // The communicating flag is passed to the dialog for files exchanged with a server.
            if (engineSet.ItemExist((int)HDEngineSet.eHDEngineSetId.HWPParam_m_bFileIsCommunicating))
                isCommuniting = (engineSet.GetUInt((int)HDEngineSet.eHDEngineSetId.HWPParam_m_bFileIsCommunicating) != 0);

            // 사용자가 선택한 파일이 열리지 못했을 경우 파일을 개방하는 로직
            while (true)
            {
                //  파일대화상자를 불러온다.
                bool isShowFileDlg = true;
                // The dialog is shown unless the item exists and is 0; a missing item means show
                // it.
                if (engineSet.ItemExist((int)HDEngineSet.eHDEngineSetId.HWPParam_m_bHasUserCanceled))
                    isShowFileDlg = (engineSet.GetUInt((int)HDEngineSet.eHDEngineSetId.HWPParam_m_bHasUserCanceled) != 0);

                if (isShowFileDlg)
                {
                    if (!OnPopupSaveDlg(newFilePath, isCommuniting, out saveFilePath))
                        return false;
                }
                else
                {
                    // 파일대화상자를 쓰지 않고 저장할 경우 지정된 위치에 문서를 저장한다.
                    if (!string.IsNullOrEmpty(newFilePath))
                        saveFilePath = newFilePath;
                    else
                        saveFilePath = docFilePath;


                    // Without a dialog, the supplied path is used, then the document path; if both
                    // are empty the save fails.
                    if (string.IsNullOrEmpty(saveFilePath))
                        return false;
                }

                // 저장 파일명이 긍정값인 경우 파일명 보정 또는 저장 가능 판단
                if (!string.IsNullOrEmpty(saveFilePath))
                {
                    // 임시... dllマーカを利用
                    if (marker.IsTempFile() && string.Compare(marker.GetTempFilePath(), saveFilePath) == 0)
                    {
                        string info = HslApp.StringManager.GetString("IDS_TempFileWarningMsg");

                        MessageBox.Show(HslApp.ControlEngine, info, HslApp.ControlEngine.StringManager.AppName,
                                        MessageBox.ButtonStyle.Ok, MessageBox.IconStyle.Warning);
                    }
                    else if ((marker.IsEmbeddedFontSave() && false == HslPathUtil.IsEnableFontEmbeddingFile(saveFilePath))
                        && !ShowEmbeddedFontWarningMessageBox(saveFilePath))
                    {
                        // A declined embedded-font warning relocks the current file and loops
                        // back to reopen the dialog; in dialog-less mode the save fails.
                        if (docFilePath != null && docFilePath != "")
                            marker.LockDocumentFile();
                    }
                    else if (HslPathUtil.IsThemeFile(saveFilePath))
                    {
                        // Theme files skip the read-only, already-open and old-format checks.
                        break;
                    }
                    else
                    {
                        // 다른 이름으로 저장의 경우 사전작업 수행
                        if (isSaveAs && string.Compare(saveFilePath, docFilePath) == 0)
                        {
                            // 다른 이름으로 저장이 가능하도록 준비
                            marker.UnlockDocumentFile(false);
                        }

                        // Saving over the document's own read-only path shows a warning, then
                        // reopens the dialog; in dialog-less mode it fails because the path cannot
                        // change.
                        if (marker.IsReadOnlyFile() && string.Compare(saveFilePath, docFilePath) == 0)
                        {
                            ShowCannotWriteReadOnlyMessage(saveFilePath);
                        }
                        // 이미 열려 있는 파일일 때, 선택 - 예 or 다시 선택 ( ( 기존 )파일이 이미 열려 있습니다. 새로 선택하시겠습니까? )
                        else if (string.Compare(saveFilePath, docFilePath) != 0 && 
                            HslApp.Instance.FindDocumentOpened(saveFilePath) != -1)
                        {
                            //사용자가 다시 파일을 선택함을 시도함
                            // Without a dialog the path cannot change, so the save gives up.
                            if (ShowAlreadyMessageBox(saveFilePath) && isShowFileDlg)
                                continue;
                            else
                            {
                                // On giving up, the current document is relocked, since save-as
                                // may have unlocked it earlier in the loop.
                                if (!string.IsNullOrEmpty(docFilePath))
                                    marker.LockDocumentFile();
                                return false;
                            }
                        }
                        else if (Talretec.Util.PathUtil.IsWebPath(saveFilePath) && saveFilePath.Contains(HslApp.PathManager.NetfficeServerUrl))
                        {
                            // Server paths skip the local FileInfo checks, which only apply to
                            // local files.
                            break;
                        }
                        else
                        {
                            // 대상 파일 판단
                            // 파일이 읽기전용일 경우에는 해당 전용상황에 대한 안내메시지 제공
                            FileInfo fileInfo = new FileInfo(saveFilePath);
                            if (fileInfo.Exists && fileInfo.IsReadOnly)
                            {
                                if (isCheckReadOnlyFirst)
                                {
                                    if (!ShowCheckReadOnlyFile(saveFilePath, docFilePath, isCheckReadOnlyFirst))
                                    {
                                        // 읽기 전용으로 저장 하지 않음
                                        if (string.IsNullOrEmpty(docFilePath))
                                            marker.LockDocumentFile();
                                        return false;
                                    }
                                    else
                                        isCheckReadOnlyFirst = false;
                                }
                            }
                            
                            // Declining the old-format warning reopens the dialog; in dialog-less
                            // mode it fails because the path cannot change.
                            if (!ShowCheckLowVersionSaveMessage(saveFilePath))
                            {
                                if (isShowFileDlg)
                                    continue;
                                return false;
                            }
                            else
                                break;
                        }
                    }
                }

                // Without a dialog the path cannot change, so a path refused above fails the save
                // instead of being asked for again.
                if (!isShowFileDlg)
                    return false;
            } // while(true)

            // The confirmed path replaces the proposed one in the engine set for the save step.
            engineSet.SetString((int)HDEngineSet.eHDEngineSetId.HWPParam_m_bsUserFilePath, saveFilePath);

            return true;
        }



        /// <summary>
        /// 파일대화상자를 불러온다.
        /// </summary>
        /// <returns>파일대화상자를 정상적으로 불러오면 true, 아닌 경우 false.</returns>
        protected bool OnPopupSaveDlg(string newFileName, bool isCommuniting, out string saveFilePath, HslFileDialogManager.Type dlgType = HslFileDialogManager.Type.FileSave)
        {
            // Set to empty first so the out value is defined on every failure path.
            saveFilePath = string.Empty;

            HslFileDialogManager.HslFileDialogInfo fileDialogInfo = null;

            if (HslFileDialogManager.Instance.OnPopupDialog(dlgType, newFileName, out fileDialogInfo, false, isCommuniting, 0, null, null, null))
            {
                if (fileDialogInfo == null)
                    return false;

                saveFilePath = fileDialogInfo.FileName;
                return true;
            }

            return false;
        }

        /// <summary>
        /// 읽기 전용 파일에 쓰기 불가 메시지를 출력한다.
        /// </summary>
        /// <param name="filePath">사용자가 입력한 파일 경로.</param>
        protected void ShowCannotWriteReadOnlyMessage(string filePath)
        {
            StringBuilder messageBuilder = new StringBuilder();
            string messageFormat = HslApp.StringManager.GetFormatString("IDS_FileCantWriteReadonly");
            if (!string.IsNullOrEmpty(messageFormat))
            {
                messageBuilder.AppendFormat(messageFormat, filePath);

                // FrameWork에서 제공하는 메시지 박스 오픈
                HslApp.Framework.WarningMessage(messageBuilder.ToString());
            }
        }

        /// <summary>
        /// 이미 열려 있는 파일이 입니다 메시지를 출력한다.
        /// </summary>
        protected bool ShowAlreadyMessageBox(string fileName)
        {
            StringBuilder messageBuilder = new StringBuilder();
            string messageFormat = HslApp.StringManager.GetFormatString("IDS_AlreadyOpen");

            if (!string.IsNullOrEmpty(messageFormat))
            {
                messageBuilder.AppendFormat(messageFormat, fileName);

                // InfoMessage returning 1 is taken as Yes, so the user picks another file; any
                // other value stops the save.
                if (HslApp.Framework.InfoMessage(messageBuilder.ToString(), "", (int)(MessageBox.ButtonStyle.YesNo)) != 1)
                {
                    return false;
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// 읽기 전용 파일 체크 메시지를 출력한다.
        /// </summary>
        /// <param name="newFilePath"></param>
        /// <param name="isCheckReadOnlyFirst"></param>
        protected bool ShowCheckReadOnlyFile(string newFilePath, string docFilePath, bool isCheckReadOnlyFirst)
        {
            if (isCheckReadOnlyFirst)
            {
                StringBuilder messageBuilder = new StringBuilder();
                string messageFormat = HslApp.StringManager.GetFormatString("IDS_ReadonlyFirst");
                if (!string.IsNullOrEmpty(messageFormat))
                {
                    messageBuilder.AppendFormat(messageFormat, newFilePath);

                    // Here a Yes answer (1) declines the read-only save and returns false; a
                    // missing message format counts as acceptance.
                    if (HslApp.Framework.InfoMessage(messageBuilder.ToString(), "", (int)(MessageBox.ButtonStyle.YesNo)) == 1)
                        return false;
                }
            }
            else
            {
                StringBuilder messageBuilder = new StringBuilder();
                string messageFormat = HslApp.StringManager.GetFormatString("IDS_CantWriteReadonly");
                if (!string.IsNullOrEmpty(messageFormat))
                {
                    messageBuilder.AppendFormat(messageFormat, docFilePath);
                    HslApp.Framework.WarningMessage(messageBuilder.ToString());
                }
            }
            return true;
        }

        /// <summary>
        /// 임베딩 폰트 사용시 확장자 변경 경고 메시지를 출력한다.
        /// </summary>
        protected bool ShowEmbeddedFontWarningMessageBox(string fileName)
        {
            StringBuilder messageBuilder = new StringBuilder();
            string messageFormat = HslApp.StringManager.GetFormatString("IDS_FILE_EMBEDDEDFONT_WARNING");

            // If the format string is missing, returns false as if the user said No.
            if (!string.IsNullOrEmpty(messageFormat))
            {
                messageBuilder.AppendFormat(messageFormat, fileName);

                if (HslApp.Framework.InfoMessage(messageBuilder.ToString(), "", (int)(MessageBox.ButtonStyle.YesNo)) != 1)
                {
                    return false;
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// 사용자에게 옛 PPT파일 형식 폐지에 대한 경고를 시키고, 계속 진행할것인지 확인한다.
        /// </summary>
        /// <param name="filePath">사용자가 입력한 파일 경로.</param>
        /// <returns>사용자가 계속 진행하기로 결정하면 true, 아니면 false.</returns>
        private bool ShowCheckLowVersionSaveMessage(string filePath)
        {
            // Only older formats are checked; a type matching none of the three known kinds
            // continues without a prompt.
            if (HslPathUtil.IsOldFileType(filePath))
            {
                string oldFileType = null;

                if (HslPathUtil.IsHptFile(filePath))
                    oldFileType = "IDS_HptType";
                else if (HslPathUtil.IsPowerPoint2003File(filePath))
                    oldFileType = "IDS_PptType";
                else if (HslPathUtil.IsOdpFile(filePath))
                    oldFileType = "IDS_OdpType";
                else
                    return true;


                string currentFileType = HslApp.StringManager.GetString(oldFileType);

                StringBuilder messageBuilder = new StringBuilder();
                string messageFormat = HslApp.StringManager.GetFormatString("IDS_WarningOldSave");

                if (!string.IsNullOrEmpty(messageFormat))
                {
                    // The format takes the type name twice, for {0} and {1}.
                    messageBuilder.AppendFormat(messageFormat, currentFileType, currentFileType) ;
                }
                
                // The Yes/No box is shown even if the format is missing, then with an empty
                // message.
                if (HslApp.Framework.WarningMessage(messageBuilder.ToString(), "", (int)(MessageBox.ButtonStyle.YesNo)) != 1)
                    return false;

                return true;
            }
            else
                return true;
        }
    }
}
