/*
 * Dialog for choosing a file path, backed by a parameter set and laid out by
 * hword_insert_file_dlg.xml. After base initialization it focuses the path edit and wires the edit
 * and the browse button. Each text change and each browse result re-checks the path, so the OK
 * button is enabled only while the path names an existing file.
 */
using Talretec.Controls.Widgets;
using Talretec.Controls;
using Talretec.Office.Dlg;
using System.IO;
using Talretec.Controls.Views;
using System;

namespace Hword.Dlg
{
    public class InsertFileDlg : ParameterSetDlg
    {
        public enum SetId : int
        {
            Main = 0
        }

        public enum ItemId : int
        {
            None = -1,
            IDC_Object_FilePath = 0,
            ID_TempPath = 1
        }

        public InsertFileDlg(Engine engine)
            : base(engine, "hword_insert_file_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            InitComponent();
            UpdateEnable();
        }

        private void InitComponent()
        {
            Edit edit = Find("IDC_EDIT_Object_FilePath", true) as Edit;
            if (edit != null)
            {
                edit.Focus();
                edit.TextChanged += PathEdit_TextChanged;
            }

            Button button = Find("IDC_BUTTON_Browse", true) as Button;
            if (button != null)
            {
                button.Commanding += BrowseButton_Commanding;
            }
        }

        private void UpdateEnable()
        {
            DialogButton ok = Find("IDC_Ok", true) as DialogButton;
            if (ok != null)
            {
                Edit edit = Find("IDC_EDIT_Object_FilePath", true) as Edit;
                if (edit != null)
                {
                    // File.Exists returns false for empty text, directories and malformed paths,
                    // so all of these leave OK disabled.
                    ok.IsEnabled = File.Exists(edit.Text);
                }
            }
        }

        private void PathEdit_TextChanged(object sender, EventArgs e)
        {
            UpdateEnable();
        }

        private void BrowseButton_Commanding(object sender, EventArgs e)
        {
            HwordFileDialogManager.HwordFileDialogInfo dlgInfo = null;
            // Nothing changes unless the popup reports success with non-null info.
            if (HwordFileDialogManager.Instance.OnPopupDialog(HwordFileDialogManager.Type.InsertFile, "", "", out dlgInfo, GetHandle()))
            {
                if (dlgInfo == null)
                {
                    return;
                }

                // Only the first selected file is used, and both the edit and IDC_Object_FilePath
                // in the set receive it.
                string inputPath = dlgInfo.FileNames[0];
                
                Edit edit = Find("IDC_EDIT_Object_FilePath", true) as Edit;
                if (edit != null)
                {
                    edit.Text = inputPath;
                    this.Set.SetString((int)ItemId.IDC_Object_FilePath, inputPath);
                }

                // Called explicitly so OK reflects the new path even if setting Text raises no
                // change event.
                UpdateEnable();
            }
        }
    }
}
