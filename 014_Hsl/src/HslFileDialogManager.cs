/*
 * Builds, shows and reads back the explorer-style open and save dialogs for each kind of file
 * action. Settings for each action (filter, title, start folder, filter index and open,
 * multi-select and read-only flags) live in a table keyed by Type that is filled once at
 * construction. OnPopupDialog uses the table's open flag to pick PopupOpenDialog or
 * PopupSaveDialog. That method configures the dialog from the table, adds custom controls and
 * event handlers, shows it modal and copies the result into HslFileDialogInfo. After a successful
 * dialog the chosen folder, and for some types the filter index, go back into the table so the
 * next dialog of that type starts there. The event handlers share instance fields that each popup
 * call sets up before the dialog is shown.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Windows;
using System.Collections.Generic;
using Talretec.Util;
using HslAppModule;
using TalretecOfficeModule;
using PathUtil = Talretec.Office.Util.PathUtil;

namespace Hsl
{
    public sealed class HslFileDialogManager : IDisposable
    {
        /// <summary>
        /// Keys into m_FilterItems. Print is the only value with no table entry, so it falls back
        /// to an open dialog with an empty filter, an empty title and the current document's
        /// folder.
        /// </summary>
        public enum Type
        {
            FileOpen = 0,
            FileSave,
            Multimedia, ///< 멀티미디어(동영상, 음악, 사진)
            Image,              ///< 이미지
            ChangeToImage,      ///< 이미지로 변경
            OpenProgram,
            Print,
            SaveMemo,
            OpenVideo,
            OpenAudio,
            OpenFlash,
            OpenWaveSound,
            SaveImage,
            OpenHyperlink,
            SaveFileHyperlink,
            OpenShows,
            OpenFillOverlay,    ///< 채우기 무늬 선택을 위한 이미지 오픈
            ThemeShowCustom,    ///< 사용자 테마 배경 이미지 설치
            OpenTheme,          ///< 테마(css) 오픈
            SaveTheme,
            OpenPdf,            ///< PDF 불러오기
            SavePdf,            ///< PDF 저장하기
            SaveMobile,         ///< 모바일 저장
            SaveHtml,           ///< Html 저장
            SaveFileWav,        ///< Wav 저장
            OpenDesign,         ///< design 불러오기
            ImageStamp,         ///< StampImage
            ImageAlbum,     ///< 사진앨범 이미지
            FileOpenRecent,     ///< 최근 파일열기
            AxImage,        ///< AX 이미지 불러오기
            PrintToFile,    ///< Print To File
            SaveFileAvi,    ///< Movie(.avi)
            SaveSplitAvi,   ///< .avi 분할 파일
            SaveFileMedia,  ///< Movie(avi, mpeg4(.mp4))
            SaveSplitMedia, /// .avi .mp4 분할 파일
            SaveMedia,      ///< 동영상 이름저장 단독
            SaveSlideToImage,
            ImageAnalyzer,  ///< 이미지 분석기능에서 이용
            /// <summary>
            /// These aliases share the numeric values of SaveFileAvi and SaveFileMedia, so they
            /// select the same table entry and the same custom controls as those members.
            /// </summary>
            AddSaveMovie = SaveFileAvi,       ///< the recorded show saved as a movie (.avi)
            AddSaveMovieMp4 = SaveFileMedia   ///< the recorded show saved as .avi or .mp4
        }
        /// <summary>
        /// Set by dlg_TypeChanged from the extension of the selected file type, then read by
        /// dlg_ItemSelected to decide which settings action the Tool menu's setting item runs.
        /// </summary>
        public enum SaveSettingID
        {
            NormalOption = 0,
            PDFOption,
            MediaOption
        }
        /// <summary>
        /// Control ids given to the dialog when custom controls are added. The same numbers come
        /// back in ItemSelected and CheckChanged events and are passed to SetControlState. Ok is
        /// the parent id under which the open drop-down items are added.
        /// </summary>
        public enum DlgCtrlID
        {
            None = 0,
            Ok = 1,
            SaveTool = 2,
            SavePDFOption = 3,
            SavePassword = 4,
            SaveHtmlTitle = 5,
            SaveHtmlSetting = 6,
            OpenCtrl = 7,
            ReadOnlyCtrl = 8,
            CopyCtrl = 9,
            ContainDocument = 10,       ///< "문서 내에 포함" 체크박스
            SaveHtmlPageGroup = 11,
            SaveHtmlPageTitle = 12,
            SavePDFAndOpen = 13,
            SaveMediaOption = 14
        }
        /// <summary>
        /// Result of one popup call. FileNames, ReadOnlyChecked and CopyOpenChecked are filled only
        /// by the open dialog, SavePDFAndOpen only by the save dialog, and IsIncludeDocument only
        /// after a successful open.
        /// </summary>
        public sealed class HslFileDialogInfo
        {
            public string FileName { get; set; }
            public string[] FileNames { get; set; }
            public bool ReadOnlyChecked { get; set; }
            public bool CopyOpenChecked { get; set; }
            public bool IsIncludeDocument { get; set; }
            public bool SavePDFAndOpen { get; set; }
        }
        /// <summary>
        /// Per-type dialog settings. FilterIndex and FolderPath are changed after successful
        /// dialogs so later dialogs of the same type reuse the user's last choice.
        /// </summary>
        private class HslFileInfo
        {
            public int FilterIndex { get; set; }
            public string Filter { get; private set; }
            /// <summary>
            /// Used in place of Filter when a save dialog is requested with isCommuniting. It is
            /// empty for types created without a communiting resource id.
            /// </summary>
            public string CommunitingFilter { get; private set; }
            public string FolderPath { get; set; }
            public string Title { get; private set; }
            public bool IsOpen { get; private set; }
            public bool IsMulti { get; private set; }
            public bool IsReadOnly { get; private set; }

            /// <summary>
            /// The start folder is chosen in rising priority. The given folder or, if empty, the
            /// Personal folder comes first. A private-label folder replaces it when that option
            /// matches and the directory exists. A saved StartFileFolder setting overrides both, so
            /// even image types seeded with MyPictures start there when it is set.
            /// </summary>
            public HslFileInfo(string folderPath, string filterResID, int filterIndex, bool isAllFilter, string title, bool isOpen = true, bool isMulti = false, bool isReadOnly = false, string communitingFilterResID = "")
            {
                if (string.IsNullOrEmpty(folderPath))
                    folderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

                // Private Label 옵션 값이 12인 경우 W 드라이브가 있으면 초기 폴더로 사용
                if (HslApp.Framework.IsOption("PrivateLabel") && HslApp.Framework.GetOption("PrivateLabel") == 12)
                {
                    string mwPrivateFolder = @"w:\";
                    if (System.IO.Directory.Exists(mwPrivateFolder))
                    {
                        folderPath = mwPrivateFolder;
                    }
                }

                // Read on every construction, so the table reflects the setting as it stood when
                // the manager was created, not when a dialog opens.
                string savedStartFileFolder = HslApp.ControlEngine.RecentManager.GetString("ConfigInfo", "StartFileFolder", "value");
                if (!String.IsNullOrEmpty(savedStartFileFolder))
                {
                    folderPath = savedStartFileFolder;
                }

                FolderPath = folderPath;

                // 필터값 설정하기
                if (filterResID == "IDS_LoadImageFilter")
                {
                    // This one resource id is treated specially: the filter is composed from the
                    // loaded image filters instead of read as a single string.
                    Filter = Talretec.Office.Util.ImageFilterUtil.GetLoadedImageFilter(HslApp.StringManager);
                }
                else
                {
                    Filter = HslApp.StringManager.GetString(filterResID);
                }

                // The all-files entry is placed ahead of the type's own filters, so every
                // type-specific entry moves up one position in the list. Entries built with
                // isAllFilter therefore tend to use filterIndex 2 rather than 1.
                if (isAllFilter)
                {
                    string allResource = HslApp.StringManager.GetString("IDS_AllFileFilter");
                    StringBuilder stringBuilder = new StringBuilder();
                    stringBuilder.Clear();
                    stringBuilder.AppendFormat("{0}{1}", allResource, Filter);
                    Filter = stringBuilder.ToString();
                }

                // Drops one trailing '|' so the filter string ends with a pattern. For example,
                // "Text|*.txt|" becomes "Text|*.txt".
                if (!string.IsNullOrEmpty(Filter) && Filter[Filter.Length - 1] == '|') // '|' 제외 처리
                {
                    Filter = Filter.Substring(0, Filter.Length - 1);
                }

                if (!string.IsNullOrEmpty(communitingFilterResID))
                {
                    // Built the same way as Filter: the all-files prefix is optional, and then one
                    // trailing '|' is removed.
                    CommunitingFilter = HslApp.StringManager.GetString(communitingFilterResID);
                    if (isAllFilter)
                    {
                        string allResource = HslApp.StringManager.GetString("IDS_AllFileFilter");
                        StringBuilder stringBuilder = new StringBuilder();
                        stringBuilder.Clear();
                        stringBuilder.AppendFormat("{0}{1}", allResource, CommunitingFilter);
                        CommunitingFilter = stringBuilder.ToString();
                    }

                    if (CommunitingFilter[CommunitingFilter.Length - 1] == '|') // '|' 제외 처리
                    {
                        CommunitingFilter = CommunitingFilter.Substring(0, CommunitingFilter.Length - 1);
                    }
                }
                else
                {
                    CommunitingFilter = string.Empty;
                }

                FilterIndex = filterIndex;

                // With an empty title id, Title stays null, and that null is what GetTitle later
                // hands to SetTitle. FileOpen, OpenShows and FileOpenRecent are created this way.
                if (!string.IsNullOrEmpty(title))
                {
                    Title = HslApp.StringManager.GetString(title);
                }

                IsOpen = isOpen;
                IsMulti = isMulti;
                IsReadOnly = isReadOnly;
            }
        }

        /// <summary>
        /// Created on first access to Instance. The constructor is public as well, so separately
        /// constructed managers keep their own tables and remembered folders.
        /// </summary>
        private static HslFileDialogManager s_Instance;
        public static HslFileDialogManager Instance
        {
            get { return s_Instance ?? (s_Instance = new HslFileDialogManager()); }
        }

        /// <summary>
        /// Filled by InitFilterItem in the constructor. After that only FolderPath and FilterIndex
        /// of existing entries change, and Dispose sets the field to null.
        /// </summary>
        private Dictionary<Type, HslFileInfo> m_FilterItems = new Dictionary<Type, HslFileInfo>();
        /// <summary>
        /// Set by both popup methods before the dialog is shown. dlg_TypeChanged reads it to treat
        /// SavePdf and SaveMobile differently.
        /// </summary>
        private Type m_Type;
        private SaveSettingID m_IsSaveOption;
        /// <summary>
        /// Reset to false by every OnPopupDialog call. It is set to true by InitOpenCustomControl
        /// for image and media types, updated by the check and selection handlers, and copied into
        /// the result only when an open succeeds.
        /// </summary>
        private bool m_IsIncludeDocument;
        /// <summary>
        /// Remembers the folder the dialog showed before a potx-style type moved it to the template
        /// folder. It is restored and cleared when the file type changes to anything else.
        /// </summary>
        private string originFolderPath;

        /// <summary>
        /// Starts true. It is the initial check state of the SavePdf "save and open" checkbox and
        /// is rewritten after every confirmed save dialog, so one save's result carries into the
        /// next.
        /// </summary>
        private bool m_IsCheckSavePDFAndOpen;
        public delegate void HtmlPageSetTitleDelegate(string title);
        public delegate string HtmlPageTitleDelegate();
        public delegate void ItemSelectedDelegate(int type);
        /// <summary>
        /// Replaced with the caller's delegates on every save dialog call. They are only assigned
        /// there, so an open dialog leaves the previous values in place.
        /// </summary>
        public HtmlPageSetTitleDelegate HtmlPageSetTitleDelegator;
        /// <summary>
        /// InitSaveCustomControl calls this without a null check when building SaveHtml controls,
        /// so SaveHtml callers must pass htmldelegator.
        /// </summary>
        public HtmlPageTitleDelegate HtmlPageTitleDelegator;
        public ItemSelectedDelegate ItemSelectedDelegator;
        private bool disposed;

        /// <summary>
        /// InitFilterItem reads string resources, app options, the recent-settings store and the
        /// save filter index, so the application objects must exist before the first Instance
        /// access.
        /// </summary>
        public HslFileDialogManager()
        {
            InitFilterItem();
            m_IsSaveOption = SaveSettingID.NormalOption;
            m_IsIncludeDocument = false;
            m_IsCheckSavePDFAndOpen = true;
        }

        /// <summary>
        /// Clears and drops the settings table. The lookup helpers read m_FilterItems without a
        /// null check, so no dialog call may follow Dispose.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing && m_FilterItems != null)
            {
                m_FilterItems.Clear();
                m_FilterItems = null;
            }

            disposed = true;
        }

        /// <summary>
        /// isMulti affects only open dialogs, while newFileName, isCommuniting and the three
        /// delegates affect only save dialogs. An owner of zero makes the dialog use the current
        /// document's frame window as parent.
        /// </summary>
        public bool OnPopupDialog(Type type, string newFileName, out HslFileDialogInfo info, bool isMulti = true, bool isCommuniting = false, nint owner = default(nint)
            , ItemSelectedDelegate delegator = null
            , HtmlPageTitleDelegate htmldelegator = null
            , HtmlPageSetTitleDelegate htmlSetTitledelegator = null)
        {
            // Reset before InitOpenCustomControl runs, so types that add no embed or link checkbox
            // always report false.
            m_IsIncludeDocument = false;

            bool ret = false;

            if (IsOpen(type))
            {
                ret = PopupOpenDialog(type, isMulti, owner, out info);
            }
            else
            {
                ret = PopupSaveDialog(type, newFileName, isCommuniting, owner, out info, delegator, htmldelegator, htmlSetTitledelegator);
            }

            return ret;
        }

        /// <summary>
        /// Maps a format index onto the save filter index for both FileSave and SaveFileHyperlink:
        /// 0 gives 1, 1 gives 2, and any other value gives 1. For example, formatIndex 1 makes the
        /// next save dialog of either type preselect the second filter entry.
        /// </summary>
        public void ResetSaveFilter(int formatIndex, string newFileName = null)
        {
            HslFileInfo hslFileDlgInfo;
            if (m_FilterItems.TryGetValue(Type.FileSave, out hslFileDlgInfo))
            {
                switch (formatIndex)
                {
                    case 0:
                        hslFileDlgInfo.FilterIndex = 1;
                        break;
                    case 1:
                        hslFileDlgInfo.FilterIndex = 2;
                        break;
                    default:
                        hslFileDlgInfo.FilterIndex = 1;
                        break;
                }
            }

            HslFileInfo shyperFileDlgInfo;
            if (m_FilterItems.TryGetValue(Type.SaveFileHyperlink, out shyperFileDlgInfo))
            {
                switch (formatIndex)
                {
                    case 0:
                        shyperFileDlgInfo.FilterIndex = 1;
                        break;
                    case 1:
                        shyperFileDlgInfo.FilterIndex = 2;
                        break;
                    default:
                        shyperFileDlgInfo.FilterIndex = 1;
                        break;
                }
            }
        }

        /// <summary>
        /// Handles Tool-menu items. For SavePDFOption, the action depends on m_IsSaveOption as left
        /// by the most recent type change. A PDF type runs one action, mp4 or avi another, and
        /// anything else runs the save configuration dialog. All of these need a current document
        /// with a marker; otherwise the click does nothing.
        /// </summary>
        private void dlg_ItemSelected(object sender, TalretecBaseModule.ItemSelectedEventArgs e)
        {
            if (!(sender is TalretecBaseModule.ExplorerStyleFileDlg))
            {
                return;
            }

            switch ((int)e.ItemID)
            {
                case (int)DlgCtrlID.SavePDFOption:
                    if (HslApp.Instance.Current != null && HslApp.Instance.Current.GetMarker() != null)
                    {
                        if (m_IsSaveOption == SaveSettingID.NormalOption)
                        {
                            HslApp.ActorManager.Run("SaveConfigDlg");
                        }
                        else if (m_IsSaveOption == SaveSettingID.PDFOption)
                        {
                            HslActionManager.GetInstance().DoAction(HslApp.Instance.Current.GetMarker(), 53780);
                        }
                        else if (m_IsSaveOption == SaveSettingID.MediaOption)
                        {
                            HslActionManager.GetInstance().DoAction(HslApp.Instance.Current.GetMarker(), 53831);
                        }
                    }
                    break;

                case (int)DlgCtrlID.SavePassword:
                    HslApp.ActorManager.Run("DocPasswordDlg");
                    break;

                case (int)DlgCtrlID.SaveHtmlSetting:
                    // HTML settings are forwarded to the delegate stored by PopupSaveDialog,
                    // passing the control id as the argument.
                    if (ItemSelectedDelegator != null)
                        ItemSelectedDelegator((int)DlgCtrlID.SaveHtmlSetting);
                    break;
                case (int)DlgCtrlID.SaveMediaOption:
                    if (HslApp.Instance.Current != null && HslApp.Instance.Current.GetMarker() != null)
                    {
                        HslActionManager.GetInstance().DoAction(HslApp.Instance.Current.GetMarker(), 53831);
                    }
                    break;

                case (int)DlgCtrlID.SaveHtmlTitle:
                    break;
            }
        }

        /// <summary>
        /// Runs when the user picks another file type in a save dialog. The save option is reset to
        /// NormalOption first, so only pdf, mp4 or avi leave it changed. The extension sets flags
        /// for presentation formats, PDF and template formats, and those flags drive the menu
        /// states and the folder switch below.
        /// </summary>
        private void dlg_TypeChanged(object sender, TalretecBaseModule.TypeChangedEventArgs e)
        {
            TalretecBaseModule.ExplorerStyleFileDlg dlg = sender as TalretecBaseModule.ExplorerStyleFileDlg;
            if (dlg == null)
            {
                return;
            }

            m_IsSaveOption = SaveSettingID.NormalOption;

            bool isPpts = false;
            bool isPpt = false;
            bool isPdf = false;
            bool isPotx = false;
            // GetExtension lowercases the text after the first dot, so a selected type such as
            // "*.PPTX" gives "pptx".
            string extension = GetExtension(dlg.GetSelectedFileType());
            switch (extension)
            {
                case "show":
                    isPpts = true;
                    isPpt = true;
                    break;
                case "ppt":
                case "pptx":
                case "pptm":
                    isPpt = true;
                    break;
                case "pdf":
                    m_IsSaveOption = SaveSettingID.PDFOption;
                    isPdf = true;
                    break;
                case "hsdt":
                    // hsdt sets all three flags, so it both hides the password item as a
                    // presentation format and moves the folder to the template location like potx.
                    isPpts = true;
                    isPpt = true;
                    isPotx = true;
                    break;
                case "hpt":
                    isPpts = true;
                    break;
                case "potx":
                    isPotx = true;
                    break;
                case "ppsx":
                    isPpt = true;
                    break;
                case "mp4":
                case "avi":
                    m_IsSaveOption = SaveSettingID.MediaOption;
                    break;
                case "txt":
                    isPdf = false;
                    isPpt = false;
                    break;
            }

            bool isPDFSavePDF = false;
            if (m_Type == Type.SavePdf)
            {
                isPDFSavePDF = true;
            }

            // True when the selected type is PDF or when the whole dialog is a SavePdf dialog,
            // whatever type is selected.
            bool isPDFFile = (isPdf || isPDFSavePDF);

            // 도구 메뉴 상태
            if (m_Type == Type.SaveMobile && extension.Equals("pdf", StringComparison.OrdinalIgnoreCase))
            {
                dlg.SetControlState((uint)DlgCtrlID.SaveTool, TalretecBaseModule.ExplorerStyleFileDlg.CTRL_STATE.ENABLE);
            }
            else
            {
                dlg.SetControlState((uint)DlgCtrlID.SaveTool, TalretecBaseModule.ExplorerStyleFileDlg.CTRL_STATE.UNAVAILABLE);
            }

            dlg.SetControlItemState((uint)DlgCtrlID.SaveTool, (uint)DlgCtrlID.SavePDFOption, TalretecBaseModule.ExplorerStyleFileDlg.CTRL_STATE.UNAVAILABLE);

            // Password item: enabled for PDF, UNAVAILABLE for presentation formats, and DISABLE
            // for every other type. For example, "pptx" gives UNAVAILABLE and "txt" gives DISABLE.
            if (extension.Equals("pdf", StringComparison.OrdinalIgnoreCase))
            {
                dlg.SetControlItemState((uint)DlgCtrlID.SaveTool, (uint)DlgCtrlID.SavePassword, TalretecBaseModule.ExplorerStyleFileDlg.CTRL_STATE.ENABLE);
            }
            else
            {
                dlg.SetControlItemState((uint)DlgCtrlID.SaveTool, (uint)DlgCtrlID.SavePassword,
                    (isPpts || isPpt) ? TalretecBaseModule.ExplorerStyleFileDlg.CTRL_STATE.UNAVAILABLE : TalretecBaseModule.ExplorerStyleFileDlg.CTRL_STATE.DISABLE);
            }

            // '저장 후 열기' 체크박스
            dlg.SetControlState((uint)DlgCtrlID.SavePDFAndOpen, (isPDFFile) ? TalretecBaseModule.ExplorerStyleFileDlg.CTRL_STATE.UNAVAILABLE : TalretecBaseModule.ExplorerStyleFileDlg.CTRL_STATE.ENABLE);

            if (isPotx)
            {
                // 저장 경로를 사용자 서식 폴더로 변경한다
                string thirdPartyPath = HslApp.Instance.GetUserDesignFolderPath();
                bool isFolderInValid = false;
                if (String.IsNullOrEmpty(thirdPartyPath))
                {
                    isFolderInValid = true;
                }
                else if (!new DirectoryInfo(thirdPartyPath).Exists)
                {
                    isFolderInValid = true;
                }

                if (isFolderInValid)
                {
                    string personalTemplate = null;
                    if (HslApp.Framework.IsOption("TalroTo"))
                    {
                        personalTemplate = "Personal Templates";
                    }
                    else
                    {
                        personalTemplate = "개인 서식 파일";
                    }
                    thirdPartyPath = string.Format("{0}\\{1}", System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), personalTemplate);
                }
                DirectoryInfo Path = new DirectoryInfo(thirdPartyPath);
                if (!Path.Exists)
                    Path.Create();
                // The current folder is saved before the switch so a later non-template type can
                // go back to it.
                originFolderPath = dlg.GetFolder();
                dlg.SetFolder(thirdPartyPath);
            }
            else
            {
                // Restores only once: originFolderPath is cleared, so later non-template type
                // changes leave the folder alone.
                if (!string.IsNullOrEmpty(originFolderPath))
                {
                    dlg.SetFolder(originFolderPath);
                    originFolderPath = null;
                }
            }
        }

        /// <summary>
        /// Only the embed or link checkbox is tracked. The box's latest state replaces
        /// m_IsIncludeDocument, including the value forced by dlg_FileSelectionChange.
        /// </summary>
        private void dlg_CheckChanged(object sender, TalretecBaseModule.CheckChangedEventArgs e)
        {
            uint checkID = e.CtrlID;
            if (checkID == (int)DlgCtrlID.ContainDocument)
            {
                m_IsIncludeDocument = e.Checked;
            }
        }

        /// <summary>
        /// Registered only for Multimedia. Selecting a file whose extension is exactly ".swf"
        /// forces include-document to true and enables the checkbox. Any other selection marks the
        /// checkbox UNAVAILABLE but keeps the current m_IsIncludeDocument value.
        /// </summary>
        private void dlg_FileSelectionChange(object sender, TalretecBaseModule.FileSelectionChangeEventArgs e)
        {
            TalretecBaseModule.ExplorerStyleFileDlg dlg = sender as TalretecBaseModule.ExplorerStyleFileDlg;
            if (dlg == null)
            {
                return;
            }

            if (System.IO.Path.GetExtension(e.FilePath) == ".swf")
            {
                m_IsIncludeDocument = true;
                dlg.SetControlState((uint)DlgCtrlID.ContainDocument, TalretecBaseModule.ExplorerStyleFileDlg.CTRL_STATE.ENABLE);
            }
            else
            {
                dlg.SetControlState((uint)DlgCtrlID.ContainDocument, TalretecBaseModule.ExplorerStyleFileDlg.CTRL_STATE.UNAVAILABLE);
            }
        }

        /// <summary>
        /// Shows an open dialog configured from the table. On success it returns every selected
        /// path, copying each file first when "open as copy" was chosen, and remembers the folder
        /// and filter index. It returns false on cancel, when no path came back, on a copy failure
        /// or on an over-long path, and the dialog is disposed on each of these exits.
        /// </summary>
        private bool PopupOpenDialog(Type type, bool isMulti, nint owner, out HslFileDialogInfo info)
        {
            info = new HslFileDialogInfo();

            var dlg = new TalretecBaseModule.ExplorerStyleFileDlg(TalretecBaseModule.ExplorerStyleFileDlg.DIALOG_TYPE.DIALOG_OPEN, HslApp.Framework);

            m_Type = type;

            dlg.SetTitle(GetTitle(type));
            dlg.SetFolder(GetFolderPath(type));
            dlg.SetFilter(GetFilter(type, false));
            dlg.SetFilterIndex(GetFilterIndex(type, false));
            if (type == Type.FileOpen)
            {
                dlg.SetDefaultExtension("pptx");
            }

            // Multi-select needs both the caller's isMulti and the table's IsMulti. For example,
            // Image allows it while Multimedia does not, even when the caller passes true.
            if (isMulti)
            {
                dlg.SetAllowMultiSelect(IsMultiSelect(type));
            }
            else
            {
                dlg.SetAllowMultiSelect(isMulti);
            }

            if (type == Type.FileOpenRecent)
            {
                dlg.SetMRUFolder(true);
            }

            InitOpenCustomControl(dlg, type);
            // Attached to every open dialog, not only image types. The OK click is refused when
            // DrawUtil rejects the typed file name.
            dlg.FileOkClick += dlg_IsImageFilterEnabled;

            // Only FileOpen and FileOpenRecent have IsReadOnly set, so only they get the Open,
            // Read-only and Open-as-copy drop-down on the OK button.
            if (ShowReadOnly(type))
            {
                dlg.EnableOpenDropDown();
                dlg.AddControlItem((int)DlgCtrlID.Ok, (int)DlgCtrlID.OpenCtrl, HslApp.StringManager.GetString("IDS_ExplorerFileDlgOpen"));
                dlg.AddControlItem((int)DlgCtrlID.Ok, (int)DlgCtrlID.ReadOnlyCtrl, HslApp.StringManager.GetString("IDS_ExplorerFileDlgReadonly"));
                dlg.AddControlItem((int)DlgCtrlID.Ok, (int)DlgCtrlID.CopyCtrl, HslApp.StringManager.GetString("IDS_ExplorerFileDlgCopyOpen"));
            }

            // Falling back to the current document's frame window requires a current document to
            // exist whenever owner is zero.
            nint ownerHandle = owner;
            if (ownerHandle == IntPtr.Zero)
            {
                ownerHandle = HslApp.Instance.Current.FrameWindow.GetWindowHandle();
            }

            if (dlg.ShowDialog(ownerHandle))
            {
                info.ReadOnlyChecked = dlg.GetReadOnlyPref();
                info.CopyOpenChecked = dlg.GetOpenAsCopyPref();

                int cnt = dlg.GetPathCount();
                if (cnt > 0)
                {
                    string[] filenames = new string[cnt];
                    for (int i = 0; i < cnt; ++i)
                    {
                        string fileName = dlg.GetPathName(i);
                        // With "open as copy", each selected file is first copied to a new
                        // numbered name beside it, and the copy's path is returned in place of the
                        // original.
                        if (info.CopyOpenChecked == true)
                        {
                            try
                            {
                                fileName = GetClonePathName(fileName);
                            }
                            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                            {
                                dlg.Dispose();

                                return false;
                            }
                        }
                        filenames[i] = fileName;
                    }
                    info.FileNames = filenames;
                    // FileName is always the first selected path. Callers opening a single file
                    // can read it instead of FileNames.
                    info.FileName = info.FileNames[0];
                    info.IsIncludeDocument = m_IsIncludeDocument;

                    try
                    {
                        // The FileInfo constructor is where an over-long path raises
                        // PathTooLongException, which is reported to the user and turns the result
                        // into false.
                        var fileInfo = new FileInfo(info.FileName);

                        // Recent-file opens do not move the remembered folder, so the regular open
                        // dialog keeps its own start location.
                        if (type != Type.FileOpenRecent)
                        {
                            SetFolderPath(type, fileInfo.DirectoryName);
                        }

                        SetFilterIndex(type, dlg.GetFilterIndex());
                    }
                    catch (PathTooLongException e)
                    {
                        HslApp.Framework.ErrorMessageUsingKey("IDS_ERR_FILENAME_MAX_NUM", e.Message);
                        dlg.Dispose();

                        return false;
                    }

                    dlg.Dispose();

                    return true;
                }
                else
                {
                    dlg.Dispose();

                    return false;
                }
            }

            dlg.Dispose();

            return false;
        }

        /// <summary>
        /// Shows a save dialog. It returns false when the type has no usable filter or the user
        /// cancels. Otherwise it returns the chosen path, records the "save and open" state, and
        /// remembers the folder unless isCommuniting is set.
        /// </summary>
        private bool PopupSaveDialog(Type type, string newFileName, bool isCommuniting, nint owner, out HslFileDialogInfo info
            , ItemSelectedDelegate delegator
            , HtmlPageTitleDelegate htmldelegator
            , HtmlPageSetTitleDelegate htmlSetTitledelegator)
        {
            info = new HslFileDialogInfo();
            var dlg = new TalretecBaseModule.ExplorerStyleFileDlg(TalretecBaseModule.ExplorerStyleFileDlg.DIALOG_TYPE.DIALOG_SAVE, HslApp.Framework);
            m_Type = type;

            // A ".pdf" name offered to any type other than SavePdf is not used to pick the filter
            // entry. The type's stored index is used instead.
            var isPdfFile = false;
            if (System.IO.Path.GetExtension(newFileName) == ".pdf" && type != Type.SavePdf)
            {
                isPdfFile = true;
            }

            dlg.SetTitle(GetTitle(type));
            dlg.SetFolder(GetFolderPath(type));
            string filter = GetFilter(type, isCommuniting);
            // An empty filter means the type has no table entry, or isCommuniting was requested
            // for a type without a communiting filter. The dialog is then abandoned before it is
            // shown.
            if (filter.Equals(string.Empty))
            {
                dlg.Dispose();
                return false;
            }
            dlg.SetFilter(GetFilter(type, isCommuniting));

            // File명에 확장자 포함 시
            var hasExt = System.IO.Path.HasExtension(newFileName);
            var ext = System.IO.Path.GetExtension(newFileName);
            // Filter choice: SaveMedia with a real extension uses its stored index, and any other
            // name with an extension selects the entry matching "*.ext". Otherwise the stored
            // index is used, or 0 when communiting. For "deck.pptx" the lookup is for "*.pptx",
            // and the +1 converts the lookup's result into the index SetFilterIndex takes.
            if (type == Type.SaveMedia && hasExt && ext != ".unknown")
            {
                dlg.SetFilterIndex(GetFilterIndex(type, false));
            }
            else if (hasExt && !isPdfFile)
            {
                string strExt = string.Format("*{0}", ext);
                dlg.SetFilterIndex(dlg.GetFilterIndex(strExt, true) + 1);
            }
            else
            {
                dlg.SetFilterIndex(GetFilterIndex(type, isCommuniting));
            }

            // Only the bare name goes into the box. The extension comes from the default extension
            // set just below, which follows the chosen filter.
            dlg.SetFileName(System.IO.Path.GetFileNameWithoutExtension(newFileName));

            // SaveMedia keeps the caller's extension, so ".mp4" becomes "mp4". SaveHtml gets no
            // default extension; instead it gets an OK handler that pushes the page title back to
            // the caller.
            if (type == Type.SaveMedia && hasExt)
            {
                dlg.SetDefaultExtension(GetExtension(ext));
            }
            else if (type != Type.SaveHtml)
            {
                dlg.SetDefaultExtension(GetExtension(dlg.GetSelectedFileType()));
            }
            else
            {
                dlg.FileOkClick += dlg_FileOkClick;
            }

            // A local folder taken from newFileName overrides the table folder set earlier,
            // because the later SetFolder call wins. Web and VFS paths are skipped so the dialog
            // never opens on them.
            if (!string.IsNullOrEmpty(newFileName) && !Talretec.Util.PathUtil.IsWebPath(newFileName) && !Talretec.Util.PathUtil.IsVfsPath(newFileName))
            {
                var fileFolder = Path.GetDirectoryName(newFileName);
                if (!string.IsNullOrEmpty(fileFolder))
                {
                    dlg.SetFolder(fileFolder);
                }
            }

            // Stored before InitSaveCustomControl because the SaveHtml edit box reads
            // HtmlPageTitleDelegator during setup, and the event handlers call these delegates
            // while the dialog is open.
            this.HtmlPageTitleDelegator = htmldelegator;
            this.HtmlPageSetTitleDelegator = htmlSetTitledelegator;
            this.ItemSelectedDelegator = delegator;

            InitSaveCustomControl(dlg, type);

            nint ownerHandle = owner;
            if (ownerHandle == IntPtr.Zero)
            {
                ownerHandle = HslApp.Instance.Current.FrameWindow.GetWindowHandle();
            }

            if (!dlg.ShowDialog(ownerHandle))
            {
                info.FileName = string.Empty;
                dlg.Dispose();

                return false;
            }

            info.FileName = dlg.GetPathName();

            // Becomes true only when the checkbox is checked and its control state reads
            // UNAVAILABLE. The same value also seeds the checkbox in the next SavePdf dialog.
            m_IsCheckSavePDFAndOpen = dlg.GetCheckButtonState((int)DlgCtrlID.SavePDFAndOpen) && (dlg.GetControlState(((uint)DlgCtrlID.SavePDFAndOpen)) == TalretecBaseModule.ExplorerStyleFileDlg.CTRL_STATE.UNAVAILABLE);
            info.SavePDFAndOpen = m_IsCheckSavePDFAndOpen;

            // Communiting saves never move the remembered folder. Only the listed image, memo and
            // theme types also remember the filter entry the user picked.
            if (!isCommuniting && !string.IsNullOrEmpty(info.FileName))
            {
                var fileInfo = new FileInfo(dlg.GetPathName());
                SetFolderPath(type, fileInfo.DirectoryName);

                if (type == Type.SaveImage || type == Type.SaveMemo || type == Type.SaveTheme || type == Type.ImageStamp || type == Type.ImageStamp || type == Type.SaveSlideToImage)
                {
                    SetFilterIndex(type, dlg.GetFilterIndex());
                }
            }

            dlg.Dispose();

            return true;
        }

        /// <summary>
        /// Used only for SaveHtml. A non-empty page title typed in the edit box is handed to the
        /// caller's setter, and the OK click is always accepted.
        /// </summary>
        private void dlg_FileOkClick(object sender, TalretecBaseModule.FileOkClickEventArgs e)
        {
            TalretecBaseModule.ExplorerStyleFileDlg dlg = sender as TalretecBaseModule.ExplorerStyleFileDlg;
            string strText = null;

            if (dlg != null)
            {
                strText = dlg.GetEditBoxText(((uint)DlgCtrlID.SaveHtmlPageTitle));
            }

            if (!string.IsNullOrEmpty(strText) && this.HtmlPageSetTitleDelegator != null)
            {
                this.HtmlPageSetTitleDelegator(strText);
            }
            e.IsOk = true;
        }

        /// <summary>
        /// Rejects the OK click with an error message when the typed file name is not allowed by
        /// DrawUtil. An empty name, or a sender that is not the expected dialog, is accepted.
        /// </summary>
        private void dlg_IsImageFilterEnabled(object sender, TalretecBaseModule.FileOkClickEventArgs e)
        {
            TalretecBaseModule.ExplorerStyleFileDlg dlg = sender as TalretecBaseModule.ExplorerStyleFileDlg;
            string strText = null;

            if (dlg != null)
            {
                strText = dlg.GetFileName();
            }

            if (!string.IsNullOrEmpty(strText) && !DrawUtil.IsImageFilterEnabled(strText))
            {
                HslApp.Framework.ErrorMessageUsingKey("IDS_TALRETEC_BASE_ERROR_PREVENT_BY_SECURITY");
                e.IsOk = false;
            }
            else
            {
                e.IsOk = true;
            }
        }

        /// <summary>
        /// A type missing from the table is treated as an open dialog.
        /// </summary>
        private bool IsOpen(Type type)
        {
            HslFileInfo hslFileDlgInfo;
            if (!m_FilterItems.TryGetValue(type, out hslFileDlgInfo))
            {
                return true;
            }

            return hslFileDlgInfo.IsOpen;
        }

        private bool IsMultiSelect(Type type)
        {
            HslFileInfo hslFileDlgInfo;
            return m_FilterItems.TryGetValue(type, out hslFileDlgInfo) && hslFileDlgInfo.IsMulti;
        }

        private bool ShowReadOnly(Type type)
        {
            HslFileInfo hslFileDlgInfo;
            return m_FilterItems.TryGetValue(type, out hslFileDlgInfo) && hslFileDlgInfo.IsReadOnly;
        }

        /// <summary>
        /// An empty result is what makes PopupSaveDialog give up before showing the dialog.
        /// </summary>
        private string GetFilter(Type type, bool isCommuniting)
        {
            HslFileInfo hslFileDlgInfo;
            if (!m_FilterItems.TryGetValue(type, out hslFileDlgInfo))
            {
                return string.Empty;
            }

            if (isCommuniting)
            {
                return hslFileDlgInfo.CommunitingFilter;
            }

            return hslFileDlgInfo.Filter;
        }

        /// <summary>
        /// Communiting filters always get index 0, whatever index is stored for the type.
        /// </summary>
        private int GetFilterIndex(Type type, bool isCommuniting)
        {
            HslFileInfo hslFileDlgInfo;
            if (!m_FilterItems.TryGetValue(type, out hslFileDlgInfo))
            {
                return 0;
            }

            if (isCommuniting)
            {
                return 0;
            }

            return hslFileDlgInfo.FilterIndex;
        }

        private void SetFilterIndex(Type type, int index)
        {
            HslFileInfo hslFileDlgInfo;
            if (!m_FilterItems.TryGetValue(type, out hslFileDlgInfo))
            {
                return;
            }
            hslFileDlgInfo.FilterIndex = index;
        }

        /// <summary>
        /// Without a table entry, the folder comes from the current document's path with its title
        /// text removed. For example, "C:\Docs\a.show" with title "a.show" gives "C:\Docs\". An
        /// unsaved document with an empty path gives the Personal folder.
        /// </summary>
        private string GetFolderPath(Type type)
        {
            HslFileInfo hslFileDlgInfo;
            if (!m_FilterItems.TryGetValue(type, out hslFileDlgInfo))
            {
                string documentPath = HslApp.Instance.Current.GetDocumentPath();
                if (documentPath == string.Empty)
                {
                    return System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                }

                documentPath = documentPath.Replace(HslApp.Instance.Current.GetDocumentTitle(), string.Empty);
                return documentPath;
            }

            return hslFileDlgInfo.FolderPath;
        }

        private void SetFolderPath(Type type, string path)
        {
            HslFileInfo hslFileDlgInfo;
            if (m_FilterItems.TryGetValue(type, out hslFileDlgInfo))
            {
                hslFileDlgInfo.FolderPath = path;
            }

            // A FileSave folder is copied to FileOpen too, so the next open dialog starts where
            // the last save went. The reverse does not happen.
            if (type == Type.FileSave)
            {
                if (m_FilterItems.TryGetValue(Type.FileOpen, out hslFileDlgInfo))
                {
                    hslFileDlgInfo.FolderPath = path;
                }
            }
        }

        private string GetTitle(Type type)
        {
            HslFileInfo hslFileDlgInfo;
            if (!m_FilterItems.TryGetValue(type, out hslFileDlgInfo))
            {
                return string.Empty;
            }

            return hslFileDlgInfo.Title;
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so each Type can appear only once. An entry
        /// for AddSaveMovie or AddSaveMovieMp4 would collide with SaveFileAvi or SaveFileMedia.
        /// Image-picking types are seeded with the MyPictures folder, and all other types start
        /// from the Personal folder fallback.
        /// </summary>
        private void InitFilterItem()
        {
            string imageFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures);

            m_FilterItems.Add(Type.FileOpen, new HslFileInfo(string.Empty, "IDS_OpenFileFilter", 2, true, string.Empty, true, true, true));
            m_FilterItems.Add(Type.FileSave, new HslFileInfo(string.Empty, "IDS_SaveFileFilter", 1, false, "IDS_SaveFileTitle", false, false, false, "IDS_SaveCommFilter"));
            m_FilterItems.Add(Type.Multimedia, new HslFileInfo(string.Empty, "IDS_OpenMediaFilter", 2, true, "IDS_OpenMediaTitle", true, false, false));
            m_FilterItems.Add(Type.Image, new HslFileInfo(imageFolder, "IDS_LoadImageFilter", 2, true, "IDS_OpenImageTitle", true, true, false));
            m_FilterItems.Add(Type.ChangeToImage, new HslFileInfo(string.Empty, "IDS_LoadImageFilter", 2, true, "IDS_ChangePictureDlg", true, true, false));
            m_FilterItems.Add(Type.OpenProgram, new HslFileInfo(string.Empty, "IDS_OpenProgramFilter", 2, true, "IDS_OpenProgramTitle", true, false, false));
            m_FilterItems.Add(Type.SaveMemo, new HslFileInfo(string.Empty, "IDS_SaveMemoFilter", 1, false, "IDS_SaveMemoTitle", false));
            m_FilterItems.Add(Type.OpenVideo, new HslFileInfo(string.Empty, "IDS_OpenVideoFilter", 2, true, "IDS_OpenVideoTitle", true));
            m_FilterItems.Add(Type.OpenAudio, new HslFileInfo(string.Empty, "IDS_OpenAudioFilter", 2, true, "IDS_OpenAudioTitle", true));
            m_FilterItems.Add(Type.OpenFlash, new HslFileInfo(string.Empty, "IDS_OpenFlashFilter", 2, true, "IDS_OpenFlashTitle", true));
            m_FilterItems.Add(Type.OpenWaveSound, new HslFileInfo(string.Empty, "IDS_SaveFileWavFilter", 2, true, "IDS_InsertSound", true));
            m_FilterItems.Add(Type.SaveImage, new HslFileInfo(string.Empty, "IDS_SaveImageFilter", 3, false, "IDS_SaveAsPicture", false));
            m_FilterItems.Add(Type.SaveSlideToImage, new HslFileInfo(string.Empty, "IDS_SaveSlideToImageFilter", 3, false, "IDS_SaveAsPicture", false));
            m_FilterItems.Add(Type.OpenHyperlink, new HslFileInfo(string.Empty, "IDS_AllFileFilter", 1, false, "IDS_Browse", true));
            m_FilterItems.Add(Type.SaveFileHyperlink, new HslFileInfo(string.Empty, "IDS_SaveFileHyperlinkFilter", 1, false, "IDS_CreateNewDocument", false));
            m_FilterItems.Add(Type.OpenShows, new HslFileInfo(string.Empty, "IDS_OpenFileFilter", 2, true, string.Empty, true, true, false));
            m_FilterItems.Add(Type.OpenFillOverlay, new HslFileInfo(string.Empty, "IDS_OpenFillOverlayFileFilter", 1, false, "IDS_OpenFillOverlayFile"));
            m_FilterItems.Add(Type.ThemeShowCustom, new HslFileInfo(string.Empty, "IDS_LoadImageFilter", 1, false, "IDS_ThemeShowCustomImageTitle"));
            m_FilterItems.Add(Type.OpenTheme, new HslFileInfo(string.Empty, "IDS_OpenThemeFilter", 2, true, "IDS_OpenThemeTitle", true, false, false));
            m_FilterItems.Add(Type.SaveTheme, new HslFileInfo(string.Empty, "IDS_SaveThemeFilter", 1, false, "IDS_SaveThemeTitle", false));
            m_FilterItems.Add(Type.OpenPdf, new HslFileInfo(string.Empty, "IDS_OpenPdfFilter", 1, false, "IDS_OpenPdfTitle", true, true, false));
            m_FilterItems.Add(Type.SavePdf, new HslFileInfo(string.Empty, "IDS_SavePdfFilter", 1, false, "IDS_SavePDFTitle", false));
            m_FilterItems.Add(Type.SaveMobile, new HslFileInfo(string.Empty, "IDS_SaveFileFilter", 1, false, "IDS_SaveMobileTitle", false, false, false, "IDS_SaveCommFilter"));
            m_FilterItems.Add(Type.SaveHtml, new HslFileInfo(string.Empty, "IDS_SaveHtmlFilter", 1, false, "IDS_SaveHtmlTitle", false, false, false, "IDS_SaveCommFilter"));
            m_FilterItems.Add(Type.SaveFileWav, new HslFileInfo(string.Empty, "IDS_SaveFileWavFilter", 1, false, "IDS_SaveFileWav", false));
            m_FilterItems.Add(Type.SaveFileAvi, new HslFileInfo(string.Empty, "IDS_SaveFileAviFilter", 1, false, "IDS_CreateMovieDlg", false));
            m_FilterItems.Add(Type.SaveSplitAvi, new HslFileInfo(string.Empty, "IDS_SaveFileAviFilter", 1, false, "IDS_SaveSplitAvi", false));
            m_FilterItems.Add(Type.SaveFileMedia, new HslFileInfo(string.Empty, "IDS_SaveFileMediaFilter", 1, false, "IDS_CreateMovieDlg", false));
            m_FilterItems.Add(Type.SaveSplitMedia, new HslFileInfo(string.Empty, "IDS_SaveFileMediaFilter", 1, false, "IDS_SaveSplitAvi", false));
            m_FilterItems.Add(Type.OpenDesign, new HslFileInfo(string.Empty, "IDS_OpenDesignFilter", 1, false, "IDS_HShowDesign", true));
            m_FilterItems.Add(Type.ImageStamp, new HslFileInfo(imageFolder, "IDS_LoadImageFilter", 2, true, "IDS_OpenImageTitle", true, true, false));
            m_FilterItems.Add(Type.ImageAlbum, new HslFileInfo(imageFolder, "IDS_LoadImageFilter", 2, true, "IDS_OpenImageTitle", true, true, false));
            m_FilterItems.Add(Type.FileOpenRecent, new HslFileInfo(string.Empty, "IDS_OpenFileFilter", 2, true, string.Empty, true, true, true));
            m_FilterItems.Add(Type.AxImage, new HslFileInfo(string.Empty, "IDS_AttributePictureFilter", 2, true, "IDS_AttributePictureTitle", true, true, false));
            m_FilterItems.Add(Type.SaveMedia, new HslFileInfo(string.Empty, "IDS_OpenMediaFilter", 2, true, "IDS_SaveAsMediaDlg", false));

            // Overrides FileSave's initial index of 1 with the app's stored choice. It must follow
            // the FileSave Add, because SetFilterIndex skips types not yet in the table.
            SetFilterIndex(Type.FileSave, HslAppProxy.GetInstance().InitSaveFilterIndex());

            m_FilterItems.Add(Type.PrintToFile, new HslFileInfo(string.Empty, "IDS_PrintFilePath", 1, false, "IDS_PrintToFile", false));
            m_FilterItems.Add(Type.ImageAnalyzer, new HslFileInfo(imageFolder, "IDS_LoadImageFilter", 2, true, "IDS_OpenImageTitle", true, true, false));
        }

        /// <summary>
        /// Returns the lowercased text after the first dot. A type without a dot is returned whole
        /// in lowercase, so "PDF" gives "pdf", and null or empty gives an empty string.
        /// </summary>
        private string GetExtension(string fileType)
        {
            if (string.IsNullOrEmpty(fileType))
            {
                return string.Empty;
            }

            int index = fileType.IndexOf(".");
            return fileType.Substring(index + 1).ToLower();
        }

        /// <summary>
        /// Finds the first free numbered name in the source file's folder and copies the file
        /// there. For source "C:\d\a.show" and header text H, it tries "C:\d/H (1) - a.show", then
        /// "(2)", and so on until no such file exists.
        /// </summary>
        private string GetClonePathName(string fileName)
        {
            string name = string.Empty;
            FileInfo fileInfo = new FileInfo(fileName);
            string cloneHeader = HslApp.StringManager.GetString("IDS_CloneFileHeader");
            int index = 1;
            do
            {
                StringBuilder builder = new StringBuilder();
                builder.AppendFormat("{0}/{1} ({2}) - {3}", fileInfo.DirectoryName, cloneHeader, index++, fileInfo.Name);
                name = builder.ToString();
            } while (new FileInfo(name).Exists); // 이름 충돌 날 경우 인덱스 증가 하며 확인

            // CopyTo throws if the file appears between the existence check and the copy, and the
            // caller treats that exception as a failed open.
            fileInfo.CopyTo(name);

            return name;
        }

        /// <summary>
        /// Adds the embed checkbox for image picks and the link checkbox for media picks. Both use
        /// the ContainDocument id and start checked, which is why m_IsIncludeDocument is set to
        /// true before each box is added. Only Multimedia also watches file selection.
        /// </summary>
        private void InitOpenCustomControl(TalretecBaseModule.ExplorerStyleFileDlg dlg, Type type)
        {
            switch (type)
            {
                case Type.Image:
                case Type.ChangeToImage:
                    m_IsIncludeDocument = true;
                    dlg.AddCheck((int)DlgCtrlID.ContainDocument, HslApp.StringManager.GetString("IDS_ExplorerFileDlgEmbedded"), m_IsIncludeDocument);
                    dlg.CheckChanged += new TalretecBaseModule.CheckChangedHandler(dlg_CheckChanged);
                    break;
                case Type.Multimedia:
                case Type.OpenVideo:
                case Type.OpenAudio:
                    m_IsIncludeDocument = true;
                    dlg.AddCheck((int)DlgCtrlID.ContainDocument, HslApp.StringManager.GetString("IDS_InsertLinkFile"), m_IsIncludeDocument);
                    dlg.CheckChanged += new TalretecBaseModule.CheckChangedHandler(dlg_CheckChanged);

                    if (type == Type.Multimedia)
                    {
                        dlg.FileSelectionChange += new TalretecBaseModule.FileSelectionChangeHandler(dlg_FileSelectionChange);
                    }
                    break;
            }
        }

        /// <summary>
        /// Builds the Tool menu and extra controls for the save types that have them, and hooks
        /// type-change and item-select handlers for each of those types. Types not listed get a
        /// plain save dialog with no custom controls or handlers.
        /// </summary>
        private void InitSaveCustomControl(TalretecBaseModule.ExplorerStyleFileDlg dlg, Type type)
        {
            switch (type)
            {
                case Type.SavePdf:
                    dlg.AddMenu((int)DlgCtrlID.SaveTool, HslApp.StringManager.GetString("IDS_ExplorerFileDlgTool"));
                    dlg.MakeProminent((int)DlgCtrlID.SaveTool);
                    // The checkbox starts in the state recorded after the previous save dialog.
                    dlg.AddCheck((int)DlgCtrlID.SavePDFAndOpen, HslApp.StringManager.GetString("IDS_SaveAndOpen"), m_IsCheckSavePDFAndOpen);
                    dlg.AddControlItem((uint)DlgCtrlID.SaveTool, (int)DlgCtrlID.SavePDFOption, HslApp.StringManager.GetString("IDS_ExplorerFileDlgSaveSetting"));

                    dlg.TypeChanged += new TalretecBaseModule.TypeChangedHandler(dlg_TypeChanged);
                    dlg.ItemSelected += new TalretecBaseModule.ItemSelectedHandler(dlg_ItemSelected);
                    break;

                case Type.FileSave:
                    dlg.AddMenu((int)DlgCtrlID.SaveTool, HslApp.StringManager.GetString("IDS_ExplorerFileDlgTool"));
                    dlg.AddControlItem((uint)DlgCtrlID.SaveTool, (int)DlgCtrlID.SavePassword, HslApp.StringManager.GetString("IDS_ExplorerFileDlgPassword"));
                    dlg.AddControlItem((uint)DlgCtrlID.SaveTool, (int)DlgCtrlID.SavePDFOption, HslApp.StringManager.GetString("IDS_ExplorerFileDlgSaveSetting"));

                    dlg.TypeChanged += new TalretecBaseModule.TypeChangedHandler(dlg_TypeChanged);
                    dlg.ItemSelected += new TalretecBaseModule.ItemSelectedHandler(dlg_ItemSelected);
                    break;

                case Type.SaveMobile:
                    dlg.AddMenu((int)DlgCtrlID.SaveTool, HslApp.StringManager.GetString("IDS_ExplorerFileDlgTool"));
                    dlg.AddControlItem((uint)DlgCtrlID.SaveTool, (int)DlgCtrlID.SavePassword, HslApp.StringManager.GetString("IDS_ExplorerFileDlgPassword"));

                    dlg.TypeChanged += new TalretecBaseModule.TypeChangedHandler(dlg_TypeChanged);
                    dlg.ItemSelected += new TalretecBaseModule.ItemSelectedHandler(dlg_ItemSelected);
                    break;

                case Type.SaveHtml:
                    dlg.AddMenu((int)DlgCtrlID.SaveTool, HslApp.StringManager.GetString("IDS_ExplorerFileDlgTool"));
                    dlg.AddControlItem((uint)DlgCtrlID.SaveTool, (int)DlgCtrlID.SaveHtmlSetting, HslApp.StringManager.GetString("IDS_ExplorerFileDlgHtmlSetting"));

                    string strHtmlPage = HslApp.StringManager.GetString("IDS_WebPageTitle");
                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat("{0}:", strHtmlPage);
                    dlg.StartVisualGroup((int)DlgCtrlID.SaveHtmlPageGroup, sb.ToString());
                    // The edit box is pre-filled with the title returned by the caller's delegate,
                    // which PopupSaveDialog stored just before this call.
                    dlg.AddEditBox((int)DlgCtrlID.SaveHtmlPageTitle, this.HtmlPageTitleDelegator());
                    dlg.EndVisualGroup();

                    dlg.MakeProminent((int)DlgCtrlID.SaveTool);

                    dlg.TypeChanged += new TalretecBaseModule.TypeChangedHandler(dlg_TypeChanged);
                    dlg.ItemSelected += new TalretecBaseModule.ItemSelectedHandler(dlg_ItemSelected);
                    break;
                // These labels also cover AddSaveMovie and AddSaveMovieMp4, which share these
                // values. They get a media settings item that dlg_ItemSelected runs directly.
                case Type.SaveFileAvi:
                case Type.SaveFileMedia:
                    dlg.AddMenu((int)DlgCtrlID.SaveTool, HslApp.StringManager.GetString("IDS_ExplorerFileDlgTool"));
                    dlg.MakeProminent((int)DlgCtrlID.SaveTool);
                    dlg.AddControlItem((uint)DlgCtrlID.SaveTool, (int)DlgCtrlID.SaveMediaOption, HslApp.StringManager.GetString("IDS_ExplorerFileDlgSaveSetting"));

                    dlg.TypeChanged += new TalretecBaseModule.TypeChangedHandler(dlg_TypeChanged);
                    dlg.ItemSelected += new TalretecBaseModule.ItemSelectedHandler(dlg_ItemSelected);
                    break;
            }
        }
    }
}
