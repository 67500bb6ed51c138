using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Views;
using HwordAppModule;
using HwordDefine;
using TalretecParameterSetModule;

namespace Hword
{
    /// <summary>
    /// One word-processor window: the framework's FrameWindow, the engine's frame proxy and the
    /// document, marker and view shown in it. HwordFrameManager keeps the list of them.
    /// </summary>
    public class HwordFrame
    {
        // View settings a new frame takes over from the frame that was active (SaveState/LoadState).
        private static bool s_VisibleHorzRuler = true;
        private static bool s_VisibleVertRuler = true;
        private static bool s_VisibleHorzScroll = true;
        private static bool s_VisibleVertScroll = true;
        private static bool s_VisibleStatusBar = true;

        private FrameModeFlag mode = FrameModeFlag.Normal;
        private bool isOleServerMode;
        private bool isOleInplaceMode;
        private bool isPreviewFrameMode;

        public FrameWindow FrameWindow { get; private set; }
        public HwordFrameProxy FrameProxy { get; private set; }
        public HwordDocProxy Document { get; private set; }
        public HwordFrameView FrameView { get; private set; }
        public HwordStatusbarManager StatusbarManager { get; private set; }

        /// <summary>
        /// The editing view of the document; null while no document is shown.
        /// </summary>
        public HwordAppView ActiveView { get; private set; }

        public HwordMarkerProxy Marker
        {
            get { return Document == null ? null : Document.GetMarker(); }
        }

        public bool FrameClosed { get; private set; }
        public bool IsOpeningDocument { get; set; }
        public bool IsSpellingAction { get; set; }
        public bool IsNotSetFocusMainView { get; set; }
        public bool IsShowTotalDocStatistics { get; set; }
        public int ImageWidthStyleWS { get; set; }

        public bool VisibleHorzRuler { get; set; } = true;
        public bool VisibleVertRuler { get; set; } = true;
        public bool VisibleHorzScroll { get; set; } = true;
        public bool VisibleVertScroll { get; set; } = true;
        public bool VisibleStatusBar { get; set; } = true;

