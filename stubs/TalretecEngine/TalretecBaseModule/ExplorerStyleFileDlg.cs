// Stand-in for the engine's explorer-style file dialog (TalretecBaseModule): the system open/save dialog, with the custom controls kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace TalretecBaseModule
{
    /// <summary>
    /// The string source the engine's dialogs take their labels from; the framework hands itself in.
    /// </summary>
    public interface IStringSiteCli
    {
    }

    public delegate void TypeChangedHandler(object sender, TypeChangedEventArgs e);

    public delegate void ItemSelectedHandler(object sender, ItemSelectedEventArgs e);

    public delegate void CheckChangedHandler(object sender, CheckChangedEventArgs e);

    public delegate void FileSelectionChangeHandler(object sender, FileSelectionChangeEventArgs e);

    public delegate void FileOkClickHandler(object sender, FileOkClickEventArgs e);

    public class TypeChangedEventArgs : EventArgs
    {
    }

    public class ItemSelectedEventArgs : EventArgs
    {
        public ItemSelectedEventArgs(uint ctrlID, uint itemID)
        {
            CtrlID = ctrlID;
            ItemID = itemID;
        }

        public uint CtrlID { get; private set; }

        public uint ItemID { get; private set; }
    }

    public class CheckChangedEventArgs : EventArgs
    {
        public CheckChangedEventArgs(uint ctrlID, bool isChecked)
        {
            CtrlID = ctrlID;
            Checked = isChecked;
        }

        public uint CtrlID { get; private set; }

        public bool Checked { get; private set; }
    }

    public class FileSelectionChangeEventArgs : EventArgs
    {
        public FileSelectionChangeEventArgs(string filePath)
        {
            FilePath = filePath;
        }

        public string FilePath { get; private set; }
    }

    public class FileOkClickEventArgs : EventArgs
    {
        /// <summary>
        /// Whether the chosen file is accepted; a handler sets it to false to keep the dialog open.
        /// </summary>
        public bool IsOk { get; set; }
    }

    /// <summary>
    /// Open or save dialog. The system dialog does the choosing; the controls the program adds
    /// (checks, menus, edit boxes) and their states are kept here and read back by id. Filters are
    /// "description|pattern|description|pattern", and filter indexes count from 1.
    /// </summary>
    public class ExplorerStyleFileDlg : IDisposable
    {
        public enum DIALOG_TYPE
        {
            DIALOG_OPEN = 0,
            DIALOG_SAVE = 1,
            FILE_OPEN = DIALOG_OPEN,
            SAVE = DIALOG_SAVE
        }

        /// <summary>
        /// State of a custom control: hidden (none), visible, enabled, or both.
        /// </summary>
        [Flags]
        public enum CTRL_STATE
        {
            CTRL_NONE = 0,
            CTRL_ENABLED = 1,
            CTRL_VISIBLED = 2,
            ENABLE = CTRL_ENABLED | CTRL_VISIBLED,
            ENABLED = ENABLE,
            DISABLE = CTRL_VISIBLED,
            DISABLED = DISABLE,
            UNAVAILABLE = CTRL_NONE
        }

        private readonly DIALOG_TYPE dialogType;
        private readonly Dictionary<uint, CTRL_STATE> controlStates = new Dictionary<uint, CTRL_STATE>();
        private readonly Dictionary<uint, string> controlLabels = new Dictionary<uint, string>();
        private readonly Dictionary<uint, bool> checks = new Dictionary<uint, bool>();
        private readonly Dictionary<uint, string> editTexts = new Dictionary<uint, string>();
        private readonly Dictionary<ulong, CTRL_STATE> itemStates = new Dictionary<ulong, CTRL_STATE>();
        private string title;
        private string filter = string.Empty;
        private int filterIndex = 1;
        private string folder;
        private string fileName;
        private string defaultExtension;
        private string okButtonLabel;
        private bool allowMultiSelect;
        private bool useMruFolder;
        private bool openDropDown;
        private uint prominentControl;
        private string[] chosenFiles = new string[0];

        /// <summary>
        /// In this stub the string site is ignored, and labels are only stored as passed in.
        /// </summary>
        public ExplorerStyleFileDlg(DIALOG_TYPE dialogType, IStringSiteCli stringSite)
        {
            this.dialogType = dialogType;
        }

        public event TypeChangedHandler TypeChanged;

        /// <summary>
        /// In this stub neither ItemSelected nor CheckChanged is ever raised, so their handlers
        /// never run; only TypeChanged, FileSelectionChange and FileOkClick fire, all from
        /// ShowDialog.
        /// </summary>
        public event ItemSelectedHandler ItemSelected;

        public event CheckChangedHandler CheckChanged;

        public event FileSelectionChangeHandler FileSelectionChange;

        public event FileOkClickHandler FileOkClick;

        public void SetTitle(string title)
        {
            this.title = title;
        }

        public void SetFilter(string filter)
        {
            this.filter = filter ?? string.Empty;
        }

        public void SetFilterIndex(int index)
        {
            filterIndex = index;
        }

        /// <summary>
        /// The current filter, counted from 1.
        /// </summary>
        public int GetFilterIndex()
        {
            return filterIndex;
        }

        /// <summary>
        /// The position, counted from 0, of the first filter whose pattern list holds
        /// <paramref name="pattern"/>: as one whole pattern when <paramref name="wholePattern"/>,
        /// else anywhere in the list; -1 when none does.
        /// </summary>
        public int GetFilterIndex(string pattern, bool wholePattern)
        {
            string[] patterns = FilterPatterns();
            for (int i = 0; i < patterns.Length; i++)
            {
                if (wholePattern)
                {
                    foreach (string one in patterns[i].Split(';'))
                    {
                        if (string.Equals(one.Trim(), pattern, StringComparison.OrdinalIgnoreCase))
                        {
                            return i;
                        }
                    }
                }
                else if (patterns[i].IndexOf(pattern, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// The pattern of the current filter, such as "*.docx"; empty when there is none.
        /// </summary>
        public string GetSelectedFileType()
        {
            string[] patterns = FilterPatterns();
            int index = filterIndex - 1;
            return index >= 0 && index < patterns.Length ? patterns[index] : string.Empty;
        }

        public void SetFolder(string folder)
        {
            this.folder = folder;
        }

        public string GetFolder()
        {
            return folder;
        }

        public void SetMRUFolder(bool useMruFolder)
        {
            this.useMruFolder = useMruFolder;
        }

        public void SetFileName(string fileName)
        {
            this.fileName = fileName;
        }

        public void SetDefaultExtension(string extension)
        {
            defaultExtension = extension;
        }

        public void SetAllowMultiSelect(bool allow)
        {
            allowMultiSelect = allow;
        }

        public void SetOkButtonLabel(string label)
        {
            okButtonLabel = label;
        }

        public void EnableOpenDropDown()
        {
            openDropDown = true;
        }

        public void AddMenu(long ctrlID, string label)
        {
            AddControl(ctrlID, label);
        }

        /// <summary>
        /// In this stub the item's label is ignored; only its state is kept, starting as ENABLE.
        /// </summary>
        public void AddControlItem(long ctrlID, long itemID, string label)
        {
            itemStates[ItemKey(ctrlID, itemID)] = CTRL_STATE.ENABLE;
        }

        public void SetControlItemState(long ctrlID, long itemID, CTRL_STATE state)
        {
            itemStates[ItemKey(ctrlID, itemID)] = state;
        }

        public void AddCheck(long ctrlID, string label, bool isChecked)
        {
            AddControl(ctrlID, label);
            checks[(uint)ctrlID] = isChecked;
        }

        /// <summary>
        /// In this stub the user has no way to toggle a check, so this always gives the value
        /// passed to AddCheck, or false for an id never added.
        /// </summary>
        public bool GetCheckButtonState(long ctrlID)
        {
            bool isChecked;
            return checks.TryGetValue((uint)ctrlID, out isChecked) && isChecked;
        }

        public void AddEditBox(long ctrlID, string text)
        {
            AddControl(ctrlID, null);
            editTexts[(uint)ctrlID] = text ?? string.Empty;
        }

        public string GetEditBoxText(long ctrlID)
        {
            string text;
            return editTexts.TryGetValue((uint)ctrlID, out text) ? text : string.Empty;
        }

        public void StartVisualGroup(long ctrlID, string label)
        {
            AddControl(ctrlID, label);
        }

        public void EndVisualGroup()
        {
        }

        public void MakeProminent(long ctrlID)
        {
            prominentControl = (uint)ctrlID;
        }

        public void SetControlState(long ctrlID, CTRL_STATE state)
        {
            controlStates[(uint)ctrlID] = state;
        }

        /// <summary>
        /// The control's state; a control never added is CTRL_NONE.
        /// </summary>
        public CTRL_STATE GetControlState(long ctrlID)
        {
            CTRL_STATE state;
            return controlStates.TryGetValue((uint)ctrlID, out state) ? state : CTRL_STATE.CTRL_NONE;
        }

        /// <summary>
        /// In this stub this is fixed at false, whatever happens in the dialog; GetOpenAsCopyPref
        /// below does the same.
        /// </summary>
        public bool GetReadOnlyPref()
        {
            return false;
        }

        public bool GetOpenAsCopyPref()
        {
            return false;
        }

        public int GetPathCount()
        {
            return chosenFiles.Length;
        }

        public string GetPathName()
        {
            return GetPathName(0);
        }

        public string GetPathName(int index)
        {
            return index >= 0 && index < chosenFiles.Length ? chosenFiles[index] : string.Empty;
        }

        public string GetFileName()
        {
            return GetFileName(0);
        }

        public string GetFileName(int index)
        {
            string path = GetPathName(index);
            return path.Length == 0 ? (fileName ?? string.Empty) : Path.GetFileName(path);
        }

        /// <summary>
        /// Shows the system dialog over <paramref name="owner"/>; true when a file was chosen and
        /// every FileOkClick handler accepted it.
        /// </summary>
        public bool ShowDialog(IntPtr owner)
        {
            OnTypeChanged();
            // In this stub only the title, filter, filter index, folder, file name, default
            // extension and multi-select reach the system dialog. The OK button label, the open
            // drop-down, the prominent control and the custom controls and items are kept in
            // memory and never shown.
            using (FileDialog dialog = dialogType == DIALOG_TYPE.DIALOG_SAVE ? (FileDialog)new SaveFileDialog() : new OpenFileDialog())
            {
                dialog.Title = title;
                dialog.Filter = filter;
                dialog.FilterIndex = filterIndex;
                dialog.InitialDirectory = useMruFolder ? null : folder;
                dialog.FileName = fileName;
                dialog.DefaultExt = defaultExtension;
                dialog.AddExtension = !string.IsNullOrEmpty(defaultExtension);
                OpenFileDialog open = dialog as OpenFileDialog;
                if (open != null)
                {
                    open.Multiselect = allowMultiSelect;
                }
                dialog.FileOk += (sender, e) =>
                {
                    filterIndex = dialog.FilterIndex;
                    FileSelectionChangeHandler selectionChange = FileSelectionChange;
                    if (selectionChange != null)
                    {
                        selectionChange(this, new FileSelectionChangeEventArgs(dialog.FileName));
                    }
                    chosenFiles = dialog.FileNames;
                    FileOkClickHandler fileOk = FileOkClick;
                    if (fileOk != null)
                    {
                        FileOkClickEventArgs args = new FileOkClickEventArgs { IsOk = true };
                        fileOk(this, args);
                        e.Cancel = !args.IsOk;
                    }
                };
                NativeWindow ownerWindow = new NativeWindow();
                if (owner != IntPtr.Zero)
                {
                    ownerWindow.AssignHandle(owner);
                }
                try
                {
                    if (dialog.ShowDialog(ownerWindow) != DialogResult.OK)
                    {
                        chosenFiles = new string[0];
                        return false;
                    }
                }
                finally
                {
                    if (owner != IntPtr.Zero)
                    {
                        ownerWindow.ReleaseHandle();
                    }
                }
                chosenFiles = dialog.FileNames;
                filterIndex = dialog.FilterIndex;
                folder = Path.GetDirectoryName(dialog.FileName);
                return true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                TypeChanged = null;
                ItemSelected = null;
                CheckChanged = null;
                FileSelectionChange = null;
                FileOkClick = null;
            }
        }

        private void OnTypeChanged()
        {
            TypeChangedHandler handler = TypeChanged;
            if (handler != null)
            {
                handler(this, new TypeChangedEventArgs());
            }
        }

        private void AddControl(long ctrlID, string label)
        {
            controlLabels[(uint)ctrlID] = label;
            controlStates[(uint)ctrlID] = CTRL_STATE.ENABLE;
        }

        private static ulong ItemKey(long ctrlID, long itemID)
        {
            return ((ulong)(uint)ctrlID << 32) | (uint)itemID;
        }

        private string[] FilterPatterns()
        {
            string[] parts = filter.Split('|');
            List<string> patterns = new List<string>();
            for (int i = 1; i < parts.Length; i += 2)
            {
                patterns.Add(parts[i]);
            }
            return patterns.ToArray();
        }
    }
}
