/*
 * Runs the options dialog: its layout is loaded from an XML file, and each control is looked up by
 * its string id. Most controls are bound to items of the dialog's parameter set, keyed by the
 * ItemId values. Handlers switch dependent controls on or off as checks, radios and selections
 * change. Some settings bypass the set and are read from and written to the engine, the frame
 * site, the UI helper or framework options directly. InitComponent fills the controls and records
 * the starting user-info text. OnOK writes the direct settings, copies changed values into the
 * set, then hands over to the base dialog.
 */
using System;
using System.IO;

using Talretec.Foundation;
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Controls.Manager;
using Talretec.Controls.Panels;
using Talretec.Office.Dlg;

using HwordAppModule;

namespace Hword.Dlg
{
	/// <summary>
    /// OPT_SET액션객체가 출력하는 다이얼로그
	/// </summary>
	public partial class ConfigDlg : ParameterSetDlg
	{
		#region ItemID 정의
		/// <summary>
		/// Item keys for the parameter set: each member is cast to int and passed to the Binder or
		/// to Set.SetString/RemoveItem, so a value here must match the key the set's consumer
		/// reads.
		/// </summary>
		public enum ItemId
		{
			/// <summary>
			/// Sentinel value below every real item key.
			/// </summary>
			None = -1,
			IDC_RADIO_RecentDocToNewWindow = 0,

			IDS_CHECK_MenuViewRecentDocument = 1,
			IDC_SPIN_MenuViewRecentDocument = 2,
			IDS_CHECK_MenuViewAllDocument = 3,
			IDC_RADIO_LoadDocToNewWindow = 4,
			IDC_CHECK_AutoStyleHyperlink = 5,

			IDS_CHECK_CreateBackupCopy = 6,
			IDC_EDIT_BackupCopyPath = 7,
			IDC_CHECK_AutoSaveAlways = 8,
			IDC_SPIN_AutoSaveAlways = 9,
			IDC_CHECK_AutoSaveWhenIdle = 10,
			IDC_SPIN_AutoSaveWhenIdle = 11,
			IDC_CHECK_KeepAutoSaveFile = 12,
			IDC_EDIT_AutoSavePath = 13,

			IDC_EDIT_Name = 14,
			IDC_EDIT_Department = 15,
			IDC_EDIT_Manager = 16,
			IDC_EDIT_Company = 17,

			IDC_RADIO_Standard = 18,
			IDC_EDIT_NoLineBreaksBeforeList = 19,
			IDC_EDIT_NoLineBreaksAfterList = 20,
			IDC_RADIO_Kerning_Ascii = 21,
			IDC_RADIO_CharacterSpacingNotCompress = 22,
			IDC_CHECK_ApplyToNewDocument = 23,
			
			IDC_CHECK_PreviewFontToolBox = 24,
			IDC_CHECK_ViewRecentFont = 25,
			IDC_SPIN_ViewRecentFontCount = 26,
			IDC_RADIO_DisplayFontList = 27,
			IDC_BUTTON_SetFontList = 28,
			IDC_BUTTON_DefaultFontList = 29,
			IDC_CHECK_FSLEnable = 30,
			IDC_CHECK_NotifyUnLicense = 31,
			IDC_CHECK_ShowAllFormMark = 32,
			IDC_CHECK_DisplayToolTip = 33,
			IDC_CHECK_DisplayHighligh = 34,
			IDC_CHECK_DisplayBookmark = 35,
			IDC_COMBO_DefaultDisplayUnit = 36,
			IDC_COMBO_RulerDisplayUnit = 37,
			IDC_CHECK_DisplayCharUnit = 38,
			IDC_CHECK_AppShield = 39,
			IDC_COMBO_FieldShadeOption = 40,
			IDC_CHECK_DispalyParagraphSpacing = 41,
			IDC_BUTTON_RealtimeSearch = 42,
            IDC_CHECK_Auto_Quotes = 43,

			/// <summary>
			/// Follows the last control key; it is not bound to any control in this class.
			/// </summary>
			StartPageIndex = 44
		}

		// Set 항목Id 정의
		public enum SetId
		{
			/// <summary>
			/// Only set identifier declared here.
			/// </summary>
			Main = 0,
		};
		#endregion

        // 금지문자 초기값을 설정.
        private static string noLineBreaksBefore = "!%),.:;?]}¢°’”′″℃〉》」』】〕！％），．：；？］｝￠'";
        /// <summary>
        /// Default lists of characters that must not start or end a line. They are copied into the
        /// matching edit boxes only when binding leaves those boxes empty.
        /// </summary>
        private static string noLineBreaksAfter = "$([\\{£¥‘“〈《「『【〔＄（［｛￡￥￦";

        /// <summary>
        /// Snapshots of the user-info text taken in InitComponent; OnOK compares against them to
        /// decide whether to write the new text into the set.
        /// </summary>
        private string currentUserName = "";
        private string currentCompany = "";
        private string currentManager = "";

		/// <summary>
		/// 생성자
		/// </summary>
		/// <param name="engine"></param>
		public ConfigDlg(Engine engine)
			: base(engine, "hword_config_dlg.xml")
		{
        }

