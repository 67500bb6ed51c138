/*
 * A restrict-editing task panel that shows one of two layouts, depending on whether the active
 * document is protected. It starts or stops protection through the active frame's marker. Controls
 * are found and wired in OnInitialized, and the layouts are re-evaluated when the panel becomes
 * visible and after start or stop actions. Starting protection goes through
 * ApplyDocumentProtectionDlg. Stopping either asks for a password through
 * RelieveDocumentProtectionDlg, or relieves with an empty string when the protection data shows no
 * password. The check box decides whether the start button is enabled.
 */
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using HwordAppModule;
using System;
using System.Text;
using System.Windows;

namespace Hword.Dlg
{
    public class RestrictEditingWS : WorkspaceItem
    {
        private Linear beforeProtectionLinear;
        private Linear afterProtectionLinear;
        private Check restrictEditingsCheck;
        private Button startProtectionButton;
        private Button stopProtectionButton;

        /// <summary>
        /// Guards Dispose so that the unsubscription and the base disposal happen only once per
        /// instance.
        /// </summary>
        private bool disposed = false;

        public RestrictEditingWS()
            : base(HwordApp.ControlEngine)
        {
            Initialized += new EventHandler(OnInitialized);
            VisibilityChanged += new EventHandler(OnVisibilityChanged);
        }

        /// <summary>
        /// Unsubscribing with a new EventHandler works because delegates compare equal when their
        /// target and method match. This removes the handlers added in the constructor.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                Initialized -= new EventHandler(OnInitialized);
                VisibilityChanged -= new EventHandler(OnVisibilityChanged);
            }

