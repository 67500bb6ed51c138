/*
 * Shows open and save file dialogs for the word processor and hands the chosen paths and options
 * back to callers in a HwordFileDialogInfo. A table keyed by Type keeps, for each dialog use, a
 * localized filter, a title, whether it opens or saves, whether it allows multiple files, and the
 * last folder and filter index. OnPopupDialog picks the open or save path from that table. Each
 * popup first rebuilds the table if the user culture changed, so labels follow the new language.
 * After a dialog succeeds, the chosen folder and filter index are written back so the next dialog
 * of that kind starts there.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Talretec.Controls;

using TalretecBaseModule;
using System.Configuration;
using System.Windows;
using Hword.Dlg;
using System.Windows.Interop;
using Talretec.Controls.Views;

namespace Hword
{
    internal class HwordFileDialogManager
    {
        #region Type
        /// <summary>
        /// Declaration order matters: PopupSaveDialog uses the range FileSaveDOC..FileSaveHTML to
        /// find the per-format save kinds, so a value inserted between those two joins that range.
        /// </summary>
        public enum Type
        {
            FileOpen = 0,
            FileOpenPdf,
            FileSavePDF,
            FileSaveDOC,
            FileSave,
            FileSaveHWDT,
            FileSaveHWP,
            FileSaveTXT,
            FileSaveODT,
            FileSaveHTM,
            FileSaveHTML,
            FileSaveBlock,
            Image,
            InsertFile,
            OpenSubDic,
            OpenUserDic,
            SaveUserDic,
            NewDocument,
            OpenHyperlink,
            ChangeImage,
            FileOpenMailmerge,
            FileConvertBetweenFileAndJson
        }
        #endregion

        #region Ctrl
        /// <summary>
        /// Control ids passed to AddMenu, AddControlItem and AddCheck on the save dialog. The
        /// handlers later address the same controls with these values.
        /// </summary>
        private enum Ctrl
        {
            Tool = 0,
            Save,
            Sheets,
            SaveAndOpen,
        }

        /// <summary>
        /// Item ids inside the Tool menu. SaveFileDlg_ItemSelected matches e.ItemID against these
        /// values alone.
        /// </summary>
        private enum ToolItem
        {
            Password = 0,
            Setting,
        }
        #endregion

        #region HwordFileDialogManager Instance
        /// <summary>
        /// Created lazily by Instance on the first get. The constructor is public, so other
        /// instances with their own table can also exist.
        /// </summary>
        private static HwordFileDialogManager s_Instance;
        public static HwordFileDialogManager Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new HwordFileDialogManager();
                }

                return s_Instance;
            }
        }
        #endregion

        #region class HwordFileInfo
        /// <summary>
        /// One row of the dialog table. FolderPath and FilterIndex change after each successful
        /// dialog; the other values are fixed when the row is built.
        /// </summary>
        private class HwordFileInfo
        {
            #region 변수
            public int FilterIndex { get; set; } = 0;
            public string Filter { get; private set; } = string.Empty;
            public string FolderPath { get; set; } = string.Empty;
            public string Title { get; private set; }
            public bool IsOpen { get; private set; } = false;
            public bool IsMulti { get; private set; } = false;
            public bool IsReadOnly { get; private set; } = false;
            #endregion

            #region HwordFileInfo()
            /// <summary>
            /// Resource ids are resolved here, so the row holds text in the culture current at
            /// construction. This is why InitString rebuilds the table after a culture change.
            /// </summary>
            public HwordFileInfo(string folderPath, string filterResID, int filterIndex, bool isAllFilter, string title, bool isOpen = true, bool isMulti = false, bool isReadOnly = false)
            {
                // An empty folder falls back to the user's Personal (Documents) folder.
                if (string.IsNullOrEmpty(folderPath))
                {
                    string folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                    folderPath = folder;
                }

                FolderPath = folderPath;

                // Filter
                Filter = HwordApp.StringManager.GetString(filterResID);
                // Prepends the "all files" filter entry, so it becomes the first choice in the
                // list.
                if (isAllFilter == true)
                {
                    String strAll = HwordApp.StringManager.GetString("IDS_OPEN_FILE_FILTER_ALL");

                    StringBuilder newFilter = new StringBuilder();
                    newFilter.Clear();
                    newFilter.AppendFormat("{0}{1}", strAll, Filter);
                    Filter = newFilter.ToString();
                }
                // Drops one trailing '|' so the filter string does not end in an empty entry.
                if (Filter[Filter.Length - 1] == '|')
                    Filter = Filter.Substring(0, Filter.Length - 1);

                FilterIndex = filterIndex;

                // Title
                if (!string.IsNullOrEmpty(title))
                    Title = HwordApp.StringManager.GetString(title);

                IsOpen = isOpen;
                IsMulti = isMulti;
                IsReadOnly = isReadOnly;

                // Runs last, so it also sees the "all files" entry added above.
                Filter = HwordUtil.RemoveHwpFilter(Filter);
            }
            #endregion
        }
        #endregion

        #region public class HwordFileDialogInfo
        /// <summary>
        /// Result of one dialog. The open path fills FileName(s), the names without path, and
        /// CopyOpenChecked. The save path fills FileName, FileNameExceptPath, Extension,
        /// FilterIndex, SaveAndOpen and IsSavePerPage.
        /// </summary>
        public sealed class HwordFileDialogInfo
        {
            public string FileName { get; set; }
            public string[] FileNames { get; set; }
            public string FileNameExceptPath { get; set; }
            public string[] FileNamesExceptPath { get; set; }

            public bool CopyOpenChecked { get; set; }
            public string Extension { get; set; }
            public int FilterIndex { get; set; } = 0;
            public bool SaveAndOpen { get; set; } = false;
            public bool IsSavePerPage { get; set; } = false;
        }
        #endregion

        #region 변수
        public bool IsReadOnly { get; set; } = false;
        /// <summary>
        /// Built by InitFilterItem. It is cleared and rebuilt by InitString when the culture
        /// changes, which also discards the remembered folders and filter indices.
        /// </summary>
        private Dictionary<HwordFileDialogManager.Type, HwordFileDialogManager.HwordFileInfo> filterItems = new Dictionary<HwordFileDialogManager.Type, HwordFileDialogManager.HwordFileInfo>();
        /// <summary>
        /// Culture name the table was built with; CheckChangeUserCultureName compares it with the
        /// current one.
        /// </summary>
        private String userCultureName;
        #endregion

        #region HwordFileDialogManager()
        public HwordFileDialogManager()
        {
            // The table is built before the culture name is recorded, so both reflect the same
            // culture at construction.
            InitFilterItem();

            // OnPopupDialog 이전에 UserCulture가 바뀌면 File Dlg의 문자열이 변경되지 않는 문제 해결
            userCultureName = HwordApp.PathManager.CultureName;
            IsReadOnly = false;
        }
        #endregion

        #region OnPopupDialog()
        /// <summary>
        /// This overload always passes isMulti = true to the open dialog, so the table's IsMulti
        /// for the type alone decides multi-selection.
        /// </summary>
        public bool OnPopupDialog(Type type, string newFilePath, string newFileName, out HwordFileDialogInfo info, IntPtr owner)
        {
            // Open
            bool isOpen = IsOpen(type);

            bool ret = false;
            // A type missing from the table counts as an open dialog, because IsOpen returns true
            // on a failed lookup.
            if (isOpen == true)
            {
                // Open
                ret = PopupOpenDialog(type, newFilePath, true, owner, out info);
            }
            else
            {
                //Save
                ret = PopupSaveDialog(type, newFilePath, newFileName, owner, out info);
            }

            return ret;
        }

        /// <summary>
        /// Same routing as the overload above, except the caller's isMulti is passed on; false
        /// forces single selection for open dialogs. Save dialogs ignore it.
        /// </summary>
        public bool OnPopupDialog(Type type, string newFilePath, string newFileName, bool isMulti, out HwordFileDialogInfo info, IntPtr owner)
        {
            // Open
            bool isOpen = IsOpen(type);

            bool ret = false;
            if (isOpen == true)
            {
                // Open
                ret = PopupOpenDialog(type, newFilePath, isMulti, owner, out info);
            }
            else
            {
                //Save
                ret = PopupSaveDialog(type, newFilePath, newFileName, owner, out info);
            }

            return ret;
        }
        #endregion

        //////////////////////////////////////////////////////////////////////////

        #region CheckChangeUserCultureName()
        private bool CheckChangeUserCultureName()
        {
            // on region change
            if (userCultureName.Equals(HwordApp.PathManager.CultureName))
                return false;

            // update user culture name
            userCultureName = HwordApp.PathManager.CultureName;
            // Returns true once per change, because the stored name is updated before returning.
            return true;
        }
        #endregion

        #region InitString()
        private void InitString()
        {
            // on - change region language
            if (CheckChangeUserCultureName() == true)
            {
                // Clearing first is required: InitFilterItem uses Dictionary.Add, which throws on
                // a key that is already present.
                filterItems.Clear();

                InitFilterItem();
            }
        }
        #endregion

        #region PopupOpenDialog()
        /// <summary>
        /// Returns true only when the user confirms and the folder and filter index can be stored.
        /// info is always assigned, even when false is returned.
        /// </summary>
        private bool PopupOpenDialog(Type type, string newFilePath, bool isMulti, IntPtr owner, out HwordFileDialogInfo info)
        {
            InitString();

            info = new HwordFileDialogInfo();

            // Create a dialog
            ExplorerStyleFileDlg dialog = new ExplorerStyleFileDlg(ExplorerStyleFileDlg.DIALOG_TYPE.FILE_OPEN, (IStringSiteCli)HwordApp.Framework);

            // Set title
            dialog.SetTitle(GetTitle(type));

            // Set Folder path
            if (newFilePath.Length > 0)
            {
                // A caller-given folder takes priority over the folder remembered for this type.
                dialog.SetFolder(newFilePath);
            }
            else
            {
                dialog.SetFolder(GetFolderPath(type));
            }

            // Set filter
            dialog.SetFilter(GetFilter(type));

            // Set filter index
            dialog.SetFilterIndex(GetFilterIndex(type));

            //기본 확장자
            if (type == Type.FileOpen)
            {
                // Only the plain open dialog gets a default extension; other open types leave it
                // unset.
                dialog.SetDefaultExtension("docx");
            }

            // Set multiselect file
            if (isMulti == true)
                dialog.SetAllowMultiSelect(IsMultiSelect(type));
            else
                dialog.SetAllowMultiSelect(isMulti);

            // owner is a native window handle used as the dialog's parent.
            IntPtr hwndOwner = owner;

            // Show dialog
            if (dialog.ShowDialog(hwndOwner) == true)
            {
                // When "open as copy" is checked, each chosen file is copied first and the copy's
                // path is returned instead of the original.
                info.CopyOpenChecked = dialog.GetOpenAsCopyPref();

                // Get file name
                int count = dialog.GetPathCount();
                string[] fileNames = new string[count];
                string[] fileNamesExceptPath = new string[count];
                for (int i = 0; i < count; i++)
                {
                    // Get Path
                    string path = dialog.GetPathName(i);

                    // Get File name
                    string nameExceptPath = dialog.GetFileName(i);

                    // Get Clone file name
                    if (info.CopyOpenChecked == true)
                        path = GetClonePathName(path);

                    // fileNames holds full paths (clone paths when copying). fileNamesExceptPath
                    // holds the names as the dialog gave them, which stay the original names even
                    // when a clone is made.
                    fileNames[i] = path;
                    fileNamesExceptPath[i] = nameExceptPath;

                    info.FileNames = fileNames;
                    info.FileNamesExceptPath = fileNamesExceptPath;
                }

                // The first selection also serves as the single-file result for callers that read
                // FileName only.
                info.FileName = info.FileNames[0];
                info.FileNameExceptPath = info.FileNamesExceptPath[0];

                try
                {
                    // Get Folder path
                    FileInfo fileInfo = new FileInfo(info.FileName);
                    // Remembers the directory of the first chosen file for the next dialog of this
                    // type.
                    SetFolderPath(type, fileInfo.DirectoryName);

                    // Get filter index
                    SetFilterIndex(type, dialog.GetFilterIndex());
                }
                catch (PathTooLongException ex)
                {
                    // A path over the length limit reports an error and the call returns false,
                    // even though files were chosen and clones may already have been created.
                    Framework myframework = (Framework)HwordApp.Framework;
                    myframework.ErrorMessageUsingKey("IDS_ERR_FILENAME_MAX_NUM", ex.Message);
                    return false;
                }

                return true;
            }

            return false;
        }
        #endregion

        #region PopupSaveDialog()
        /// <summary>
        /// Returns false when the user cancels, with info.FileName set to empty. info is always
        /// assigned.
        /// </summary>
        private bool PopupSaveDialog(Type type, string newFilePath, string newFileName, IntPtr owner, out HwordFileDialogInfo info)
        {
            InitString();

            info = new HwordFileDialogInfo();

            //Create a dialog
            HwordFileSaveDialog dialog = new HwordFileSaveDialog();

            String db_type = string.Empty;

            // The per-format save kinds are mapped to an extension and then folded into
            // Type.FileSave. Title, folder, filter and the remembered state below all come from
            // the FileSave row. Type.FileSave itself lies inside the range and reaches the final
            // else, which gives "docx".
            if (type >= Type.FileSaveDOC && type <= Type.FileSaveHTML)
            {
                if (type == Type.FileSaveDOC)
                    db_type = "doc";
                else if (type == Type.FileSaveHWDT)
                    db_type = "hwdt";
                else if (type == Type.FileSaveHWP)
                    db_type = "hwp";
                else if (type == Type.FileSaveTXT)
                    db_type = "txt";
                else if (type == Type.FileSaveODT)
                    db_type = "odt";
                else if (type == Type.FileSaveHTML)
                    db_type = "html";
                else if (type == Type.FileSaveHTM)
                    db_type = "htm";
                else
                    db_type = "docx";

                // From here on, the original per-format type is no longer known; only db_type
                // keeps the requested format.
                type = Type.FileSave;
            }

            // Set title
            dialog.SetTitle(GetTitle(type));

            //AddMenu
            string toolReourceID = HwordApp.StringManager.GetString("IDS_ExplorerFileDlgTool");
            // The Tool menu is added first because both tool items below are attached to it by its
            // id.
            dialog.AddMenu((int)Ctrl.Tool, toolReourceID);

            // Tool - Password
            if (type != Type.FileSavePDF)
            {
                // The password item is left out of the PDF save dialog; SaveFileDlg_TypeChanged
                // also hides it whenever the PDF filter is selected.
                String id = HwordApp.StringManager.GetString("IDS_ExplorerFileDlgPassword");
                dialog.AddControlItem((int)Ctrl.Tool, (int)ToolItem.Password, id);
            }

            // Tool - Setting
            string settingResourceId = HwordApp.StringManager.GetString("IDS_ExplorerFileDlgSaveSetting");
            dialog.AddControlItem((int)Ctrl.Tool, (int)ToolItem.Setting, settingResourceId);

            //AddButton
            dialog.EnableOpenDropDown();
            // The handlers are attached before ShowDialog, so they see every menu click and filter
            // change while the dialog is open.
            dialog.ItemSelected += new ItemSelectedHandler(SaveFileDlg_ItemSelected);
            dialog.TypeChanged += new TypeChangedHandler(SaveFileDlg_TypeChanged);

            // SaveAndOpen
            string saveAndOpen = HwordApp.StringManager.GetString("IDS_SaveAndOpen");
            // 체크박스 Default값 설정
            bool bSaveAndOpen = true;
            // The checkbox default is true unless the engine property Save_AndOpen overwrites it
            // through the ref argument.
            HwordApp.Instance.EngineSiteProxy.GetProperty((int)Hword.HwordApp.PropID.Save_AndOpen, ref bSaveAndOpen);
            dialog.AddCheck((int)Ctrl.SaveAndOpen, saveAndOpen, bSaveAndOpen);
            dialog.MakeProminent((int)Ctrl.Tool);

            // Set Folder path
            if (newFilePath.Length > 0 && Directory.Exists(newFilePath))
            {
                // Unlike the open dialog, a caller-given folder is used only if it exists on disk.
                dialog.SetFolder(newFilePath);
            }
            else
            {
                dialog.SetFolder(GetFolderPath(type));
            }

            // Set filter
            dialog.SetFilter(GetFilter(type));

            // Set filter index
            dialog.SetFilterIndex(GetFilterIndex(type));

            //Set FileName
            dialog.SetFileName(newFileName);

            // Set Option - Different Page Number
            dialog.EnableSaveOption();


            //Custom 
            if (type == Type.NewDocument)
            {
                string ok = HwordApp.StringManager.GetString("IDS_Ok");
                dialog.SetOkButtonLabel(ok);
            }

            // For FileSave, the default extension is the one mapped above. Other types take it
            // from the selected file type. For example, "*.doc;*.docx" has the '.' at 1 and the
            // ';' at 5, so Substring(2, 3) gives "doc"; for "*.pdf", with no ';', Substring(2)
            // gives "pdf".
            if (type == Type.FileSave)
                dialog.SetDefaultExtension(db_type);
            else
            {
                string _fileType = dialog.GetSelectedFileType();
                int startIndex = _fileType.IndexOf(".");
                int endIndex = _fileType.IndexOf(";");

                if (endIndex == -1)
                {
                    db_type = _fileType.Substring(startIndex + 1);
                    dialog.SetDefaultExtension(db_type);
                }
                else
                {
                    db_type = _fileType.Substring(startIndex + 1, endIndex - (startIndex + 1));
                    dialog.SetDefaultExtension(db_type);
                }
            }

            // Selects the filter entry matching the extension. The lookup result is zero-based and
            // SetFilterIndex takes one-based values, hence the + 1. For example, if "*.hwp" is
            // entry 3, index 4 is set. When the lookup returns -1, the index set from the table
            // stays.
            if (db_type.Length > 0)
            {
                string sel_all_filter_string = string.Format("*.{0}", db_type);
                int iFilterIndex = dialog.GetFilterIndex(sel_all_filter_string, true);
                if (iFilterIndex > -1)
                {
                    dialog.SetFilterIndex(iFilterIndex + 1);
                }
            }

            // A directory inside newFileName wins over every folder chosen above, because this
            // SetFolder call comes last.
            if (newFileName != string.Empty)
            {
                string directory = Path.GetDirectoryName(newFileName);
                if (!string.IsNullOrEmpty(directory))
                {
                    dialog.SetFolder(directory);
                }
            }


            IntPtr hwndOwner = owner;

            // Show dialog
            if (dialog.ShowDialog(hwndOwner) == false)
            {
                // Cleared so callers that read FileName after a cancel see an empty string.
                info.FileName = string.Empty;
                return false;
            }

            // Get file extension, ex: (*.doc,...)
            info.Extension = dialog.GetSelectedFileType().Substring(1);

            // Get file path
            info.FileName = dialog.GetPathName();

            // Get File name
            info.FileNameExceptPath = dialog.GetFileName();

            info.SaveAndOpen = dialog.GetSaveAndOpen();

            // IsSavePerPage is only set by the HTML export choice in SaveFileDlg_ItemSelected;
            // otherwise it keeps the dialog's own value.
            info.IsSavePerPage = dialog.IsSavePerPage;

            // Get Folder path
            FileInfo fileInfo = new FileInfo(info.FileName);
            // Stored under the folded type, so every per-format save shares the FileSave row's
            // folder and filter index.
            SetFolderPath(type, fileInfo.DirectoryName);

            // Get filter index
            SetFilterIndex(type, dialog.GetFilterIndex());
            info.FilterIndex = dialog.GetFilterIndex();

            return true;
        }
        #endregion

        #region SaveFileDlg_TypeChanged()
        /// <summary>
        /// Runs when the user picks another filter. It sets the visibility and enabled state of the
        /// tool items and the save-and-open checkbox from the selected pattern.
        /// </summary>
        private void SaveFileDlg_TypeChanged(object sender, TypeChangedEventArgs e)
        {
            HwordFileSaveDialog dialog = (HwordFileSaveDialog)sender;
            string selectedExtension = dialog.GetSelectedFileType();

            if (selectedExtension == "*.doc" ||
                selectedExtension == "*.docx" ||
                selectedExtension == "*.hwdt")
            {
                // The password item is visible and enabled for doc, docx and hwdt. It gets neither
                // flag for pdf, and it is visible but not enabled for every other type.
                dialog.SetControlItemState((uint)Ctrl.Tool, (uint)ToolItem.Password, ExplorerStyleFileDlg.CTRL_STATE.CTRL_VISIBLED | ExplorerStyleFileDlg.CTRL_STATE.CTRL_ENABLED);
            }
            else if (selectedExtension == "*.pdf")
            {
                dialog.SetControlItemState((uint)Ctrl.Tool, (uint)ToolItem.Password, ExplorerStyleFileDlg.CTRL_STATE.CTRL_NONE);
            }
            else
            {
                dialog.SetControlItemState((uint)Ctrl.Tool, (uint)ToolItem.Password, ExplorerStyleFileDlg.CTRL_STATE.CTRL_VISIBLED);
            }

            if (selectedExtension == "*.doc" ||
                selectedExtension == "*.docx" ||
                selectedExtension == "*.hwp" ||
                selectedExtension == "*.hwdt" ||
                selectedExtension == "*.pdf" ||
                selectedExtension == "*.html")
            {
                // The setting item is enabled only for the listed types. The pattern "*.htm" is
                // not in this list, so it falls to the visible-only branch.
                dialog.SetControlItemState((uint)Ctrl.Tool, (uint)ToolItem.Setting, ExplorerStyleFileDlg.CTRL_STATE.CTRL_VISIBLED | ExplorerStyleFileDlg.CTRL_STATE.CTRL_ENABLED);
            }
            else
            {
                dialog.SetControlItemState((uint)Ctrl.Tool, (uint)ToolItem.Setting, ExplorerStyleFileDlg.CTRL_STATE.CTRL_VISIBLED);
            }

            if (selectedExtension == "*.pdf")
            {
                // The save-and-open checkbox is offered only while the PDF filter is selected.
                dialog.SetControlState((uint)Ctrl.SaveAndOpen, ExplorerStyleFileDlg.CTRL_STATE.CTRL_ENABLED | ExplorerStyleFileDlg.CTRL_STATE.CTRL_VISIBLED);
            }
            else
            {
                dialog.SetControlState((uint)Ctrl.SaveAndOpen, ExplorerStyleFileDlg.CTRL_STATE.CTRL_NONE);
            }

            // Runs after the extension checks, so a read-only manager clears the password item
            // whatever filter is selected.
            if (IsReadOnly == true)
            {
                dialog.SetControlItemState((int)Ctrl.Tool, (int)ToolItem.Password, TalretecBaseModule.ExplorerStyleFileDlg.CTRL_STATE.CTRL_NONE);
            }
        }
        #endregion

        #region SaveFileDlg_ItemSelected()
        /// <summary>
        /// Handles a click on a Tool menu item. The action depends on the item and on the filter
        /// selected at the time of the click.
        /// </summary>
        private void SaveFileDlg_ItemSelected(object sender, ItemSelectedEventArgs e)
        {
            HwordFileSaveDialog dialog = (HwordFileSaveDialog)sender;
            string fileType = dialog.GetSelectedFileType();

            // Tool - Password
            if (e.ItemID == (uint)ToolItem.Password)
            {
                //Password
                HwordApp.ActorManager.Run("DocPasswordDlg", null);
            }
            // This is a separate if, not else-if, but an ItemID matches at most one ToolItem
            // value, so only one branch runs.
            if (e.ItemID == (uint)ToolItem.Setting)
            {
                if (fileType == "*.pdf")
                {
                    HwordApp.ActorManager.Run("SavePdfSetting", null);
                }
                else if (fileType == "*.html" || fileType == "*.htm")
                {
                    // A modal dialog opens for the export type. On OK, its static IsSavePerPage is
                    // copied onto the save dialog, and PopupSaveDialog reads it back into the
                    // result.
                    var htmlPlusExportTypeDlg = new HtmlPlusExportTypeDlg(HwordApp.Instance.FrameEngine.ControlEngine);
                    var result = ((Talretec.Controls.Views.Dialog)htmlPlusExportTypeDlg).ShowDialog();

                    if (result == true)
                    {
                        dialog.IsSavePerPage = HtmlPlusExportTypeDlg.IsSavePerPage;
                    }
                }
                else
                {
                    //Save Option
                    HwordApp.ActorManager.Run("SaveOptionDlg", null);
                }
            }
        }
        #endregion

        //////////////////////////////////////////////////////////////////////////

        #region IsOpen()
        private bool IsOpen(Type type)
        {
            // The lookup helpers below share one rule: a type missing from the table yields a
            // fixed default (true, false, "", 0 or "") instead of throwing. The setters ignore
            // missing types.
            HwordFileInfo info = null;
            if (!filterItems.TryGetValue(type, out info))
                return true;

            // A missing type defaults to true here, which sends OnPopupDialog to the open dialog.
            return info.IsOpen;
        }
        #endregion

        #region IsMultiSelect()
        private bool IsMultiSelect(Type type)
        {
            HwordFileInfo info = null;
            if (!filterItems.TryGetValue(type, out info))
                return false;

            return info.IsMulti;
        }
        #endregion

        #region GetFilter()
        private string GetFilter(Type type)
        {
            HwordFileInfo info = null;
            if (!filterItems.TryGetValue(type, out info))
                return "";

            return info.Filter;
        }
        #endregion

        #region GetFilterIndex()
        private int GetFilterIndex(Type type)
        {
            HwordFileInfo info = null;
            if (!filterItems.TryGetValue(type, out info))
                return 0;

            return info.FilterIndex;
        }
        #endregion

        #region SetFilterIndex()
        private void SetFilterIndex(Type type, int index)
        {
            HwordFileInfo info = null;
            if (!filterItems.TryGetValue(type, out info))
                return;

            // Remembers the index the dialog returned; the next popup of this type passes it back
            // to SetFilterIndex.
            info.FilterIndex = index;
        }
        #endregion

        #region GetFolderPath()
        public string GetFolderPath(Type type)
        {
            HwordFileInfo info = null;
            if (!filterItems.TryGetValue(type, out info))
                return "";

            return info.FolderPath;
        }
        #endregion

        #region SetFolderPath()
        public void SetFolderPath(Type type, string path)
        {
            HwordFileInfo info = null;
            if (!filterItems.TryGetValue(type, out info))
                return;

            info.FolderPath = path;
        }
        #endregion

        #region GetTitle()
        private string GetTitle(Type type)
        {
            HwordFileInfo info = null;
            if (!filterItems.TryGetValue(type, out info))
                return "";

            return info.Title;
        }
        #endregion

        #region InitFilterItem()
        private void InitFilterItem()
        {
            // Image rows start in the user's Pictures folder. Every other row passes an empty
            // folder, which HwordFileInfo turns into Documents.
            string imagePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures);

            // Common File
            filterItems.Add(Type.FileOpen, new HwordFileInfo("", "IDS_OPEN_FILE_FILTER", 2, false, "", true, true, true));
            filterItems.Add(Type.InsertFile, new HwordFileInfo("", "IDS_INSERT_FILE_FILTER", 1, false, "", true, false, true));
            filterItems.Add(Type.FileOpenPdf, new HwordFileInfo("", "IDS_PDF_FILTER", 1, false, "IDS_ConvertPDFToOffice", true, true, true));
            filterItems.Add(Type.FileSavePDF, new HwordFileInfo("", "IDS_PDF_FILTER", 0, false, "IDS_SaveAsPDFDlg", false, false, false));
            filterItems.Add(Type.FileSaveBlock, new HwordFileInfo("", "IDS_SAVE_FILE_FILTER_BLOCK", 2, false, "IDS_SaveBlockDlg", false, false, false));

            // Open file
            filterItems.Add(Type.Image, new HwordFileInfo(imagePath, "IDS_OPEN_FILE_IMGFILTER", 1, false, "IDS_OpenImageTitle", true, true, false));
            filterItems.Add(Type.ChangeImage, new HwordFileInfo(imagePath, "IDS_OPEN_FILE_IMGFILTER", 1, false, "IDS_UNDO_CHANGE_PICTURE", true, true, false));
            // NewDocument is a save-style dialog (isOpen false); PopupSaveDialog relabels its OK
            // button for this type.
            filterItems.Add(Type.NewDocument, new HwordFileInfo("", "IDS_SAVE_FILE_FILTER_WORD", 3, false, "IDS_MakeNewDocument", false, false, false));

            filterItems.Add(Type.FileOpenMailmerge, new HwordFileInfo("", "IDS_OPEN_FILE_FILTER_MAILMERGE", 2, false, "", true, true, true));
            filterItems.Add(Type.FileConvertBetweenFileAndJson, new HwordFileInfo("", "IDS_OPEN_FILE_FILTER", 2, false, "", true, false, false));

            // Spell
            filterItems.Add(Type.OpenSubDic, new HwordFileInfo("", "IDS_SpellSubDicFilter", 2, false, "IDS_ImportSubDic", true, false, false));
            filterItems.Add(Type.OpenUserDic, new HwordFileInfo("", "IDS_SpellUserDicFilter", 2, false, "IDS_LoadCustomDic", true, false, false));
            filterItems.Add(Type.SaveUserDic, new HwordFileInfo("", "IDS_SpellUserDicFilter", 1, false, "IDS_SaveCustomDic", false, false, false));

            // Hyperlink
            filterItems.Add(Type.OpenHyperlink, new HwordFileInfo("", "IDS_OPEN_FILE_FILTER", 0, false, "IDS_Browse", true, false, false));

            //////////////////////////////////////////////////////////////////////////
            filterItems.Add(Type.FileSaveDOC, new HwordFileInfo(string.Empty, "IDS_SAVE_FILE_FILTER", 1, false, "IDS_SaveAsDlg", false, false, false));
            // The per-format save rows share one filter and differ only in starting index.
            // PopupSaveDialog reads the FileSave row after folding, and picks the real entry by
            // searching for the extension.
            filterItems.Add(Type.FileSave, new HwordFileInfo(string.Empty, "IDS_SAVE_FILE_FILTER", 2, false, "IDS_SaveAsDlg", false, false, false));
            filterItems.Add(Type.FileSaveHWDT, new HwordFileInfo(string.Empty, "IDS_SAVE_FILE_FILTER", 3, false, "IDS_SaveAsDlg", false, false, false));
            filterItems.Add(Type.FileSaveHWP, new HwordFileInfo(string.Empty, "IDS_SAVE_FILE_FILTER", 4, false, "IDS_SaveAsDlg", false, false, false));

            filterItems.Add(Type.FileSaveTXT, new HwordFileInfo(string.Empty, "IDS_SAVE_FILE_FILTER", 5, false, "IDS_SaveAsDlg", false, false, false));
            filterItems.Add(Type.FileSaveODT, new HwordFileInfo(string.Empty, "IDS_SAVE_FILE_FILTER", 7, false, "IDS_SaveAsDlg", false, false, false));
            filterItems.Add(Type.FileSaveHTM, new HwordFileInfo(string.Empty, "IDS_SAVE_FILE_FILTER", 8, false, "IDS_SaveAsDlg", false, false, false));
            filterItems.Add(Type.FileSaveHTML, new HwordFileInfo(string.Empty, "IDS_SAVE_FILE_FILTER", 9, false, "IDS_SaveAsDlg", false, false, false));


            //////////////////////////////////////////////////////////////////////////
        }
        #endregion

        #region GetClonePathName()
        /// <summary>
        /// Copies the file to the first free name of the form "&lt;dir&gt;/&lt;header&gt; (n) -
        /// &lt;name&gt;", trying n = 1, 2, … For example, if "a.docx" and its "(1)" copy already
        /// exist, the copy becomes "(2) - a.docx". Returns the new path.
        /// </summary>
        public string GetClonePathName(string fileName)
        {
            string pathName = "";
            FileInfo orgFileInfo = new FileInfo(fileName);

            string cloneFileHeader = HwordApp.StringManager.GetString("IDS_CloneFileHeader");
            int nTry = 1;
            do
            {
                StringBuilder clonePath = new StringBuilder();
                // The parts are joined with '/' and not Path.Combine.
                clonePath.AppendFormat("{0}/{1} ({2}) - {3}", orgFileInfo.DirectoryName, cloneFileHeader, nTry++, orgFileInfo.Name);

                pathName = clonePath.ToString();

                FileInfo fileInfo = new FileInfo(pathName);
                // The loop ends only when a candidate name does not exist yet, so an existing file
                // is not overwritten by CopyTo.
                if (!fileInfo.Exists)
                    break;
            } while (true);

            orgFileInfo.CopyTo(pathName);

            return pathName;
        }
        #endregion
    }
}
