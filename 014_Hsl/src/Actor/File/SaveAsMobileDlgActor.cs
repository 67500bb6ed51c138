/*
 * Runs a save flow that picks a target path and stores it in engine item 16384. OnPopup fills in a
 * default file name and pauses the frame's autosave. If the document path contains the Netffice
 * server URL and a Netffice drive session is found, it shows a Netffice file dialog; otherwise it
 * uses the SaveFileDialog override. It returns 1 only when a path was chosen. SaveFileDialog
 * repeats the save dialog until the path is acceptable, handling clashes with open documents and
 * read-only targets.
 */
using System;
using System.IO;

using Talretec.Foundation.Interface;
using TalretecOfficeModule;
using Talretec.Office.Dlg;

namespace Hsl.Actor.File
{
    class SaveAsMobileDlgActor : SaveActor
    {
        protected override int OnPopup(ref TalretecParameterSetModule.TalretecParameterSet engineSet)
        {
            HslFrame frame = HslApp.Instance.Current;

            if (frame == null)
            {
                return 0;
            }

            HslAppModule.HslMarker marker = frame.GetMarker();

            if (marker == null)
            {
                return 0;
            }

            bool result = false;

            string filePath = frame.GetDocumentPath();

            // A caller-supplied item 16384 is kept; otherwise MakeNewFileName proposes a name from
            // the current path and the read-only state.
            if (!engineSet.ItemExist(16384))
            {
                string newFile = SaveActorUtil.MakeNewFileName(frame, filePath, frame.IsReadOnlyFile());
                engineSet.SetString(16384, newFile);
            }

            // Autosave stays paused while a dialog is shown, and every return below this point
            // resumes it first.
            frame.AutoSave.Pause();

            if (!string.IsNullOrEmpty(filePath) &&
                filePath.Contains(HslApp.PathManager.NetfficeServerUrl))
            {
                NetfficeUtilProxy netfficeUtilProxy = new NetfficeUtilProxy();

                // If the Netffice helper is unusable or its protocol module fails to start, the
                // save is abandoned with 0 instead of falling back to the local dialog.
                if (!netfficeUtilProxy.IsUsable())
                {
                    frame.AutoSave.Resume();
                    return 0;
                }

                if (!netfficeUtilProxy.InitProtocolModule())
                {
                    frame.AutoSave.Resume();
                    return 0;
                }

                // Without a matching Netffice drive session, the ordinary save dialog is used even
                // for a server path.
                if (netfficeUtilProxy.FindSessionByNetfficeDriveUrl())
                {
                    result = OpenNetfficeFileDialog(engineSet);
                }
                else
                {
                    result = SaveFileDialog(marker, ref engineSet, filePath, false);
                }
            }
            else
            {
                result = SaveFileDialog(marker, ref engineSet, filePath, false);
            }
            frame.AutoSave.Resume();

            if (!result)
            {
                return 0;
            }

            return 1;
        } // OnPopup(ref TalretecParameterSetModule.TalretecParameterSet engineSet)