        // 컨트롤의 항목들을 초기화 한다.
        private void InitComponent()
        {
			// Without the UI helper the method returns at once, and no control below is bound or
			// wired.
			HwordUIHelper helper = HwordFrame.GetUIHelper();
			if (helper == null)
				return;

            #region [이전문서가기능기본값적용]
			Talretec.Controls.Widgets.Check recentDocCheck = Find("IDS_CHECK_MenuViewRecentDocument", true) as Check;
			if(recentDocCheck != null)
			{
				// The check is bound first, then its handler is attached and called once directly
				// with null args, so the spin's enabled state matches the bound value before any
				// user click.
				Binder.BindCheck(recentDocCheck, this.Set, (int)ItemId.IDS_CHECK_MenuViewRecentDocument, false);
				recentDocCheck.Commanding += new EventHandler(MenuViewRecentDoc_Commanding);
				MenuViewRecentDoc_Commanding(recentDocCheck, null);
			}
            Talretec.Controls.Widgets.Spin recentSpin = Find("IDC_SPIN_MenuViewRecentDocument", true) as Spin;
			if(recentSpin != null)
			{
				Binder.BindNumberEdit(recentSpin, this.Set, (int)ItemId.IDC_SPIN_MenuViewRecentDocument, 4);
			}

			Check viewAllDocumentCheck = Find("IDS_CHECK_MenuViewAllDocument", true) as Check;
            if (viewAllDocumentCheck != null)
			{
				Binder.BindCheck(viewAllDocumentCheck, this.Set, (int)ItemId.IDS_CHECK_MenuViewAllDocument, false);
			}

			Check autoStyleHyperlinkCheck = Find("IDC_CHECK_AutoStyleHyperlink", true) as Check;
			if(autoStyleHyperlinkCheck != null)
			{
				Binder.BindCheck(autoStyleHyperlinkCheck, this.Set, (int)ItemId.IDC_CHECK_AutoStyleHyperlink, false);
			}

            Check autoQuotesCheck = Find("IDC_CHECK_Auto_Quotes", true) as Check;
			if (autoQuotesCheck != null)
			{
                Binder.BindCheck(autoQuotesCheck, this.Set, (int)ItemId.IDC_CHECK_Auto_Quotes, false);
			}

			// The paste-option check has no set item; it mirrors the frame site's smart-tag flag,
			// and OnOK writes it back there.
			Check displayPasteOptionCheck = Find("IDC_CHECK_DisplayPasteOption", true) as Check;
			if(displayPasteOptionCheck != null)
			{
				displayPasteOptionCheck.IsChecked = Engine.FrameSite.IsEnabledSmartTag;
			}

			Talretec.Controls.Widgets.Check checkBackupCopy = Find("IDS_CHECK_CreateBackupCopy", true) as Check;
			if(checkBackupCopy != null)
			{
				Binder.BindCheck(checkBackupCopy, this.Set, (int)ItemId.IDS_CHECK_CreateBackupCopy, false);
				checkBackupCopy.Commanding += new EventHandler(CreateBackupCopy_Commanding);
				// Called once directly so the backup-path container starts enabled or disabled to
				// match the bound check.
				CreateBackupCopy_Commanding(checkBackupCopy, null);
			}
			ITalretecTextEditable editBackupCopyPath = Find("IDC_EDIT_BackupCopyPath", true) as ITalretecTextEditable;
			if(editBackupCopyPath != null)
			{
				Binder.BindEdit(editBackupCopyPath, this.Set, (int)ItemId.IDC_EDIT_BackupCopyPath, false);
			}
			// The browse button and the reset button edit both the path box and the set item
			// directly, not through the binding.
			Button backupCopyBrowserButton = Find("IDC_BUTTON_BackupCopyBrowser", true) as Button;
			if(backupCopyBrowserButton != null)
			{
				backupCopyBrowserButton.Commanding += new EventHandler(BackupCopyBrowser_Commanding);
			}
			Button backupCopyBasisFileButton = Find("IDC_BUTTON_BackupCopyBasisFile", true) as Button;
			if(backupCopyBasisFileButton != null)
			{
				backupCopyBasisFileButton.Commanding += new EventHandler(BackupCopyBasisFile_Commanding);
			}

			Talretec.Controls.Widgets.Check checkAutoSaveAlways = Find("IDC_CHECK_AutoSaveAlways", true) as Check;
			if(checkAutoSaveAlways != null)
			{
				Binder.BindCheck(checkAutoSaveAlways, this.Set, (int)ItemId.IDC_CHECK_AutoSaveAlways, false);
				checkAutoSaveAlways.Commanding += new EventHandler(AutoSaveCheck_Commanding);
				// The same handler serves both auto-save checks and tells them apart by sender, so
				// each check calls it once with itself as the sender to set up its own spin.
				AutoSaveCheck_Commanding(checkAutoSaveAlways, null);
			}
			Talretec.Controls.Widgets.Spin spinAutoSaveAlways = Find("IDC_SPIN_AutoSaveAlways", true) as Spin;
			if(spinAutoSaveAlways != null)
			{
				Binder.BindNumberEdit(spinAutoSaveAlways, this.Set, (int)ItemId.IDC_SPIN_AutoSaveAlways, 4);
			}
			Talretec.Controls.Widgets.Check checkAutoSaveWhenIdle = Find("IDC_CHECK_AutoSaveWhenIdle", true) as Check;
			if(checkAutoSaveWhenIdle != null)
			{
				Binder.BindCheck(checkAutoSaveWhenIdle, this.Set, (int)ItemId.IDC_CHECK_AutoSaveWhenIdle, false);
				checkAutoSaveWhenIdle.Commanding += new EventHandler(AutoSaveCheck_Commanding);
				AutoSaveCheck_Commanding(checkAutoSaveWhenIdle, null);
			}
			Spin spinAutoSaveWhenIdle = Find("IDC_SPIN_AutoSaveWhenIdle", true) as Spin;
			if(spinAutoSaveWhenIdle != null)
			{
				Binder.BindNumberEdit(spinAutoSaveWhenIdle, this.Set, (int)ItemId.IDC_SPIN_AutoSaveWhenIdle, 4);
			}
			Talretec.Controls.Widgets.Check checkKeepAutoSaveFile = Find("IDC_CHECK_KeepAutoSaveFile", true) as Check;
			if(checkKeepAutoSaveFile != null)
			{
				Binder.BindCheck(checkKeepAutoSaveFile, this.Set, (int)ItemId.IDC_CHECK_KeepAutoSaveFile, false);
			}
			ITalretecTextEditable editAutoSavePath = Find("IDC_EDIT_AutoSavePath", true) as ITalretecTextEditable;
			if(editAutoSavePath != null)
			{
				Binder.BindEdit(editAutoSavePath, this.Set, (int)ItemId.IDC_EDIT_AutoSavePath, false);
			}
			Button autoSavePathBrowserButton = Find("IDC_BUTTON_AutoSavePathBrowser", true) as Button;
			if(autoSavePathBrowserButton != null)
			{
				autoSavePathBrowserButton.Commanding += new EventHandler(AutoSavePathBrowser_Commanding);
			}
			Button autoSaveBasisFileButton = Find("IDC_BUTTON_AutoSaveBasisFile", true) as Button;
			if(autoSaveBasisFileButton != null)
			{
				autoSaveBasisFileButton.Commanding += new EventHandler(AutoSaveBasisFile_Commanding);
			}

			// User info comes from the helper rather than from the set; each value is also saved
			// into a field so OnOK can detect an edit.
			ITalretecTextEditable editName = Find("IDC_EDIT_Name", true) as ITalretecTextEditable;
			if(editName != null)
			{
				editName.Text = helper.GetUserInfo(UserInfo.Name);
                currentUserName = editName.Text;
			}
			ITalretecTextEditable editManager = Find("IDC_EDIT_Manager", true) as ITalretecTextEditable;
			if(editManager != null)
			{
				editManager.Text = helper.GetUserInfo(UserInfo.Manager);
				currentManager = editManager.Text;
			}
			ITalretecTextEditable editCompany = Find("IDC_EDIT_Company", true) as ITalretecTextEditable;
			if(editCompany != null)
			{
				editCompany.Text = helper.GetUserInfo(UserInfo.Company);
                currentCompany = editCompany.Text;
			}

            #endregion

            #region [문서보기기본값설정]

			ITalretecCheckable chkToolBoxFontPreview = Find("IDC_CHECK_PreviewFontToolBox", true) as ITalretecCheckable;
			if (chkToolBoxFontPreview != null)
			{
				Binder.BindCheck(chkToolBoxFontPreview, Set, (int)ItemId.IDC_CHECK_PreviewFontToolBox, false);
			}

			// 폰트다이얼로그 설정
			ITalretecCheckable chkViewRecentFont = Find("IDC_CHECK_ViewRecentFont", true) as ITalretecCheckable;
			if (chkViewRecentFont != null)
			{
				// Here the handler is attached before binding, and EnableRecentFont is called
				// explicitly afterwards to set the spin's starting state.
				chkViewRecentFont.Commanding += new EventHandler(ViewRecentFontCheck_Commanding);
				Binder.BindCheck(chkViewRecentFont, Set, (int)ItemId.IDC_CHECK_ViewRecentFont, false);
			}
			
			// 폰트다이얼로그 설정
			EnableRecentFont();
			ITalretecNumberEditable edtViewRecentFontCount = Find("IDC_SPIN_ViewRecentFontCount", true) as ITalretecNumberEditable;
			if (edtViewRecentFontCount != null)
			{
				Binder.BindNumberEdit(edtViewRecentFontCount, Set, (int)ItemId.IDC_SPIN_ViewRecentFontCount, 8);
			}

			// 폰트목록표시 설정
			ITalretecSelectEditable rdioDisplayFontList = Find("IDC_RADIO_DisplayFontList", true) as ITalretecSelectEditable;
			if (rdioDisplayFontList != null)
			{
				Binder.BindSelect(rdioDisplayFontList, Set, (int)ItemId.IDC_RADIO_DisplayFontList, 4);
				rdioDisplayFontList.Commanding += new EventHandler(DisplayFontList_Commanding);
			}

			// The two font-list buttons are usable only while the second choice (index 1) of the
			// display-font-list selection is active; any other index disables them.
			bool isDialogEnable = (rdioDisplayFontList.SelectedIndex == 1) ? true : false;

			// 글꼴목록 설정 버튼 활성화
			Button btnSetFontList = Find("IDC_BUTTON_SetFontList", true) as Button;
			if (btnSetFontList != null)
			{
				btnSetFontList.IsEnabled = isDialogEnable;
				btnSetFontList.Commanding += new EventHandler(SetFontList_Commanding);			
			}

			// 기본 글꼴 목록 버튼 활성화
			Button btnDefaultFontList = Find("IDC_BUTTON_DefaultFontList", true) as Button;
			if (btnDefaultFontList != null)
			{
				btnDefaultFontList.IsEnabled = isDialogEnable;
				btnDefaultFontList.Commanding += new EventHandler(DefaultFontList_Commanding);
			}

			// FSL 활성화 설정
			ITalretecCheckable chkEnableFSL = Find("IDC_CHECK_FSLEnable", true) as ITalretecCheckable;
			if (chkEnableFSL != null)
			{
				Binder.BindCheck(chkEnableFSL, Set, (int)ItemId.IDC_CHECK_FSLEnable, false);
			}

			// 미라이센스 폰트 설정
			if ((HwordApp.Framework).IsOption("TalroTo"))
			{
				GroupBox group = Find("IDC_GROUPBOX_UnLicenseFont", true) as GroupBox;
				if (group != null)
				{
					group.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
				}
			}
			else
			{
				ITalretecCheckable chkNotifyUnLicense = Find("IDC_CHECK_NotifyUnLicense", true) as ITalretecCheckable;
				if (chkNotifyUnLicense != null)
				{
					Binder.BindCheck(chkNotifyUnLicense, Set, (int)ItemId.IDC_CHECK_NotifyUnLicense, false);
				}
			}

			#endregion

            #region [입력규칙설정]

			Radio rdioStandard = Find("IDC_RADIO_Standard", true) as Radio;
			if(rdioStandard != null)
			{
				Binder.BindSelect(rdioStandard, this.Set, (int)ItemId.IDC_RADIO_Standard, 4);
                // The standard radio uses BindCommanding rather than Commanding; its handler
                // refreshes whether the custom line-break lists can be edited.
                rdioStandard.BindCommanding += new EventHandler(InputRuleStandard_BindCommanding);
			}
			// Sets the list edits' enabled state from the standard radio. It runs before those
			// edits are bound, because it looks each edit up on its own.
			EnableNoLineBreaksList();
			Radio rdioAdvanced = Find("IDC_RADIO_Advanced", true) as Radio;
			if(rdioAdvanced != null)
			{
				rdioAdvanced.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
			}
			Edit edit_BeforeList = Find("IDC_EDIT_NoLineBreaksBeforeList", true) as Edit;
			if(edit_BeforeList != null)
			{
				Binder.BindEdit(edit_BeforeList, this.Set, (int)ItemId.IDC_EDIT_NoLineBreaksBeforeList, false);
			}
			// After binding, an empty box means the set held no list, so the built-in defaults are
			// shown instead; for example, an empty before-list box is filled with
			// noLineBreaksBefore.
			if (edit_BeforeList.Text == string.Empty)
            {
				edit_BeforeList.Text = noLineBreaksBefore;
			}
			Edit edit_AfterList = Find("IDC_EDIT_NoLineBreaksAfterList", true) as Edit;
			if(edit_AfterList != null)
			{
				Binder.BindEdit(edit_AfterList, this.Set, (int)ItemId.IDC_EDIT_NoLineBreaksAfterList, false);
			}
			if (edit_AfterList.Text == string.Empty)
            {
				edit_AfterList.Text = noLineBreaksAfter;
			}
			Radio rdioKerning_Ascii = Find("IDC_RADIO_Kerning_Ascii", true) as Radio;
			if(rdioKerning_Ascii != null)
			{
				Binder.BindSelect(rdioKerning_Ascii, this.Set, (int)ItemId.IDC_RADIO_Kerning_Ascii, 4);
			}
			Radio rdioCharacterSpacingNotCompress = Find("IDC_RADIO_CharacterSpacingNotCompress", true) as Radio;
			if(rdioCharacterSpacingNotCompress != null)
			{
				Binder.BindSelect(rdioCharacterSpacingNotCompress, this.Set, (int)ItemId.IDC_RADIO_CharacterSpacingNotCompress, 4);
			}
			Talretec.Controls.Widgets.Check applyToNewDocument = Find("IDC_CHECK_ApplyToNewDocument", true) as Check;
			if(applyToNewDocument != null)
			{
				Binder.BindCheck(applyToNewDocument, this.Set, (int)ItemId.IDC_CHECK_ApplyToNewDocument, false);
			}
			Talretec.Controls.Widgets.Check showAllFormMark = Find("IDC_CHECK_ShowAllFormMark", true) as Check;
			if(showAllFormMark != null)
			{
				Binder.BindCheck(showAllFormMark, this.Set, (int)ItemId.IDC_CHECK_ShowAllFormMark, false);
			}
			Talretec.Controls.Widgets.Check displayToolTip = Find("IDC_CHECK_DisplayToolTip", true) as Check;
			if(displayToolTip != null)
			{
				Binder.BindCheck(displayToolTip, this.Set, (int)ItemId.IDC_CHECK_DisplayToolTip, false);
			}
			Talretec.Controls.Widgets.Check displayHighligh = Find("IDC_CHECK_DisplayHighligh", true) as Check;
			if(displayHighligh != null)
			{
				Binder.BindCheck(displayHighligh, this.Set, (int)ItemId.IDC_CHECK_DisplayHighligh, false);
			}
			Talretec.Controls.Widgets.Check displayBookmark = Find("IDC_CHECK_DisplayBookmark", true) as Check;
			if(displayBookmark != null)
			{
				Binder.BindCheck(displayBookmark, this.Set, (int)ItemId.IDC_CHECK_DisplayBookmark, false);
			}
			Talretec.Controls.Widgets.Check checkDispalyParagraphSpacing = Find("IDC_CHECK_DispalyParagraphSpacing", true) as Check;
			if(checkDispalyParagraphSpacing != null)
			{
				Binder.BindCheck(checkDispalyParagraphSpacing, this.Set, (int)ItemId.IDC_CHECK_DispalyParagraphSpacing, false);
			}

			#endregion

			#region [Tip설정]
			ITalretecCheckable chkIsStartLauncher = Find("IDC_IsStartLauncher", true) as ITalretecCheckable;
            // The launcher check shows the inverse of the recent manager's don't-show-again flag
            // for this application; OnApplyCheckTips stores the inverse back.
            chkIsStartLauncher.IsChecked = !Engine.RecentManager.GetLauncherDontShowAgain(Engine.PathManager.AppName);

			ITalretecCheckable chkIsBallonTip = Find("IDC_BallonTip", true) as ITalretecCheckable;
			// Balloon and toast tip checks mirror frame-site flags directly, with no set binding.
			chkIsBallonTip.IsChecked = Engine.FrameSite.IsBallonTip;
			ITalretecCheckable chkIsToastTip = Find("IDC_ToastTip", true) as ITalretecCheckable;
			chkIsToastTip.IsChecked = Engine.FrameSite.IsShowToastTip;
			#endregion

			#region [보기단위및자간]
			Combo cmboDefualtDisplayUnit = Find("IDC_COMBO_DefaultDisplayUnit", true) as Combo;
			if(cmboDefualtDisplayUnit != null)
			{
				Binder.BindSelect(cmboDefualtDisplayUnit, this.Set, (int)ItemId.IDC_COMBO_DefaultDisplayUnit, 5);
				// The helper's default unit is assigned after the bind call, offset by one: a unit
				// value of 1 selects index 0, and a value of 3 selects index 2.
				cmboDefualtDisplayUnit.SelectedIndex = (int)helper.GetDefualtUnit() - 1;
			}
			Combo cmboRulerDisplayUnit = Find("IDC_COMBO_RulerDisplayUnit", true) as Combo;
			if(cmboRulerDisplayUnit != null)
			{
				Binder.BindSelect(cmboRulerDisplayUnit, this.Set, (int)ItemId.IDC_COMBO_RulerDisplayUnit, 5);
			}
			Talretec.Controls.Widgets.Check chkDisplayCharUnit = Find("IDC_CHECK_DisplayCharUnit", true) as Check;
			if(chkDisplayCharUnit != null)
			{
				Binder.BindCheck(chkDisplayCharUnit, this.Set, (int)ItemId.IDC_CHECK_DisplayCharUnit, false);
			}
			#endregion
			
			#region [APP 쉴드]
			Talretec.Controls.Widgets.Check editAppShield = Find("IDC_CHECK_AppShield", true) as Check;
			if(editAppShield != null)
			{
				Binder.BindCheck(editAppShield, this.Set, (int)ItemId.IDC_CHECK_AppShield, false);
			}

			Combo cmboFieldShadeOption = Find("IDC_COMBO_FieldShadeOption", true) as Combo;
			if(cmboFieldShadeOption != null)
			{
				Binder.BindSelect(cmboFieldShadeOption, this.Set, (int)ItemId.IDC_COMBO_FieldShadeOption, 5);
			}
			#endregion
			
			#region [리얼타임검색]
            Button info_btn = Find("IDC_BUTTON_RealtimeSearch", true) as Button;
			if(info_btn != null)
            {
				// Under TalroTo the button's parent container is collapsed, not just the button,
				// so its surrounding layout is hidden too. Otherwise the handler is attached and
				// the button is made visible.
				if (HwordApp.Framework.IsOption("TalroTo"))
				{					
					// Under TalroTo the button's parent is collapsed, which hides the surrounding
					// layout as well as the button.
					info_btn.Parent.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
				}
				else
				{
                    info_btn.Commanding += new EventHandler(realtimeSearchButton_Commanding);
					info_btn.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
				}
			}
			#endregion


			// Runs last; it sets up the usability-data check and the more-view button from
			// framework options.
			InitUserInfoControl();
        }

