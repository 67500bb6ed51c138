using System;
using System.Collections.Generic;
using Talretec.Controls.Widgets;
using TalretecOfficeModule;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Open/save dialog of the Netffice drive: a file name, a file type combo filled from the
    /// filters ("description|*.ext;*.ext2|…"), and, for saving, the password and save-option
    /// buttons that each program enables per file type. It can only be used while the drive has a
    /// session (IsUsable); the chosen path is the drive folder plus the file name.
    /// </summary>
    public class CommonNetfficeFileDlg : ParameterSetDlg
    {
        public enum NetfficeDlgType
        {
            Open = 0,
            Save = 1,

            OPEN = Open,
            NETFFICE_OPEN = Open,

            SAVE = Save,
            NETFFICE_SAVE = Save,
            FileSave = Save,
            SaveFileDlg = Save,
            netfficefile_type_save = Save,
            EXPorIMP = Save
        }

        private sealed class Filter
        {
            public string Name;
            public string Ext;
        }

        private readonly List<Filter> filters = new List<Filter>();
        private readonly NetfficeUtilProxy netffice = new NetfficeUtilProxy();
        private Combo fileTypeCombo;
        private Edit fileNameEdit;
        private string defaultFileName;
        private string defaultExt;
        private string folderPath;
        private string pathName;
        private bool disposed;

        /// <summary>
        /// The file type the combo starts on.
        /// </summary>
        public int defaultFileTypeIndex;

        protected NetfficeDlgType netfficeType;

        protected Button passwordButton;

        protected Button saveOptionButton;

        /// <summary>
        /// Whether the dialog is at the drive's root folder, where documents cannot be protected.
        /// </summary>
        protected bool IsRootDir { get; set; }

        public CommonNetfficeFileDlg(Talretec.Controls.Engine engine, NetfficeDlgType type)
            : base(engine, "common_netffice_file_dlg.xml")
        {
            netfficeType = type;
            IsRootDir = true;
        }

        /// <summary>
        /// Whether the drive can be browsed: its module loads and a session is open.
        /// </summary>
        public bool IsUsable()
        {
            return netffice.IsUsable() && netffice.InitProtocolModule() && netffice.IsSessionValid() == 1;
        }

        /// <summary>
        /// Adds the pairs of a filter string ("Word document|*.docx;*.doc|PDF|*.pdf") as file types.
        /// </summary>
        public virtual void AddFilter(string filter)
        {
            if (string.IsNullOrEmpty(filter))
            {
                return;
            }

            string[] parts = filter.Split('|');
            for (int i = 0; i + 1 < parts.Length; i += 2)
            {
                string pattern = parts[i + 1].Split(';')[0].Trim();
                string ext = pattern.StartsWith("*") ? pattern.Substring(1) : pattern;
                filters.Add(new Filter { Name = parts[i], Ext = ext == ".*" ? string.Empty : ext });
            }
        }

        public void SetDefaultFileName(string fileName)
        {
            defaultFileName = fileName;
        }

        /// <summary>
        /// The extension given to a chosen name that has none.
        /// </summary>
        public void SetDefaultExt(string ext)
        {
            defaultExt = ext;
        }

        /// <summary>
        /// The drive path of the chosen file after OK.
        /// </summary>
        public string GetPathName()
        {
            return pathName;
        }

        /// <summary>
        /// The extension (".docx") of each file type, in combo order; empty for "all files".
        /// </summary>
        protected List<string> GetSupportedExtList()
        {
            return filters.ConvertAll(f => f.Ext);
        }

        protected string GetSelectedFilterTypeName()
        {
            int index = GetFileTypeComboSelectedIndex();
            return index >= 0 && index < filters.Count ? filters[index].Name : string.Empty;
        }

        protected int GetFileTypeComboSelectedIndex()
        {
            return fileTypeCombo == null ? defaultFileTypeIndex : fileTypeCombo.SelectedIndex;
        }

        protected void SetFileTypeComboSelectedIndex(int index)
        {
            if (fileTypeCombo != null && index >= 0 && index < filters.Count)
            {
                fileTypeCombo.SelectedIndex = index;
            }
        }

        /// <summary>
        /// Fills the widgets once the layout is loaded; the password and save-option buttons stay
        /// hidden unless a save dialog shows them.
        /// </summary>
        public virtual void OnInit()
        {
            fileTypeCombo = Find("IDC_FileTypeCombo", true) as Combo;
            fileNameEdit = Find("IDC_FileName", true) as Edit;
            passwordButton = Find("IDC_Password", true) as Button;
            saveOptionButton = Find("IDC_SaveOption", true) as Button;

            if (fileTypeCombo != null)
            {
                fileTypeCombo.Clear();
                foreach (Filter filter in filters)
                {
                    fileTypeCombo.Add(new Talretec.Controls.Data(filter.Name));
                }
                fileTypeCombo.Commanding += OnSelectionChangedFileTypeCombo;
            }

            if (fileNameEdit != null && defaultFileName != null)
            {
                fileNameEdit.Text = defaultFileName;
            }

            if (passwordButton != null)
            {
                passwordButton.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
                passwordButton.Commanding += (sender, e) => OnPasswordButton();
            }

            if (saveOptionButton != null)
            {
                saveOptionButton.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
                saveOptionButton.Commanding += (sender, e) => OnSaveOptionButton();
            }

            folderPath = GetRootPath();
        }

        /// <summary>
        /// The folder the dialog opens on: the Netffice drive's root.
        /// </summary>
        protected virtual string GetRootPath()
        {
            return netffice.GetNetfficeDriveUrl();
        }

        public virtual void OnSelectionChangedFileTypeCombo(object sender, EventArgs e)
        {
        }

        public virtual void OnChangedFileTypeComboIndex()
        {
        }

        public virtual void OnPasswordButton()
        {
        }

        public virtual void OnSaveOptionButton()
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            OnInit();
            OnChangedFileTypeComboIndex();
        }

        protected override void OnOK()
        {
            string name = fileNameEdit == null ? defaultFileName : fileNameEdit.Text;
            if (string.IsNullOrEmpty(name))
            {
                return;
            }

            if (string.IsNullOrEmpty(System.IO.Path.GetExtension(name)))
            {
                int index = GetFileTypeComboSelectedIndex();
                string ext = index >= 0 && index < filters.Count && filters[index].Ext.Length > 0 ? filters[index].Ext : defaultExt;
                name += ext ?? string.Empty;
            }

            pathName = string.IsNullOrEmpty(folderPath) ? name : folderPath.TrimEnd('/') + "/" + name;
            base.OnOK();
        }

        protected override void Dispose(bool disposing)
        {
            if (!disposed && disposing)
            {
                disposed = true;
                netffice.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