        /// <summary>
        /// The loop exits only through break, once a non-empty path passes the checks. Any cancel
        /// or refusal returns false and leaves item 16384 unchanged.
        /// </summary>
        protected override bool SaveFileDialog(HslAppModule.HslMarker marker, ref TalretecParameterSetModule.TalretecParameterSet engineSet, string docFilePath, bool isSaveAs)
        {
            bool retValue = true;
            string filePath = engineSet.GetString(16384);

            string openPath = null;

            // 읽기 전용으로 저장 옵션
            bool bSetReadOnly = false;
            if (engineSet.ItemExist(16388))
            {
                // Any non-zero value in item 16388 turns on the read-only option, which is passed
                // to the dialog on every pass.
                bSetReadOnly = (engineSet.GetUInt(16388) != 0 ? true : false);
            }

            while (true)
            {
                if (!OnPopupSaveDlg(filePath, bSetReadOnly, out openPath, HslFileDialogManager.Type.SaveMobile))
                {
                    return false;
                }

                // An empty result shows the dialog again, because nothing in the loop breaks for
                // that case.
                if (!string.IsNullOrEmpty(openPath))
                {
                    // Picking the current document's own path shows IDS_AlreadyOpen. Any answer
                    // other than No shows the dialog again; No unlocks the document file and gives
                    // up.
                    if (string.Compare(openPath, docFilePath) == 0)
                    {
                        string message = HslApp.StringManager.GetString("IDS_AlreadyOpen");
                        if (HslApp.Framework.InfoMessage(message, String.Empty, HalButtonStyle.YesNo) != HalDlgResult.No)
                        {
                            continue;
                        }

                        if (!string.IsNullOrEmpty(docFilePath))
                        {
                            marker.UnlockDocumentFile(false);
                        }

                        return false;
                    }

                    // 읽기 전용이면 다른 이름으로 저장이 가능하다.
                    if (marker.IsReadOnlyFile() &&
                        string.Compare(openPath, docFilePath) == 0)
                    {
                        ShowCannotWriteReadOnlyMessage(openPath);
                        continue;
                    }

                    if (string.Compare(openPath, docFilePath) == 0)
                    {
                        break;
                    }

                    // A result of -1 from FindDocumentOpened accepts the path; any other result
                    // leads to the already-open message.
                    if (HslApp.Instance.FindDocumentOpened(openPath) == -1)
                    {
                        break;
                    }

                    // If that message returns true, the dialog is shown again; otherwise the
                    // document file is locked (when there is one) and false is returned.
                    if (ShowAlreadyMessageBox(openPath))
                    {
                        continue;
                    }

                    if (!string.IsNullOrEmpty(docFilePath))
                    {
                        marker.LockDocumentFile();
                    }

                    return false;
                }
            }

            FileInfo fi = new FileInfo(openPath);

            // An existing read-only target must pass ShowCheckReadOnlyFile before it is accepted;
            // if that fails, false is returned.
            if (fi.Exists && fi.IsReadOnly)
            {
                if (retValue && !ShowCheckReadOnlyFile(openPath, docFilePath, retValue))
                {
                    if (String.IsNullOrEmpty(docFilePath))
                        marker.LockDocumentFile();
                    return false;
                }
            }

            engineSet.SetString(16384, openPath);

            return true;
        } // SaveFileDialog(HslAppModule.HslMarker marker, ref TalretecParameterSetModule.TalretecParameterSet engineSet, string docFilePath, bool isSaveAs)

        private bool OpenNetfficeFileDialog(TalretecParameterSetModule.TalretecParameterSet engineSet)
        {
            if (HslApp.Instance.Current == null)
                return false;

            // Only the file-name part of item 16384 is offered as the default, so any folder in it
            // is dropped.
            string fileName = Path.GetFileName(engineSet.GetString(16384));

            Dlg.NetfficeFileDlg dlg = new Dlg.NetfficeFileDlg(HslApp.ControlEngine, Talretec.Office.Dlg.CommonNetfficeFileDlg.NetfficeDlgType.EXPorIMP);
            if (!dlg.IsUsable())
            {
                dlg.Dispose();
                return false;
            }

            string filter = HslApp.ControlEngine.StringManager.GetString("IDS_SaveFileFilter");
            dlg.AddFilter(filter);
            dlg.SetDefaultFileName(fileName);

            bool? result = dlg.ShowDialog();
            // ShowDialog returns bool?, so both false and null count as a cancel.
            if (result == true)
            {
                string openPath = dlg.GetPathName();
                if (!string.IsNullOrEmpty(openPath))
                {
                    engineSet.SetString(16384, openPath);
                    return true;
                }
            }

            dlg.Dispose();
            return false;
        }
    } // class SaveAsMobileDlgActor : SaveActor
} // namespace Hsl.Actor.File