		/// <summary>
		/// OK 버튼 핸들러
		/// </summary>
		protected override void OnOK()
		{
            // 팁체크관련
            OnApplyCheckTips();						

			// Tip settings are applied before this check, so they are stored even when the helper
			// is missing. If it is missing, nothing below runs, and that includes base.OnOK.
			HwordUIHelper helper = HwordFrame.GetUIHelper();
			if (helper == null)
				return;

			ITalretecTextEditable editName = Find("IDC_EDIT_Name", true) as ITalretecTextEditable;
			if(editName != null)
			{
				// The helper always receives the current text. The set item is written only when
				// the text differs from the snapshot taken at init; for example, a name left
				// unchanged adds nothing to the set.
				helper.SetUserInfo(UserInfo.Name, editName.Text);
                if (currentUserName.Equals(editName.Text) == false)
                {
                    Set.SetString((int)ItemId.IDC_EDIT_Name, editName.Text);
                }
			}
			ITalretecTextEditable editManager = Find("IDC_EDIT_Manager", true) as ITalretecTextEditable;
			if(editManager != null)
			{
				helper.SetUserInfo(UserInfo.Manager, editManager.Text);
                if (currentManager.Equals(editManager.Text) == false)
                {
                    Set.SetString((int)ItemId.IDC_EDIT_Manager, editManager.Text);
                }
			}
			ITalretecTextEditable editCompany = Find("IDC_EDIT_Company", true) as ITalretecTextEditable;
			if(editCompany != null)
			{
				helper.SetUserInfo(UserInfo.Company, editCompany.Text);
                if (currentCompany.Equals(editCompany.Text) == false)
                {
                    Set.SetString((int)ItemId.IDC_EDIT_Company, editCompany.Text);
                }
			}

			ITalretecCheckable displayPasteOption = Find("IDC_CHECK_DisplayPasteOption", true) as ITalretecCheckable;
			if(displayPasteOption != null)
			{
				// IsChecked is nullable, so an indeterminate state is stored as false.
				Engine.FrameSite.IsEnabledSmartTag = displayPasteOption.IsChecked == true ? true : false;
			}

			Talretec.Controls.Widgets.Radio standard = Find("IDC_RADIO_Standard", true) as Radio;
			if(standard != null)
			{
				// With the standard rule chosen, both custom lists are removed from the set.
				// Otherwise the current text of each edit is written, even when it equals the
				// built-in default.
				if (standard.IsChecked == true)
				{
					Set.RemoveItem((int)ItemId.IDC_EDIT_NoLineBreaksBeforeList);
				}
				else
				{
					Edit edit_before = Find("IDC_EDIT_NoLineBreaksBeforeList", true) as Edit;
					if (edit_before != null)
					{
						Set.SetString((int)ItemId.IDC_EDIT_NoLineBreaksBeforeList, edit_before.Text);
					}
				}
				if (standard.IsChecked == true)
				{
					Set.RemoveItem((int)ItemId.IDC_EDIT_NoLineBreaksAfterList);
				}
				else
				{
					Edit edit_after = Find("IDC_EDIT_NoLineBreaksAfterList", true) as Edit;
					if (edit_after != null)
					{
						Set.SetString((int)ItemId.IDC_EDIT_NoLineBreaksAfterList, edit_after.Text);
					}
				}
			}

            // The usability-data options are written just before the base dialog finishes its OK
            // handling.
            SetCollectingUsabilityData();

			base.OnOK();
		}