            base.Dispose(disposing);
            disposed = true;
        }

        /// <summary>
        /// Each lookup returns early on a missing control, so later controls stay null and unwired.
        /// The first layout choice happens only when all five controls are found.
        /// </summary>
        private void OnInitialized(object sender, EventArgs e)
        {
            beforeProtectionLinear = Find("IDC_BeforeProtectionLayout", true) as Linear;
            if (beforeProtectionLinear == null)
                return;

            afterProtectionLinear = Find("IDC_AfterProtectionLayout", true) as Linear;
            if (afterProtectionLinear == null)
                return;

            restrictEditingsCheck = Find("IDC_RestrictEditings", true) as Check;
            if (restrictEditingsCheck == null)
                return;

            restrictEditingsCheck.Commanding += restrictEditingsCheck_Commanding;

            startProtectionButton = Find("IDC_StartEnforcement", true) as Button;
            if (startProtectionButton == null)
                return;

            startProtectionButton.Commanding += startProtectionButton_Commanding;

            stopProtectionButton = Find("IDC_StopProtection", true) as Button;
            if (stopProtectionButton == null)
                return;

            stopProtectionButton.Commanding += stopProtectionButton_Commanding;

            ChangeRestrictEditingMenu();
        }

        /// <summary>
        /// Reads the protection parameter set from the active frame's marker. Protection counts as
        /// applied only when PPID_BAPPLYDOCUMENTPROTECTION exists and equals 1, so a value of 0, a
        /// value of 2 or an absent item all show the before-protection layout. Returns without
        /// touching either layout when a layout, the frame or the marker is missing.
        /// </summary>
        private void ChangeRestrictEditingMenu()
        {
            if (beforeProtectionLinear == null || afterProtectionLinear == null)
                return;

            HwordFrame hwordFrame = HwordFrameManager.Instance.ActiveFrame;
            if (hwordFrame == null)
                return;

            if (hwordFrame.Marker == null)
                return;

            HwordMarkerProxy hwordMarker = hwordFrame.Marker;
            TalretecParameterSet paramSet = hwordMarker.GetDocumentProtection();
            bool bApplyDocumentProtection = false;
            if (paramSet.ItemExist((int)ProtectionParamID.PPID_BAPPLYDOCUMENTPROTECTION))
            {
                int val = paramSet.GetInt((int)ProtectionParamID.PPID_BAPPLYDOCUMENTPROTECTION);
                bApplyDocumentProtection = (val == 1 ? true : false);
            }

            if (bApplyDocumentProtection)
            {
                beforeProtectionLinear.Visibility = AttrType.Visibility.Hide;
                afterProtectionLinear.Visibility = AttrType.Visibility.Visible;
            }
            else
            {
                beforeProtectionLinear.Visibility = AttrType.Visibility.Visible;
                afterProtectionLinear.Visibility = AttrType.Visibility.Hide;
            }
        }

        /// <summary>
        /// Refreshes the layout and the start button only when the panel turns Visible. Changes to
        /// any other visibility state do nothing.
        /// </summary>
        private void OnVisibilityChanged(object sender, EventArgs e)
        {
            if (VisibilityStatus == AttrType.Visibility.Visible)
            {
                HwordFrame hwordFrame = HwordFrameManager.Instance.ActiveFrame;
                if (hwordFrame == null)
                    return;

                HwordMarkerProxy hwordMarker = hwordFrame.Marker;
                ChangeRestrictEditingMenu();

                UpdateEnabledOkButton();
            }
        }

        private void restrictEditingsCheck_Commanding(object sender, EventArgs e)
        {
            UpdateEnabledOkButton();
        }

        /// <summary>
        /// Only a dialog result of true applies protection, using the dialog's password with the
        /// algorithm name forms and bPasswordInHash set to false. After the dialog closes, the
        /// layout refresh and disposal run for any result, unless no active frame is found.
        /// </summary>
        private void startProtectionButton_Commanding(object sender, EventArgs e)
        {
            ApplyDocumentProtectionDlg applyDocumentProtectionDlg = new ApplyDocumentProtectionDlg(Engine);
            bool? dialogResult = applyDocumentProtectionDlg.ShowDialog();
            if (dialogResult == true)
            {
                //보호 설정 적용
                string protectionPassword = applyDocumentProtectionDlg.GetDocumentProtectionPassword();

                string strAlgoName = "forms";
                bool bPasswordInHash = false;
                HwordFrame hwordFrame = HwordFrameManager.Instance.ActiveFrame;
                if (hwordFrame == null)
                    return;

                HwordMarkerProxy hwordMarker = hwordFrame.Marker;
                hwordMarker.SetDocumentProtection(protectionPassword, strAlgoName, bPasswordInHash, true);

                hwordFrame.SetFocusMainView();
            }

            ChangeRestrictEditingMenu();
            applyDocumentProtectionDlg.Dispose();
        }

        /// <summary>
        /// Decides whether a password prompt is needed. If a hash item is present with text, it
        /// prompts. If a hash item is present but null or empty, it does not prompt. If there is no
        /// hash item but PPID_NPASSWORD is present, it prompts. If neither is present, it does not
        /// prompt. Without a prompt, protection is relieved with an empty string.
        /// </summary>
        private void stopProtectionButton_Commanding(object sender, EventArgs e)
        {
            HwordFrame hwordFrame = HwordFrameManager.Instance.ActiveFrame;
            if (hwordFrame == null)
                return;

            HwordMarkerProxy hwordMarker = hwordFrame.Marker;
            TalretecParameterSet paramSet = hwordMarker.GetDocumentProtection();
            bool bNeedInput = true;
            if (paramSet.ItemExist((int)ProtectionParamID.PPID_STRPASSWORDHASH))
            {
                string strHash = paramSet.GetString((int)ProtectionParamID.PPID_STRPASSWORDHASH);
                if (strHash == null || strHash.Length == 0)
                    bNeedInput = false;
            }
            else if (paramSet.ItemExist((int)ProtectionParamID.PPID_NPASSWORD) == false)
            {
                bNeedInput = false;
            }

            if (bNeedInput)
            {
                RelieveDocumentProtectionDlg relieveDocumentProtectionDlg = new RelieveDocumentProtectionDlg(Engine);
                bool? dialogResult = relieveDocumentProtectionDlg.ShowDialog();
                // The layout is refreshed only when the relieve dialog returns true, so a
                // cancelled dialog leaves it as it was.
                if (dialogResult == true)
                {
                    ChangeRestrictEditingMenu();
                }
                relieveDocumentProtectionDlg.Dispose();
            }
            else
            {
                hwordMarker.RelieveDocumentProtection("");
                ChangeRestrictEditingMenu();
            }
            hwordFrame.SetFocusMainView();
        }

        /// <summary>
        /// Copies the check box state onto the start button's enabled state. An indeterminate
        /// (null) check state leaves the button as it was, and nothing happens if either control
        /// was not found.
        /// </summary>
        private void UpdateEnabledOkButton()
        {
            if (restrictEditingsCheck != null && startProtectionButton != null)
            {
                if (restrictEditingsCheck.IsChecked.HasValue)
                {                    
                    startProtectionButton.IsEnabled = restrictEditingsCheck.IsChecked.Value;
                }
            }
        }
    }
}
