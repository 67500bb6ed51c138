/*
 * Runs a multi-tab settings dialog whose controls read and write the base dialog's parameter set,
 * this.Set, using the layout loaded from hshow_config_dlg.xml. OnInitDialog fills and restores
 * controls first, then binds them to set items, attaches handlers, computes enabled states and
 * focuses one control on the active tab. Most values flow through the Binder calls. The line-break
 * section is handled by hand: per-target child sets in the IDC_KinsokuDatas array hold type,
 * language and text fields, and kinsokuCustomList caches custom start and end strings for each
 * target index and language pair. OnOK writes the values that are not bound (save filter, PDF
 * driver, 3D option, logging options and custom texts) before the base OnOK runs.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Win32;

using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;


using TalretecOfficeModule;
using TalretecParameterSetModule;

using Hsl.Define;

using Button = Talretec.Controls.Widgets.Button;
using Label = Talretec.Controls.Widgets.Label;
using MessageBox = Talretec.Controls.MessageBox;
using Pen = System.Windows.Media.Pen;
using Rectangle = System.Windows.Shapes.Rectangle;
using Binder = Talretec.Office.Dlg.Binder;


namespace Hsl.Dlg
{
	/// <summary>
	/// The two public events let the owner carry out environment reset and search-history removal.
	/// The dialog raises them only from button handlers.
	/// </summary>
	internal sealed class ConfigDlg : ParameterSetDlg
	{
		#region Constructor, Destructor

		/// <summary>
		/// The base receives the engine and the layout file name. SaveFormatIndex starts at -1,
		/// meaning no saved format was recorded. If InitCtrl leaves it at -1, OnOK sees any combo
		/// index, including 0, as a change and resets the save filter.
		/// </summary>
		public ConfigDlg(Engine engine)
			: base(engine, "hshow_config_dlg.xml")
		{
			this.SaveFormatIndex = -1;
			this.ActiveTabIndex = 0;
			this.kinsokuCustomList = new ArrayList();
		}

		/// <summary>
		/// The disposed flag makes every call after the first a no-op. Event cleanup runs only for
		/// an explicit Dispose(true). The base is disposed before the flag is set, so an exception
		/// from the base leaves the object eligible for another attempt.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (this.disposed)
			{
				return;
			}

			if (disposing)
			{
				UnregisterEvent();
			}

			base.Dispose(disposing);
			this.disposed = true;
		}

		private void UnregisterEvent()
		{
			this.ExecuteResetEnv.Dispose();
			this.ExecuteRemoveSearch.Dispose();
		}

		#endregion

		#region Event Handler

		/// <summary>
		/// The order matters. InitCtrl fills combos and restores the tab before binding. Handlers
		/// are attached after the controls are filled, so filling them runs no handler here.
		/// EnableControls reads check states as they stand after binding. SetFocusCtrl depends on
		/// the ActiveTabIndex that InitCtrl sets.
		/// </summary>
		protected override void OnInitDialog()
		{
			base.OnInitDialog();

			InitCtrl();

			SetupBinder();
			InitCommanding();

			EnableControls();
			SetFocusCtrl();
		}

		/// <summary>
		/// Values that no binder covers are written into the set here. base.OnOK runs last, so it
		/// sees these writes.
		/// </summary>
		protected override void OnOK()
		{
			// The save filter is reset only outside TalroTo, and only when the combo index differs
			// from the one recorded at open. Example: the format recorded at open was 2 and the
			// user leaves the combo at 2, so no reset happens. If the user picks 3,
			// ResetSaveFilter(3) runs.
			if (!((Talretec.Controls.Framework)HslApp.Framework).IsOption("TalroTo"))
			{
				int saveFormatIndex = this.Set.GetUInt((int)ItemId.IDC_SaveFileFormatCombo);
				if (this.SaveFormatIndex != saveFormatIndex)
				{
					HslFileDialogManager.Instance.ResetSaveFilter(saveFormatIndex);
				}
			}

			// Stores the caption of the selected entry as the driver name. Index 0 is the None
			// entry added by InitPDFDriverList, so choosing it stores that localized text. If the
			// selected item is not ITalretecData, the stored name is left as it was.
			Combo pdfDriverList = this.Find("IDC_PDFDriverList", true) as Combo;
			if (null != pdfDriverList)
			{
				ITalretecData selectedItem = pdfDriverList.GetItemAt(pdfDriverList.SelectedIndex) as ITalretecData;
				if (null != selectedItem)
				{
					this.Set.SetString((int)ItemId.IDC_PDFDriverName, selectedItem.Caption);
				}
			}

			// The combo index is written directly as the option value. InitCtrl maps an enabled
			// DisableUse3DRender to index 1, so index 1 here turns the option on and index 0 turns
			// it off.
			ITalretecSelectable render3DCombo = this.Find("IDC_3DShapeRendering", true) as ITalretecSelectable;
			if (null != render3DCombo)
			{
				this.Engine.Framework.SetOption("DisableUse3DRender", render3DCombo.SelectedIndex);
			}

			SetCollectingUsabilityData();

			// Only the target selected when OK is pressed is committed from the cache here. Other
			// targets keep whatever the handlers already wrote into their child sets.
			int kinsokuTargetIndex = -1;
			Combo kinsokuTargetCombo = this.Find("IDC_KinsokuTarget", true) as Combo;
			if (null != kinsokuTargetCombo)
			{
				kinsokuTargetIndex = kinsokuTargetCombo.SelectedIndex;
			}

			TalretecParameterSet kinsokuData = GetKinsokuSet(kinsokuTargetIndex);
			if (null != kinsokuData)
			{
				// The lookup uses the stored custom language, not the current language. When a
				// cache entry exists, the type is forced to Custom and the cached start and end
				// strings replace the set's custom fields. Without an entry the set stays as the
				// handlers left it.
				int lang = kinsokuData.GetInt((int)ItemId.IDC_KinsokuCustomLangTypeData);
				KisokuCustom custom = GetKinsokuCustom(kinsokuTargetIndex, lang);
				if (null != custom)
				{
					kinsokuData.SetInt((int)ItemId.IDC_KinsokuTypeData, 4, (int)KinsokuType.Custom);
					kinsokuData.SetInt((int)ItemId.IDC_KinsokuCustomLangTypeData, 4, (int)lang);
					kinsokuData.SetString((int)ItemId.IDC_KinsokuStartLineData_Custom, custom.Start);
					kinsokuData.SetString((int)ItemId.IDC_KinsokuEndLineData_Custom, custom.End);
				}
			}

			base.OnOK();
		}

		/// <summary>
		/// Records only the tab index. Restoring the tab on the next open depends on the
		/// IDC_ConfigTab set item, not on this field.
		/// </summary>
		private void Tab_Commanding(object sender, EventArgs e)
		{
			Tab tab = sender as Tab;
			if (null == tab)
			{
				return;
			}

			SetActiveTabIndex(tab.SelectedIndex);
		}

		private void RecentDocumentCheck_Commanding(object sender, EventArgs e)
		{
			EnableButtonsEdit();
		}

		/// <summary>
		/// This handler is attached to IDC_EmbeddedFontSave, but it reads the
		/// IDC_EmbeddedFontSaveEnable box. When that box is off, the user is warned and the save
		/// box is unchecked again.
		/// </summary>
		private void FontEmbeddedCheck_Commanding(object sender, EventArgs e)
		{
			bool isFontEmbeddedCheck = false;

			Check autoCheck = this.Find("IDC_EmbeddedFontSaveEnable", true) as Check;	// 자동으로 체크하기
			if (null == autoCheck) return;

			if (autoCheck.IsChecked.HasValue)
				isFontEmbeddedCheck = (bool)autoCheck.IsChecked;

			if (!isFontEmbeddedCheck)
			{
				((Talretec.Controls.Framework)HslApp.Framework).WarningMessage(HslApp.StringManager.GetString("IDS_EMBEDDEDFONT_WARNING", false), "", Talretec.Controls.Framework.MB_OK);

				Check embeddedFontSaveCheck = this.Find("IDC_EmbeddedFontSave", true) as Check;	// 체크 유지하기
				if (null != embeddedFontSaveCheck)
				{
					// The event lock is raised only for the programmatic uncheck and cleared right
					// after it, so later user clicks on the box behave normally.
					embeddedFontSaveCheck.IsEventLock = true;
					embeddedFontSaveCheck.SetCheckState(false);
					embeddedFontSaveCheck.IsEventLock = false;
				}
			}
		}

		private void MakeBackupCheck_Commanding(object sender, EventArgs e)
		{
			EnableBackupButtons();
		}

		private void AutoSaveCheck_Commanding(object sender, EventArgs e)
		{
			EnableAutoSaveButtons();
		}

		private void AutoSaveIdleCheck_Commanding(object sender, EventArgs e)
		{
			EnableIdleSaveButtons();
		}

		/// <summary>
		/// Hiding the new-folder button limits the choice to existing folders. Cancel changes
		/// nothing. On OK the path goes into both the edit and the set, so the value is kept even
		/// if the edit never raises its own change.
		/// </summary>
		private void SaveBrowserButton_Commanding(object sender, EventArgs e)
		{
			System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog();
			dlg.ShowNewFolderButton = false;

			if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				Edit pathEdit = this.Find("IDC_MakeBackupSavePath", true) as Edit;
				if (null != pathEdit)
				{
					pathEdit.Text = dlg.SelectedPath;
					this.Set.SetString((int)ItemId.IDC_MakeBackupSavePath, pathEdit.Text);
				}
			}
		}

		/// <summary>
		/// Resets the backup path to an empty string in both the edit and the set.
		/// </summary>
		private void BasisButton_Commanding(object sender, EventArgs e)
		{
			Edit pathEdit = this.Find("IDC_MakeBackupSavePath", true) as Edit;
			if (null != pathEdit)
			{
				pathEdit.Text = "";
				this.Set.SetString((int)ItemId.IDC_MakeBackupSavePath, pathEdit.Text);
			}
		}

		/// <summary>
		/// Works like the backup browse button, but for the personal templates path.
		/// </summary>
		private void personalTemplatesBrowserButton_Commanding(object sender, EventArgs e)
		{
			System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog();
			dlg.ShowNewFolderButton = false;

			if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				Edit pathEdit = this.Find("IDC_PersonalTemplates", true) as Edit;
				if (null != pathEdit)
				{
					pathEdit.Text = dlg.SelectedPath;
					this.Set.SetString((int)ItemId.IDC_PersonalTemplates, pathEdit.Text);
				}
			}
		}

		/// <summary>
		/// Reloads type and texts from the newly selected target's child set, then recomputes which
		/// radios and edits are enabled.
		/// </summary>
		private void KinsokuTargetCombo_Commanding(object sender, EventArgs e)
		{
			Combo combo = sender as Combo;
			if (null == combo)
			{
				return;
			}

			SetKinsokuCtrl(combo.SelectedIndex);
			EnableKinsoku();
		}

		/// <summary>
		/// The handler returns early, changing nothing, if any control or the child set for the
		/// selected target is missing.
		/// </summary>
		private void KinsokuLanguageCombo_Commanding(object sender, EventArgs e)
		{
			Combo langCombo = sender as Combo;
			if (null == langCombo)
			{
				return;
			}

			Combo target = this.Find("IDC_KinsokuTarget", true) as Combo;
			if (null == target)
			{
				return;
			}

			ITalretecSelectable kinsokuType = this.Find("IDC_KinsokuType", true) as ITalretecSelectable;
			if (null == kinsokuType)
			{
				return;
			}

			TalretecParameterSet kinsokuData = GetKinsokuSet(target.SelectedIndex);
			if (null == kinsokuData)
			{
				return;
			}

			// Each target has at most one custom language. If the new language differs from it, or
			// the target has none (-1 never equals a combo index), the type falls back to
			// Standard. For Japanese it falls back to Advanced when the saved advanced flag says
			// so. Example: custom language is Korean (0), the user picks Japanese (1) and the flag
			// is Advanced, so Advanced is selected.
			if (langCombo.SelectedIndex != kinsokuData.GetInt((int)ItemId.IDC_KinsokuCustomLangTypeData))
			{
				kinsokuType.SelectedIndex = (int)KinsokuType.Standard;
				if (langCombo.SelectedIndex == (int)KinsokuLang.JPN &&
					kinsokuData.GetInt((int)ItemId.IDC_KinsokuTypeAdvancedData) == (int)KinsokuType.Advanced)
				{
					kinsokuType.SelectedIndex = (int)KinsokuType.Advanced;
				}
			}
			else // custom language
			{
				kinsokuType.SelectedIndex = (int)KinsokuType.Custom;
			}

			// The chosen type and language go into the child set before UpdateKinsokuCtrl, because
			// SetKinsokuCtrl reloads both from the set.
			kinsokuData.SetInt((int)ItemId.IDC_KinsokuTypeData, 4, (int)kinsokuType.SelectedIndex);
			kinsokuData.SetInt((int)ItemId.IDC_KinsokuLangTypeData, 4, (int)langCombo.SelectedIndex);
			UpdateKinsokuCtrl(target.SelectedIndex);
		}

		/// <summary>
		/// Writes the selected type to the current target.
		/// </summary>
		private void KinsokuTypeRadio_Commanding(object sender, EventArgs e)
		{
			ITalretecSelectable kinsokuType = sender as ITalretecSelectable;
			if (null == kinsokuType)
			{
				return;
			}

			Combo kinsokuTarget = this.Find("IDC_KinsokuTarget", true) as Combo;
			if (null == kinsokuTarget)
			{
				return;
			}

			TalretecParameterSet kinsokuData = GetKinsokuSet(kinsokuTarget.SelectedIndex);
			if (null == kinsokuData)
			{
				return;
			}

			kinsokuData.SetInt((int)ItemId.IDC_KinsokuTypeData, 4, (int)kinsokuType.SelectedIndex);
			// For Japanese, the flag remembers whether Advanced or Standard was chosen, so a later
			// switch back to Japanese restores it. Choosing Custom stores Standard in the flag.
			if (kinsokuData.GetInt((int)ItemId.IDC_KinsokuLangTypeData) == (int)KinsokuLang.JPN)
			{
				if (kinsokuType.SelectedIndex == (int)KinsokuType.Advanced)
				{
					kinsokuData.SetInt((int)ItemId.IDC_KinsokuTypeAdvancedData, 4, (int)KinsokuType.Advanced);
				}
				else
				{
					kinsokuData.SetInt((int)ItemId.IDC_KinsokuTypeAdvancedData, 4, (int)KinsokuType.Standard);
				}
			}

			// When the new type is Custom, SetKinsokuCtrl marks the current language as the
			// target's custom language and loads the cached texts, or creates a cache entry from
			// the texts currently shown.
			UpdateKinsokuCtrl(kinsokuTarget.SelectedIndex);
		}

		/// <summary>
		/// Runs when the start edit loses focus, not on each keystroke.
		/// </summary>
		private void KinsokuStartEdit_LostFocus(object sender, RoutedEventArgs e)
		{
			Edit edit = sender as Edit;
			if (null == edit)
			{
				return;
			}

			Combo combo = this.Find("IDC_KinsokuTarget", true) as Combo;
			if (null == combo)
			{
				return;
			}

			TalretecParameterSet kinsokuData = GetKinsokuSet(combo.SelectedIndex);
			if (null == kinsokuData)
			{
				return;
			}

			// Keys the cache by the current language (LangTypeData), not by the custom language.
			int lang = kinsokuData.GetInt((int)ItemId.IDC_KinsokuLangTypeData);
			KisokuCustom custom = GetKinsokuCustom(combo.SelectedIndex, lang);
			// An existing cache entry is updated. Otherwise a new one is created with the end
			// edit's current text. If the end edit is missing, no entry is added, but the set
			// field below is still written.
			if (null != custom)
			{
				custom.Start = edit.Text;
			}
			else
			{
				Edit endLine = this.Find("IDC_KinsokuEndLine", true) as Edit;
				if (null != endLine)
				{
					KisokuCustom newCustom = new KisokuCustom(combo.SelectedIndex, lang, edit.Text, endLine.Text);
					this.kinsokuCustomList.Add(newCustom);
				}
			}

			// The custom start field in the set is written whatever type is selected.
			kinsokuData.SetString((int)ItemId.IDC_KinsokuStartLineData_Custom, edit.Text);
		}

		/// <summary>
		/// Mirrors KinsokuStartEdit_LostFocus for the end text. A new cache entry takes its start
		/// text from the start edit.
		/// </summary>
		private void KinsokuEndEdit_LostFocus(object sender, RoutedEventArgs e)
		{
			Edit edit = sender as Edit;
			if (null == edit)
			{
				return;
			}

			Combo combo = this.Find("IDC_KinsokuTarget", true) as Combo;
			if (null == combo)
			{
				return;
			}

			TalretecParameterSet kinsokuData = GetKinsokuSet(combo.SelectedIndex);
			if (null == kinsokuData)
			{
				return;
			}

			int lang = kinsokuData.GetInt((int)ItemId.IDC_KinsokuLangTypeData);
			KisokuCustom custom = GetKinsokuCustom(combo.SelectedIndex, lang);
			if (null != custom)
			{
				custom.End = edit.Text;
			}
			else
			{
				Edit startLine = this.Find("IDC_KinsokuStartLine", true) as Edit;
				if (null != startLine)
				{
					KisokuCustom newCustom = new KisokuCustom(combo.SelectedIndex, lang, startLine.Text, edit.Text);
					this.kinsokuCustomList.Add(newCustom);
				}
			}

			kinsokuData.SetString((int)ItemId.IDC_KinsokuEndLineData_Custom, edit.Text);
		}

		private void ViewRecentFontCheck_Commanding(object sender, EventArgs e)
		{
			EnableRecentFont();
		}

		private void DisplayFontListRadio_Commanding(object sender, EventArgs e)
		{
			EnableSetupFontList();
		}

		/// <summary>
		/// Shows the font list setup dialog modally and disposes it once it closes.
		/// </summary>
		private void SetFontListButton_Commanding(object sender, EventArgs e)
		{
			FontListSetupDlg dlg = new FontListSetupDlg(this.Engine);
			if (null != dlg)
			{
				dlg.ShowDialog();
				dlg.Dispose();
				dlg = null;
			}
		}

		/// <summary>
		/// The list is reset only on Yes. The result message then reuses the same caption.
		/// </summary>
		private void DefaultFontListButton_Commanding(object sender, EventArgs e)
		{
			string queststr = this.Engine.StringManager.GetString("IDS_ResetFontListQuestion", true);
			string captionstr = this.Engine.StringManager.GetString("IDS_SetFontList", true);
			int retVal = this.Engine.Framework.WarningMessage(queststr, captionstr, Talretec.Controls.Framework.MB_YESNO);

			if (retVal == Talretec.Controls.Framework.IDYES) //Yes
			{
				Talretec.Office.Controls.OfficeControlEngine officeControlEngine = HslApp.ControlEngine as Talretec.Office.Controls.OfficeControlEngine;
				officeControlEngine.FontListInfoManager.ResetList();

				queststr = this.Engine.StringManager.GetString("IDS_ResetFontListResultMsg", true);
				this.Engine.Framework.WarningMessage(queststr, captionstr);
			}
		}

		private void UseFSL_Commanding(object sender, EventArgs e)
		{
			EnableFSL();
		}

		/// <summary>
		/// Any reply other than IDCANCEL goes ahead with the reset.
		/// </summary>
		private void ResetEnvironmentButton_Commanding(object sender, EventArgs e)
		{
			int retVal = this.Engine.Framework.InfoMessageUsingKey("IDS_AskResetEnvironment", "", Talretec.Controls.Framework.MB_OKCANCEL);
			// Cancel leaves the environment as it is; OK proceeds with the reset.
			if (retVal == Talretec.Controls.Framework.IDCANCEL)
			{
				return;
			}

			// The handler is copied to a local before the null test, so an unsubscribe between the
			// test and the call cannot turn it null. Listeners receive null event args and must
			// not read them.
			RoutedEventHandler ExecuteResetEnvEvent = this.ExecuteResetEnv;
			if (null != ExecuteResetEnvEvent)
			{
				ExecuteResetEnvEvent (this, null);
			}
		}

		/// <summary>
		/// Unlike the environment reset, this asks for no confirmation.
		/// </summary>
		private void RemoveSearchButton_Commanding(object sender, EventArgs e)
		{
			OnExecuteRemoveSearch();
		}

		/// <summary>
		/// The option is written only in OnOK, so during the dialog it still holds its value from
		/// when the dialog opened. Example: the option is on (1) and the user picks 0, so the
		/// restart message appears. Picking 1 again shows nothing.
		/// </summary>
		private void use3d_Commanding(object sender, EventArgs e)
		{
			ITalretecSelectEditable Render3DCombo = this.Find("IDC_3DShapeRendering" , true) as ITalretecSelectEditable;
			if (null != Render3DCombo)
			{
				int use3d = (this.Engine.Framework.IsOption("DisableUse3DRender"))?1 : 0;
				if (use3d != Render3DCombo.SelectedIndex)
				{
					MessageBox.Show(this.Engine, this.Engine.StringManager.GetString("IDS_RestartToTakeEffect", true));
				}
			}
		}

		/// <summary>
		/// Uses the same copy-then-check raise pattern as the reset event, with null args.
		/// </summary>
		private void OnExecuteRemoveSearch()
		{
			RoutedEventHandler Event = this.ExecuteRemoveSearch;
			if (null != Event)
			{
				Event(this, null);
			}
		}

		/// <summary>
		/// Shows the more-view dialog modally and disposes it afterwards.
		/// </summary>
		private void moreView_Commanding(object sender, EventArgs e)
		{
			MoreViewDlg dlg = new MoreViewDlg(this.Engine);
			if (null != dlg)
			{
				dlg.ShowDialog();
				dlg.Dispose();
				dlg = null;
			}
		}
		#endregion

		#region Method

		private void SetActiveTabIndex(int index)
		{
			this.ActiveTabIndex = index;
		}

		/// <summary>
		/// The layout must contain IDC_UseRealTimePreview. Without it this method returns at once,
		/// and no tab, save-format, 3D, line-break, PDF or toast setup happens.
		/// </summary>
		private void InitCtrl()
		{
			Check useRealTimePreview = this.Find("IDC_UseRealTimePreview", true) as Check;
			if (null == useRealTimePreview)
			{
				return;
			}
			// The preview check is visible only when the ActionPreview option equals 1.
			if (this.Engine.Framework.GetOption("ActionPreview") != 1)
			{
				useRealTimePreview.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
			}

			Tab configTab = this.Find("IDC_ConfigTab", true) as Tab;
			if(null != configTab)
			{
				// Restores the stored tab, or tab 0 when the set has no item for it.
				// ActiveTabIndex is then copied from it, so SetFocusCtrl focuses a control on that
				// tab.
				if (this.Set.ItemExist((int)ItemId.IDC_ConfigTab))
				{
					int nTabIndex = this.Set.GetUInt((int)ItemId.IDC_ConfigTab);
					configTab.SelectedIndex = nTabIndex;
				}
				else
				{
					configTab.SelectedIndex = 0;
				}
				SetActiveTabIndex(configTab.SelectedIndex);
			}

			// Under TalroTo the save format row is hidden, and only when both label and combo are
			// found. Otherwise the combo's starting index is recorded only if IDC_SaveFileFormat
			// is non-zero, so OnOK can detect a change.
			if (((Talretec.Controls.Framework)HslApp.Framework).IsOption("TalroTo"))
			{
				Label saveFileFormatLabel = this.Find("IDC_SaveFileFormat", true) as Label;
				Combo saveFileFormatCombo = this.Find("IDC_SaveFileFormatCombo", true) as Combo;
				if (null != saveFileFormatLabel && null != saveFileFormatCombo)
				{
					saveFileFormatLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
					saveFileFormatCombo.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
				}
			}
			else
			{
				if (this.Set.GetUInt((int)ItemId.IDC_SaveFileFormat) != 0)
				{
					this.SaveFormatIndex = this.Set.GetUInt((int)ItemId.IDC_SaveFileFormatCombo);
				}
			}

			// Index 1 means DisableUse3DRender is on. On unsupported hardware the combo still
			// shows the value but is disabled.
			ITalretecSelectEditable Render3DCombo = this.Find("IDC_3DShapeRendering", true) as ITalretecSelectEditable;
			if (null != Render3DCombo)
			{
				Render3DCombo.SelectedIndex = (this.Engine.Framework.IsOption("DisableUse3DRender"))?1 : 0;

				if (Render3DUtil.IsUnsupported()) 
				{
					Render3DCombo.IsEnabled = false;
				}
				else
				{
					Render3DCombo.IsEnabled = true;
				}
			}

			// These run after the tab is restored and before binding.
			InitKinsokuCtrl();
			InitPDFDriverList();
			InitToastTipCtrl();
		}

		/// <summary>
		/// All five line-break controls must exist. If any is missing, nothing in the section is
		/// filled.
		/// </summary>
		private void InitKinsokuCtrl()
		{
			Combo kinsokuTarget = this.Find("IDC_KinsokuTarget", true) as Combo;
			if (null == kinsokuTarget)
			{
				return;
			}

			Combo langCombo = this.Find("IDC_KinsokuLanguage", true) as Combo;
			if (null == langCombo)
			{
				return;
			}

			ITalretecSelectable kinsokuType = this.Find("IDC_KinsokuType", true) as ITalretecSelectable;
			if (null == kinsokuType)
			{
				return;
			}

			Edit startLine = this.Find("IDC_KinsokuStartLine", true) as Edit;
			if (null == startLine)
			{
				return;
			}

			Edit endLine = this.Find("IDC_KinsokuEndLine", true) as Edit;
			if (null == endLine)
			{
				return;
			}

			// regist kinsoku target
			int count = GetKinsokuTargetCount();
			// Adds one combo entry per child set and seeds the cache from every target whose type
			// is Custom, keyed by index and stored custom language. Each index is visited once, so
			// these seeds never collide.
			for (int i = 0; i < count; i++)
			{
				// i is below the count, so the child set is found.
				TalretecParameterSet kinsokuData = GetKinsokuSet(i);
				string frameName = kinsokuData.GetString((int)ItemId.IDC_KinsokuTargetData);
				kinsokuTarget.Add(new Data(frameName));

				if (kinsokuData.GetInt((int)ItemId.IDC_KinsokuTypeData) == (int)KinsokuType.Custom)
				{
					int lang = kinsokuData.GetInt((int)ItemId.IDC_KinsokuCustomLangTypeData);
					string start = kinsokuData.GetString((int)ItemId.IDC_KinsokuStartLineData_Custom);
					string end = kinsokuData.GetString((int)ItemId.IDC_KinsokuEndLineData_Custom);

					KisokuCustom custom = new KisokuCustom(i, lang, start, end);
					this.kinsokuCustomList.Add(custom);
				}
			}

			// regist kinsoku language
			langCombo.Add(new Data(HslApp.StringManager.GetString("IDS_LANG_KOR", false)));
			// The entries are added in the order Korean, Japanese, Simplified Chinese, Traditional
			// Chinese. Their positions must equal the KinsokuLang values 0 to 3, because combo
			// indexes are compared with them directly.
			langCombo.Add(new Data(HslApp.StringManager.GetString("IDS_LANG_JPN", false)));
			langCombo.Add(new Data(HslApp.StringManager.GetString("IDS_LANG_CHS", false)));
			langCombo.Add(new Data(HslApp.StringManager.GetString("IDS_LANG_CHT", false)));

			// 첫번째를 선택되게 설정하기 
			kinsokuTarget.SelectedIndex = 0;

			// With no targets, the language and type controls are left unselected.
			TalretecParameterSet kinsoku = GetKinsokuSet(kinsokuTarget.SelectedIndex);
			if (null == kinsoku)
			{
				return;
			}

			// The UI culture picks the starting language, and any unlisted culture falls back to
			// Korean. isCustom is set when the first target's custom language equals that
			// language. Example: culture zh-TW with stored custom language 3 loads the custom
			// texts and enables the edits. For Japanese, the Advanced flag is checked before
			// Standard.
			bool isCustom = false;
			string culture = this.Engine.Framework.GetCulture();
			if ("ja-JP" == culture)
			{
				langCombo.SelectedIndex = (int)KinsokuLang.JPN;
				if (kinsoku.GetInt((int)ItemId.IDC_KinsokuCustomLangTypeData) == (int)KinsokuLang.JPN)
				{
					isCustom = true;
				}
				else
				{
					// advanced first
					if (kinsoku.GetInt((int)ItemId.IDC_KinsokuTypeAdvancedData) == (int)KinsokuType.Advanced)
					{
						kinsokuType.SelectedIndex = (int)KinsokuType.Advanced;
						startLine.Text = kinsoku.GetString((int)ItemId.IDC_KinsokuStartLineData_JPN_Strict);
						endLine.Text = kinsoku.GetString((int)ItemId.IDC_KinsokuEndLineData_JPN_Strict);
					}
					else
					{
						kinsokuType.SelectedIndex = (int)KinsokuType.Standard;
						startLine.Text = kinsoku.GetString((int)ItemId.IDC_KinsokuStartLineData_JPN);
						endLine.Text = kinsoku.GetString((int)ItemId.IDC_KinsokuEndLineData_JPN);
					}
				}
			}
			else if ("zh-CN" == culture)
			{
				langCombo.SelectedIndex = (int)KinsokuLang.CHS;
				if (kinsoku.GetInt((int)ItemId.IDC_KinsokuCustomLangTypeData) == (int)KinsokuLang.CHS)
				{
					isCustom = true;
				}
				else
				{
					kinsokuType.SelectedIndex = (int)KinsokuType.Standard;
					startLine.Text = kinsoku.GetString((int)ItemId.IDC_KinsokuStartLineData_CHS);
					endLine.Text = kinsoku.GetString((int)ItemId.IDC_KinsokuEndLineData_CHS);
				}
			}
			else if ("zh-TW" == culture)
			{
				langCombo.SelectedIndex = (int)KinsokuLang.CHT;
				if (kinsoku.GetInt((int)ItemId.IDC_KinsokuCustomLangTypeData) == (int)KinsokuLang.CHT)
				{
					isCustom = true;
				}
				else
				{
					kinsokuType.SelectedIndex = (int)KinsokuType.Standard;
					startLine.Text = kinsoku.GetString((int)ItemId.IDC_KinsokuStartLineData_CHT);
					endLine.Text = kinsoku.GetString((int)ItemId.IDC_KinsokuEndLineData_CHT);
				}
			}
			else // default
			{
				langCombo.SelectedIndex = (int)KinsokuLang.KOR;
				if (kinsoku.GetInt((int)ItemId.IDC_KinsokuCustomLangTypeData) == (int)KinsokuLang.KOR)
				{
					isCustom = true;
				}
				else
				{
					kinsokuType.SelectedIndex = (int)KinsokuType.Standard;
					startLine.Text = kinsoku.GetString((int)ItemId.IDC_KinsokuStartLineData_KOR);
					endLine.Text = kinsoku.GetString((int)ItemId.IDC_KinsokuEndLineData_KOR);
				}
			}

			if (isCustom == true)
			{
				kinsokuType.SelectedIndex = (int)KinsokuType.Custom;
				startLine.Text = kinsoku.GetString((int)ItemId.IDC_KinsokuStartLineData_Custom);
				endLine.Text = kinsoku.GetString((int)ItemId.IDC_KinsokuEndLineData_Custom);

				EnableKinsokuCustomEdit(true);
			}
			else
			{
				EnableKinsokuCustomEdit(false);
			}

			// Shows the custom language's name, or the none string when it is -1.
			UpdateKinsokuCaption(kinsoku.GetInt((int)ItemId.IDC_KinsokuCustomLangTypeData));
		}

		private void InitToastTipCtrl()
		{
			// toast tip
			ITalretecCheckable toastTipCheck = this.Find("IDC_ToastTip", true) as ITalretecCheckable;
			// The check starts from the frame's current toast setting. SetupBinderEtcTab binds it
			// to IDC_ToastTip afterwards.
			toastTipCheck.IsChecked = this.Engine.FrameSite.IsShowToastTip;
		}

		private void InitPDFDriverList()
		{
			Combo pdfDriverList = this.Find("IDC_PDFDriverList", true) as Combo;
			if (null == pdfDriverList)
			{
				return;
			}

			// The list is rebuilt from scratch, with the None entry at index 0.
			pdfDriverList.Clear();

			string saveName = null;
			if (this.Set.ItemExist((int)ItemId.IDC_PDFDriverName))
			{
				saveName = this.Set.GetString((int)ItemId.IDC_PDFDriverName);
			}

			int index = 0;
			pdfDriverList.Add(new Data(this.Engine.StringManager.GetString("IDS_None", false)));

			TalretecParameterArray pdfDriverArray = this.Set.GetItemArray((int)ItemId.IDC_PDFDriverInfoList) as TalretecParameterArray;
			if (null != pdfDriverArray)
			{
				int count = pdfDriverArray.GetCount();
				// Drivers are offset by one because of the None entry. The last matching name
				// wins. An empty saved name or no match selects None. Example: saved name B with
				// drivers A, B gives index 2.
				for (int i=0; i<count; ++i)
				{
					string data = pdfDriverArray.GetString(i);
					if (!string.IsNullOrEmpty(saveName) && saveName == data)
					{
						index = i+1;
					}

					pdfDriverList.Add(new Data(data));
				}
			}
			pdfDriverList.SelectedIndex = index;

			// Publishes the current tab index as the dialog's last-tab app property.
			Tab tabControl = this.Find("IDC_ConfigTab", true) as Tab;
			if (null != tabControl)
			{
				HslApp.Instance.AppProperty.SetProperty(HslDef.HslFrameProperty.HSL_PROPERTY_CONFIG_DLG_LAST_TAB, tabControl.SelectedIndex);
			}
		}

		/// <summary>
		/// Binds every control to its set item, one tab at a time.
		/// </summary>
		private void SetupBinder()
		{
			SetupBinderEditTab();
			SetupBinderFileTab();
			SetupBinderInfoTab();
			SetupBinderFontTab();
			SetupBinderEtcTab();
		}

		/// <summary>
		/// The tab's own handler is attached first, then each tab's handlers.
		/// </summary>
		private void InitCommanding()
		{
			Tab configTab = this.Find("IDC_ConfigTab", true) as Tab;
			if (null != configTab)
			{
				configTab.Commanding += new EventHandler(Tab_Commanding);
			}

			InitCommandingEditTab();
			InitCommandingFileTab();
			InitCommandingInfoTab();
			InitCommandingFontTab();
			InitCommandingEtcTab();
		}

		/// <summary>
		/// Puts every dependent control in line with its controlling check or radio. The live
		/// preview rule applies only when ActionPreview is 1, which is also the only case where the
		/// check is visible.
		/// </summary>
		private void EnableControls()
		{
			EnableButtonsEdit();
			EnableBackupButtons();
			EnableAutoSaveButtons();
			EnableIdleSaveButtons();
			EnableEmbeddedFontSaveButton();
			EnableKinsoku();
			EnableRecentFont();
			EnableSetupFontList();
			EnableFSL();

			bool isRealTimeUse = (this.Engine.Framework.GetOption("ActionPreview") == 1);
			if (isRealTimeUse)
			{
				EnableLivePreview();
			}
		}

		private void SetFocusCtrl()
		{
			string ctrlName = null;
			// Maps the active tab to one control on that tab. An index outside ConfigTabPageIndex
			// leaves ctrlName null, and focus is not moved.
			switch (this.ActiveTabIndex)
			{
			case (int)ConfigTabPageIndex.EDIT:
				ctrlName = "IDC_CheckMenuViewRecentDocument";
				break;
			case (int)ConfigTabPageIndex.FILE:
				ctrlName = "IDC_MakeBackupFile";
				break;
			case (int)ConfigTabPageIndex.INFORMATION:
				ctrlName = "IDC_Name";
				break;
			case (int)ConfigTabPageIndex.FONT:
				ctrlName = "IDC_PreviewFontToolBox";
				break;
			case (int)ConfigTabPageIndex.ETC:
				ctrlName = "IDC_ResetEnvironment";
				break;
			}

			if (string.IsNullOrEmpty(ctrlName))
			{
				return;
			}

			Talretec.Controls.Views.View view = this.Find(ctrlName, true) as Talretec.Controls.Views.View;
			if (null == view)
			{
				return;
			}

			view.Focus();
		}

		#region Enable Controls

		/// <summary>
		/// Enables or disables each named sub-control together with the check. An indeterminate
		/// check counts as unchecked. A missing check leaves everything untouched, and names that
		/// are not found are skipped. With no sub-control names nothing changes.
		/// </summary>
		private void EnableButtons(string checkId, params string[] subCtrlIds)
		{
			bool isChecked = false;

			Check check = this.Find(checkId, true) as Check;
			if (null == check)
			{
				return;
			}

			if (check.IsChecked.HasValue)
			{
				isChecked = (bool)check.IsChecked;
			}

			foreach (string id in subCtrlIds)
			{
				Talretec.Controls.Views.View view = this.Find(id, true) as Talretec.Controls.Views.View;
				if (null != view)
				{
					view.IsEnabled = isChecked;
				}
			}
		}

		private void EnableButtonsEdit()
		{
			EnableButtons("IDC_CheckMenuViewRecentDocument",
				"IDC_MenuViewRecentDocument", "IDC_TempFolderRecentDocument");
		}

		private void EnableBackupButtons()
		{
			EnableButtons("IDC_MakeBackupFile",
				"IDC_MakeBackupLabel", "IDC_MakeBackupSavePath",
				"IDC_MakeBackupBrowser", "IDC_MakeBackupDefault");
		}

		private void EnableAutoSaveButtons()
		{
			EnableButtons("IDC_CheckAutoSaveTempFile",
				"IDC_AutoSaveTempFile");
		}
		private void EnableEmbeddedFontSaveButton()
		{
			EnableButtons("IDC_CheckAutoSaveTempFile",
				"IDC_AutoSaveTempFile");
		}
		private void EnableIdleSaveButtons()
		{
			EnableButtons("IDC_CheckAutoSaveTempFileIdle",
				"IDC_AutoSaveTempFileIdle");
		}

		/// <summary>
		/// Every control must be found, otherwise enabled states stay as they were.
		/// </summary>
		private void EnableKinsoku()
		{
			Combo target = this.Find("IDC_KinsokuTarget", true) as Combo;
			if (null == target)
			{
				return;
			}

			TalretecParameterSet kinsoku = GetKinsokuSet(target.SelectedIndex);
			if (null == kinsoku)
			{
				return;
			}

			Combo langCombo = this.Find("IDC_KinsokuLanguage", true) as Combo;
			if (null == langCombo)
			{
				return;
			}

			ITalretecSelectable typeSelect = this.Find("IDC_KinsokuType", true) as ITalretecSelectable;
			if (null == typeSelect)
			{
				return;
			}

			Radio advanced = this.Find("IDC_KinsokuAdvancedType", true) as Radio;
			if (null == advanced)
			{
				return;
			}

			Radio custom = this.Find("IDC_KinsokuCustomType", true) as Radio;
			if (null == custom)
			{
				return;
			}

			// 고급형은 언어당 한 개만
			if (null != advanced)
			{ 
				// Advanced can be chosen only while Japanese is selected.
				if (langCombo.SelectedIndex == (int)KinsokuLang.JPN)
				{ 
					advanced.IsEnabled = true; 
				}
				else 
				{
					advanced.IsEnabled = false;
				}
			}

			// already custom exist
			if (typeSelect.SelectedIndex != (int)KinsokuType.Custom) // 표준 또는 고급형 선택
			{
				int lang = kinsoku.GetInt((int)ItemId.IDC_KinsokuCustomLangTypeData);
				if (lang != (int)KinsokuLang.None)
				{
					if (lang == langCombo.SelectedIndex)
					{
						custom.IsEnabled = true;
						EnableKinsokuCustomEdit(false);
					}
					else
					{
						custom.IsEnabled = false;
						EnableKinsokuCustomEdit(false);
					}
				}
				else
				{
					custom.IsEnabled = true;
					EnableKinsokuCustomEdit(false);
				}
			}
			else // already custom
			{
				custom.IsEnabled = true;
				EnableKinsokuCustomEdit(true);
			}
		}

		/// <summary>
		/// Turns the start and end edits on or off together. A missing edit is skipped.
		/// </summary>
		private void EnableKinsokuCustomEdit(bool isEnable)
		{
			Talretec.Controls.Views.View startLine = this.Find("IDC_KinsokuStartLine", true) as Talretec.Controls.Views.View;
			if (null != startLine)
			{
				startLine.IsEnabled = isEnable;
			}

			Talretec.Controls.Views.View endLine = this.Find("IDC_KinsokuEndLine", true) as Talretec.Controls.Views.View;
			if (null != endLine)
			{
				endLine.IsEnabled = isEnable;
			}
		}

		private void EnableRecentFont()
		{
			EnableButtons("IDC_ViewRecentFont",
				"IDC_ViewRecentFontCount");
		}

		private void EnableSetupFontList()
		{
			// Both font list buttons follow whether the radio is on index 1.
			ITalretecSelectable displayFontList = this.Find("IDC_DisplayFontList", true) as ITalretecSelectable;
			if (null == displayFontList)
			{
				return;
			}

			bool isEnable = false;
			if (displayFontList.SelectedIndex == 1) // 사용자포함
			{
				isEnable = true;
			}

			Talretec.Controls.Views.View setFontList = this.Find("IDC_SetFontList", true) as Talretec.Controls.Views.View;
			if (null != setFontList)
			{
				setFontList.IsEnabled = isEnable;
			}

			Talretec.Controls.Views.View defaultFontList = this.Find("IDC_DefaultFontList", true) as Talretec.Controls.Views.View;
			if (null != defaultFontList)
			{
				defaultFontList.IsEnabled = isEnable;
			}
		}

		private void EnableFSL()
		{
			EnableButtons("IDC_FSLEnable");
		}

		/// <summary>
		/// The preview check is disabled while IsCommunicating exists and is non-zero. Nothing here
		/// enables it again.
		/// </summary>
		private void EnableLivePreview()
		{
			if ( this.Set.ItemExist((int)ItemId.IDC_IsCommunicating) && (this.Set.GetUInt((int)ItemId.IDC_IsCommunicating) != 0) )
			{
				Talretec.Controls.Views.View useRealTimePreview = this.Find("IDC_UseRealTimePreview", true) as Talretec.Controls.Views.View;
				if (null != useRealTimePreview)
				{
					useRealTimePreview.IsEnabled = false;
				}
			}
		}

		#endregion

		#region Setup Binder

		/// <summary>
		/// Each control is bound only if it is found under its name and implements the expected
		/// interface. The item id always matches the control name.
		/// </summary>
		private void SetupBinderEditTab()
		{
			// 최근에 작업한 .. 메뉴에 표시할 파일 개수
			ITalretecCheckable recentDocument = this.Find("IDC_CheckMenuViewRecentDocument", true) as ITalretecCheckable;
			if (null != recentDocument)
			{
				Binder.BindCheck(recentDocument, this.Set, (int)ItemId.IDC_CheckMenuViewRecentDocument);
			}

			ITalretecNumberEditable maxDocCount = this.Find("IDC_MenuViewRecentDocument", true) as ITalretecNumberEditable;
			if (null != maxDocCount)
			{
				Binder.BindNumberEdit(maxDocCount, this.Set, (int)ItemId.IDC_MenuViewRecentDocument, 8);
			}

			// 포함된 임시 작업본 파일을 메뉴에 표시
			ITalretecCheckable tmpDocument = this.Find("IDC_TempFolderRecentDocument", true) as ITalretecCheckable;
			if (null != tmpDocument)
			{
				Binder.BindCheck(tmpDocument, this.Set, (int)ItemId.IDC_TempFolderRecentDocument);
			}

			// 최근 작업 문서 보기
			ITalretecCheckable allDocument = this.Find("IDC_ViewAllDocuments", true) as ITalretecCheckable;
			if (null != allDocument)
			{
				Binder.BindCheck(allDocument, this.Set, (int)ItemId.IDC_ViewAllDocuments);
			}

			// 실행취소 기록
			ITalretecNumberEditable undoMaxNumber = this.Find("IDC_UndoMaxNumber", true) as ITalretecNumberEditable;
			if (null != undoMaxNumber)
			{
				Binder.BindNumberEdit(undoMaxNumber, this.Set, (int)ItemId.IDC_UndoMaxNumber, 8);
			}

			// 그리기 개체 유지
			ITalretecCheckable keepDrawShape = this.Find("IDC_KeepDrawShape", true) as ITalretecCheckable;
			if (null != keepDrawShape)
			{
				Binder.BindCheck(keepDrawShape, this.Set, (int)ItemId.IDC_KeepDrawShape);
			}

			// 개체 틀 안에서 글자 크기 자동 조정 본문
			ITalretecCheckable autoFontSizeTitle = this.Find("IDC_AutoSetFontSizeTitle", true) as ITalretecCheckable;
			if (null != autoFontSizeTitle)
			{
				Binder.BindCheck(autoFontSizeTitle, this.Set, (int)ItemId.IDC_AutoSetFontSizeTitle);
			}

			ITalretecCheckable autoFontSizeContent = this.Find("IDC_AutoSetFontSizeContent", true) as ITalretecCheckable;
			if (null != autoFontSizeContent)
			{
				Binder.BindCheck(autoFontSizeContent, this.Set, (int)ItemId.IDC_AutoSetFontSizeContent);
			}

			// 붙여넣기 주석
			ITalretecCheckable displayPasteOption = this.Find("IDC_DisplayPasteOption", true) as ITalretecCheckable;
			if (null != displayPasteOption)
			{
				Binder.BindCheck(displayPasteOption, this.Set, (int)ItemId.IDC_DisplayPasteOption);
			}

			// URL 함에 따라 하이퍼링크로 변경
			ITalretecCheckable autoHyperlink = this.Find("IDC_AutoChangeHyperlink", true) as ITalretecCheckable;
			if (null != autoHyperlink)
			{
				Binder.BindCheck(autoHyperlink, this.Set, (int)ItemId.IDC_AutoChangeHyperlink);
			}

			// 따옴표 모양 자동 변경
			ITalretecCheckable autoQuote = this.Find("IDC_AutoChangeQuotes", true) as ITalretecCheckable;
			if (null != autoQuote)
			{
				Binder.BindCheck(autoQuote, this.Set, (int)ItemId.IDC_AutoChangeQuotes);
			}
		}

		/// <summary>
		/// File tab bindings. The path controls are text bindings, so the browse buttons also write
		/// the set directly.
		/// </summary>
		private void SetupBinderFileTab()
		{
			// 백업 파일 만들기
			ITalretecCheckable makeBackup = this.Find("IDC_MakeBackupFile", true) as ITalretecCheckable;
			if (null != makeBackup)
			{
				makeBackup.Commanding += checkable_Commanding;
				Binder.BindCheck(makeBackup, this.Set, (int)ItemId.IDC_MakeBackupFile);
			}

			// 저장위치
			ITalretecTextable isBackupPath = this.Find("IDC_MakeBackupSavePath", true) as ITalretecTextable;
			if (null != isBackupPath)
			{
				Binder.BindText(isBackupPath, this.Set, (int)ItemId.IDC_MakeBackupSavePath);
			}

			// 암호 설정 저장
			ITalretecCheckable isPasswordSave = this.Find("IDC_SetPasswordSave", true) as ITalretecCheckable;
			if (null != isPasswordSave)
			{
				Binder.BindCheck(isPasswordSave, this.Set, (int)ItemId.IDC_SetPasswordSave);
			}

			// 다른 이름으로 저장할 때 항상..
			ITalretecCheckable notifyOtherLocation = this.Find("IDC_NotifySaveTempFolder", true) as ITalretecCheckable;
			if (null != notifyOtherLocation)
			{
				Binder.BindCheck(notifyOtherLocation, this.Set, (int)ItemId.IDC_NotifySaveTempFolder);
			}

			// 다른 이름으로 저장할 때 CleanMaster에 문의
			ITalretecCheckable cleanMaster = this.Find("IDC_CleanMasterSlide", true) as ITalretecCheckable;
			if (null != cleanMaster)
			{
				Binder.BindCheck(cleanMaster, this.Set, (int)ItemId.IDC_CleanMasterSlide);
			}

			// 기본저장 형식
			ITalretecSelectEditable saveFileFormat = this.Find("IDC_SaveFileFormatCombo", true) as ITalretecSelectEditable;
			// The save format combo is bound by index, and OnOK reads the same item back to
			// compare.
			if (null != saveFileFormat)
			{
				Binder.BindSelect(saveFileFormat, this.Set, (int)ItemId.IDC_SaveFileFormatCombo, 9);
			}

			// 글꼴 문서에 포함하기
			ITalretecCheckable embeddedFontEnable = this.Find("IDC_EmbeddedFontSaveEnable", true) as ITalretecCheckable;
			if (null != embeddedFontEnable)
			{
				Binder.BindCheck(embeddedFontEnable, this.Set, (int)ItemId.IDC_EmbeddedFontSaveEnable);
			}
			ITalretecCheckable embeddedFontSave = this.Find("IDC_EmbeddedFontSave", true) as ITalretecCheckable;
			if (null != embeddedFontSave)
			{
				Binder.BindCheck(embeddedFontSave, this.Set, (int)ItemId.IDC_EmbeddedFontSave);
			}

			// 자동 저장 - 지정 시간마다 복구 정보 저장
			ITalretecCheckable autoSave = this.Find("IDC_CheckAutoSaveTempFile", true) as ITalretecCheckable;
			if (null != autoSave)
			{
				Binder.BindCheck(autoSave, this.Set, (int)ItemId.IDC_CheckAutoSaveTempFile);
			}

			ITalretecNumberEditable autoTime = this.Find("IDC_AutoSaveTempFile", true) as ITalretecNumberEditable;
			if (null != autoTime)
			{
				Binder.BindNumberEdit(autoTime, this.Set, (int)ItemId.IDC_AutoSaveTempFile, 8);
			}

			// 자동 저장 - 입력 정지 체크 시 복구 정보 저장
			ITalretecCheckable autoSaveIdle = this.Find("IDC_CheckAutoSaveTempFileIdle", true) as ITalretecCheckable;
			if (null != autoSaveIdle)
			{
				Binder.BindCheck(autoSaveIdle, this.Set, (int)ItemId.IDC_CheckAutoSaveTempFileIdle);
			}

			ITalretecNumberEditable autoTimeIdle = this.Find("IDC_AutoSaveTempFileIdle", true) as ITalretecNumberEditable;
			if (null != autoTimeIdle)
			{
				Binder.BindNumberEdit(autoTimeIdle, this.Set, (int)ItemId.IDC_AutoSaveTempFileIdle, 8);
			}

			// 개인 템플릿 위치
			ITalretecTextable templates = this.Find("IDC_PersonalTemplates", true) as ITalretecTextable;
			if (null != templates)
			{
				Binder.BindText(templates, this.Set, (int)ItemId.IDC_PersonalTemplates);
			}
		}

		private void checkable_Commanding(object sender, EventArgs e)
		{
		}
		/// <summary>
		/// Personal info fields use editable text bindings.
		/// </summary>
		private void SetupBinderInfoTab()
		{
			// 이름
			ITalretecTextEditable name = this.Find("IDC_Name", true) as ITalretecTextEditable;
			if (null != name)
			{
				Binder.BindEdit(name, this.Set, (int)ItemId.IDC_Name);
			}

			// 부서
			ITalretecTextEditable department = this.Find("IDC_Department", true) as ITalretecTextEditable;
			if (null != department)
			{
				Binder.BindEdit(department, this.Set, (int)ItemId.IDC_Department);
			}

			// 직위, 직책
			ITalretecTextEditable manager = this.Find("IDC_Manager", true) as ITalretecTextEditable;
			if (null != manager)
			{
				Binder.BindEdit(manager, this.Set, (int)ItemId.IDC_Manager);
			}

			// 회사, 기관
			ITalretecTextEditable company = this.Find("IDC_Company", true) as ITalretecTextEditable;
			if (null != company)
			{
				Binder.BindEdit(company, this.Set, (int)ItemId.IDC_Company);
			}
		}

		/// <summary>
		/// IDC_DisplayFontList is bound by index, and EnableSetupFontList tests index 1 of it.
		/// </summary>
		private void SetupBinderFontTab()
		{
			// 글꼴 미리 보기용 도구상자 보기
			ITalretecCheckable fontToolBox = this.Find("IDC_PreviewFontToolBox", true) as ITalretecCheckable;
			if (null != fontToolBox)
			{
				Binder.BindCheck(fontToolBox, this.Set, (int)ItemId.IDC_PreviewFontToolBox);
			}

			// 최근 사용한 글꼴 보기
			ITalretecCheckable viewRecentFontCheck = this.Find("IDC_ViewRecentFont", true) as ITalretecCheckable;
			if (null != viewRecentFontCheck)
			{
				Binder.BindCheck(viewRecentFontCheck, this.Set, (int)ItemId.IDC_ViewRecentFont);
			}

			ITalretecNumberEditable viewRecentFontCount = this.Find("IDC_ViewRecentFontCount", true) as ITalretecNumberEditable;
			if (null != viewRecentFontCount)
			{
				Binder.BindNumberEdit(viewRecentFontCount, this.Set, (int)ItemId.IDC_ViewRecentFontCount, 8);
			}

			// 글꼴 목록 표시
			ITalretecSelectEditable displayFontList = this.Find("IDC_DisplayFontList", true) as ITalretecSelectEditable;
			if (null != displayFontList)
			{
				Binder.BindSelect(displayFontList, this.Set, (int)ItemId.IDC_DisplayFontList, 4);
			}

			// 글꼴 대체 설정
			ITalretecCheckable useFsl = this.Find("IDC_FSLEnable", true) as ITalretecCheckable;
			if (null != useFsl)
			{
				Binder.BindCheck(useFsl, this.Set, (int)ItemId.IDC_FSLEnable);
			}
		}

		/// <summary>
		/// The real-time preview check is bound even when InitCtrl has collapsed it.
		/// </summary>
		private void SetupBinderEtcTab()
		{
			ITalretecCheckable useRealTimeCheck = this.Find("IDC_UseRealTimePreview", true) as ITalretecCheckable;
			if (null != useRealTimeCheck)
			{
				Binder.BindCheck(useRealTimeCheck, this.Set, (int)ItemId.IDC_UseRealTimePreview);
			}

			// 도구창 및 설정의 단위
			ITalretecSelectEditable displayUnit = this.Find("IDC_DisplayUnit", true) as ITalretecSelectEditable;
			if (null != displayUnit)
			{
				Binder.BindSelect(displayUnit, this.Set, (int)ItemId.IDC_DisplayUnit, 8);
			}

			// 인쇄 시 화면 전환 효과
			ITalretecSelectEditable printSkipEffect = this.Find("IDC_PrintSkipEffect", true) as ITalretecSelectEditable;
			if (null != printSkipEffect)
			{
				Binder.BindSelect(printSkipEffect, this.Set, (int)ItemId.IDC_PrintSkipEffect, 6);
			}

			//PDF 인쇄 시 투명도 처리 건너뜀
			ITalretecCheckable printAlphaDetect = this.Find("IDC_PrintIgnoreAlpha", true) as ITalretecCheckable;
			if (null != printAlphaDetect)
			{
				Binder.BindCheck(printAlphaDetect, this.Set, (int)ItemId.IDC_PrintIgnoreAlpha);
			}

			ITalretecCheckable malwareBlockerEnable = this.Find("IDC_MalwareBlocker", true) as ITalretecCheckable;
			if (null != malwareBlockerEnable)
			{
				Binder.BindCheck(malwareBlockerEnable, this.Set, (int)ItemId.IDC_MalwareBlocker);
			}

			ITalretecCheckable isStartLauncher = this.Find("IDC_IsStartLauncher", true) as ITalretecCheckable;
			if (null != isStartLauncher)
			{
				Binder.BindCheck(isStartLauncher, this.Set, (int)ItemId.IDC_IsStartLauncher);
			}

			ITalretecCheckable drawSelectHelper = this.Find("IDC_DrawSelectHelper", true) as ITalretecCheckable;
			if (null != drawSelectHelper)
			{
				Binder.BindCheck(drawSelectHelper, this.Set, (int)ItemId.IDC_DrawSelectHelper);
			}

			// 풍선 도움말
			ITalretecCheckable gloss = this.Find("IDC_BallonTip", true) as ITalretecCheckable;
			if (null != gloss)
			{
				Binder.BindCheck(gloss, this.Set, (int)ItemId.IDC_BallonTip);
			}

			// 토스트 알림 표시
			ITalretecCheckable toastTip = this.Find("IDC_ToastTip", true) as ITalretecCheckable;
			if (null != toastTip)
			{
				Binder.BindCheck(toastTip, this.Set, (int)ItemId.IDC_ToastTip);
			}
		}

		#endregion

		#region Commanding Event

		/// <summary>
		/// Toggling the recent-document check re-applies the enabled state of its count and
		/// temp-folder controls.
		/// </summary>
		private void InitCommandingEditTab()
		{
			// 최근에 작업한 .. 메뉴에 표시할 파일 개수
			Check recentDocument = this.Find("IDC_CheckMenuViewRecentDocument", true) as Check;
			if (null != recentDocument)
			{
				recentDocument.Commanding += new EventHandler(RecentDocumentCheck_Commanding);
			}
		}

		/// <summary>
		/// The checks re-run their enabling helpers. The browse and default buttons write paths
		/// into both edit and set.
		/// </summary>
		private void InitCommandingFileTab()
		{
			// 백업 파일 만들기
			Check makeBackup = this.Find("IDC_MakeBackupFile", true) as Check;
			if (null != makeBackup)
			{
				makeBackup.Commanding += new EventHandler(MakeBackupCheck_Commanding);
			}

			// 자동 저장 - 지정 시간마다 복구 정보 저장
			Check autoSave = this.Find("IDC_CheckAutoSaveTempFile", true) as Check;
			if (null != autoSave)
			{
				autoSave.Commanding += new EventHandler(AutoSaveCheck_Commanding);
			}

			//글꼴 문서에 포함하기
			Check fontEmbedded = this.Find("IDC_EmbeddedFontSave", true) as Check;
			if (null != fontEmbedded)
			{
				fontEmbedded.Commanding += new EventHandler(FontEmbeddedCheck_Commanding);
			}

			// 자동 저장 - 입력 정지 체크 시 복구 정보 저장
			Check autoSaveIdle = this.Find("IDC_CheckAutoSaveTempFileIdle", true) as Check;
			if (null != autoSaveIdle)
			{
				autoSaveIdle.Commanding += new EventHandler(AutoSaveIdleCheck_Commanding);
			}

			// 백업파일 저장위치 폴더 선택
			Button makeBackupBtn = this.Find("IDC_MakeBackupBrowser", true) as Button; 
			if (null != makeBackupBtn)
			{
				makeBackupBtn.Commanding += new EventHandler(SaveBrowserButton_Commanding);
			}

			Button makeBackupDefaultBtn = this.Find("IDC_MakeBackupDefault", true) as Button;
			if (null != makeBackupDefaultBtn)
			{
				makeBackupDefaultBtn.Commanding += new EventHandler(BasisButton_Commanding);		
			}

			Button templatesBtn = this.Find("IDC_PersonalTemplatesBrowser", true) as Button;
			if (null != templatesBtn)
			{
				templatesBtn.Commanding += new EventHandler(personalTemplatesBrowserButton_Commanding);
			}
		}

		/// <summary>
		/// Wires the line-break target, language, type and edit controls. The edits commit on
		/// LostFocus.
		/// </summary>
		private void InitCommandingInfoTab()
		{
			Combo kinsokuTarget = this.Find("IDC_KinsokuTarget", true) as Combo;
			if (null != kinsokuTarget)
			{
				kinsokuTarget.Commanding += new EventHandler(KinsokuTargetCombo_Commanding);
			}

			Combo langCombo = this.Find("IDC_KinsokuLanguage", true) as Combo;
			if (null != langCombo)
			{
				langCombo.Commanding += new EventHandler(KinsokuLanguageCombo_Commanding);
			}

			// The control is looked up as a Radio, while the handler reads the sender only through
			// ITalretecSelectable.
			Radio kinsokuType = this.Find("IDC_KinsokuType", true) as Radio;
			if (null != kinsokuType)
			{
				kinsokuType.Commanding += new EventHandler(KinsokuTypeRadio_Commanding);
			}

			Edit startLine = this.Find("IDC_KinsokuStartLine", true) as Edit;
			if (null != startLine)
			{
				startLine.LostFocus += new RoutedEventHandler(KinsokuStartEdit_LostFocus);
			}

			Edit endLine = this.Find("IDC_KinsokuEndLine", true) as Edit;
			if (null != endLine)
			{
				endLine.LostFocus += new RoutedEventHandler(KinsokuEndEdit_LostFocus);
			}
		}

		/// <summary>
		/// Font tab handlers: the recent-font count follows its check, the setup buttons follow the
		/// list radio, and the substitution check re-runs EnableFSL.
		/// </summary>
		private void InitCommandingFontTab()
		{
			// 최근 사용한 글꼴 보기
			Check viewRecentFont = this.Find("IDC_ViewRecentFont", true) as Check;
			if (null != viewRecentFont)
			{
				viewRecentFont.Commanding += new EventHandler(ViewRecentFontCheck_Commanding);
			}

			// 글꼴 목록 표시
			Radio displayFontList = this.Find("IDC_DisplayFontList", true) as Radio;
			if (null != displayFontList)
			{
				displayFontList.Commanding += new EventHandler(DisplayFontListRadio_Commanding);
			}

			Button setFontList = this.Find("IDC_SetFontList", true) as Button;
			if (null != setFontList)
			{
				setFontList.Commanding += new EventHandler(SetFontListButton_Commanding);
			}

			Button defaultFontList = this.Find("IDC_DefaultFontList", true) as Button;
			if (null != defaultFontList)
			{
				defaultFontList.Commanding += new EventHandler(DefaultFontListButton_Commanding);
			}
			// 글꼴 대체 설정 사용
			Check useFsl = this.Find("IDC_FSLEnable", true) as Check;
			if (null != useFsl)
			{
				useFsl.Commanding += new EventHandler(UseFSL_Commanding);
			}
		}

		/// <summary>
		/// The etc tab ends with the usability consent and more-view setup.
		/// </summary>
		private void InitCommandingEtcTab()
		{
			Button resetEnvironmentButton = this.Find("IDC_ResetEnvironment", true) as Button;
			if (null != resetEnvironmentButton)
			{
				resetEnvironmentButton.Commanding += new EventHandler(ResetEnvironmentButton_Commanding);
			}

			Button removeSearchHistoryButton = this.Find("IDC_RemoveSearchHistory", true) as Button;
			if (null != removeSearchHistoryButton)
			{
				removeSearchHistoryButton.Commanding += new EventHandler(RemoveSearchButton_Commanding);
			}

			ITalretecSelectEditable Render3DCombo = this.Find("IDC_3DShapeRendering", true) as ITalretecSelectEditable;
			if (null != Render3DCombo)
			{
				Render3DCombo.Commanding += new EventHandler(use3d_Commanding);
			}

			// 사용자 공헌 개선 참여
			InitUserInfoControl();
		}

		#endregion

		/// <summary>
		/// Returns 0 when the set has no IDC_KinsokuDatas array.
		/// </summary>
		private int GetKinsokuTargetCount()
		{
			TalretecParameterArray kinsoku = this.Set.GetItemArray((int)ItemId.IDC_KinsokuDatas);
			if (null == kinsoku)
			{
				return 0;
			}

			return kinsoku.GetCount();
		}

		/// <summary>
		/// Returns null when the array is missing or the index is past the end. Example: with 3
		/// targets, index 3 gives null.
		/// </summary>
		private TalretecParameterSet GetKinsokuSet(int index)
		{
			TalretecParameterArray kinsoku = this.Set.GetItemArray((int)ItemId.IDC_KinsokuDatas);
			if (null == kinsoku)
			{
				return null;
			}

			if (kinsoku.GetCount() <= index) // 최대 값 index
			{
				return null;
			}

			return kinsoku.GetItemSet(index);
		}

		/// <summary>
		/// Linear search that returns the first match. Entries are added once per target at init or
		/// only after a failed lookup, so each index and language pair appears at most once.
		/// </summary>
		private KisokuCustom GetKinsokuCustom(int index, int lang)
		{
			foreach (KisokuCustom kisokuCustom in this.kinsokuCustomList)
			{
				if (kisokuCustom.FrameIndex == index &&
					kisokuCustom.Lang == lang)
				{
					return kisokuCustom;
				}
			}

			return null;
		}

		/// <summary>
		/// Loads the type and texts shown for target index from its child set. The method returns
		/// without changes if a control or the child set is missing.
		/// </summary>
		private void SetKinsokuCtrl(int index)
		{
			Edit startLine = this.Find("IDC_KinsokuStartLine", true) as Edit;
			if (null == startLine)
			{
				return;
			}

			Edit endLine = this.Find("IDC_KinsokuEndLine", true) as Edit;
			if (null == endLine)
			{
				return;
			}

			ITalretecSelectable kinsokuType = this.Find("IDC_KinsokuType", true) as ITalretecSelectable;
			if (null == kinsokuType)
			{
				return;
			}

			TalretecParameterSet kinsoku = GetKinsokuSet(index);
			if (null == kinsoku)
			{
				return;
			}

			kinsokuType.SelectedIndex = kinsoku.GetInt((int)ItemId.IDC_KinsokuTypeData);
			if (kinsokuType.SelectedIndex != (int)KinsokuType.Custom)
			{
				int lang = kinsoku.GetInt((int)ItemId.IDC_KinsokuLangTypeData);
				// The cases are literal values equal to KinsokuLang: 0 Korean, 1 Japanese, 2
				// Simplified, 3 Traditional. An unknown language shows the Korean presets. For
				// Japanese, a type other than Standard or Advanced leaves the texts unchanged.
				switch (lang)
				{
				case 0:
					startLine.Text = kinsoku.GetString((int)ItemId.IDC_KinsokuStartLineData_KOR);
					endLine.Text = kinsoku.GetString((int)ItemId.IDC_KinsokuEndLineData_KOR);
					break;
				case 1:
					if (kinsokuType.SelectedIndex == (int)KinsokuType.Standard)
					{
						startLine.Text = kinsoku.GetString((int)ItemId.IDC_KinsokuStartLineData_JPN);
						endLine.Text = kinsoku.GetString((int)ItemId.IDC_KinsokuEndLineData_JPN);
					}
					else if (kinsokuType.SelectedIndex == (int)KinsokuType.Advanced)
					{
						startLine.Text = kinsoku.GetString((int)ItemId.IDC_KinsokuStartLineData_JPN_Strict);
						endLine.Text = kinsoku.GetString((int)ItemId.IDC_KinsokuEndLineData_JPN_Strict);
					}
					break;
				case 2:
					startLine.Text = kinsoku.GetString((int)ItemId.IDC_KinsokuStartLineData_CHS);
					endLine.Text = kinsoku.GetString((int)ItemId.IDC_KinsokuEndLineData_CHS);
					break;
				case 3:
					startLine.Text = kinsoku.GetString((int)ItemId.IDC_KinsokuStartLineData_CHT);
					endLine.Text = kinsoku.GetString((int)ItemId.IDC_KinsokuEndLineData_CHT);
					break;
				default:
					startLine.Text = kinsoku.GetString((int)ItemId.IDC_KinsokuStartLineData_KOR);
					endLine.Text = kinsoku.GetString((int)ItemId.IDC_KinsokuEndLineData_KOR);
					break;
				}

				// A non-custom type on the custom language clears the target's custom status.
				// Example: custom language Korean, current language Korean, type Standard sets it
				// to None. With custom Simplified Chinese and current Korean, the custom language
				// is kept.
				int customLang = kinsoku.GetInt((int)ItemId.IDC_KinsokuCustomLangTypeData);
				if (customLang == (int)KinsokuLang.None ||
					customLang == lang)
				{
					kinsoku.SetInt((int)ItemId.IDC_KinsokuCustomLangTypeData, 4, (int)KinsokuLang.None);
					UpdateKinsokuCaption((int)KinsokuLang.None);
				}
			}
			else
			{
				// Custom makes the current language the target's custom language. Without a cached
				// entry, the entry is seeded from the texts on screen, which are the previous
				// type's presets.
				int lang = kinsoku.GetInt((int)ItemId.IDC_KinsokuLangTypeData);
				kinsoku.SetInt((int)ItemId.IDC_KinsokuCustomLangTypeData, 4, lang);

				KisokuCustom kisokuCustom = GetKinsokuCustom(index, lang);
				if (null != kisokuCustom)
				{
					startLine.Text = kisokuCustom.Start;
					endLine.Text = kisokuCustom.End;
				}
				else
				{
					KisokuCustom custom = new KisokuCustom(index, lang, startLine.Text, endLine.Text);
					this.kinsokuCustomList.Add(custom);
				}

				UpdateKinsokuCaption(lang);
			}
		}

		/// <summary>
		/// EnableKinsoku runs first, against the type the handler just set. SetKinsokuCtrl then
		/// reloads the same type and its texts from the set.
		/// </summary>
		private void UpdateKinsokuCtrl(int index)
		{
			EnableKinsoku();
			SetKinsokuCtrl(index);
		}

		/// <summary>
		/// Labels the custom language. -1 and any unknown value show the none string.
		/// </summary>
		private void UpdateKinsokuCaption(int lang)
		{
			Label customLang = this.Find("IDC_KinsokuCustomLanguage", true) as Label;
			if (null == customLang)
			{
				return;
			}

			switch (lang)
			{
			case (int)KinsokuLang.KOR:
				customLang.Caption = this.Engine.StringManager.GetString("IDS_LANG_KOR", true);
				break;
			case (int)KinsokuLang.JPN:
				customLang.Caption = this.Engine.StringManager.GetString("IDS_LANG_JPN", true);
				break;
			case (int)KinsokuLang.CHS:
				customLang.Caption = this.Engine.StringManager.GetString("IDS_LANG_CHS", true);
				break;
			case (int)KinsokuLang.CHT:
				customLang.Caption = this.Engine.StringManager.GetString("IDS_LANG_CHT", true);
				break;
			default:
				customLang.Caption = this.Engine.StringManager.GetString("IDS_NONE", true);
				break;
			}
		}

		/// <summary>
		/// Under TalroTo or DisableOnlineService, the consent box and the more-view button are
		/// collapsed. In that case the more-view button gets no handler.
		/// </summary>
		private void InitUserInfoControl()
		{
			// 사용자 공헌 개선 참여, 더보기 (hidden)
			Check IsUsabilityCheck = this.Find("IDC_AgreeCollectingUsabilityData", true) as Check;
			// The box is checked only when all three logging options are on. Under TalroTo or
			// DisableOnlineService it is hidden and its state is not set here.
			if (null != IsUsabilityCheck)
			{
				if (this.Engine.Framework.IsOption("TalroTo") || this.Engine.Framework.IsOption("DisableOnlineService"))
				{
					IsUsabilityCheck.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
				}
				else
				{
					if (IsEnableCollectingUsabilityData())
					{
						IsUsabilityCheck.IsChecked = true;
					}
					else
					{
						IsUsabilityCheck.IsChecked = false;
					}
				}
			}

			Button moreViewBtn = this.Find("IDC_MoreView", true) as Button;
			if (null != moreViewBtn)
			{
				if (this.Engine.Framework.IsOption("TalroTo") || this.Engine.Framework.IsOption("DisableOnlineService"))
				{
					moreViewBtn.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
				}
				else
				{
					moreViewBtn.Commanding += new EventHandler(moreView_Commanding);
				}
			}
		}

		/// <summary>
		/// Returns true only if the engine and framework exist and all three logging options are
		/// on. A partial state, such as only EnableLog set, reads as unchecked.
		/// </summary>
		private bool IsEnableCollectingUsabilityData()
		{
			if (null != this.Engine && null != this.Engine.Framework && // 공통 체크
				this.Engine.Framework.IsOption("EnableExceptionLog") &&
				this.Engine.Framework.IsOption("EnableLog") &&
				this.Engine.Framework.IsOption("EnableLogServer"))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Runs on every OK, even when the box is hidden. All three options are set to 1 or to 0
		/// together, and an indeterminate box counts as unchecked. Example: starting with only
		/// EnableLog on, the box shows unchecked, and OK turns all three off.
		/// </summary>
		private void SetCollectingUsabilityData()
		{
			bool isChecked = ((Check)this.Find("IDC_AgreeCollectingUsabilityData", true)).IsChecked == true;
			if (isChecked == true) // 동의함
			{
				this.Engine.Framework.SetOption("EnableExceptionLog", 1);
				this.Engine.Framework.SetOption("EnableLog", 1);
				this.Engine.Framework.SetOption("EnableLogServer", 1);
			}
			else
			{
				this.Engine.Framework.SetOption("EnableExceptionLog", 0);
				this.Engine.Framework.SetOption("EnableLog", 0);
				this.Engine.Framework.SetOption("EnableLogServer", 0);
			}
		}

		#endregion

		#region Nested Classes

		/// <summary>
		/// The numeric values are the keys of items in the set. Names up to IDC_DrawSelectHelper
		/// match control names used with Find. The Data items and IDC_KinsokuTargetData are read
		/// inside each child set of the IDC_KinsokuDatas array. Renumbering changes which stored
		/// item each control reads.
		/// </summary>
		public enum ItemId
		{
			None                                = -1,
			IDC_ConfigTab                       = 0,
			IDC_UndoMaxNumber                   = 1,
			IDC_MenuViewRecentDocument          = 2,
			IDC_CheckMenuViewRecentDocument     = 3,
			IDC_TempFolderRecentDocument        = 4,
			IDC_ViewAllDocuments                = 5,
			IDC_KeepDrawShape                   = 6,
			IDC_AutoSetFontSizeTitle            = 7,
			IDC_AutoSetFontSizeContent          = 8,
			IDC_DisplayPasteOption              = 9,
			IDC_AutoChangeHyperlink             = 10,
			IDC_AutoChangeQuotes                = 11,
			IDC_CheckAutoSaveTempFile           = 12,
			IDC_AutoSaveTempFile                = 13,
			IDC_CheckAutoSaveTempFileIdle       = 14,
			IDC_AutoSaveTempFileIdle            = 15,
			IDC_MakeBackupFile                  = 16,
			IDC_MakeBackupSavePath              = 17,
			IDC_MakeBackupBrowser               = 18,
			IDC_MakeBackupDefault               = 19,
			IDC_SetPasswordSave                 = 20,
			IDC_NotifySaveTempFolder            = 21,
			IDC_CleanMasterSlide                = 22,
			IDC_SaveFileFormat                  = 23,
			IDC_SaveFileFormatCombo             = 24,
			IDC_PersonalTemplates               = 25,
			IDC_PersonalTemplatesBrowser        = 26,
			IDC_PreviewFontToolBox              = 27,
			IDC_ViewRecentFont                  = 28,
			IDC_ViewRecentFontCount             = 29,
			IDC_DisplayFontList                 = 30,
			IDC_SetFontList                     = 31,
			IDC_DefaultFontList                 = 32,
			IDC_FSLEnable                       = 33,
			IDC_DramezaFontDefault               = 34,
			IDC_Name                            = 35,
			IDC_Department                      = 36,
			IDC_Manager                         = 37,
			IDC_Company                         = 38,
			IDC_KinsokuType                     = 39,
			IDC_KinsokuStartLine                = 40,
			IDC_KinsokuEndLine                  = 41,
			IDC_KinsokuTarget                   = 42,
			IDC_UseRealTimePreview              = 43,
			IDC_DisplayUnit                     = 44,
			IDC_PrintSkipEffect                 = 45,
			IDC_PrintIgnoreAlpha                = 46,
			IDC_PDFDriverList                   = 47,
			IDC_MalwareBlocker                  = 48,
			IDC_ResetEnvironment                = 49,
			IDC_RemoveSearchHistory             = 50,
			IDC_BallonTip                       = 51,
			IDC_ToastTip                        = 52,
			IDC_IsStartLauncher                 = 53,
			IDC_DrawSelectHelper                = 54,

			IDC_KinsokuTypeData                 = 55,
			IDC_KinsokuTypeAdvancedData         = 56,
			IDC_KinsokuLangTypeData             = 57,
			IDC_KinsokuCustomLangTypeData       = 58,
			IDC_KinsokuStartLineData_KOR        = 59,
			IDC_KinsokuEndLineData_KOR          = 60,
			IDC_KinsokuStartLineData_JPN        = 61,
			IDC_KinsokuEndLineData_JPN          = 62,
			IDC_KinsokuStartLineData_JPN_Strict = 63,
			IDC_KinsokuEndLineData_JPN_Strict   = 64,
			IDC_KinsokuStartLineData_CHS        = 65,
			IDC_KinsokuEndLineData_CHS          = 66,
			IDC_KinsokuStartLineData_CHT        = 67,
			IDC_KinsokuEndLineData_CHT          = 68,
			IDC_KinsokuStartLineData_Custom     = 69,
			IDC_KinsokuEndLineData_Custom       = 70,
			IDC_KinsokuTargetData               = 71,
			IDC_KinsokuDatas                    = 72,
			IDC_KinsokuData                     = 73,

			IDC_PDFDriverName                   = 74,
			IDC_PDFDriverInfoList               = 75,

			IDC_IsCommunicating                 = 76,
			
			IDC_EmbeddedFontSaveEnable          = 77,
			IDC_EmbeddedFontSave                = 78

		}

		/// <summary>
		/// None marks a target with no custom language. The other values must equal positions in
		/// the language combo.
		/// </summary>
		private enum KinsokuLang
		{
			None = -1,
			KOR  = 0, // 한국
			JPN  = 1, // 일본
			CHS  = 2, // 중국어 간체자
			CHT  = 3  // 중국어 번체자
		}

		/// <summary>
		/// These values are used directly as the type radio's SelectedIndex, so the radio order
		/// must be Standard, Advanced, Custom.
		/// </summary>
		private enum KinsokuType
		{
			None = -1,
			Standard = 0, 
			Advanced = 1,
			Custom   = 2
		}

		public enum SetId
		{
			Main
		}

		/// <summary>
		/// Mutable holder for the custom start and end strings of one target index and language.
		/// The constructor overwrites all four default values.
		/// </summary>
		private sealed class KisokuCustom
		{
			private int frameIndex = -1;
			private int lang = -1;
			private string start = string.Empty;
			private string end = string.Empty;

			public KisokuCustom(int frameIndex, int lang, string start, string end)
			{
				this.frameIndex = frameIndex;
				this.lang = lang;
				this.start = start;
				this.end = end;
			}

			public int FrameIndex
			{
				get { return this.frameIndex; }
				set { this.frameIndex = value; }
			}

			public int Lang
			{
				get { return this.lang; }
				set { this.lang = value; }
			}

			public string Start
			{
				get { return this.start; }
				set { this.start = value; }
			}

			public string End
			{
				get { return this.end; }
				set { this.end = value; }
			}
		}

		#endregion

		#region Property

		/// <summary>
		/// Raised with a sender of this dialog and null args, from inside the button handlers.
		/// </summary>
		public event System.Windows.RoutedEventHandler ExecuteResetEnv;
		public event System.Windows.RoutedEventHandler ExecuteRemoveSearch;

		/// <summary>
		/// Save format combo index recorded at open, or -1 when none was recorded or under TalroTo.
		/// </summary>
		int SaveFormatIndex { get; set;}
		/// <summary>
		/// Set by InitCtrl and by tab changes. It is used only to pick the control that gets the
		/// initial focus.
		/// </summary>
		int ActiveTabIndex { get; set; }
		
		#endregion

		#region Fields

		/// <summary>
		/// Holds only KisokuCustom entries and lasts for the dialog's lifetime, across target and
		/// language switches. OnOK copies entries back only for the selected target.
		/// </summary>
		private ArrayList kinsokuCustomList;
		private bool disposed;

		#endregion
	}
}