		#region [팁]
        // 팁 항목 설정
        private void OnApplyCheckTips()
        {
            ITalretecCheckable chkLauncher = Find("IDC_IsStartLauncher", true) as ITalretecCheckable;
            // The stored flag is the inverse of the check: a checked launcher box records false
            // for don't-show-again.
            Engine.RecentManager.AddLauncherDontShowAgain(Engine.PathManager.AppName, !(bool)chkLauncher.IsChecked);

			ITalretecCheckable chkToastTip = Find("IDC_ToastTip", true) as ITalretecCheckable;
			// A null IsChecked falls to the else branch, so it turns toast tips off; the balloon
			// tip check below works the same way.
			if (chkToastTip.IsChecked == true)
			{
				Engine.FrameSite.IsShowToastTip = true;
			}
			else
			{
				Engine.FrameSite.IsShowToastTip = false; 
			}

			ITalretecCheckable chkBallonTip = Find("IDC_BallonTip", true) as ITalretecCheckable;
			if (chkBallonTip.IsChecked == true)
			{
				Engine.FrameSite.IsBallonTip = true;
			}
			else
			{
				Engine.FrameSite.IsBallonTip = false;
			}
		}
		#endregion

		#region [문서보기기본값]
		/// <summary>
		/// Enables the recent-font count spin only when the view-recent-font check is definitely
		/// checked; an unchecked or indeterminate check disables it. If the check is missing, the
		/// spin is left as it is.
		/// </summary>
		private void EnableRecentFont()
		{
			bool enable = false;
			Check checkViewRecentFont = Find("IDC_CHECK_ViewRecentFont", true) as Check;
			if(checkViewRecentFont == null)
				return;

			if(checkViewRecentFont.IsChecked.HasValue)
				enable = checkViewRecentFont.IsChecked.Value;

			View widget = Find("IDC_SPIN_ViewRecentFontCount", true) as View;
			if(widget != null)
			{
				widget.IsEnabled = enable;
			}
		}
        /// <summary>
        /// Click handler that recomputes the spin's enabled state through EnableRecentFont.
        /// </summary>
        private void ViewRecentFontCheck_Commanding(object sender, EventArgs e)
		{
			EnableRecentFont();
		}
        /// <summary>
        /// Looks both controls up again rather than using the sender, so calling it with a null
        /// sender from InitComponent works the same as a click.
        /// </summary>
        private void MenuViewRecentDoc_Commanding(object sender, EventArgs e)
		{
			Check check = Find("IDS_CHECK_MenuViewRecentDocument", true) as Check;
			if(check != null)
			{
				Spin spin = Find("IDC_SPIN_MenuViewRecentDocument", true) as Spin;
				if(spin != null)
				{
					spin.IsEnabled = check.IsChecked == true;
				}
			}
		}
        /// <summary>
        /// Enables or disables the container holding the backup path edit and its buttons, not the
        /// edit alone.
        /// </summary>
        private void CreateBackupCopy_Commanding(object sender, EventArgs e)
		{
			Check check = Find("IDS_CHECK_CreateBackupCopy", true) as Check;
			if(check != null)
			{
				Widget widget = Find("IDC_BackupCopyPathLinear", true) as Widget;
				if(widget != null)
				{
					widget.IsEnabled = check.IsChecked == true;
				}
			}
		}
        private void BackupCopyBrowser_Commanding(object sender, EventArgs e)
		{
			// Shows a folder picker. On OK the edit and the set item are both updated, and the
			// dialog is disposed whatever the result.
			System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog();
			System.Windows.Forms.DialogResult result = dlg.ShowDialog();
			if (result == System.Windows.Forms.DialogResult.OK)
			{
				Edit edit = Find("IDC_EDIT_BackupCopyPath", true) as Edit;
				if (edit != null)
				{
					string path = "";
					// A selected path that no longer exists leaves path empty, so the edit and the
					// set item are cleared rather than left unchanged.
					if (Directory.Exists(dlg.SelectedPath))
					{
						path = dlg.SelectedPath;

						// Makes sure the path ends in a backslash: "D:\Backup" becomes
						// "D:\Backup\", while a drive root such as "D:\" is kept as it is.
						if (path[path.Length - 1] != '\\')
						{
							path += "\\";
						}
					}

					edit.Text = path;
					Set.SetString((int)ItemId.IDC_EDIT_BackupCopyPath, path);
				}
			}
			dlg.Dispose();
		}
        /// <summary>
        /// Clears the backup path in both the edit and the set, in place of a chosen folder.
        /// </summary>
        private void BackupCopyBasisFile_Commanding(object sender, EventArgs e)
		{
			Edit edit = Find("IDC_EDIT_BackupCopyPath", true) as Edit;
			if(edit != null)
			{
				edit.Text = string.Empty;
				Set.SetString((int)ItemId.IDC_EDIT_BackupCopyPath, string.Empty);
			}
		}
        /// <summary>
        /// The sender picks which spin to update: only the spin next to the clicked check changes.
        /// A sender that is neither check updates no spin and only refreshes the container below.
        /// </summary>
        private void AutoSaveCheck_Commanding(object sender, EventArgs e)
		{
			Check checkAutoSaveAlways = Find("IDC_CHECK_AutoSaveAlways", true) as Check;
			Check checkAutoSaveWhenIdle = Find("IDC_CHECK_AutoSaveWhenIdle", true) as Check;

			if(checkAutoSaveAlways != null && checkAutoSaveAlways == sender)
			{
				Spin spinAutoSaveAlways = Find("IDC_SPIN_AutoSaveAlways", true) as Spin;
				if(spinAutoSaveAlways != null)
				{
					spinAutoSaveAlways.IsEnabled = checkAutoSaveAlways.IsChecked == true;
				}
			}
			else if(checkAutoSaveWhenIdle != null && checkAutoSaveWhenIdle == sender)
			{
				Spin spinAutoSaveWhenIdle = Find("IDC_SPIN_AutoSaveWhenIdle", true) as Spin;
				if(spinAutoSaveWhenIdle != null)
				{
					spinAutoSaveWhenIdle.IsEnabled = checkAutoSaveWhenIdle.IsChecked == true;
				}
			}

			if(checkAutoSaveAlways != null && checkAutoSaveWhenIdle != null)
			{
				Widget widget = Find("IDC_AutoSaveLinear", true) as Widget;
				if(widget != null)
				{
					// The auto-save container is disabled only when both checks are exactly false.
					// If either is checked or indeterminate it stays enabled; for example, Always
					// unchecked with WhenIdle checked keeps it enabled.
					if(checkAutoSaveAlways.IsChecked == false && checkAutoSaveWhenIdle.IsChecked == false)
						widget.IsEnabled = false;
					else
						widget.IsEnabled = true;
				}
			}
		}
        private void AutoSavePathBrowser_Commanding(object sender, EventArgs e)
		{
			// Same folder-picking flow as the backup path, applied to the auto-save path edit and
			// its set item.
			System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog();
			System.Windows.Forms.DialogResult result = dlg.ShowDialog();
			if (result == System.Windows.Forms.DialogResult.OK)
			{
				Edit edit = Find("IDC_EDIT_AutoSavePath", true) as Edit;
				if (edit != null)
				{
					string path = "";
					if (Directory.Exists(dlg.SelectedPath))
					{
						path = dlg.SelectedPath;

						if (path[path.Length - 1] != '\\')
						{
							path += "\\";
						}
					}

					edit.Text = path;
					Set.SetString((int)ItemId.IDC_EDIT_AutoSavePath, path);
				}
			}
			dlg.Dispose();
		}
        private void AutoSaveBasisFile_Commanding(object sender, EventArgs e)
		{
			Edit edit = Find("IDC_EDIT_AutoSavePath", true) as Edit;
			if (edit != null)
			{
				HwordUIHelper helper = HwordFrame.GetUIHelper();
				if (helper == null)
					return;

				// Builds a path under the ${Temp} placeholder from the application and version
				// names, ending in a backslash. The helper turns it into an absolute path before
				// it goes into the edit and the set.
				string path = "${Temp}\\" + HwordAppMain.AppName + HwordAppMain.VersionName + "\\";

				edit.Text = helper.GetPathToAbsolute(path);
				Set.SetString((int)ItemId.IDC_EDIT_AutoSavePath, edit.Text);
			}
		}
		#endregion

