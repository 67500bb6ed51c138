/*
 * A password dialog for lifting document protection. Its layout comes from
 * hword_relieve_document_protection_dlg.xml, and on init the password box gets focus and a
 * 15-character limit. OK passes the typed text to the active frame's marker and shows a warning
 * when the marker returns false.
 */
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecOfficeModule;
using HwordAppModule;
using Talretec.Controls.Views;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;

namespace Hword.Dlg
{
    public class RelieveDocumentProtectionDlg : ParameterSetDlg
    {
        private Password passwordEdit;

        public RelieveDocumentProtectionDlg(Engine engine) : 
            base( engine, "hword_relieve_document_protection_dlg.xml" )
        {

        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            InitComponent();
        }

        /// <summary>
        /// If the password box is not found, the field stays null, and OnOK then skips the relieve
        /// attempt.
        /// </summary>
        private void InitComponent()
        {
            passwordEdit = Find("IDC_Password", true) as Password;
            if (passwordEdit == null)
                return;

            passwordEdit.Focus();
            passwordEdit.MaxLength = 15;
        }

        /// <summary>
        /// With no active frame the method returns before base.OnOK. Otherwise base.OnOK runs
        /// whether or not the password was accepted, and also when no password box was found.
        /// </summary>
        protected override void OnOK()
        {
            bool bIsRelieve = true;
            HwordFrame hwordFrame = HwordFrameManager.Instance.ActiveFrame;
            if (hwordFrame == null)
                return;

            if (passwordEdit != null)
            {
                string input = passwordEdit.Text;
                HwordMarkerProxy hwordMarker = hwordFrame.Marker;
                bIsRelieve = hwordMarker.RelieveDocumentProtection(input);
                if (!bIsRelieve)
                {
                    HwordApp.Framework.InfoMessageUsingKey("IDS_RelievePasswordWarnning");
                }
            }            

            base.OnOK();
        }
    }
}
