/*
 * Actors run from outside the editor: they pass selected text to a smart search command, insert
 * returned text as a memo, footnote or endnote, and open or save documents on a network drive,
 * along with a static class for cloud storage dialogs. Most actors read HwordFrameManager's active
 * frame and return false when that frame, or the marker or document they need, is missing. Most
 * also set IsNotSetFocusMainView on the frame before acting. NetworkFileDlgUtil uses one sequence
 * for each cloud call: initialise the protocol module, sign in when no session exists and the
 * internet check passes, look up the session again, and only then show a dialog or prompt.
 */
using System;
using System.IO;
using Talretec.Controls;
using Talretec.Office.Util;
using Hword.Dlg;
using TalretecOfficeModule;
using HwordAppModule;

namespace Hword.Actor
{
    /// <summary>
    /// 스마트 검색펜 발동
    /// </summary>
    internal class SmartSearchPenActor : HwordFrameActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return false;
            if (frame.Marker == null)
                return false;

            HwordFrameManager.Instance.ActiveFrame.IsNotSetFocusMainView = true;
            // A non-empty selection goes straight to the search command. An empty one instead
            // switches the marker to a drag mode so text can be marked next, and sets a toast
            // prompt loaded from the string table.
            string text = frame.Marker.GetSelectedText();
            if (!string.IsNullOrEmpty(text))
            {
                // Line feeds and tabs become spaces and the text is capped at 300 characters, so a
                // 450-character selection sends only its first 300 characters.
                text = text.Replace("\n", " ");
                text = text.Replace("\t", " ");
                if (text.Length > 300)
                {
                    text = text.Substring(0, 300);
                }

                HwordApp.Framework.ExecuteCommand("TalretecChatBot_SmartSearchPenSetText", text);
            }
            else
            {
                // The app's own MouseHandlerType value is cast to the module enum type that the
                // marker's SetMouseMode takes.
                frame.Marker.SetMouseMode((HwordAppModule.MouseHandlerType)Hword.MouseHandlerType.DragToSmartSearch);
                Toast = HwordApp.StringManager.GetString("IDS_T_SearchBlockingText", false);
            }