		#region [입력규칙설정]
		/// <summary>
		/// Both list edits are disabled while the standard radio is checked and enabled otherwise.
		/// Nothing changes if the radio is missing.
		/// </summary>
		private void EnableNoLineBreaksList()
		{
			Radio rdioStandard = Find("IDC_RADIO_Standard", true) as Radio;
			if(rdioStandard != null)
			{
				Edit edtBeforeList = Find("IDC_EDIT_NoLineBreaksBeforeList", true) as Edit;
				if(edtBeforeList != null)
				{
					if(rdioStandard.IsChecked == true)
					{
						edtBeforeList.IsEnabled = false;
					}
					else
					{
						edtBeforeList.IsEnabled = true;
					}
				}
				Edit edtAfterList = Find("IDC_EDIT_NoLineBreaksAfterList", true) as Edit;
				if(edtAfterList != null)
				{
					if(rdioStandard.IsChecked == true)
					{
						edtAfterList.IsEnabled = false;
					}
					else
					{
						edtAfterList.IsEnabled = true;
					}
				}
			}			
		}
		/// <summary>
		/// Runs on the standard radio's bind-commanding event, so the edits follow every change of
		/// that radio.
		/// </summary>
		private void InputRuleStandard_BindCommanding(object sender, EventArgs e)
		{
			EnableNoLineBreaksList();
		}
		#endregion

