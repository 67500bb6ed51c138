/*
 * Dialog that asks for a new caption label. OK starts disabled and is enabled only while the
 * caption edit holds text. GetLabel returns that text, or null when the edit is empty or missing.
 */
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;

namespace Hword.Dlg
{
    public class InsertCaptionNewLabelDlg : ParameterSetDlg
    {
        public InsertCaptionNewLabelDlg(Engine engine) :
            base(engine, "hword_insert_caption_new_label_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            InitComponent();
        }

        /// <summary>
        /// Returns null rather than an empty string, so callers can detect "no label" with a null
        /// check.
        /// </summary>
        public string GetLabel()
        {
            string label = null;
            var edit = Find("IDC_EDIT_Caption") as Edit;
            if (edit != null && edit.Text.Length > 0)
                label = edit.Text;
            return label;
        }

        private void InitComponent()
        {
            Edit captionEdit = Find("IDC_EDIT_Caption") as Edit;
            if (captionEdit != null)
            {
                captionEdit.TextChanged += CaptionEdit_TextChanged;
            }

            DialogButton btnOK = Find("IDC_Ok") as DialogButton;
            if(btnOK != null)
            {
                // Starts disabled so an empty label cannot be confirmed before anything is typed.
                btnOK.IsEnabled = false;
            }
        }

        void CaptionEdit_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            Edit captionEdit = sender as Edit;
            DialogButton btnOK = Find("IDC_Ok") as DialogButton;
            if(btnOK != null)
            {
               // Re-evaluated on every text change, so deleting all the text disables OK again.
               btnOK.IsEnabled = captionEdit != null && captionEdit.Text.Length > 0;
            }
        }
    }
}