        public static HwordUIHelper GetUIHelper()
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null || frame.FrameProxy == null)
            {
                return null;
            }
            return frame.FrameProxy.GetUIHelper();
        }

        public static HwordMarkerProxy GetMarker()
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            return frame == null ? null : frame.Marker;
        }

        #region create / show / close
        /// <summary>
        /// Builds the engine frame and the window (from the program's frame description).
        /// </summary>
        public void Create(FrameModeFlag frameMode)
        {
            mode = frameMode;
            HwordAppMain.UpdateSplashProgress(75.0);
            FrameProxy = HwordApp.Instance.AppProxy.CreateFrame();
            HwordAppMain.UpdateSplashProgress(80.0);
            FrameWindow = HwordApp.FrameManager.CreateFrame(new FrameEventHandler(FrameWindow_Closed), false, true, true, true, null);
            HwordAppMain.UpdateSplashProgress(85.0);
            FrameWindow.AppTitle = HwordApp.StringManager.GetString("IDS_APP_TITLE", false);
            FrameWindow.Activated += FrameWindow_Activated;
            FrameWindow.Loaded += FrameWindow_Loaded;
            FrameWindow.WindowMessageProc += FrameWindow_WindowMessageProc;
            FrameWindow.KeyDown += FrameWindow_KeyDown;
            FrameWindow.RequestTargetShortCutMode += FrameWindow_RequestTargetShortCutMode;
            FrameProxy.SetWindowHandle(FrameWindow.GetWindowHandle(true));
            FrameView = new HwordFrameView(this);
            StatusbarManager = new HwordStatusbarManager();
            isOleServerMode = frameMode == FrameModeFlag.OleServerView;
            UpdateCaptionTitle();
        }

        public void ShowFrame(bool isShow)
        {
            if (FrameWindow == null)
            {
                return;
            }
            if (!isShow)
            {
                FrameWindow.Hide();
                return;
            }
            HwordAppMain.UpdateSplashProgress(90.0);
            if (Document == null && FrameWindow.Launcher != null && !FrameWindow.Launcher.IsShow()
                && mode == FrameModeFlag.Normal && !HwordApp.RecentManager.GetLauncherDontShowAgain(HwordApp.PathManager.AppName))
            {
                FrameWindow.Launcher.Closed += CurrentFrameLauncher_Closed;
                FrameWindow.Launcher.Show(null, true);
            }
            if (FrameWindow.IsVisible() && FrameWindow.WindowState == WindowState.Minimized)
            {
                FrameWindow.WindowState = WindowState.Normal;
            }
            HwordAppMain.UpdateSplashProgress(100.0);
            FrameWindow.Show();
        }

        /// <summary>
        /// Closes the document, then the window. False when the document refused to close.
        /// </summary>
        public bool CloseFrame()
        {
            if (!CloseDocument())
            {
                return false;
            }
            if (FrameWindow != null && !FrameClosed)
            {
                FrameWindow.Close();
            }
            return FrameClosed;
        }

        public bool CloseDocument()
        {
            if (Document == null)
            {
                return true;
            }
            if (!Document.Close())
            {
                return false;
            }
            SetDocument(null, string.Empty);
            return true;
        }

        private void FrameWindow_Closed(object sender, EventArgs e)
        {
            FrameClosed = true;
            if (StatusbarManager != null)
            {
                StatusbarManager.Dispose();
            }
            if (Document != null)
            {
                Document.Close();
                Document = null;
            }
            if (FrameProxy != null)
            {
                FrameProxy.Dispose();
            }
            HwordFrameManager.Instance.RemoveFrame(this);
        }

        private void FrameWindow_Activated(object sender, EventArgs e)
        {
            HwordFrameManager.Instance.ActiveFrame = this;
            // The engine shows this window's document again, with its own zoom.
            FrameProxy.SetDocument(Document);
        }

        /// <summary>
        /// The first start holds the frame mutex until its first window has loaded
        /// (HwordAppMain.Main); a second start waits on it before it hands its command line over.
        /// </summary>
        private void FrameWindow_Loaded(object sender, EventArgs e)
        {
            FrameWindow.Loaded -= FrameWindow_Loaded;
            if (HwordAppMain.FrameMutex != null)
            {
                HwordAppMain.FrameMutex.ReleaseMutex();
                HwordAppMain.FrameMutex.Dispose();
                HwordAppMain.FrameMutex = null;
            }
        }

        /// <summary>
        /// A second start of the program posts UM_FILE_OPEN to this window instead of opening its
        /// own (HwordAppMain.Run); the lParam is the key under which it left its command line.
        /// </summary>
        private void FrameWindow_WindowMessageProc(object sender, WindowMessageEventArgs e)
        {
            if (e.Msg != unchecked((int)HwordAppMain.UM_FILE_OPEN) || HwordApp.Instance.AppMain == null)
            {
                return;
            }
            HwordApp.Instance.AppMain.OpenFromOtherInstance(e.IParam.ToInt64());
            e.Handled = true;
        }

        /// <summary>
        /// A key pressed in the window runs the command the edit map gives it (Hword_shortcuts.xml).
        /// </summary>
        private void FrameWindow_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = FrameWindow.ProcessShortCut(e, ShortCutMode.Edit, true) != null;
        }

        /// <summary>
        /// The keys the document view hands on (Framework.ProcessShortCut) are looked up in the
        /// same edit map.
        /// </summary>
        private void FrameWindow_RequestTargetShortCutMode(object sender, RequestTargetShortCutModeArgs e)
        {
            e.TargetMode = ShortCutMode.Edit;
        }

        /// <summary>
        /// The launcher was closed: a frame still without a document gets a blank one.
        /// </summary>
        public void CurrentFrameLauncher_Closed(object sender, EventArgs e)
        {
            if (FrameWindow != null && FrameWindow.Launcher != null)
            {
                FrameWindow.Launcher.Closed -= CurrentFrameLauncher_Closed;
            }
            if (Document == null && !IsOpeningDocument)
            {
                NewDocument();
            }
        }

        public IntPtr GetWindowHandle()
        {
            return FrameWindow == null ? IntPtr.Zero : FrameWindow.GetWindowHandle(true);
        }

        public void SaveState()
        {
            s_VisibleHorzRuler = VisibleHorzRuler;
            s_VisibleVertRuler = VisibleVertRuler;
            s_VisibleHorzScroll = VisibleHorzScroll;
            s_VisibleVertScroll = VisibleVertScroll;
            s_VisibleStatusBar = VisibleStatusBar;
        }

        public void LoadState()
        {
            VisibleHorzRuler = s_VisibleHorzRuler;
            VisibleVertRuler = s_VisibleVertRuler;
            VisibleHorzScroll = s_VisibleHorzScroll;
            VisibleVertScroll = s_VisibleVertScroll;
            VisibleStatusBar = s_VisibleStatusBar;
        }
        #endregion

        #region documents
        public bool NewDocument()
        {
            return OpenNewDocument(true);
        }

        /// <summary>
        /// A blank document in this frame; the start page, when it is up, closes on it.
        /// </summary>
        public bool OpenNewDocument(bool isShow)
        {
            HwordDocProxy doc = HwordApp.Instance.AppProxy.NewDocument();
            if (doc == null)
            {
                return false;
            }
            SetDocument(doc, string.Empty);
            if (FrameWindow.Launcher != null)
            {
                FrameWindow.Launcher.Close();
            }
            if (isShow)
            {
                ShowFrame(true);
            }
            return true;
        }

        public bool OpenDocument(string path, int openType, int openAttr)
        {
            return OpenDocument(path, (OpenType)openType, (OpenAttr)openAttr);
        }

        /// <summary>
        /// Opens the file into this frame, or into a new shown frame when this one already holds a
        /// saved or changed document, or any document when isNewFrame is set (as the hyperlink
        /// dialog's new document opens beside the one it links from); an untouched new document
        /// gives way. A new document or a template opens as a new untitled document made from the
        /// file; any other file the user opens goes to the recent list. A missing file or one the
        /// engine cannot read shows the error and gives false. The start page closes once the
        /// document is in the frame, so it stays up when the open fails and its closing makes no
        /// blank document.
        /// </summary>
        public bool OpenDocument(string path, OpenType openType, OpenAttr openAttr, bool isNewFrame = false)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            IsOpeningDocument = true;
            try
            {
                if (!File.Exists(path) && (openAttr & OpenAttr.NETFFICE_OPEN) == 0)
                {
                    HwordApp.Framework.ErrorMessageUsingKey("IDS_FILE_NOT_FOUND");
                    return false;
                }
                HwordDocProxy doc = HwordApp.Instance.AppProxy.OpenDocument(path, (int)openType, (int)openAttr);
                if (doc == null)
                {
                    HwordApp.Framework.ErrorMessageUsingKey("IDS_FILE_OPEN_FAIL");
                    return false;
                }
                HwordFrame frame = this;
                bool isNewDocument = (openAttr & (OpenAttr.NEWDOCUMENT_OPEN | OpenAttr.TEMPLATEFILE_OPEN)) != 0;
                if (Document != null && !isNewFrame && !Document.IsModified() && string.IsNullOrEmpty(Document.GetFilePath()))
                {
                    // An untouched new document gives its window to the file.
                    if (!CloseDocument())
                    {
                        doc.Close();
                        return false;
                    }
                }
                else if (Document != null)
                {
                    // A frame the command line made hidden is shown before the next file takes a
                    // window of its own.
                    if (!FrameWindow.IsVisible())
                    {
                        ShowFrame(true);
                    }
                    frame = HwordFrameManager.Instance.CreateFrame(FrameModeFlag.NormalNoRuncher);
                    if (frame == null)
                    {
                        doc.Close();
                        return false;
                    }
                }
                frame.SetDocument(doc, isNewDocument ? string.Empty : path);
                if (frame.FrameWindow.Launcher != null)
                {
                    frame.FrameWindow.Launcher.Close();
                }
                if (!isNewDocument)
                {
                    frame.RegisterFilePath(path);
                }
                if (frame != this)
                {
                    frame.ShowFrame(true);
                }
                return true;
            }
            finally
            {
                IsOpeningDocument = false;
            }
        }

        /// <summary>
        /// An opened or saved path goes to the engine's list of the frame and to the program's
        /// recent-file list (shown by the RecentFileList widgets).
        /// </summary>
        public void RegisterFilePath(string path)
        {
            FrameProxy.RegisterFilePath(path);
            HwordApp.RecentManager.AddRecentFileList(new RecentFileData(HwordApp.PathManager.AppName, path, false, string.Empty));
        }

        public bool IsOpenedDoc(string path)
        {
            for (int i = 0; i < HwordFrameManager.Instance.GetFrameCount(); i++)
            {
                HwordFrame frame = HwordFrameManager.Instance.GetAt(i);
                if (frame.Document != null && string.Compare(frame.Document.GetFilePath(), path, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    if (frame != this)
                    {
                        HwordApp.Instance.RestoreAndActiveFrame(frame);
                    }
                    return true;
                }
            }
            return false;
        }

        public void SetDocument(HwordDocProxy doc, string path)
        {
            Document = doc;
            if (doc != null && !string.IsNullOrEmpty(path))
            {
                doc.SetFilePath(path);
            }
            FrameProxy.SetDocument(doc);
            ActiveView = doc == null ? null : new HwordAppView(this, doc);
            FrameWindow.View = ActiveView;
            FrameView.DocProxy = doc;
            UpdateCaptionTitle();
            Update(-1, FrameWindow.UpdatePriority.Loaded);
        }

        public void OnDocumentSaved(HwordDocProxy doc)
        {
            HwordFrameManager.Instance.UpdateCaptionTitle(doc);
        }

        public void SetCaptionTitle(HwordDocProxy doc)
        {
            HwordFrameManager.Instance.UpdateCaptionTitle(doc);
        }

        /// <summary>
        /// "name - App", with ":n" after the name when several windows show the same document.
        /// </summary>
        public void UpdateCaptionTitle()
        {
            if (FrameWindow == null)
            {
                return;
            }
            string appTitle = HwordApp.StringManager.GetString("IDS_APP_TITLE", false);
            if (Document == null)
            {
                FrameWindow.Title = appTitle;
                return;
            }
            string path = Document.GetFilePath();
            string name = string.IsNullOrEmpty(path) ? Document.GetTitle() : Path.GetFileName(path);
            int count = HwordFrameManager.Instance.GetFrameCount(Document);
            if (count > 1)
            {
                name += ":" + HwordFrameManager.Instance.GetFrameIndex(this, Document);
            }
            FrameWindow.Title = name + " - " + appTitle;
        }

        public void PrintDocFromShell(string printerName, bool isDefaultSetting)
        {
            if (Document != null)
            {
                Document.Print(printerName, isDefaultSetting);
            }
        }

        public void ConvertBetweenFileAndJson(string path)
        {
            if (Document != null)
            {
                Document.ConvertBetweenFileAndJson(path);
            }
        }

        /// <summary>
        /// Asks for the save path; the chosen extension decides the file type and where it goes.
        /// </summary>
        public bool DoSaveFileDlg(ref string savePath, ref string fileType, ref SaveAttr saveWhere, ref int filterIndex)
        {
            string folder = string.IsNullOrEmpty(savePath) ? string.Empty : Path.GetDirectoryName(savePath);
            string name = string.IsNullOrEmpty(savePath) ? (Document == null ? string.Empty : Document.GetTitle()) : Path.GetFileName(savePath);
            HwordFileDialogManager.HwordFileDialogInfo info;
            if (!HwordFileDialogManager.Instance.OnPopupDialog(HwordFileDialogManager.Type.FileSave, folder, name, out info, GetWindowHandle()) || info == null)
            {
                return false;
            }
            savePath = info.FileName;
            filterIndex = info.FilterIndex;
            fileType = (info.Extension ?? Path.GetExtension(savePath)).TrimStart('.').ToUpperInvariant();
            switch (fileType)
            {
                case "HTM":
                case "HTML":
                    saveWhere = SaveAttr.HTML_SAVE_RICH_WEB_PAGE | (info.IsSavePerPage ? SaveAttr.HTML_SAVE_PER_PAGE : SaveAttr.NONE);
                    break;
                case "PNG":
                case "JPG":
                case "BMP":
                case "GIF":
                    saveWhere = SaveAttr.IMAGE;
                    break;
                default:
                    saveWhere = SaveAttr.NONE;
                    break;
            }
            return true;
        }
        #endregion

        #region actions and updates
        public TalretecAction CreateAction(int actionId)
        {
            return FrameProxy == null ? null : FrameProxy.CreateAction(actionId);
        }

        public bool ExecuteAction(int actionId)
        {
            return FrameProxy != null && FrameProxy.ExecuteAction(actionId, null);
        }

        public bool ExecuteSetAction(int actionId, TalretecParameterSet set)
        {
            return FrameProxy != null && FrameProxy.ExecuteAction(actionId, set);
        }

        public void Update(int flag, FrameWindow.UpdatePriority priority)
        {
            if (FrameWindow != null)
            {
                FrameWindow.UpdateUsingPriority(flag, priority);
            }
        }

        public void UpdateStatusbar(int flag)
        {
            if (FrameWindow != null && FrameWindow.StatusBarPanel != null)
            {
                FrameWindow.StatusBarPanel.Update(flag);
            }
        }

        public void UpdateRullerInfo()
        {
            if (FrameProxy != null)
            {
                FrameProxy.UpdateRulerInfo(VisibleHorzRuler, VisibleVertRuler);
            }
        }

        public void SetFocusMainView()
        {
            if (ActiveView != null && !IsNotSetFocusMainView)
            {
                ActiveView.FocusViewHost();
            }
        }

        public IntPtr GetOwnerDrawItem(int actionId, int groupIndex, int itemIndex, int imageWidth, int imageHeight, int ctrlId)
        {
            return FrameProxy == null ? IntPtr.Zero : FrameProxy.GetOwnerDrawItem(actionId, groupIndex, itemIndex, imageWidth, imageHeight, ctrlId);
        }

        public bool IsResetOwnerDraw(int actionId, int groupIndex, int itemIndex, int ctrlId)
        {
            return FrameProxy != null && FrameProxy.IsResetOwnerDraw(actionId, groupIndex, itemIndex, ctrlId);
        }

        public int GetPresetItemCount(int actionId)
        {
            return FrameProxy == null ? 0 : FrameProxy.GetPresetItemCount(actionId);
        }

        public string[] GetFontList()
        {
            return FrameProxy == null ? new string[0] : FrameProxy.GetFontList();
        }

        public string ConvertDateTimeString(int langCode, string format, bool isAutoUpdate)
        {
            return FrameProxy == null ? string.Empty : FrameProxy.ConvertDateTimeString(langCode, format, isAutoUpdate);
        }
        #endregion

        #region modes
        public bool IsOleServerMode()
        {
            return isOleServerMode;
        }

        public void StartOleServerMode()
        {
            isOleServerMode = true;
        }

        public bool IsOleInplaceMode()
        {
            return isOleInplaceMode;
        }

        public void StartOleInplaceMode()
        {
            isOleInplaceMode = true;
        }

        public void EndOleInplaceMode()
        {
            isOleInplaceMode = false;
        }

        public bool IsPreviewFrameMode()
        {
            return isPreviewFrameMode;
        }

        public void StartPreviewFrameMode()
        {
            isPreviewFrameMode = true;
            Update(-1, FrameWindow.UpdatePriority.Loaded);
        }

        public void EndPreviewFrameMode()
        {
            isPreviewFrameMode = false;
            Update(-1, FrameWindow.UpdatePriority.Loaded);
        }
        #endregion
    }
}
