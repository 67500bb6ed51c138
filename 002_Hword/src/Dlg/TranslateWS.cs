/*
 * Runs the translation side panel: it wires named controls to a translate manager taken from the
 * active frame, starts translation when the panel is shown, and reads the manager's state during
 * Update to enable controls, show progress and report errors. The manager's state codes drive most
 * choices. The seven result lists, kept in a fixed order in translateLists, decide which reset and
 * bulk-apply buttons may be enabled. OnInitialized must run before the other handlers, because it
 * fills the control fields they use. Chosen languages are saved when the panel is hidden and
 * restored the first time the target combo is filled.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecOfficeModule;
using HwordAppModule;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Button = Talretec.Controls.Widgets.Button;
using ContextMenu = Talretec.Controls.Views.ContextMenu;
using Label = Talretec.Controls.Widgets.Label;
using List = Talretec.Controls.Widgets.List;

namespace Hword.Dlg
{
    public class TranslateWS : WorkspaceItem
    {
        /// <summary>
        /// Error codes returned by GetLastError are compared against these in LastError to choose
        /// how each warning is handled.
        /// </summary>
        const int TALRETEC_TRANSLATOR_SERVICE_INFO_FLAG_PAYMENT = 2;
        const int TALRETEC_TRANSLATOR_TRANS_EXCEED_DAILY_LIMIT_AMOUNT = 211;
        const int TALRETEC_TRANSLATOR_TRANS_EXCEED_CHARGED_AMOUNT = 212;
        const int TALRETEC_TRANSLATOR_TRANS_INVALID_USER_TOKEN = 213;

        /// <summary>
        /// State codes from GetTranslateState. The code compares them by order (below START, at or
        /// above ACTION), so their numeric order matters as well as their values.
        /// </summary>
        const int TRANSLATE_STATE_BEFORE_START = 1;
        const int TRANSLATE_STATE_START = 2;
        const int TRANSLATE_STATE_ACTION = 3;
        const int TRANSLATE_STATE_DONE = 4;
        const int TRANSLATE_STATE_AFTER_START = 6;

        private Button loginButton;

        private Combo documentLanguageCombo;

        private Combo translateLanguageCombo;

        private Button translateButton;

        private Button resetButton;

        private Button translateAllButton;

        private Progress translateProgress;

        private Label translateProgressLabel;

        private Button allApplyOverwriteButton;

        private Button allApplyPreParagraphButton;

        private Button allApplyPostParagraphButton;

        private Button allApplyAsCommentButton;

        /// <summary>
        /// The seven result lists in a fixed order. Index 0 is the body list, the only one from
        /// which results may be applied as comments.
        /// </summary>
        private List<Talretec.Controls.Widgets.List> translateLists = new List<Talretec.Controls.Widgets.List>();

        /// <summary>
        /// Taken from the active frame in OnInitialized. It stays null if no frame was active then,
        /// which TranslateReset checks for.
        /// </summary>
        private HwordTranslateManagerProxy translateProxy;

        private bool disposed;

        public TranslateWS() : base(HwordApp.ControlEngine)
        {
            // The panel starts disabled; its controls are later switched through EnableControl as
            // the translate state changes.
            base.IsEnabled = false;
            this.Initialized += new EventHandler(OnInitialized);
            base.VisibilityChanged += new EventHandler(OnVisibilityChanged);
        }

        protected override void Dispose(bool disposing)
        {
            // A guard so that a second Dispose call does not unhook handlers or call the base
            // class again.
            if (this.disposed) return;
            if (disposing)
            {
                // Removing a newly created delegate works because C# delegates with the same
                // target and method compare equal.
                this.Initialized -= new EventHandler(OnInitialized);
                base.VisibilityChanged -= new EventHandler(OnVisibilityChanged);

                translateLists.Clear();
            }

            base.Dispose(disposing);
            this.disposed = true;
        }

        /// <summary>
        /// Looks up each control by its ID and hooks its handler. If any lookup fails, the method
        /// returns at once, so every later field stays null and its handlers are never attached.
        /// The translate lists are only added and hooked once every earlier lookup has succeeded.
        /// </summary>
        void OnInitialized(object sender, EventArgs e)
        {
            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            if (activeFrame == null) return;

            this.translateProxy = activeFrame.FrameProxy.GetTranslateManager();

            this.loginButton = this.Find("IDC_BUTTON_Login", true) as Button;
            if (this.loginButton == null) return;
            this.loginButton.SubmenuOpend += new EventHandler(loginButton_SubmenuOpend);

            this.documentLanguageCombo = this.Find("IDC_COMBO_DocumentLanguage", true) as Combo;
            if (this.documentLanguageCombo == null) return;
            this.documentLanguageCombo.BindCommanding += new EventHandler(documentLanguageCombo_BindCommanding);

            this.translateLanguageCombo = this.Find("IDC_COMBO_TranslateLanguage", true) as Combo;
            if (this.translateLanguageCombo == null) return;
            this.translateLanguageCombo.BindCommanding += new EventHandler(translateLanguageCombo_BindCommanding);

            this.translateButton = this.Find("IDC_BUTTON_Translate", true) as Button;
            if (this.translateButton == null) return;
            this.translateButton.Commanding += new EventHandler(translateButton_Commanding);

            this.translateAllButton = this.Find("IDC_BUTTON_TranslateAll", true) as Button;
            if (this.translateAllButton == null) return;
            this.translateAllButton.SubmenuOpend += new EventHandler(translateAllButton_SubmenuOpend);

            this.resetButton = this.Find("IDC_BUTTON_TranslateReset", true) as Button;
            if (this.resetButton == null) return;
            this.resetButton.Commanding += new EventHandler(resetButton_Commanding);

            this.translateProgress = this.Find("IDC_Progress_TranslateProgress", true) as Progress;
            if (this.translateProgress == null) return;
            this.translateProgress.ValueChanged += new RoutedEventHandler(Progress_ValueChanged);

            this.translateProgressLabel = this.Find("IDC_Label_TranslateProgress", true) as Label;
            if (this.translateProgressLabel == null) return;

            this.allApplyOverwriteButton = this.Find("IDC_BUTTON_TranslateAllOverwrite", true) as Button;
            if (this.allApplyOverwriteButton == null) return;
            this.allApplyOverwriteButton.Commanding += new EventHandler(allApplyOverwriteButton_Commanding);
            
            this.allApplyPreParagraphButton = this.Find("IDC_BUTTON_TranslateAllPreParagraph", true) as Button;
            if (this.allApplyPreParagraphButton == null) return;
            this.allApplyPreParagraphButton.Commanding += new EventHandler(allApplyButton_Commanding);

            this.allApplyPostParagraphButton = this.Find("IDC_BUTTON_TranslateAllPostParagraph", true) as Button;
            if (this.allApplyPostParagraphButton == null) return;
            this.allApplyPostParagraphButton.Commanding += new EventHandler(allApplyButton_Commanding);

            this.allApplyAsCommentButton = this.Find("IDC_BUTTON_TranslateAllAsComment", true) as Button;
            if (this.allApplyAsCommentButton == null) return;
            this.allApplyAsCommentButton.Commanding += new EventHandler(allApplyButton_Commanding);

            Check checkShowToolTip = this.Find("IDC_CHECK_TranslateShowToolTip", true) as Check;
            if (checkShowToolTip == null) return;

            // Tooltips start switched on in the manager, and the check box is set to match.
            translateProxy.OnTranslateShowTooltip(true);
            checkShowToolTip.IsChecked = true;

            // This order sets the index of each list. translateAllButton_SubmenuOpend and
            // list_ExecuteContextMenu both treat index 0 (the body list) as special.
            translateLists.Add(this.Find("IDC_ListTranslateBody", true) as List);
            translateLists.Add(this.Find("IDC_ListTranslateHeader", true) as List);
            translateLists.Add(this.Find("IDC_ListTranslateFooter", true) as List);
            translateLists.Add(this.Find("IDC_ListTranslateTextBox", true) as List);
            translateLists.Add(this.Find("IDC_ListTranslateComment", true) as List);
            translateLists.Add(this.Find("IDC_ListTranslateFootNote", true) as List);
            translateLists.Add(this.Find("IDC_ListTranslateEndNote", true) as List);
            foreach (List translateList in translateLists)
            {
                translateList.Commanding += new EventHandler(list_CommandingMenu);
                translateList.ExecuteContextMenu += new EventHandler(list_ExecuteContextMenu);
            }

            // Starts with the controls off. Update switches them on once the manager reaches a
            // state of START or later.
            EnableControl(false);
        }


        /// <summary>
        /// Returns true only when the web check reports neither FAIL nor STOP. FAIL also shows a
        /// network-failure warning, while STOP returns false silently.
        /// </summary>
        private bool CheckEnableWeb()
        {
            EnableWebState enabled;
            enabled = Talretec.Controls.HelpUtil.CheckEnableWeb(base.Engine, base.Engine.PathManager.NetfficeServerUrl, "IDS_InternetCheck", "IDS_AppName", true);
            if (enabled == EnableWebState.FAIL)
            {
                string sResource;
                sResource = base.Engine.StringManager.GetString("IDS_TRANS_STATUS_NETWORK_CONNECTION_FAILED", false);
                base.Engine.Framework.WarningMessage(sResource, base.Engine.StringManager.AppName);
                return false;
            }
            if (enabled == EnableWebState.STOP)
            {
                return false;
            }
            return true;
        }

        void OnVisibilityChanged(object sender, EventArgs e)
        {
            // On show, nothing starts unless the web check passes and a frame is active.
            // Translation is started only from a state below START, so showing the panel again
            // during or after a run does not restart it.
            if (base.VisibilityStatus == AttrType.Visibility.Visible)
            {
                if (!CheckEnableWeb())
                    return;

                HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
                if (frame == null) return;
                if (translateProxy.GetTranslateState() < TRANSLATE_STATE_START)
                {
                    translateProxy.OnTranslateLanguageStart();
                }
            }
            else
            {
                // On hide, the caption of each selected language is saved under "Document" and
                // "Translate". The "Translate" key is read back the first time
                // documentLanguageCombo_BindCommanding fills the target combo.
                if (this.documentLanguageCombo.Count != 0)
                {
                    Data data = this.documentLanguageCombo.GetSelectedItem() as Data;
                    if (data != null)
                        HwordApp.RecentManager.SaveTranslateLanguage("Document", data.Caption);
                }
                if (this.translateLanguageCombo.Count != 0)
                {
                    Data data = this.translateLanguageCombo.GetSelectedItem() as Data;
                    if (data != null)
                        HwordApp.RecentManager.SaveTranslateLanguage("Translate", data.Caption);
                }
            }
        }

        public override void Update(int flag)
        {
            // Updates for a hidden panel are ignored, including the base update.
            if (this.Visibility != AttrType.Visibility.Visible) return;
            base.Update(flag);

            // For this flag bit, controls are enabled at START or any later state except ACTION.
            // For example, state 2 (START) enables the controls and moves the manager on with
            // OnTranslateAction, while 4 (DONE) or 6 only enable them. States 1 and 3 disable
            // them.
            if (flag != -1 && (flag & 16384) == 16384)
            {
                if (translateProxy.GetTranslateState() >= TRANSLATE_STATE_START && translateProxy.GetTranslateState() != TRANSLATE_STATE_ACTION)
                {
                    EnableControl(true);
                    if (translateProxy.GetTranslateState() == TRANSLATE_STATE_START)
                    {
                        translateProxy.OnTranslateAction();
                        translateButton.Update(4);
                    }
                }
                else
                {
                    EnableControl(false);
                }

                // The state is read again here, so a change made by OnTranslateAction above is
                // already seen. At ACTION and every later state, the progress bar and its label
                // are shown and the bar is set from the manager.
                if (translateProxy.GetTranslateState() >= TRANSLATE_STATE_ACTION)
                {
                    this.translateProgress.Visibility = AttrType.Visibility.Visible;
                    this.translateProgressLabel.Visibility = AttrType.Visibility.Visible;
                    double cProgressValue = translateProxy.GetProgressValue();
                    // The percentage text is kept in step by Progress_ValueChanged, which is
                    // hooked to this control's ValueChanged event.
                    translateProgress.Cur = cProgressValue;
                }

                // Checked on every pass that carries this flag bit, so any pending error or start
                // failure is shown here.
                LastError();
            }
            else if (HwordUpdaterFlag.IsContain(flag, 4))
            {
                // For this other flag, the progress bar and label are only revealed during ACTION
                // and are not updated with a new value.
                if (translateProxy.GetTranslateState() == TRANSLATE_STATE_ACTION)
                {
                    this.translateProgress.Visibility = AttrType.Visibility.Visible;
                    this.translateProgressLabel.Visibility = AttrType.Visibility.Visible;
                }
            }
        }


        /// <summary>
        /// A nonzero error code takes its message text from the manager. For the daily-limit error,
        /// the remaining amount is refreshed before the warning. For an invalid token, it is
        /// refreshed after the warning. Every other code only shows the warning. With no error code
        /// but a state of BEFORE_START or AFTER_START, a network-failure warning is shown instead.
        /// </summary>
        void LastError()
        {
            string sError = "";
            int error = translateProxy.GetLastError();
            if (error != 0)
            {
                translateProxy.GetTranslateResource(ref sError);
                if (error == TALRETEC_TRANSLATOR_TRANS_EXCEED_DAILY_LIMIT_AMOUNT)
                {
                    translateProxy.UpdateTranslateRemainAmount();
                    HwordApp.Framework.WarningMessage(sError);
                }
                else if (error == TALRETEC_TRANSLATOR_TRANS_EXCEED_CHARGED_AMOUNT)
                {
                    HwordApp.Framework.WarningMessage(sError);
                }
                else if (error == TALRETEC_TRANSLATOR_TRANS_INVALID_USER_TOKEN)
                {
                    HwordApp.Framework.WarningMessage(sError);
                    translateProxy.UpdateTranslateRemainAmount();
                }
                else
                {
                    HwordApp.Framework.WarningMessage(sError);
                }
            }
            else if (translateProxy.GetTranslateState() == TRANSLATE_STATE_BEFORE_START ||
                            translateProxy.GetTranslateState() == TRANSLATE_STATE_AFTER_START)
            {
                sError = HwordApp.StringManager.GetString("IDS_TRANS_STATUS_NETWORK_CONNECTION_FAILED", false);
                HwordApp.Framework.WarningMessage(sError);

            }

        }

        /// <summary>
        /// Does nothing before START. Otherwise it resets the manager, empties every result list
        /// and disables the bulk buttons, then hides the progress bar and label and sets the label
        /// back to "0%".
        /// </summary>
        public void TranslateReset()
        {
            if (translateProxy == null)
                return;
            if (translateProxy.GetTranslateState() < TRANSLATE_STATE_START)
                return;

            translateProxy.OnTranslateReset();
            RemoveAllTranslateItem();

            this.translateProgress.Visibility = AttrType.Visibility.Hidden;
            this.translateProgressLabel.Visibility = AttrType.Visibility.Hidden;
            this.translateProgressLabel.Caption = "0%";
        }

        #region Event Handler

        /// <summary>
        /// If the user is logged in but the session check fails, a warning is shown and logout runs
        /// through three paths. Logout only runs if the utility proxy is usable and its protocol
        /// module starts. If either of those fails, the method returns before the frame update as
        /// well.
        /// </summary>
        void loginButton_SubmenuOpend(object sender, EventArgs e)
        {
            TalretecTranslatorSessionUIProxy translatorSessionProxy = new TalretecTranslatorSessionUIProxy();
            if (translatorSessionProxy.IsLogined() == true)
            {
                if (translatorSessionProxy.CheckValidSession() == false)
                {
                    string strError = HwordApp.StringManager.GetString("IDS_TRANS_STATUS_INVALID_USER_TOKEN", false);
                    HwordApp.Framework.WarningMessage(strError);

                    NetfficeUtilProxy netUtilProxy = new NetfficeUtilProxy();
                    if (netUtilProxy.IsUsable() == false) return;
                    if (netUtilProxy.InitProtocolModule() == false) return;
                    Talretec.Office.Util.TalretecSpaceConfigUtil.Logout(HwordApp.ControlEngine);
                    netUtilProxy.NetfficeLogout();
                    translatorSessionProxy.Logout();
                }
            }

            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            if (activeFrame == null) return;

            // The active frame is refreshed directly with flag 4, whether or not a logout took
            // place.
            activeFrame.Update(4, FrameWindow.UpdatePriority.Direct);
        }

        /// <summary>
        /// Fills the target combo with the languages available for the chosen document language. If
        /// no list comes back, the target combo is disabled and keeps its old items.
        /// </summary>
        void documentLanguageCombo_BindCommanding(object sender, EventArgs e)
        {
            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            if (activeFrame == null) return;

            int index = this.documentLanguageCombo.SelectedIndex;
            string[] targetCombo = activeFrame.FrameProxy.GetTranslateManager().GetTranslateLanguage(index);
            if (targetCombo == null)
            {
                this.translateLanguageCombo.IsEnabled = false; //disable systemDetected
                return;
            }

            // The first fill (empty combo) restores the saved target language. Later fills clear
            // the combo and select the first entry.
            bool bFirst = (this.translateLanguageCombo.Count == 0);
            string translateLanguage = string.Empty;
            if (bFirst)
            {
                translateLanguage = HwordApp.RecentManager.LoadTranslateLanguage("Translate");
            }
            else
            {
                this.translateLanguageCombo.Clear();
            }

            int sel = 0;
            

            // Selects the entry whose text matches the saved language exactly. For example, with
            // targets {"A","B","C"} and "B" saved, sel becomes 1. With nothing saved or no match,
            // sel stays 0.
            for (int i = 0; i < targetCombo.Length; i++)
            {
                this.translateLanguageCombo.Add(new Data(targetCombo[i]));
                if(translateLanguage != null && translateLanguage.Length != 0 && targetCombo[i].Equals(translateLanguage))
                {
                    sel = this.translateLanguageCombo.Count - 1;
                }
            }

            this.translateLanguageCombo.SelectedIndex = sel;
            // The manager is given the new target index at once, so it matches the combo even if
            // the user never touches it.
            activeFrame.FrameProxy.GetTranslateManager().SetTranslateLanguageCode(this.translateLanguageCombo.SelectedIndex);

            EnableControl(true);
        }

        void translateLanguageCombo_BindCommanding(object sender, EventArgs e)
        {
            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            if (activeFrame != null)
                activeFrame.FrameProxy.GetTranslateManager().SetTranslateLanguageCode(this.translateLanguageCombo.SelectedIndex);
            // Whenever the target language changes, every result list is emptied and the bulk
            // buttons are disabled, even when no frame is active.
            RemoveAllTranslateItem();
        }

        void translateButton_Commanding(object sender, EventArgs e)
        {
            if (translateProxy.GetTranslateState() == TRANSLATE_STATE_DONE)
            {
                int nUnit = translateProxy.GetTranslateState();
            }
        }

        void translateAllButton_SubmenuOpend(object sender, EventArgs e)
        {
            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            if (activeFrame == null) return;

            // The "as comment" entry is allowed only when the InsertMemo command is enabled and no
            // list other than the body list (index 0) has items. For example, with 5 body results
            // and 1 header result, it is disabled.
            HwordCommand insertMemoCommand = (HwordCommand)HwordApp.CommandManager.GetCommand("InsertMemo");
            bool enableMemo = insertMemoCommand.IsEnabled;
            if (enableMemo)
            {
                List standList = translateLists[0];
                foreach (List list in translateLists)
                {
                    if (standList.Equals(list)) continue;
                    if (0 < list.Count)
                    {
                        enableMemo = false;
                        break;
                    }
                }
            }

            Button button = sender as Button;
            // Children[2] is taken to be the "as comment" sub-button. Changing the order of the
            // sub-buttons would change which one this disables.
            Button allAsComment = button.Children[2] as Button; //IDC_BUTTON_TranslateAllAsComment

            allAsComment.IsEnabled = enableMemo;
        }

        void resetButton_Commanding(object sender, EventArgs e)
        {
            TranslateReset();
        }

        void Progress_ValueChanged(object sender, EventArgs e)
        {
            Progress progress = sender as Progress;
            if (progress == null) return;
            // The value is cut to an int before display, so 42.7 shows as "42%".
            int value = (int)progress.Cur;
            this.translateProgressLabel.Caption = value.ToString() + "%";
        }

        void allApplyOverwriteButton_Commanding(object sender, EventArgs e)
        {
            // The manager writes the translations over the text. The lists are then emptied and
            // focus goes back to the document view.
            translateProxy.OnAllApplyOverwrite();
            RemoveAllTranslateItem();

            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            if (activeFrame == null) return;

            activeFrame.SetFocusMainView();
        }

        /// <summary>
        /// Shared by the pre-paragraph, post-paragraph and as-comment buttons. Here it only empties
        /// the result lists and disables the bulk buttons.
        /// </summary>
        void allApplyButton_Commanding(object sender, EventArgs e)
        {
            RemoveAllTranslateItem();        
        }

        /// <summary>
        /// The loaded menu and the active frame serve only as gates. If either is missing, the
        /// other lists keep their selection. Otherwise every list except the sender has its
        /// selection cleared, so at most one list holds a selection.
        /// </summary>
        void list_CommandingMenu(object sender, EventArgs e)
        {
            List list = sender as List;
            if (list == null) return;

            ContextMenu contextMenu = HwordApp.ContextMenuManager.Load("IDC_Translate", true);
            if (contextMenu == null) return;

            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            if (activeFrame == null) return;

            foreach (List translateList in translateLists)
            {
                if (list.Equals(translateList)) continue;
                translateList.SelectedIndex = -1;
            }
        }

        void list_ExecuteContextMenu(object sender, EventArgs e)
        {
            List list = sender as List;
            if (list == null) return;

            ContextMenu contextMenu = HwordApp.ContextMenuManager.Load("IDC_Translate", true);
            if (contextMenu == null) return;

            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            if (activeFrame == null) return;

            // The selection is cleared the same way as in list_CommandingMenu before the menu
            // opens.
            foreach (List translateList in translateLists)
            {
                if (list.Equals(translateList)) continue;
                translateList.SelectedIndex = -1;
            }

            // Applying as comment is offered only from the body list (index 0) and only while
            // InsertMemo is enabled. Results in any other list have that menu item hidden.
            int playoutIndex = translateLists.IndexOf(list);
            HwordCommand insertMemoCommand = (HwordCommand)HwordApp.CommandManager.GetCommand("InsertMemo");
            bool isEnabled = insertMemoCommand.IsEnabled;
            if (playoutIndex != 0 || !isEnabled)
                contextMenu.HideCommandItem("TranslateAsComment", true);
            
            HwordApp.ContextMenuManager.Open(contextMenu, list, list);
        }

        #endregion Event Handler

        /// <summary>
        /// Each list's parent container is collapsed along with the list. The three bulk buttons
        /// are disabled because no results remain, the same rule EnableControl follows.
        /// </summary>
        private void RemoveAllTranslateItem()
        {
            foreach (List list in translateLists)
            {
                list.Clear();
                list.Parent.Visibility = AttrType.Visibility.Collapsed; // collapse
            }

            this.resetButton.IsEnabled = false;
            this.allApplyOverwriteButton.IsEnabled = false;
            this.translateAllButton.IsEnabled = false;
        }

        /// <summary>
        /// With a valid license, the two combos, reset, overwrite and translate-all follow enable.
        /// The three action buttons are then forced off if every list is empty. For example,
        /// EnableControl(true) with no results leaves only the combos on. With an expired license,
        /// the combos and reset follow enable, while overwrite and translate-all always stay off.
        /// </summary>
        private void EnableControl(bool enable)
        {
            if (HwordApp.Instance.EngineProxy.IsLicenseExpired() == false)
            {
                this.documentLanguageCombo.IsEnabled = enable;
                this.translateLanguageCombo.IsEnabled = enable;
                this.resetButton.IsEnabled = enable;
                this.allApplyOverwriteButton.IsEnabled = enable;
                this.translateAllButton.IsEnabled = enable;

                bool anyItems = false;
                foreach (List translateList in translateLists)
                {
                    if (0 < translateList.Count)
                    {
                        anyItems = true;
                        break;
                    }
                }

                if(anyItems == false)
                {
                    this.resetButton.IsEnabled = false;
                    this.allApplyOverwriteButton.IsEnabled = false;
                    this.translateAllButton.IsEnabled = false;
                }
            }
            else
            {
                this.documentLanguageCombo.IsEnabled = enable;
                this.translateLanguageCombo.IsEnabled = enable;
                this.resetButton.IsEnabled = enable;
                this.allApplyOverwriteButton.IsEnabled = false;
                this.translateAllButton.IsEnabled = false;
            }
        }
    }
}
