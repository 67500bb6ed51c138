/*
 * Adjusts the shared open/save file dialog: the file type defaults to index 1, HWP filters are
 * removed from the filter list, and in save mode the password and save-option buttons are shown.
 * Each change of file type enables those buttons according to the selected extension. The buttons
 * open other dialogs by name through the actor manager, and which one opens depends on the
 * extension.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using System;

namespace Hword.Dlg
{
    public class NetfficeFileDlg : CommonNetfficeFileDlg
    {
        public NetfficeFileDlg(Engine engine, NetfficeDlgType type) : base(engine, type)
        {
            // Set in the constructor, so OnInit can select this index.
            defaultFileTypeIndex = 1;
        }

        public override void OnInit()
        {
            base.OnInit();

            SetFileTypeComboSelectedIndex(defaultFileTypeIndex);

            if (netfficeType == NetfficeDlgType.FileSave)
            {
                this.passwordButton.Visibility = AttrType.Visibility.Restore;
                this.saveOptionButton.Visibility = AttrType.Visibility.Restore;
            }
        }

        public override void AddFilter(string filter)
        {
            // HWP entries are removed before the base dialog builds its filter list.
            string onlyOfficeFilters = HwordUtil.RemoveHwpFilter(filter);
            base.AddFilter(onlyOfficeFilters);
        }

        public override void OnSelectionChangedFileTypeCombo(object sender, EventArgs e)
        {
            OnChangedFileTypeComboIndex();
        }

        /// <summary>
        /// The selected combo index looks up the extension in the supported-extension list, so both
        /// lists must line up. .doc, .docx and .hwdt enable both buttons. .hwp, .pdf and .html
        /// enable only the save options. Any other extension, including .htm, enables neither.
        /// </summary>
        public override void OnChangedFileTypeComboIndex()
        {
            if (netfficeType == NetfficeDlgType.FileSave)
            {
                int itemIndex = GetFileTypeComboSelectedIndex();
                string itemExtension = GetSupportedExtList()[itemIndex];
                string itemTypeName = GetSelectedFilterTypeName();

                bool enablePassword = false;
                bool enableSaveOption = false;

                if (itemExtension.Equals(".doc") || itemExtension.Equals(".docx") || itemExtension.Equals(".hwdt"))
                {
                    enablePassword = true;
                    enableSaveOption = true;
                }
                else if (itemExtension.Equals(".hwp") || itemExtension.Equals(".pdf") || itemExtension.Equals(".html"))
                {
                    enablePassword = false;
                    enableSaveOption = true;
                }
                else
                {
                    enablePassword = false;
                    enableSaveOption = false;
                }

                if (this.passwordButton != null)
                {
                    // The password button also stays disabled while IsRootDir is true.
                    this.passwordButton.IsEnabled = !IsRootDir && enablePassword;
                }

                if (this.saveOptionButton != null)
                {
                    this.saveOptionButton.IsEnabled = enableSaveOption;
                }
            }
        }

        /// <summary>
        /// Opens the document password dialog whatever the selected extension.
        /// </summary>
        public override void OnPasswordButton()
        {
            int itemIndex = GetFileTypeComboSelectedIndex();
            string itemExtension = GetSupportedExtList()[itemIndex];

            HwordApp.ActorManager.Run("DocPasswordDlg", null);
        }

        /// <summary>
        /// .pdf opens the PDF settings and .html or .htm does nothing. Every other extension opens
        /// the general save options.
        /// </summary>
        public override void OnSaveOptionButton()
        {
            int itemIndex = GetFileTypeComboSelectedIndex();
            string itemExtension = GetSupportedExtList()[itemIndex];

            if (itemExtension == ".pdf")
            {
                HwordApp.ActorManager.Run("SavePdfSetting", null);
            }
            else if (itemExtension == ".html" || itemExtension == ".htm")
            {
            }
            else
            {
                HwordApp.ActorManager.Run("SaveOptionDlg", null);
            }
        }
    }
}
