/*
 * A dialog that edits one name, with its layout loaded from common_userconfig_rename_dlg.xml. A
 * caller sets Name before the dialog initializes to pre-fill the edit box. Each Commanding event
 * from the edit box copies its text back into Name, so Name holds the last committed text.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation;
using System;

namespace Talretec.Frame.Dlg
{
    public sealed class UserConfigRenameDlg : Dialog
    {
        private Edit nameEdit = null;

        private bool disposed = false;

        public string Name { get; set; }

        public UserConfigRenameDlg(Engine engine)
            : base(engine, "common_userconfig_rename_dlg.xml")
        {
        }
        protected override void Dispose(bool disposing)
        {
            // A repeated Dispose call returns here, so the handler is not detached twice.
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                UnregisterEvent();
                nameEdit = null;
                Name = null;
            }

            base.Dispose(disposing);
            disposed = true;
        }

        private void UnregisterEvent()
        {
            if (nameEdit != null)
            {
                // Detaching drops the edit box's link back to this dialog; it is skipped when the
                // edit box was never found.
                nameEdit.Commanding -= nameEdit_Commanding;
            }
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // Find may return null, so every use of nameEdit is guarded; the cast throws if the
            // found view is not an Edit.
            nameEdit = (Edit)Find("IDC_NameEdit", true);
            if (nameEdit != null)
            {
                if (Name != null)
                {
                    nameEdit.Text = Name;
                    // Selecting the whole text lets typing replace the old name at once.
                    nameEdit.SelectAll();
                }

                nameEdit.Commanding += nameEdit_Commanding;
            }
        }

        void nameEdit_Commanding(object sender, EventArgs e)
        {
            Name = nameEdit.Text;
        }
    }
}
