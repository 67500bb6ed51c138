/*
 * Runs a page number format dialog backed by a parameter set. InitComponent fills the number
 * format combo with six localized captions, plus four more when the culture name is exactly ko-KR.
 * It restores the combo, the chapter check and combos, the continue radio and the start number
 * spin from the set, then limits the spin's range. Choosing a format writes the combo index to the
 * set and recalculates the spin limits by matching the selected caption against the same localized
 * strings. Editing the start spin selects the set-value radio. Checking the continue radio puts
 * the spin in the don't-care state. Two public properties expose the live check and radio state to
 * the caller.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;

namespace Hword.Dlg
{
	public class PageNumberFormatDlg : Talretec.Office.Dlg.ParameterSetDlg
	{
		public enum ItemId
		{
			None = -1,
			IDC_NumberFormat,		//IDD_PAGE_PAGING
			IDC_IncludeChapterNumber,
			IDC_ChapterStartsWithStyle,
			IDC_UseSeparator,
			IDC_ContinueFromPreviousSection,
			IDC_IDC_SetValueToRadio,
			IDC_SetValueTo,
		}


		public enum SetId
		{
			Main,
		}


		/// <summary>
		/// Reads the control itself rather than the set, and returns false when the check box is
		/// not found.
		/// </summary>
		public bool IsCheckedIncludeChapterNumber
		{
			get
			{
				Check ctIncludeChapterNumber = Find("IDC_IncludeChapterNumber", true) as Check;
				if (ctIncludeChapterNumber != null)
					return ctIncludeChapterNumber.IsChecked == true;

				return false;
			}
		}


		/// <summary>
		/// True only when the continue radio exists and its selected index is 1, read through the
		/// selectable interface.
		/// </summary>
		public bool IsSelectedStartNumberRadio
		{
			get
			{
				Radio crPreviousSection = Find("IDC_ContinueFromPreviousSection", true) as Radio;
				return crPreviousSection != null && ((ITalretecSelectable)crPreviousSection).SelectedIndex == 1;
			}
		}


		public PageNumberFormatDlg(Engine engine)
			: base(engine, "hword_pagenum_format_dlg.xml")
		{
		}


		protected override void OnInitDialog()
		{
			base.OnInitDialog();

			InitComponent();
		}


		private void InitComponent()
		{
			// 번호 형식
			Combo cbNumberFormat = Find("IDC_NumberFormat", true) as Combo;
			if (cbNumberFormat != null)
			{
				cbNumberFormat.Add(new Talretec.Controls.Data(Engine.StringManager.GetString("IDS_PagenumFormat1", false)));
				cbNumberFormat.Add(new Talretec.Controls.Data(Engine.StringManager.GetString("IDS_PagenumFormat2", false)));
				cbNumberFormat.Add(new Talretec.Controls.Data(Engine.StringManager.GetString("IDS_PagenumFormat3", false)));
				cbNumberFormat.Add(new Talretec.Controls.Data(Engine.StringManager.GetString("IDS_BulletNumberStyle05", false)));
				cbNumberFormat.Add(new Talretec.Controls.Data(Engine.StringManager.GetString("IDS_PagenumFormat5", false)));
				cbNumberFormat.Add(new Talretec.Controls.Data(Engine.StringManager.GetString("IDS_PagenumFormat6", false)));

				// Only the exact name ko-KR adds entries 6 to 9, so other cultures can select only
				// indices 0 to 5.
				string stringName = Engine.PathManager.CultureName;
				if (stringName.Equals("ko-KR"))
				{
					cbNumberFormat.Add(new Talretec.Controls.Data(Engine.StringManager.GetString("IDS_BulletNumberStyle12", false)));
					cbNumberFormat.Add(new Talretec.Controls.Data(Engine.StringManager.GetString("IDS_BulletNumberStyle13", false)));
					cbNumberFormat.Add(new Talretec.Controls.Data(Engine.StringManager.GetString("IDS_BulletNumberStyle14", false)));
					cbNumberFormat.Add(new Talretec.Controls.Data(Engine.StringManager.GetString("IDS_PagenumFormat10", false)));
				}
				
				cbNumberFormat.Commanding += new EventHandler(NumberFormatCombo_Commanding);
				// Item 0 is IDC_NumberFormat, because None is -1. NumberFormatCombo_Commanding
				// writes the same item back.
				cbNumberFormat.SelectedIndex = Set.GetUInt(0);
			}

			// 장 숫자 포함
			int nPaging = Set.GetInt(1);
			Check ctIncludeChapterNumber = Find("IDC_IncludeChapterNumber", true) as Check;
			if (ctIncludeChapterNumber != null)
			{
				ctIncludeChapterNumber.IsChecked = (nPaging > 0);
				ctIncludeChapterNumber.Commanding += new EventHandler(IncludeChapterNumberCheck_Commanding);
			}

			// 장 시작문자
			Combo cbChapterStartsWithStyle = Find("IDC_ChapterStartsWithStyle", true) as Combo;
			if (cbChapterStartsWithStyle != null)
			{
				// IsCheckedIncludeChapterNumber reads the check box set just above, so the check
				// box must be initialized before these combos.
				cbChapterStartsWithStyle.IsEnabled = IsCheckedIncludeChapterNumber;
				Binder.BindSelect(cbChapterStartsWithStyle, Set, (int)ItemId.IDC_ChapterStartsWithStyle, 4);
			}

			// 구분 기호 사용
			Combo cbUseSeparator = Find("IDC_UseSeparator", true) as Combo;
			if (cbUseSeparator != null)
			{
				cbUseSeparator.IsEnabled = IsCheckedIncludeChapterNumber;
				Binder.BindSelect(cbUseSeparator, Set, (int)ItemId.IDC_UseSeparator, 4);
			}

			// 이전 구역과 이어서 
			Radio crPreviousSection = Find("IDC_ContinueFromPreviousSection", true) as Radio;
			if (crPreviousSection != null)
			{
				crPreviousSection.Commanding += new EventHandler(PreviousSectionRadio_Commanding);
				Binder.BindSelect(crPreviousSection, Set, (int)ItemId.IDC_ContinueFromPreviousSection, 4);
			}

			// 시작번호 저장
			Spin spSpinValueSet = Find("IDC_SetValueTo", true) as Spin;
			if (spSpinValueSet != null)
			{
				// Both Commanding and TextChanged select the set-value radio, so any edit of the
				// start number switches the choice away from continuing the previous section.
				spSpinValueSet.Commanding += new EventHandler(SpinValueSet_Commanding);
				spSpinValueSet.TextChanged += new System.Windows.Controls.TextChangedEventHandler(SpinValueSet_TextChanged);
				Binder.BindNumberEdit(spSpinValueSet, Set, (int)ItemId.IDC_SetValueTo, 4);
			}

			// Runs once after the format combo's selection is restored, so the spin's range
			// matches the initial format.
			ChangePageNumberLimit();
		}


		private void IncludeChapterNumberCheck_Commanding(object sender, EventArgs e)
		{
			Check ctIncludeChapterNumber = sender as Check;
			if(ctIncludeChapterNumber != null)
			{
				Combo cbChapterStartsWithStyle = Find("IDC_ChapterStartsWithStyle", true) as Combo;
				Combo cbUseSeparator = Find("IDC_UseSeparator", true) as Combo;
				if (cbChapterStartsWithStyle == null || cbUseSeparator == null)
					return;

				cbChapterStartsWithStyle.IsEnabled = (ctIncludeChapterNumber.IsChecked == true);
				cbUseSeparator.IsEnabled = (ctIncludeChapterNumber.IsChecked == true);
			}
		}


		private void PreviousSectionRadio_Commanding(object sender, EventArgs e)
		{
			Radio crPreviousSection = Find("IDC_ContinueFromPreviousSection", true) as Radio;
			Spin spSetValueTo = Find("IDC_SetValueTo", true) as Spin;

			if (crPreviousSection == null || spSetValueTo == null)
				return;

			// While continuing from the previous section, the start number is shown as don't-care.
			// Any other selection resets Cur to 1.
			if(crPreviousSection.IsChecked != null && crPreviousSection.IsChecked == true)
			{
				spSetValueTo.IsDontCare = true;
				return;
			}

			spSetValueTo.Cur = 1;
		}



		protected override void OnInitFocus()
		{
			base.OnInitFocus();

			Radio crPreviousSection = Find("IDC_ContinueFromPreviousSection", true) as Radio;
			Spin spSetValueTo = Find("IDC_SetValueTo", true) as Spin;

			if (crPreviousSection == null || spSetValueTo == null)
				return;

			// Repeats the don't-care rule for the initial state, but without resetting Cur to 1.
			if (crPreviousSection.IsChecked != null && crPreviousSection.IsChecked == true)
			{
				spSetValueTo.IsDontCare = true;
			}
		}

		private void SpinValueSet_Commanding(object sender, EventArgs e)
		{
			Radio crSetValueTo = Find("IDC_SetValueToRadio", true) as Radio;
			Spin spSetValueTo = Find("IDC_SetValueTo", true) as Spin;

			if (crSetValueTo == null || spSetValueTo == null)
				return;

			crSetValueTo.IsChecked = true;
		}

		private void SpinValueSet_TextChanged(object sender, System.Windows.RoutedEventArgs e)
		{
			Talretec.Controls.Widgets.Radio crSetValueTo = Find("IDC_SetValueToRadio", true) as Talretec.Controls.Widgets.Radio;
			Talretec.Controls.Widgets.Spin spSetValueTo = Find("IDC_SetValueTo", true) as Talretec.Controls.Widgets.Spin;

			if (crSetValueTo == null || spSetValueTo == null)
				return;

			crSetValueTo.IsChecked = true;
		}

		private void NumberFormatCombo_Commanding(object sender, EventArgs e)
		{
			Combo cbNumberFormatCombo = sender as Combo;
			if (cbNumberFormatCombo == null)
				return;

			// Stores the new index in IDC_NumberFormat before the limits are recalculated from the
			// new selection.
			Set.SetInt((int)ItemId.IDC_NumberFormat, 8, cbNumberFormatCombo.SelectedIndex);
			ChangePageNumberLimit();
		}


		private void ChangePageNumberLimit()
		{
			Spin spSetValueTo = Find("IDC_SetValueTo", true) as Spin;
			Combo cbNumFormatNumberCombo = Find("IDC_NumberFormat", true) as Combo;

			if (spSetValueTo == null || cbNumFormatNumberCombo == null)
				return;

			// 숫자 형식
			var selectedFormatItem = cbNumFormatNumberCombo.GetSelectedItem();
			// With no selected item, the spin keeps its current Min and Max.
			if (selectedFormatItem == null)
				return;
			// Matching by caption instead of by index lets the ranges follow the same localized
			// strings used to fill the combo, whether or not the extra ko-KR entries were added.
			// For example, the IDS_PagenumFormat3 caption gives a range of 1 to 780.
			String pageformat_name = selectedFormatItem.Caption;

			// 시작 번호
			if (pageformat_name.Equals(Engine.StringManager.GetString("IDS_PagenumFormat1", false)) ||
				pageformat_name.Equals(Engine.StringManager.GetString("IDS_PagenumFormat2", false)) ||
				pageformat_name.Equals(Engine.StringManager.GetString("IDS_BulletNumberStyle14", false)))
			{
				spSetValueTo.Min = 0;
				// 2147483646 is one less than int.MaxValue.
				spSetValueTo.Max = 2147483646;
			}
			// 시작 번호
			else if (pageformat_name.Equals(Engine.StringManager.GetString("IDS_PagenumFormat3", false)) ||
				pageformat_name.Equals(Engine.StringManager.GetString("IDS_BulletNumberStyle05", false)))
			{
				spSetValueTo.Min = 1;
				spSetValueTo.Max = 780;
			}
			else if (pageformat_name.Equals(Engine.StringManager.GetString("IDS_PagenumFormat5", false)) ||
				pageformat_name.Equals(Engine.StringManager.GetString("IDS_PagenumFormat6", false)))
			{
				spSetValueTo.Min = 1;
				spSetValueTo.Max = 32767;
			}
			else if (pageformat_name.Equals(Engine.StringManager.GetString("IDS_BulletNumberStyle12", false)) ||
				pageformat_name.Equals(Engine.StringManager.GetString("IDS_BulletNumberStyle13", false)))
			{
				spSetValueTo.Min = 1;
				spSetValueTo.Max = 14;
			}
			else if (pageformat_name.Equals(Engine.StringManager.GetString("IDS_PagenumFormat10", false)))
			{
				spSetValueTo.Min = 0;
				spSetValueTo.Max = 999999;
			}
		}
	}
}