		#region [리얼타임검색]
		/// <summary>
		/// Opens the real-time search dialog through the active frame's proxy; with no active frame
		/// the click does nothing.
		/// </summary>
		private void realtimeSearchButton_Commanding(object sender, EventArgs e)
		{
			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			if (frame == null)
				return;

			frame.FrameProxy.OnDlgRealTimeSearch();
		}
		#endregion

		#region [문서보기기본값 관련]
		/// <summary>
		/// Repeats the rule from InitComponent on each selection change: both font-list buttons are
		/// enabled only when the sender's selected index is 1. A sender that is not a
		/// select-editable control changes nothing.
		/// </summary>
		private void DisplayFontList_Commanding(object sender, EventArgs e)
		{
			ITalretecSelectEditable controller = sender as ITalretecSelectEditable;
			if (controller != null)
			{
				bool isDialogEnable = (controller.SelectedIndex == 1) ? true : false;
				Button button = Find("IDC_BUTTON_SetFontList", true) as Button;
				if (button != null)
				{
					button.IsEnabled = isDialogEnable;
				}
				button = Find("IDC_BUTTON_DefaultFontList", true) as Button;
				if (button != null)
				{
					button.IsEnabled = isDialogEnable;
				}
			}
		}

		/// <summary>
		/// Asks, and on Yes (6) puts the font list back to its default.
		/// </summary>
		private void DefaultFontList_Commanding(object sender, EventArgs e)
		{
			string question = Engine.StringManager.GetString("IDS_ResetFontListQuestion", true);
			string caption = Engine.StringManager.GetString("IDS_SetFontList", true);
			if (Engine.Framework.WarningMessage(question, caption, 4) == 6)
			{
				// After a Yes answer, the office control engine resets the font list, and a second
				// message reports the result under the same caption.
				Talretec.Office.Controls.OfficeControlEngine officeControlEngine = HwordApp.ControlEngine as Talretec.Office.Controls.OfficeControlEngine;
				officeControlEngine.FontListInfoManager.ResetList();
				Engine.Framework.WarningMessage(Engine.StringManager.GetString("IDS_ResetFontListResultMsg", true), caption);
			}
		}

