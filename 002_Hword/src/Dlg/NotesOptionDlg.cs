/*
 * Shows footnote and endnote options, fills its controls from engine properties and writes the
 * user's changes back to the engine as each control changes. InitComponent finds controls by name,
 * hooks handlers and binds controls to items of the inherited parameter set. UpdateComponent then
 * loads the controls from one of two property groups, 59–62 when the footnote radio is checked and
 * 63–66 otherwise. Every handler picks its group through IsCheckedFootnote, so the radio state
 * decides where each read and write goes. OK and Apply end the dialog with different flags in set
 * items 8, 9 and 10.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Dlg
{
	/// <summary>
	/// Dialog built on ParameterSetDlg. Its parameter-set item ids follow the ItemId enum: 0 for
	/// the note type, 2–6 for the bound controls, 7 for the apply-to list, and 8–10 for the closing
	/// flags.
	/// </summary>
	public class NotesOptionDlg : ParameterSetDlg
	{
		public NotesOptionDlg(Engine engine) : base(engine, "hword_footnote_endnote_dlg.xml")
		{
		}

		/// <summary>
		/// InitComponent must run before UpdateComponent. It checks a radio through
		/// InitFootnoteEndnote, which IsCheckedFootnote depends on, and it fills the apply-to combo
		/// that UpdateComponent then selects into.
		/// </summary>
		protected override void OnInitDialog()
		{
			base.OnInitDialog();
			this.InitComponent();
			this.UpdateComponent();
		}

		/// <summary>
		/// Writes 0/1 flags as items 8 and 9 with second argument 6 to mark footnote or endnote,
		/// for example footnote checked gives 8=1 and 9=0. Item 10 is cleared so the result is not
		/// read as Apply.
		/// </summary>
		protected override void OnOK()
		{
			bool isFootnote = this.IsCheckedFootnote();
			if (isFootnote)
			{
				base.Set.SetUInt(8, 6U, 1U);
				base.Set.SetUInt(9, 6U, 0U);
			}
			else
			{
				base.Set.SetUInt(8, 6U, 0U);
				base.Set.SetUInt(9, 6U, 1U);
			}
			base.Set.SetUInt(10, 6U, 0U);
			base.OnOK();
		}

		/// <summary>
		/// Each control is optional: a name that Find does not resolve to the expected type just
		/// skips that control's wiring.
		/// </summary>
		private void InitComponent()
		{
			Radio footnoteRadio = this.Find("IDC_Footnote", true) as Radio;
			Radio endnoteRadio = this.Find("IDC_Endnote", true) as Radio;
			if (footnoteRadio != null && endnoteRadio != null)
			{
				footnoteRadio.Commanding += this.Footnote_Commanding;
				endnoteRadio.Commanding += this.Footnote_Commanding;
				// Only the footnote radio is bound, to item 0. The endnote radio shares the same
				// Commanding handler so either click reloads the controls.
				Binder.BindSelect(footnoteRadio as ITalretecSelectEditable, base.Set, 0, 2U);
				this.InitFootnoteEndnote(footnoteRadio, endnoteRadio);
			}
			Combo footnotePositionCombo = this.Find("IDC_FootnotePosition", true) as Combo;
			Combo endnotePositionCombo = this.Find("IDC_EndnotePosition", true) as Combo;
			if (footnotePositionCombo != null)
			{
				footnotePositionCombo.Commanding += this.FootnotePosition_Commanding;
			}
			if (endnotePositionCombo != null)
			{
				endnotePositionCombo.Commanding += this.EndnotePosition_Commanding;
			}
			Combo numberFormatCombo = this.Find("IDC_NumberFormat", true) as Combo;
			Edit displayCustomEdit = this.Find("IDC_DisplayCustom", true) as Edit;
			Button symbolButton = this.Find("IDC_Symbol", true) as Button;
			Spin startAtSpin = this.Find("IDC_StartAt", true) as Spin;
			Combo numberingCombo = this.Find("IDC_Numbering", true) as Combo;
			// The first seven entries are always added. Entries 8–11 exist only for the ko-KR
			// culture, so combo indices 7–10, which SelToFormat maps to the Korean formats, can
			// only be picked there. The add order must match the index tables in SelToFormat and
			// formatToSel.
			if (numberFormatCombo != null)
			{
				numberFormatCombo.Add(new Data(base.Engine.StringManager.GetString("IDS_NumberFormat1", false), null));
				numberFormatCombo.Add(new Data(base.Engine.StringManager.GetString("IDS_NumberFormat2", false), null));
				numberFormatCombo.Add(new Data(base.Engine.StringManager.GetString("IDS_NumberFormat3", false), null));
				numberFormatCombo.Add(new Data(base.Engine.StringManager.GetString("IDS_NumberFormat4", false), null));
				numberFormatCombo.Add(new Data(base.Engine.StringManager.GetString("IDS_NumberFormat5", false), null));
				numberFormatCombo.Add(new Data(base.Engine.StringManager.GetString("IDS_NumberFormat6", false), null));
				numberFormatCombo.Add(new Data(base.Engine.StringManager.GetString("IDS_NumberFormat7", false), null));
				string name = base.Engine.PathManager.CultureName;
				if (name.Equals("ko-KR"))
				{
					numberFormatCombo.Add(new Data(base.Engine.StringManager.GetString("IDS_NumberFormat8", false), null));
					numberFormatCombo.Add(new Data(base.Engine.StringManager.GetString("IDS_NumberFormat9", false), null));
					numberFormatCombo.Add(new Data(base.Engine.StringManager.GetString("IDS_NumberFormat10", false), null));
					numberFormatCombo.Add(new Data(base.Engine.StringManager.GetString("IDS_NumberFormat11", false), null));
				}
				numberFormatCombo.Commanding += this.NumberFormat_Commanding;
				Binder.BindSelect(numberFormatCombo as ITalretecSelectEditable, base.Set, 2, 4U);
			}
			if (displayCustomEdit != null)
			{
				displayCustomEdit.InnerTextChanged += this.DisplayCustom_InnerTextChanged;
				Binder.BindEdit(displayCustomEdit as ITalretecTextEditable, base.Set, 3U, false);
			}
			if (symbolButton != null)
			{
				(symbolButton as MenuItemBase).Commanding += this.Symbol_Commanding;
			}
			if (startAtSpin != null)
			{
				startAtSpin.TextChanged += this.StartAt_TextChanged;
				Binder.BindNumberEdit(startAtSpin as ITalretecNumberEditable, base.Set, 4, 4U);
			}
			if (numberingCombo != null)
			{
				numberingCombo.Commanding += this.Numbering_Commanding;
				Binder.BindSelect(numberingCombo as ITalretecSelectEditable, base.Set, 5, 4U);
			}
			// The apply-to combo is bound to item 6 and filled from the item 7 list, so a combo
			// index is a position in that list.
			Combo applyToCombo = this.Find("IDC_ApplyTo", true) as Combo;
			Button applyButton = this.Find("IDC_Apply", true) as Button;
			if (applyToCombo != null)
			{
				applyToCombo.Commanding += this.ApplyTo_Commanding;
				Binder.BindSelect(applyToCombo as ITalretecSelectEditable, base.Set, 6, 4U);
				this.InitApplyTo(applyToCombo);
			}
			if (applyButton != null)
			{
				(applyButton as MenuItemBase).Commanding += this.Apply_Commanding;
				this.InitApply(applyButton);
			}
			// OK is disabled while HwordApp.Marker reports an Endnote or Footnote story type; any
			// other story type leaves it enabled.
			Button okButton = this.Find("IDC_Ok", true) as Button;
			if (okButton != null)
			{
				StoryType storyType = HwordApp.Marker.GetStoryType();
				okButton.IsEnabled = (storyType != StoryType.Endnote && storyType != StoryType.Footnote);
			}
		}

		/// <summary>
		/// Switching note type reloads every control from the other property group and rebuilds the
		/// numbering list, because only footnotes get the per-page restart entry.
		/// </summary>
		private void Footnote_Commanding(object sender, EventArgs e)
		{
			this.UpdateComponent();
			this.EnableApply();
		}

		private void FootnotePosition_Commanding(object sender, EventArgs e)
		{
			Combo combo = sender as Combo;
			bool isNotCombo = combo == null;
			if (!isNotCombo)
			{
				// Index 1 writes 1 and any other index writes 0, matching Position
				// POS_BENEATH_TEXT and POS_PAGE_BOTTOM. UpdateComponent reverses this mapping.
				switch (combo.SelectedIndex)
				{
				case 1:
					HwordApp.Instance.EngineSiteProxy.SetProperty(59U, 1);
					break;
				default:
					HwordApp.Instance.EngineSiteProxy.SetProperty(59U, 0);
					break;
				}
				this.EnableApply();
			}
		}

		private void EndnotePosition_Commanding(object sender, EventArgs e)
		{
			Combo combo = sender as Combo;
			bool isNotCombo = combo == null;
			if (!isNotCombo)
			{
				// Index 0 writes 2 (POS_SECT_END) and any other index writes 3 (POS_DOC_END). For
				// example, the second entry stores 3.
				switch (combo.SelectedIndex)
				{
				case 0:
					HwordApp.Instance.EngineSiteProxy.SetProperty(63U, 2);
					break;
				default:
					HwordApp.Instance.EngineSiteProxy.SetProperty(63U, 3);
					break;
				}
				this.EnableApply();
			}
		}

		private void NumberFormat_Commanding(object sender, EventArgs e)
		{
			Combo combo = sender as Combo;
			bool isNotCombo = combo == null;
			if (!isNotCombo)
			{
				// The engine stores the enum value, not the combo index. For example, index 1
				// writes 14 (FMT_DECIMAL_FULL_WIDTH) to property 60 for footnotes or 64 for
				// endnotes.
				NotesOptionDlg.NumberFormat numberFormat = this.SelToFormat(combo.SelectedIndex);
				bool isFootnote = this.IsCheckedFootnote();
				if (isFootnote)
				{
					HwordApp.Instance.EngineSiteProxy.SetProperty(60U, (int)numberFormat);
				}
				else
				{
					HwordApp.Instance.EngineSiteProxy.SetProperty(64U, (int)numberFormat);
				}
				this.EnableApply();
			}
		}

		/// <summary>
		/// Non-empty custom text turns off the number format and start-at controls, and clearing
		/// the text turns them back on. If any of the four controls is missing, nothing changes.
		/// The text itself reaches the set only through the item 3 binding.
		/// </summary>
		private void DisplayCustom_InnerTextChanged(object sender, RoutedEventArgs e)
		{
			Edit edit = sender as Edit;
			bool isNotEdit = edit == null;
			if (!isNotEdit)
			{
				Label numberFormatLabel = this.Find("IDC_Label_NumberFormat", true) as Label;
				Combo numberFormatCombo = this.Find("IDC_NumberFormat", true) as Combo;
				Label startAtLabel = this.Find("IDC_Label_StartAt", true) as Label;
				Spin startAtSpin = this.Find("IDC_StartAt", true) as Spin;
				bool isMissing = numberFormatLabel == null || numberFormatCombo == null || startAtLabel == null || startAtSpin == null;
				if (!isMissing)
				{
					string customText = edit.Text;
					if (customText.Length > 0)
					{
						numberFormatLabel.IsEnabled = false;
						numberFormatCombo.IsEnabled = false;
						startAtLabel.IsEnabled = false;
						startAtSpin.IsEnabled = false;
					}
					else
					{
						numberFormatLabel.IsEnabled = true;
						numberFormatCombo.IsEnabled = true;
						startAtLabel.IsEnabled = true;
						startAtSpin.IsEnabled = true;
					}
				}
			}
		}

		private void Symbol_Commanding(object sender, EventArgs e)
		{
			// The symbol dialog gets a fresh parameter set. A chosen symbol comes back as the
			// string in its item 0.
			InsertSymbolDlg insertSymbolDlg = new InsertSymbolDlg(base.Engine);
			insertSymbolDlg.Set = new TalretecParameterSet(0);
			bool? dialogResult = insertSymbolDlg.ShowDialog();
			// The custom text is replaced only when ShowDialog returned true and item 0 exists. On
			// cancel the edit keeps its text, and the dialog is disposed on both paths.
			bool accepted = (dialogResult.GetValueOrDefault() == true) && dialogResult != null && insertSymbolDlg.Set.ItemExist(0);
			if (accepted)
			{
				Edit edit = this.Find("IDC_DisplayCustom", true) as Edit;
				if (edit != null)
				{
					edit.Text = insertSymbolDlg.Set.GetString(0);
				}
			}
			insertSymbolDlg.Dispose();
		}

		private void StartAt_TextChanged(object sender, RoutedEventArgs e)
		{
			Spin spin = sender as Spin;
			bool isNotSpin = spin == null;
			if (!isNotSpin)
			{
				// The spin's double value is truncated by the int cast before it is written to
				// property 61 or 65.
				int value = (int)spin.CurValue;
				bool isFootnote = this.IsCheckedFootnote();
				if (isFootnote)
				{
					HwordApp.Instance.EngineSiteProxy.SetProperty(61U, value);
				}
				else
				{
					HwordApp.Instance.EngineSiteProxy.SetProperty(65U, value);
				}
				// Typing a start value forces the numbering combo back to index 0, the continuous
				// entry, and writes 0 to property 62 or 66 to keep engine and combo in step.
				Combo combo = this.Find("IDC_Numbering", true) as Combo;
				bool isNotCombo = combo == null;
				if (!isNotCombo)
				{
					combo.SelectedIndex = 0;
					if (this.IsCheckedFootnote())
					{
						HwordApp.Instance.EngineSiteProxy.SetProperty(62U, 0);
					}
					else
					{
						HwordApp.Instance.EngineSiteProxy.SetProperty(66U, 0);
					}
					this.EnableApply();
				}
			}
		}

		private void Numbering_Commanding(object sender, EventArgs e)
		{
			Combo combo = sender as Combo;
			bool isNotCombo = combo == null;
			if (!isNotCombo)
			{
				// The current engine value is read first. When it already equals the selected
				// index the handler returns at once, so the start value is not reset and Apply
				// stays as it was.
				int value = 0;
				int selectedIndex = combo.SelectedIndex;
				bool isFootnote = this.IsCheckedFootnote();
				if (isFootnote)
				{
					HwordApp.Instance.EngineSiteProxy.GetProperty(62U, ref value);
					bool unchanged = value == selectedIndex;
					if (unchanged)
					{
						return;
					}
					HwordApp.Instance.EngineSiteProxy.SetProperty(62U, selectedIndex);
				}
				else
				{
					HwordApp.Instance.EngineSiteProxy.GetProperty(66U, ref value);
					if (value == selectedIndex)
					{
						return;
					}
					HwordApp.Instance.EngineSiteProxy.SetProperty(66U, selectedIndex);
				}
				Spin spin = this.Find("IDC_StartAt", true) as Spin;
				bool isNotSpin = spin == null;
				if (!isNotSpin)
				{
					// A new restart mode resets the start value to 1 in both the spin and the
					// engine. A value set in code raises no StartAt_TextChanged, so the chosen
					// numbering stays.
					spin.Value = 1.0;
					if (this.IsCheckedFootnote())
					{
						HwordApp.Instance.EngineSiteProxy.SetProperty(61U, 1);
					}
					else
					{
						HwordApp.Instance.EngineSiteProxy.SetProperty(65U, 1);
					}
					this.EnableApply();
				}
			}
		}

		/// <summary>
		/// Only enables Apply; the selected index reaches item 6 through the binding made in
		/// InitComponent.
		/// </summary>
		private void ApplyTo_Commanding(object sender, EventArgs e)
		{
			this.EnableApply();
		}

		/// <summary>
		/// Clears items 8 and 9 and sets item 10 to 1. It calls base.OnOK directly because the OnOK
		/// override would set item 10 back to 0 and set a footnote or endnote flag.
		/// </summary>
		private void Apply_Commanding(object sender, EventArgs e)
		{
			base.Set.SetUInt(8, 6U, 0U);
			base.Set.SetUInt(9, 6U, 0U);
			base.Set.SetUInt(10, 6U, 1U);
			base.OnOK();
		}

		/// <summary>
		/// When the set carries item 0, the type is fixed by the caller: 0 checks the footnote
		/// radio, any other value checks the endnote radio, and the other radio and the insertion
		/// button are disabled. Without item 0, boolean property 58 decides, with true meaning
		/// endnote.
		/// </summary>
		private void InitFootnoteEndnote(Radio footnoteRadio, Radio endnoteRadio)
		{
			if (base.Set.ItemExist(0))
			{
				bool isFootnote = base.Set.GetInt(0) == 0;
				if (isFootnote)
				{
					footnoteRadio.IsChecked = new bool?(true);
					endnoteRadio.IsEnabled = false;
				}
				else
				{
					footnoteRadio.IsEnabled = false;
					endnoteRadio.IsChecked = new bool?(true);
				}
				DialogButton dialogButton = this.Find("IDC_Insertion", true) as DialogButton;
				if (dialogButton != null)
				{
					dialogButton.IsEnabled = false;
				}
			}
			else
			{
				bool isEndnote = false;
				HwordApp.Instance.EngineSiteProxy.GetProperty(58U, ref isEndnote);
				bool isFootnote = !isEndnote;
				if (isFootnote)
				{
					footnoteRadio.IsChecked = new bool?(true);
				}
				else
				{
					endnoteRadio.IsChecked = new bool?(true);
				}
			}
		}

		/// <summary>
		/// Without item 7 the combo and its label are disabled but stay bound. With it, each entry
		/// of the array adds one string, chosen from that entry's item 522 read as ApplyTo.
		/// </summary>
		private void InitApplyTo(Combo applyToCombo)
		{
			if (!base.Set.ItemExist(7))
			{
				applyToCombo.IsEnabled = false;
				Label label = this.Find("IDC_Label_ApplyTo", true) as Label;
				if (label != null)
				{
					label.IsEnabled = false;
				}
			}
			else
			{
				TalretecParameterArray talretecParameterArray = base.Set.GetItemArray(7);
				for (int i = 0; i < talretecParameterArray.GetCount(); i++)
				{
					TalretecParameterSet talretecParameterSet = talretecParameterArray.GetItemSet(i);
					NotesOptionDlg.ApplyTo applyTo = (NotesOptionDlg.ApplyTo)talretecParameterSet.GetUInt(522);
					string applyToText = string.Empty;
					// CURRENT_SECTION and any value outside the enum fall to the default, the
					// this-section string.
					switch (applyTo)
					{
						case NotesOptionDlg.ApplyTo.NEW_SECTION:
							applyToText = base.Engine.StringManager.GetString("IDS_ApplyThisPointForward", false);
							break;
						case NotesOptionDlg.ApplyTo.SELECTED_TEXT:
							applyToText = base.Engine.StringManager.GetString("IDS_ApplySelectedText", false);
							break;
						case NotesOptionDlg.ApplyTo.SELECTED_SECTION:
							applyToText = base.Engine.StringManager.GetString("IDS_ApplySelectedSections", false);
							break;
						case NotesOptionDlg.ApplyTo.ALL_SECTION:
							applyToText = base.Engine.StringManager.GetString("IDS_FINDRANGE_NONE", false);
							break;
						default:
							applyToText = base.Engine.StringManager.GetString("IDS_ApplyThisSection", false);
							break;
					}
					applyToCombo.Add(new Data(applyToText, null));
					// Each item set is disposed right after its value is read, and the array is
					// disposed once the loop ends.
					talretecParameterSet.Dispose();
					talretecParameterSet = null;
				}
				talretecParameterArray.Dispose();
				talretecParameterArray = null;
			}
		}

		/// <summary>
		/// Apply starts disabled; handlers turn it on through EnableApply once an option changes.
		/// </summary>
		private void InitApply(Button applyButton)
		{
			applyButton.IsEnabled = false;
		}

		/// <summary>
		/// Both position combos are required for the first part and all four remaining controls for
		/// the second part. A missing control skips only its part.
		/// </summary>
		private void UpdateComponent()
		{
			Combo footnotePositionCombo = this.Find("IDC_FootnotePosition", true) as Combo;
			Combo endnotePositionCombo = this.Find("IDC_EndnotePosition", true) as Combo;
			if (footnotePositionCombo != null && endnotePositionCombo != null)
			{
				// Only the position combo for the checked note type is editable. Both still show
				// the engine's values.
				bool isFootnote = this.IsCheckedFootnote();
				if (isFootnote)
				{
					footnotePositionCombo.IsEnabled = true;
					endnotePositionCombo.IsEnabled = false;
				}
				else
				{
					footnotePositionCombo.IsEnabled = false;
					endnotePositionCombo.IsEnabled = true;
				}
				int footnotePosition = 0;
				int endnotePosition = 0;
				HwordApp.Instance.EngineSiteProxy.GetProperty(59U, ref footnotePosition);
				HwordApp.Instance.EngineSiteProxy.GetProperty(63U, ref endnotePosition);
				// Footnote position 1 selects index 1 and anything else selects 0. Endnote
				// position 2 selects index 0 and anything else selects 1.
				switch (footnotePosition)
				{
				case 1:
					footnotePositionCombo.SelectedIndex = 1;
					break;
				default:
					footnotePositionCombo.SelectedIndex = 0;
					break;
				}
				switch (endnotePosition)
				{
				case 2:
					endnotePositionCombo.SelectedIndex = 0;
					break;
				default:
					endnotePositionCombo.SelectedIndex = 1;
					break;
				}
			}
			Combo numberFormatCombo = this.Find("IDC_NumberFormat", true) as Combo;
			Spin startAtSpin = this.Find("IDC_StartAt", true) as Spin;
			Combo numberingCombo = this.Find("IDC_Numbering", true) as Combo;
			Combo applyToCombo = this.Find("IDC_ApplyTo", true) as Combo;
			if (numberFormatCombo != null && startAtSpin != null && numberingCombo != null && applyToCombo != null)
			{
				// The numbering list is rebuilt on every call: two entries for endnotes and three
				// for footnotes. The stored numbering value is then used directly as the index.
				if (numberingCombo.Count > 0)
				{
					numberingCombo.Clear();
				}
				string numberingText = string.Empty;
				numberingText = base.Engine.StringManager.GetString("IDS_Continuous", false);
				numberingCombo.Add(new Data(numberingText, null));
				numberingText = base.Engine.StringManager.GetString("IDS_RestartEachSection", false);
				numberingCombo.Add(new Data(numberingText, null));
				if (this.IsCheckedFootnote())
				{
					numberingText = base.Engine.StringManager.GetString("IDS_RestartEachPage", false);
					numberingCombo.Add(new Data(numberingText, null));
				}
				// applyTo is never read from anywhere, so every refresh, including a type switch,
				// selects the first apply-to entry.
				int numberFormat = 0;
				int startAt = 0;
				int numbering = 0;
				int applyTo = 0;
				if (this.IsCheckedFootnote())
				{
					HwordApp.Instance.EngineSiteProxy.GetProperty(60U, ref numberFormat);
					HwordApp.Instance.EngineSiteProxy.GetProperty(61U, ref startAt);
					HwordApp.Instance.EngineSiteProxy.GetProperty(62U, ref numbering);
				}
				else
				{
					HwordApp.Instance.EngineSiteProxy.GetProperty(64U, ref numberFormat);
					HwordApp.Instance.EngineSiteProxy.GetProperty(65U, ref startAt);
					HwordApp.Instance.EngineSiteProxy.GetProperty(66U, ref numbering);
				}
				// The stored format goes through formatToSel. For example, a stored 2
				// (FMT_LOWER_ROMAN) selects combo index 4.
				numberFormatCombo.SelectedIndex = this.formatToSel((NotesOptionDlg.NumberFormat)numberFormat);
				startAtSpin.Value = (double)startAt;
				numberingCombo.SelectedIndex = numbering;
				applyToCombo.SelectedIndex = applyTo;
			}
		}

		/// <summary>
		/// Returns false when the radio is missing or its IsChecked is false or null, so the
		/// endnote properties are used in those cases.
		/// </summary>
		private bool IsCheckedFootnote()
		{
			Radio radio = this.Find("IDC_Footnote", true) as Radio;
			bool isNotRadio = radio == null;
			bool result;
			if (isNotRadio)
			{
				result = false;
			}
			else
			{
				bool? isChecked = radio.IsChecked;
				bool isFootnoteChecked = isChecked.GetValueOrDefault() == true && isChecked != null;
				result = isFootnoteChecked;
			}
			return result;
		}

		private void EnableApply()
		{
			Button button = this.Find("IDC_Apply", true) as Button;
			bool isNotButton = button == null;
			if (!isNotButton)
			{
				button.IsEnabled = true;
			}
		}

		/// <summary>
		/// Inverse of SelToFormat, for example FMT_CHICAGO (9) gives index 6. A value not listed
		/// gives index 0, the decimal entry.
		/// </summary>
		private int formatToSel(NotesOptionDlg.NumberFormat numberFormat)
		{
			int result = 0;
			switch (numberFormat)
			{
				case NotesOptionDlg.NumberFormat.FMT_DECIMAL:
					result = 0;
					break;
				case NotesOptionDlg.NumberFormat.FMT_UPPER_ROMAN:
					result = 5;
					break;
				case NotesOptionDlg.NumberFormat.FMT_LOWER_ROMAN:
					result = 4;
					break;
				case NotesOptionDlg.NumberFormat.FMT_UPPER_LETTER:
					result = 3;
					break;
				case NotesOptionDlg.NumberFormat.FMT_LOWER_LETTER:
					result = 2;
					break;
				case NotesOptionDlg.NumberFormat.FMT_DECIMAL_FULL_WIDTH:
					result = 1;
					break;
				case NotesOptionDlg.NumberFormat.FMT_CHICAGO:
					result = 6;
					break;
				case NotesOptionDlg.NumberFormat.FMT_GANADA:
					result = 7;
					break;
				case NotesOptionDlg.NumberFormat.FMT_CHOSUNG:
					result = 8;
					break;
				case NotesOptionDlg.NumberFormat.FMT_KOREAN_DIGITAL:
					result = 9;
					break;
				case NotesOptionDlg.NumberFormat.FMT_KOREAN_COUNTING:
					result = 10;
					break;
			}
			return result;
		}

		/// <summary>
		/// An index outside 0–10, such as -1 with nothing selected, gives FMT_DECIMAL.
		/// </summary>
		private NotesOptionDlg.NumberFormat SelToFormat(int selectedIndex)
		{
			NotesOptionDlg.NumberFormat result = NotesOptionDlg.NumberFormat.FMT_DECIMAL;
			switch (selectedIndex)
			{
				case 0:
					result = NotesOptionDlg.NumberFormat.FMT_DECIMAL;
					break;
				case 1:
					result = NotesOptionDlg.NumberFormat.FMT_DECIMAL_FULL_WIDTH;
					break;
				case 2:
					result = NotesOptionDlg.NumberFormat.FMT_LOWER_LETTER;
					break;
				case 3:
					result = NotesOptionDlg.NumberFormat.FMT_UPPER_LETTER;
					break;
				case 4:
					result = NotesOptionDlg.NumberFormat.FMT_LOWER_ROMAN;
					break;
				case 5:
					result = NotesOptionDlg.NumberFormat.FMT_UPPER_ROMAN;
					break;
				case 6:
					result = NotesOptionDlg.NumberFormat.FMT_CHICAGO;
					break;
				case 7:
					result = NotesOptionDlg.NumberFormat.FMT_GANADA;
					break;
				case 8:
					result = NotesOptionDlg.NumberFormat.FMT_CHOSUNG;
					break;
				case 9:
					result = NotesOptionDlg.NumberFormat.FMT_KOREAN_DIGITAL;
					break;
				case 10:
					result = NotesOptionDlg.NumberFormat.FMT_KOREAN_COUNTING;
					break;
			}
			return result;
		}

		public enum SetId
		{
			Main
		}

		/// <summary>
		/// Values read from item 522 of each apply-to list entry. They decide the string shown for
		/// that entry.
		/// </summary>
		public enum ApplyTo
		{
			CURRENT_SECTION,
			NEW_SECTION,
			SELECTED_TEXT,
			SELECTED_SECTION,
			ALL_SECTION
		}

		public enum Type
		{
			FOOTNOTE,
			ENDNOTE
		}

		/// <summary>
		/// The footnote position combo stores 0 or 1 and the endnote position combo stores 2 or 3
		/// from this numbering.
		/// </summary>
		public enum Position
		{
			POS_PAGE_BOTTOM,
			POS_BENEATH_TEXT,
			POS_SECT_END,
			POS_DOC_END
		}

		/// <summary>
		/// Explicit values are the numbers stored in engine properties 60 and 64. FMT_DECIMAL is 0
		/// and FMT_KOREAN_COUNTING follows 41, so it is 42.
		/// </summary>
		public enum NumberFormat
		{
			FMT_DECIMAL,
			FMT_DECIMAL_FULL_WIDTH = 14,
			FMT_LOWER_LETTER = 4,
			FMT_UPPER_LETTER = 3,
			FMT_LOWER_ROMAN = 2,
			FMT_UPPER_ROMAN = 1,
			FMT_CHICAGO = 9,
			FMT_GANADA = 24,
			FMT_CHOSUNG = 25,
			FMT_KOREAN_DIGITAL = 41,
			FMT_KOREAN_COUNTING
		}

		/// <summary>
		/// Each value is a parameter-set item id: None is -1, IDC_Footnote is 0 and so on up to
		/// ID_Apply at 10. They match the literal ids used by the bindings, InitApplyTo and the
		/// flag writes.
		/// </summary>
		public enum ItemId
		{
			None = -1,
			IDC_Footnote,
			IDC_Endnote,
			IDC_NumberFormat,
			IDC_DisplayCustom,
			IDC_StartAt,
			IDC_Numbering,
			IDC_ApplyTo,
			ID_ApplyToList,
			ID_SelectFootnote,
			ID_SelectEndnote,
			ID_Apply
		}
	}
}
