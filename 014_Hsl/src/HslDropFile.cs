/*
 * Handles files dropped onto a frame window, either inserting them into the open document as
 * objects or opening them as documents. When every dropped file is an image, all of them go to one
 * picture-insert action, or the drop is refused if the frame cannot insert objects. Otherwise each
 * file is handled on its own: movies, sounds and images are inserted when the frame allows
 * insertion, and every other file is queued on the window's dispatcher to be opened as a document.
 * Both insert helpers follow one sequence: check the action is enabled, create it, fill nested
 * parameter sets, execute, then dispose the action and the outer set.
 */
using Talretec.Controls;
using Hsl.Define;
using Hsl.Util;
using System;

namespace Hsl
{
    /// <summary>
    /// Window Drop 파일의 Open과 개체 삽입을 위한 클래스.
    /// </summary>
    public static class HslDropFile
    {
        #region Public Methods (1) 

        /// <summary>
        /// DropFile 이벤트로 던져진 파일들을 처리한다.
        /// </summary>
        /// <param name="frame">활성화프레임</param>
        /// <param name="files">파일 목록</param>
        /// <returns>처리 여부</returns>
        public static bool DropFiles(HslFrame frame, string[] files)
        {
            // An empty array passes this check too, since no file fails it, and reaches
            // InsertImageObject with zero paths.
            if (IsAllImageFiles(files))
            {
                if (frame.IsAvailableInsertObject())
                    return InsertImageObject(frame, files);
                return false;
            }

            // Mixed drops are handled file by file, so one drop can insert some files and open
            // others.
            foreach (var filePath in files)
            {
                bool isResult = false;
                if (frame.IsAvailableInsertObject())
                {
                    if (HslPathUtil.IsMovieFileType(filePath))
                        isResult = InsertMultimediaObject(frame, filePath, (int)HslCmdActionID.ID_ObjectMovie);
                    else if (HslPathUtil.IsSoundFileType(filePath))
                        isResult = InsertMultimediaObject(frame, filePath, (int)HslCmdActionID.ID_ObjectSound);
                    else if (HslPathUtil.IsImageFileType(filePath))
                        isResult = InsertImageObject(frame, new string[] { filePath });
                    else
                    {
                        // Document opens are queued at Background priority on the frame window's
                        // dispatcher, so they run after the drop handler has returned rather than
                        // inside it.
                        frame.FrameWindow.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            isResult = ExecuteActionDocumentFile(filePath);
                        }), System.Windows.Threading.DispatcherPriority.Background);
                    }
                }
                else
                {
                    frame.FrameWindow.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        isResult = ExecuteActionDocumentFile(filePath);
                    }), System.Windows.Threading.DispatcherPriority.Background);
                }
            }

            // For a mixed drop the result is true whatever happened to each file, since the queued
            // opens have not run yet when the method returns.
            return true;
        } // end DropFiles()

        #endregion Public Methods 

        #region Private Methods (4) 

        /// <summary>
        /// 이미지 파일 확장자 체크
        /// </summary>
        /// <param name="files">확장자별 파일명 배열</param>
        /// <returns>모두 이미지파일이면 true 이외 다른 확장자 포함한다면 false</returns>
        private static bool IsAllImageFiles(string[] files)
        {
            // A null array counts as not all images.
            if (files == null)
                return false;

            foreach (string file in files)
            {
                if (HslPathUtil.IsImageFileType(file) == false)
                {
                    return false;
                }
            }
            return true;
        } // end IsAllImageFiles

        /// <summary>
        /// 문서 파일을 연다.
        /// </summary>
        /// <param name="filePath">파일명 경로</param>
        /// <returns>완료여부</returns>
        private static bool ExecuteActionDocumentFile(string filePath)
        {
            // Opens the file through the shared file manager; on success the current frame's
            // launcher, when present, is closed. That frame is read from FrameManager at this
            // point, not taken from the drop.
            bool isResult = HslFileManager.Instance.OpenDocument(filePath, true, false, false, false);

            if (isResult && HslApp.FrameManager.CurrentFrame.Launcher != null)
            {
                HslApp.FrameManager.CurrentFrame.Launcher.Close();
            }

            return isResult;
        } // end ExecuteActionDocumentFile()        

        /// <summary>
        /// 이미지 개체 삽입
        /// </summary>
        /// <param name="frame">활성화프레임</param>
        /// <param name="files">파일목록</param>
        private static bool InsertImageObject(HslFrame frame, string[] files)
        {
            if (frame == null)
                return false;

            // Both the enabled check and the created action use the dialog-based insert-picture
            // ID; a disabled action refuses the whole image drop.
            if (!frame.IsEnabledAction((int)HslCmdActionID.ID_InsertPictureWith_Dialog, true))
            {
                return false;
            }

            TalretecParameterSetModule.TalretecAction action = frame.CreateAction((int)HslCmdActionID.ID_InsertPictureWith_Dialog);
            if (action == null)
            {
                return false;
            }

            // Two parameter sets are built: the outer one is passed to the action, and pictureIset
            // holds the file list and file options and is nested into it under PIID_Box_MultiData.
            TalretecParameterSetModule.TalretecParameterSet iset = new TalretecParameterSetModule.TalretecParameterSet((int)HslParameterSetID.PSID_InsertPictureWith_Dialog);

            TalretecParameterSetModule.TalretecParameterSet pictureIset = new TalretecParameterSetModule.TalretecParameterSet((int)HslParameterSetID.PSID_InsertPicture);

            int numFile = files.Length;
            TalretecParameterSetModule.TalretecParameterArray fileArray = new TalretecParameterSetModule.TalretecParameterArray(numFile);

            // Paths are stored in drop order, from index 0 upward.
            int i = 0;
            foreach (string path in files)
            {
                fileArray.SetString(i++, path);
            }

            // The multi-picture option dialog is shown only for more than one picture dropped on a
            // slide page in the normal layout; otherwise the pictures are inserted with no such
            // options set.
            if (frame.LayoutManager.GetActiveLayoutType() == (uint)HslDef.HslLayout.HslNormal &&
                frame.GetWorkPageSlideType() == HslDef.HslSlideType.HslSlidePage && numFile > 1)
            {
                TalretecParameterSetModule.TalretecParameterSet multiPictureIset =
                    new TalretecParameterSetModule.TalretecParameterSet((int)HslParameterSetID.PSID_InsertMultiPictureOption);

                // Repeat count and direction start at 0 and are passed by ref to the dialog
                // actor's Modify, which can change them before the set is nested into the outer
                // one.
                multiPictureIset.SetUInt((int)HslParameterItemID.PIID_InsertMultiPictureOpiton_RepeatCount,
                    (int)HslDef.HslParameterSetItemDataType.HslDataTypeUInt, 0);
                multiPictureIset.SetUInt((int)HslParameterItemID.PIID_InsertMultiPictureOpiton_Direction,
                    (int)HslDef.HslParameterSetItemDataType.HslDataTypeUInt, 0);

                HslCommand cmd = HslApp.CommandManager.GetCommand("InsertMultiPictureOptionDlg") as HslCommand;
                if (cmd == null)
                {
                    return false;
                }

                Talretec.Controls.IActor actor = HslApp.ActorManager.Create(cmd, null);
                if (actor == null)
                {
                    multiPictureIset.Dispose();
                    return false;
                }

                Hsl.Actor.IHslActor ptr = actor as Hsl.Actor.IHslActor;
                if (ptr == null)
                    return false;

                if (ptr.Init(cmd) == false)
                    return false;

                // Cancelling the dialog stops the whole insert, so none of the dropped pictures is
                // added.
                if (ptr.Modify(ref multiPictureIset) == (int)HslDef.DialogResult.DialogCancel)
                {
                    multiPictureIset.Dispose();
                    return false;
                }
                iset.SetItemSet((int)HslParameterItemID.PIID_ParameterSetExDataWithOption, multiPictureIset);
            }

            pictureIset.SetItemArray((int)HslParameterItemID.PIID_CommonFileOpen_PathName, fileArray);
            pictureIset.SetUInt((int)HslParameterItemID.PIID_WMFConvert,
                (int)HslDef.HslParameterSetItemDataType.HslDataTypeUInt, 0);

            pictureIset.SetUInt((int)HslParameterItemID.PIID_FileType,
                (int)HslDef.HslParameterSetItemDataType.HslDataTypeUInt, (uint)HslDef.HslArgFileType.HslArgFileStandType);

            iset.SetItemSet((int)HslParameterItemID.PIID_Box_MultiData, pictureIset);
            // SelPreview is set to 1 here, as in InsertMultimediaObject.
            iset.SetUInt((int)HslParameterItemID.PIID_SelPreview,
                (int)HslDef.HslParameterSetItemDataType.HslDataTypeUInt, 1);

            // The action runs with the outer set; afterwards the action and the outer set are
            // disposed and the execution result is returned.
            bool bResult = action.Execute(iset);

            action.Dispose();
            iset.Dispose();

            return bResult;
        } // end InsertImageObject()

        /// <summary>
        /// 멀티미디어 개체 삽입
        /// </summary>
        /// <param name="frame">활성화프레임</param>
        /// <param name="filePath">파일경로</param>
        /// <param name="actionID">실행할 엑션번호</param>
        /// <returns>성공여부</returns>
        private static bool InsertMultimediaObject(HslFrame frame, string filePath, int actionID)
        {
            // Follows the same sequence as InsertImageObject for one movie or sound file, with the
            // action ID chosen by the caller.
            if (frame == null)
                return false;

            if (!frame.IsEnabledAction(actionID, true))
            {
                return false;
            }

            TalretecParameterSetModule.TalretecAction action = frame.CreateAction(actionID);
            if (action == null)
            {
                return false;
            }

            // The single path sits in a FileOpen set nested in the outer CommonFileOpen set under
            // the filter item key, and WMF conversion 0, the standard file type and preview
            // selection 1 are set on the outer set.
            TalretecParameterSetModule.TalretecParameterSet iset = new TalretecParameterSetModule.TalretecParameterSet((int)HslParameterSetID.PSID_CommonFileOpen);
            TalretecParameterSetModule.TalretecParameterSet fileOpen = new TalretecParameterSetModule.TalretecParameterSet((int)HslParameterSetID.PSID_FileOpen);

            TalretecParameterSetModule.TalretecParameterArray pathArray = new TalretecParameterSetModule.TalretecParameterArray(1);
            pathArray.SetString(0, filePath);

            fileOpen.SetItemArray((int)HslParameterItemID.PIID_CommonFileOpen_PathName, pathArray);
            iset.SetItemSet((int)HslParameterItemID.PIID_CommonFileOpen_Filter, fileOpen);
            iset.SetUInt((int)HslParameterItemID.PIID_WMFConvert,
                (int)HslDef.HslParameterSetItemDataType.HslDataTypeUInt, 0);
            iset.SetUInt((int)HslParameterItemID.PIID_FileType,
                (int)HslDef.HslParameterSetItemDataType.HslDataTypeUInt, (uint)HslDef.HslArgFileType.HslArgFileStandType);
            iset.SetUInt((int)HslParameterItemID.PIID_SelPreview,
                (int)HslDef.HslParameterSetItemDataType.HslDataTypeUInt, 1);

            bool bResult = action.Execute(iset);

            action.Dispose();
            iset.Dispose();

            return bResult;
        } // end InsertMultimediaObject()

        #endregion Private Methods 
    } // end class HslDropFile
} // end namespace Hsl