		/// <summary>
		/// Opens the font-list setup dialog modally and disposes it once it closes.
		/// </summary>
		private void SetFontList_Commanding(object sender, EventArgs e)
		{
            FontListSetupDlg dlg = new FontListSetupDlg(Engine);
			if (dlg != null)
			{
				dlg.ShowDialog();
				dlg.Dispose();
				dlg = null;
			}
		}
		#endregion

		#region [사용성개선프로그램]
        /// <summary>
        /// The usability-data check and the etc group box are collapsed when TalroTo or
        /// DisableOnlineService is set. Otherwise the check shows whether all three logging options
        /// are on.
        /// </summary>
        private void InitUserInfoControl()
        {
            Talretec.Controls.Widgets.Check checkAgree = Find("IDC_AgreeCollectingUsabilityData", true) as Check;
            GroupBox groupReg = Find("IDC_GroupBox_Etc", true) as GroupBox;
            if (checkAgree != null)
            {
				if (Engine.Framework.IsOption("TalroTo")
					|| Engine.Framework.IsOption("DisableOnlineService"))
				{
					checkAgree.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
					groupReg.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
				}
				else
				{
					if (IsEnableCollectingUsabilityData() == true)
					{
						checkAgree.IsChecked = true;
					}
					else
					{
						checkAgree.IsChecked = false;
					}
				}
            }

            // The more-view button is hidden under the same two options; otherwise clicking it
            // opens the more-view dialog.
            Talretec.Controls.Widgets.Button btnMoreView = Find("IDC_MoreView", true) as Button;
            if (btnMoreView != null)
            {
				if (Engine.Framework.IsOption("TalroTo")
					|| Engine.Framework.IsOption("DisableOnlineService"))
				{
					btnMoreView.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
				}
				else
				{
					btnMoreView.Commanding += new EventHandler(moreView_Commanding);
				}
            }
        }