            return true;
        }
    }

    internal class StartSmartSearchPenActor : HwordFrameActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return false;
            if (frame.Marker == null)
                return false;

            HwordFrameManager.Instance.ActiveFrame.IsNotSetFocusMainView = true;
            // Does the same as the empty-selection branch of SmartSearchPenActor, but
            // unconditionally, so any current selection is not sent by this actor.
            frame.Marker.SetMouseMode((HwordAppModule.MouseHandlerType)Hword.MouseHandlerType.DragToSmartSearch);
            Toast = HwordApp.StringManager.GetString("IDS_T_SearchBlockingText", false);
            return true;
        }
    }

    /// <summary>
    /// 넷피스 문서 열기
    /// </summary>
    internal class NetfficeOpenActor : HwordFrameActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return false;
            if (frame.Marker == null)
                return false;

            // Without a FilePath argument nothing opens, yet the actor still returns true.
            if (args.ArgDic.ContainsKey("FilePath"))
            {
                // Opens the file in a new frame, leaving the current frame's document in place.
                frame.OpenDocument(args.ArgDic["FilePath"], HwordDefine.OpenType.OPEN_NEWFRAME, HwordDefine.OpenAttr.DOCUMENT_OPEN, false);
            }

            return true;
        }
    }

    /// <summary>
    /// 스마트 검색엔진 결과 텍스트 삽입
    /// </summary>
    internal class InsertSmartSearchedTextActor : HwordActor
    {
        public override bool Run(Talretec.Controls.RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }
            if (frame.Marker == null)
            {
                return false;
            }
            // An argument dictionary is required; Text defaults to an empty string when the key is
            // absent.
            if (args.ArgDic == null)
            {
                return false;
            }

            HwordFrameManager.Instance.ActiveFrame.IsNotSetFocusMainView = true;
            string text = "";
            bool success = false;

            if (args.ArgDic.ContainsKey("Text"))
            {
                text = args.ArgDic["Text"];
            }

            // With no Position key no branch runs, success stays false and nothing is inserted.
            if (args.ArgDic.ContainsKey("Position"))
            {
                // Lower-casing makes the match case-insensitive, so "Memo" or "MEMO" both choose
                // the memo branch.
                string type = args.ArgDic["Position"].ToLower();

                switch (type)
                {
                    case "memo":
                        // Each branch first asks the action manager whether the action is enabled
                        // for the active marker, view and document, and returns false without
                        // inserting when it is not.
                        if (!HwordAppModule.HwordActionManager.GetInstance().IsEnabledAction(HwordFrameManager.Instance.ActiveFrame.Marker, HwordFrameManager.Instance.ActiveFrame.ActiveView.GetViewProxy(), HwordFrameManager.Instance.ActiveFrame.Document, 49153))
                        {
                            return false;
                        }

                        // The action is created, executed with a parameter set carrying the text,
                        // and disposed after Execute; Execute's result becomes the return value.
                        TalretecParameterSetModule.TalretecAction newMemo = HwordFrameManager.Instance.ActiveFrame.CreateAction(49153);
                        TalretecParameterSetModule.TalretecParameterSet newMemoParamSet = new TalretecParameterSetModule.TalretecParameterSet(20);
                        newMemoParamSet.SetString(514, text);
                        newMemoParamSet.SetUInt(515, 6, 0);
                        success = newMemo.Execute(newMemoParamSet);
                        newMemo.Dispose();
                        break;
                    case "footnotes":
                        if (!HwordAppModule.HwordActionManager.GetInstance().IsEnabledAction(HwordFrameManager.Instance.ActiveFrame.Marker, HwordFrameManager.Instance.ActiveFrame.ActiveView.GetViewProxy(), HwordFrameManager.Instance.ActiveFrame.Document, 54283))
                        {
                            return false;
                        }

                        // Footnotes and endnotes use the same parameter set size and keys; they
                        // differ only in the action id passed to IsEnabledAction and CreateAction.
                        TalretecParameterSetModule.TalretecAction newFootNote = HwordFrameManager.Instance.ActiveFrame.CreateAction(54283);
                        TalretecParameterSetModule.TalretecParameterSet newFootNoteParamSet = new TalretecParameterSetModule.TalretecParameterSet(70);
                        newFootNoteParamSet.SetString(525, text);
                        newFootNoteParamSet.SetUInt(526, 6, 0);
                        success = newFootNote.Execute(newFootNoteParamSet);
                        newFootNote.Dispose();
                        break;
                    case "endnotes":
                        if (!HwordAppModule.HwordActionManager.GetInstance().IsEnabledAction(HwordFrameManager.Instance.ActiveFrame.Marker, HwordFrameManager.Instance.ActiveFrame.ActiveView.GetViewProxy(), HwordFrameManager.Instance.ActiveFrame.Document, 54284))
                        {
                            return false;
                        }
                        TalretecParameterSetModule.TalretecAction newEndNote = HwordFrameManager.Instance.ActiveFrame.CreateAction(54284);
                        TalretecParameterSetModule.TalretecParameterSet newEndNoteParamSet = new TalretecParameterSetModule.TalretecParameterSet(70);
                        newEndNoteParamSet.SetString(525, text);
                        newEndNoteParamSet.SetUInt(526, 6, 0);
                        success = newEndNote.Execute(newEndNoteParamSet);
                        newEndNote.Dispose();
                        break;
                    default:
                        {
                            // An unrecognised position sends a failure command tagged
                            // InsertText_01 and inserts nothing.
                            HwordApp.Framework.ExecuteCommand("FailExecuteCommand", "InsertText_01");
                            return false;
                        }
                }
            }

            return success;
        }
    }

    /// <summary>
    /// 넷피스 문서 저장
    /// </summary>
    internal class NetfficeSaveActor : HwordActor
    {
        public override bool Run(Talretec.Controls.RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }
            if (frame.Document == null)
            {
                return false;
            }

            HwordFrameManager.Instance.ActiveFrame.IsNotSetFocusMainView = true;
            // A document with no file path goes to the SaveNetfficeDlg actor and one with a path
            // to the Save actor; either way that actor's result is returned.
            if (string.IsNullOrEmpty(frame.Document.GetFilePath()))
            {
                return HwordApp.ActorManager.Run("SaveNetfficeDlg", null);
            }

            return HwordApp.ActorManager.Run("Save", null);
        }
    }

    internal class CancelSearchPenActor : Hword.Actor.Format.CancelActor
    {
        public override bool Run(Talretec.Controls.RunEventArgs args)
        {
            // Raises the focus flag on the active frame, then leaves the cancel handling to
            // CancelActor.
            HwordFrameManager.Instance.ActiveFrame.IsNotSetFocusMainView = true;
            return base.Run(args);
        }
    }

    /// <summary>
    /// 넷피스 문서 다른이름으로 저장
    /// </summary>
    internal class NetfficeSaveAsActor : HwordActor
    {
        public override bool Run(Talretec.Controls.RunEventArgs args)
        {
            bool retVal = false;
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }
            if (frame.Document == null)
            {
                return false;
            }
            if (args.ArgDic == null)
            {
                return false;
            }

            HwordFrameManager.Instance.ActiveFrame.IsNotSetFocusMainView = true;
            // Without a FilePath key the actor returns false; an empty path falls back to the save
            // dialog actor.
            if (args.ArgDic.ContainsKey("FilePath"))
            {
                string path = args.ArgDic["FilePath"];
                if (string.IsNullOrEmpty(path))
                {
                    return HwordApp.ActorManager.Run("SaveNetfficeDlg", null);
                }

                HwordDocProxy doc = HwordFrameManager.Instance.ActiveFrame.Document;
                // The format name is the upper-cased extension without its dot: "notes.docx" gives
                // ".docx", then "docx", then "DOCX".
                string format = System.IO.Path.GetExtension(path).Substring(1).ToUpper();
                if (HwordFrameManager.Instance.ActiveFrame.FrameProxy.SaveVfsFile(doc, path, format, 64u))
                {

                    // The new path is registered on the frame only after SaveVfsFile succeeds; a
                    // failed save returns false and leaves the frame's registered path untouched.
                    frame.RegisterFilePath(path);
                    return true;
                }                
            }

            return retVal;
        }
    }

    /// <summary>
    /// 네트워크 파일 다이얼로그 유틸리티
    /// </summary>
    internal class NetworkFileDlgUtil
    {
        /// <summary>
        /// 네트워크 파일 다른 이름으로 저장
        /// </summary>
        /// <param name="serviceType">클라우드 종류</param>
        /// <returns></returns>
        public static bool ShowNetworkFileSaveDlg(TalretecOfficeModule.CloudServiceType serviceType)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }
            if (frame.Document == null)
            {
                return false;
            }

            bool retVal = false;

            TalretecOfficeModule.TalretecCloudServiceUtilProxy cloudUtilModule = new TalretecOfficeModule.TalretecCloudServiceUtilProxy(serviceType);
            // InitProtocolModule must succeed before any session lookup; if it fails the method
            // returns false at once.
            if (!cloudUtilModule.InitProtocolModule())
                return false;

            // With no session, sign-in is tried only when the internet check passes, and
            // FindSession is called a second time below to see whether that produced a session.
            if (!cloudUtilModule.FindSession())
            {
                if (Talretec.Office.Util.CloudServiceUtil.CheckInternetConnected(HwordApp.ControlEngine, cloudUtilModule))
                {
                    Talretec.Office.Util.CloudServiceUtil.SignInCloudService(HwordApp.ControlEngine, serviceType);
                }
            }

            if (cloudUtilModule.FindSession())
            {
                HwordNetworkFileDlg networkDlg = new HwordNetworkFileDlg(HwordApp.ControlEngine, Talretec.Office.Dlg.NetworkFileDlg.NetworkFileDlgType.TypeSave, serviceType);

                string filePath = frame.Document.GetFilePath();

                string defaultFileName;
                // A document with a path keeps its file name, so a path ending in
                // \docs\report.docx gives report.docx; a document without one gets a name from
                // GetSaveFileName.
                if (filePath != null && filePath != "")
                    defaultFileName = Path.GetFileName(filePath);
                else
                    defaultFileName = GetSaveFileName();

                string filter = HwordApp.ControlEngine.StringManager.GetString("IDS_SAVE_FILE_FILTER_NETFFICE");
                networkDlg.AddFilter(filter);
                networkDlg.SetDefaultFileName(defaultFileName);
                if (networkDlg.ShowDialog() == true)
                {
                    string path = networkDlg.GetPathName();
                    HwordDocProxy doc = HwordFrameManager.Instance.ActiveFrame.Document;
                    // The chosen path's extension decides the saved format, in the same way as in
                    // NetfficeSaveAsActor.
                    string format = System.IO.Path.GetExtension(path).Substring(1).ToUpper();
                    HwordFrameManager.Instance.ActiveFrame.FrameProxy.SaveVfsFile(doc, path, format, 64u);
                }

                // The dialog is disposed whether or not the user confirmed it.
                networkDlg.Dispose();
            }

            cloudUtilModule.Dispose();
            return retVal;
        }

        /// <summary>
        /// 네트워크 파일 열기
        /// </summary>
        /// <param name="serviceType">클라우드 종류</param>
        /// <returns></returns>
        public static bool ShowNetworkFileOpenDlg(TalretecOfficeModule.CloudServiceType serviceType)
        {
            bool retVal = false;

            TalretecOfficeModule.TalretecCloudServiceUtilProxy cloudUtilModule = new TalretecOfficeModule.TalretecCloudServiceUtilProxy(serviceType);

            if (!cloudUtilModule.InitProtocolModule())
                return false;

            if (!cloudUtilModule.FindSession())
            {
                if (Talretec.Office.Util.CloudServiceUtil.CheckInternetConnected(HwordApp.ControlEngine, cloudUtilModule))
                {
                    Talretec.Office.Util.CloudServiceUtil.SignInCloudService(HwordApp.ControlEngine, serviceType);
                }
            }

            if (cloudUtilModule.FindSession())
            {
                HwordNetworkFileDlg networkDlg = new HwordNetworkFileDlg(HwordApp.ControlEngine, Talretec.Office.Dlg.NetworkFileDlg.NetworkFileDlgType.TypeOpen, serviceType);

                string filter = HwordApp.ControlEngine.StringManager.GetString("IDS_OPEN_FILE_FILTER");
                networkDlg.AddFilter(filter);
                // The open dialog defaults to the .docx extension, and an empty returned path
                // opens nothing.
                networkDlg.SetDefaultExt(".docx");
                if (networkDlg.ShowDialog() == true)
                {
                    string path = networkDlg.GetPathName();
                    if (!string.IsNullOrEmpty(path))
                    {
                        HwordFrameManager.Instance.ActiveFrame.OpenDocument(path, HwordDefine.OpenType.OPEN_NEWFRAME, HwordDefine.OpenAttr.NETFFICE_OPEN);
                    }
                }

                networkDlg.Dispose();
            }

            cloudUtilModule.Dispose();
            return retVal;
        }

        /// <summary>
        /// Log In / Sign In
        /// </summary>
        /// <param name="serviceType">클라우드 종류</param>
        public static void LogInOut(TalretecOfficeModule.CloudServiceType serviceType)
        {
            TalretecOfficeModule.TalretecCloudServiceUtilProxy cloudUtilModule = new TalretecOfficeModule.TalretecCloudServiceUtilProxy(serviceType);

            if (!cloudUtilModule.InitProtocolModule())
                return;

            if (!cloudUtilModule.FindSession())
            {
                if (Talretec.Office.Util.CloudServiceUtil.CheckInternetConnected(HwordApp.ControlEngine, cloudUtilModule))
                {
                    Talretec.Office.Util.CloudServiceUtil.SignInCloudService(HwordApp.ControlEngine, serviceType);
                }
            }

            // A session found here, including one created by the sign-in just above, leads
            // straight to the sign-out question showing the account id.
            if (cloudUtilModule.FindSession())
            {
                string message = string.Format(HwordApp.ControlEngine.StringManager.GetFormatString("IDS_SignOutQuestion", ContainerType.Normal), cloudUtilModule.GetAccountId());
                Talretec.Controls.MessageBox.Result result = Talretec.Controls.MessageBox.Show(HwordApp.ControlEngine, message, HwordApp.ControlEngine.StringManager.AppName, Talretec.Controls.MessageBox.ButtonStyle.YesNo, Talretec.Controls.MessageBox.IconStyle.Question);
                if (result == Talretec.Controls.MessageBox.Result.Yes)
                {
                    // On Yes, the last directory remembered under the service type's name is
                    // cleared before logging out.
                    HwordApp.ControlEngine.RecentManager.ClearTFCLastDirPath(serviceType.ToString());
                    cloudUtilModule.Logout();
                }
            }

            cloudUtilModule.Dispose();
        }
        /// <summary>
        /// Builds a default file name. A document with no file path gets text from the marker,
        /// trimmed and cut at the first filter character. A document with a path, or any case that
        /// ends up empty, gets the document title. Returns an empty string when there is no active
        /// frame.
        /// </summary>
        public static string GetSaveFileName()
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return string.Empty;
            }
            HwordAppModule.HwordDocProxy CurrentDoc = frame.Document;

            string strRetFileName = string.Empty;

            if (CurrentDoc.GetFilePath().Length == 0)
            {
                //새문서이면 첫줄
                strRetFileName = frame.Marker.GetTextNoBreak();

                // A lone line feed counts as no text, so it becomes empty and the title is used
                // below.
                if (strRetFileName == "\n")
                    strRetFileName = string.Empty;

                // Only text longer than one character is trimmed and filtered.
                if (strRetFileName.Length > 1)
                {
                    strRetFileName = strRetFileName.TrimEnd(' ');//뒷부분 스페이스 제거

                    int index = -1;
                    // The dot is a cut point too, so everything from the first period on is
                    // dropped, as it is for path and wildcard characters.
                    char[] filterInvalidFileName = { '\\', '/', ':', '*', '?', '"', '<', '>', '|', '\t', '.' };

                    for (int i = 0; i < filterInvalidFileName.Length; i++)
                    {
                        int idx = strRetFileName.IndexOf(filterInvalidFileName[i]);
                        if (idx != -1)
                        {
                            // Keeps the smallest index over all filter characters: in "a.b/c" the
                            // slash is at 3 and the dot at 1, so the name becomes "a".
                            if (index == -1 || idx < index)
                                index = idx;
                        }
                    }

                    if (index > -1)
                        strRetFileName = strRetFileName.Substring(0, index);                   
                }
            }
            else
            {
                strRetFileName = CurrentDoc.GetTitle();
            }

            // If cutting left nothing, as with text that starts with a colon, the title is used
            // instead.
            if (strRetFileName.Length == 0)
                strRetFileName = CurrentDoc.GetTitle();

            return strRetFileName;
        }
    }    
}
