/*
 * Runs a dialog that asks for a document protection password twice and keeps it for the caller
 * once both entries match. While the two entries differ, OK is refused with a warning message. The
 * accepted text is read back through GetDocumentProtectionPassword after the dialog closes.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;

namespace Hword.Dlg
{
    /// <summary>
    /// This class provides a apply document protection dialog box.
    /// </summary>
    public class ApplyDocumentProtectionDlg : ParameterSetDlg
    {
        /// <summary>
        /// ApplyDocumentProtectionDlg class constructor.
        /// </summary>
        /// <param name="engine"> control engine </param>
        public ApplyDocumentProtectionDlg(Engine engine)
            : base(engine, "hword_apply_document_protection_dlg.xml")
        {
        }

#pragma warning disable 1591
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            InitComponent();
        }

        private void InitComponent()
        {
            // If the first field is missing, the second is never looked up, so both stay null and
            // OK skips the password check and closes with a null result.
            newPasswordEdit = Find("IDC_NewPassowrd", true) as Password;
            if (newPasswordEdit == null)
                return;

            newPasswordEdit.Focus();
            newPasswordEdit.MaxLength = 15;

            checkPasswordEdit = Find("IDC_CheckPassowrd", true) as Password;
            if (checkPasswordEdit == null)
                return;

            checkPasswordEdit.MaxLength = 15;            
        }

        protected override void OnOK()
        {
            if(newPasswordEdit != null && checkPasswordEdit != null)
            {
                string newPassword = newPasswordEdit.Text;
                string checkPassword = checkPasswordEdit.Text;

                // Two empty fields skip the comparison and store an empty string. An empty result
                // is therefore distinct from the null left when the fields were not found.
                if(newPassword.Length > 0 || checkPassword.Length > 0)
                {
                    bool issameCheck =  newPassword.Equals(checkPassword);

                    if(issameCheck == false)
                    {
                        HwordApp.Framework.InfoMessageUsingKey("IDS_ApplyPasswordWarnning");
                        // Skipping base.OnOK leaves the dialog open for another try.
                        return;
                    }
                }

                documentProtectionPassword = newPassword;
            }

            base.OnOK();
        }

        private Password newPasswordEdit = null;
        private Password checkPasswordEdit = null;
        private string documentProtectionPassword = null;

#pragma warning restore 1591

        /// <summary>
        /// Get password information
        /// </summary>
        /// <returns>password</returns>
        public string GetDocumentProtectionPassword()
        {
            return documentProtectionPassword;
        }
    }
}