        /// <summary>
        /// Returns true only when all three of EnableExceptionLog, EnableLog and EnableLogServer
        /// are set. A null engine or framework gives false.
        /// </summary>
        private bool IsEnableCollectingUsabilityData()
        {
            if ((Engine != null) && (Engine.Framework != null))
            {
                if (Engine.Framework.IsOption("EnableExceptionLog") && Engine.Framework.IsOption("EnableLog") && Engine.Framework.IsOption("EnableLogServer"))
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Writes all three logging options together, as 1 when the agree check is checked and 0
        /// otherwise. A mixed state is therefore flattened: if only EnableLog was set, the check
        /// starts unchecked, and pressing OK sets all three to 0.
        /// </summary>
        private void SetCollectingUsabilityData()
        {
            Talretec.Controls.Widgets.Check checkAgree = Find("IDC_AgreeCollectingUsabilityData", true) as Check;

            if (checkAgree.IsChecked == true)
            {
                Engine.Framework.SetOption("EnableExceptionLog", 1);
                Engine.Framework.SetOption("EnableLog", 1);
                Engine.Framework.SetOption("EnableLogServer", 1);
            }
            else
            {
                Engine.Framework.SetOption("EnableExceptionLog", 0);
                Engine.Framework.SetOption("EnableLog", 0);
                Engine.Framework.SetOption("EnableLogServer", 0);
            }
        }

        /// <summary>
        /// Opens the more-view dialog modally and disposes it after it closes.
        /// </summary>
        private void moreView_Commanding(object sender, EventArgs e)
        {
            Talretec.Office.Dlg.MoreViewDlg dlg = new Talretec.Office.Dlg.MoreViewDlg(Engine);
            if (dlg != null)
            {
                dlg.ShowDialog();
                dlg.Dispose();
                dlg = null;
            }
        }
		#endregion
    }
}
