/*
 * Asks the user for a new skin name in a dialog built from a layout file. OnInitDialog finds the
 * name edit and the explanation label, pre-fills any FileName set by the caller and subscribes to
 * the edit's Commanding event, which keeps FileName in step with the text. Validation then rejects
 * a name that already appears in FileNameCombo, and Dispose removes the subscription.
 */
using System;
using System.Windows;
using System.Windows.Ink;

using Talretec.Controls;
using Talretec.Controls.Views;
using Widgets = Talretec.Controls.Widgets;

namespace Talretec.Frame.Dlg
{
    public class AddSkinDlg : Dialog
    {
        #region private member valiable
        private Widgets.Edit fileNameEdit;
        private Widgets.Label explainText;

        private bool disposed = false;
        #endregion

        #region public property

        public string ExplainText { get; set; }

        /// <summary>
        /// Must be set before validation, since a null combo makes every entered name invalid.
        /// </summary>
        public Widgets.Combo FileNameCombo { get; set; }

        public string FileName { get; set; }

        #endregion

        #region constructor

        public AddSkinDlg(Engine engine)
          : base(engine, "common_add_skin_dlg.xml")
        {
        }
        #endregion

        #region public method

        #endregion

        #region protected method

        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            // The event is unhooked only on an explicit Dispose; the disposed flag turns repeat
            // calls into no-ops.
            if (disposing)
            {
                UnregisterEvent();
            }


            base.Dispose(disposing);

            disposed = true;
        }
        #endregion

        #region private method
        private void UnregisterEvent()
        {
            fileNameEdit.Commanding -= new EventHandler(fileNameEdit_Commanding);
        }
        #endregion

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            fileNameEdit = (Widgets.Edit)Find("IDC_FileName", true);
            if (fileNameEdit != null)
            {
                if (FileName != null)
                {
                    fileNameEdit.Text = FileName;
                    // Selecting the pre-filled name lets the user replace it simply by typing.
                    fileNameEdit.SelectAll();
                }

                fileNameEdit.Commanding += new EventHandler(fileNameEdit_Commanding);
            }

            explainText = (Widgets.Label)Find("IDC_ExplainText", true);
            if (ExplainText != null)
            {
                explainText.Caption = ExplainText;
            }
        }

        private void fileNameEdit_Commanding(object sender, EventArgs e)
        {
            // The edit raises Commanding on Enter and when it loses focus, both before OK runs, so
            // FileName is current when OK is pressed.
            FileName = fileNameEdit.Text;
        }

        protected override bool OnCheckValidateValue()
        {
            // The comparison is ordinal and case-sensitive: with captions Blue and Dark, typing
            // Dark fails and shows the duplicate message, while dark passes. Each combo item must
            // be a Data, or the cast in the loop throws.
            if (fileNameEdit.Text != null && FileNameCombo != null)
            {
                foreach (Talretec.Controls.Data data in FileNameCombo.ItemsSource)
                {
                    if (fileNameEdit.Text.Equals(data.Caption))
                    {
                        explainText.Caption = Engine.StringManager.GetString("IDS_DuplicationName", false);
                        return false;
                    }
                }
                return true;
            }

            return false;
        }

        protected override void OnOK()
        {
            base.OnOK();
        }

        protected override void OnCancel()
        {
            base.OnCancel();
        }
    }
}
