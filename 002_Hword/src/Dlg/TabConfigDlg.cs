/*
 * Edits the tab stops of a paragraph or style, held in the dialog's parameter set. On open, each
 * stored stop's position (in twips, at 1440 per inch), alignment and leader is read into
 * mListTabStatus, and its position is shown as formatted text in the list widget mListTab. The two
 * lists stay index-aligned, so every insert or removal is done on both. The edit box and the two
 * radio groups show the selected stop. Set parses the typed text back to twips and inserts it in
 * ascending order, while Clear and Clear All remove stops. OnOK commits any pending text, then
 * rewrites the count and the stop array into the set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TalretecParameterSetModule;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Office.Dlg;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Foundation;
using HwordAppModule;
using Talretec.Foundation.Interface;
using Button = Talretec.Controls.Widgets.Button;
using Label = Talretec.Controls.Widgets.Label;

namespace Hword.Dlg {
internal class TabConfigDlg : ParameterSetDlg {
	public TabConfigDlg (Talretec.Controls.Engine engine) : base (engine, "hword_paragraph_tabconfig_dlg.xml") {}

	/// <summary>
	/// The numeric values of these members are used as item keys in Set and in each stop's sub-set,
	/// starting from 0 at ID_SET_TAB_STATUS_ARRAY, so inserting or reordering members changes which
	/// stored items are read and written.
	/// </summary>
	public enum ItemId {
		None = -1,
		ID_SET_TAB_STATUS_ARRAY,
		ID_TAB_STATUS_COUNT,
		ID_TAB_STATUS_POSITION,
		ID_TAB_STATUS_ALIGN,
		ID_TAB_STATUS_LEADER,
		ID_TAB_STATUS_DEFAULT_SIZE,
		ID_FONT_SIZE,
		ID_SET_ITEM,		

		IDC_TabStopPosition,
		IDC_TabListStopPosition,
		IDC_DefaultTabStops,
		IDC_Left,
		IDC_Center,
		IDC_Right,
		IDC_Decimal,
		IDC_Bar,
		IDC_None,
		IDC_Leader1,
		IDC_Leader3,
		IDC_Leader4,
		IDC_Leader2,
		IDC_Setting,
		IDC_Clear,
		IDC_ClearAll
	}
	public enum SetId {
		Main
	}
	////
	public enum alignID{
		ALIGN_LEFT = 0,
		ALIGN_CENTER,
		ALIGN_RIGHT,
		ALIGN_DECIMAL,
		ALIGN_BAR,
		ALIGN_COUNT,
	}
	public enum leadID {
		LEAD_NONE = 0,
		LEAD_DOTS,
		LEAD_HYPHENS,
		LEAD_UNDERLINE,
		LEAD_UPDOTS,
		LEAD_COUNT
	}
	int mFontSize = 0;

	int mTabStatusDefaultSize = 0;

	int mTabStatusCount = 0;

	/// <summary>
	/// Holds one entry per row of mListTab, in the same order, with positions kept ascending by
	/// AddTabPosition.
	/// </summary>
	List<CTabstatus> mListTabStatus = new List<CTabstatus>();
	List<float> mListTabDelete = new List<float>();
	/// <summary>
	/// One tab stop: position in twips, plus the selected indices of the alignment and leader radio
	/// groups. The copy constructor gives handlers a snapshot of an entry.
	/// </summary>
	class CTabstatus {
		public int position;
		public int align;
		public int	leader;
		public CTabstatus(int position, int align, int leader)
		{
			this.position = position;
			this.align = align;
			this.leader = leader;
		}
		public CTabstatus(CTabstatus status)
		{
			position = status.position;
			align = status.align;
			leader = status.leader;
		}
	}

	Edit mEditTabPos = null;

	Talretec.Controls.Widgets.List mListTab = null;
	Label mLabelDeleteTab = null;
	Radio mRadioLeft = null;
	Radio mRadioNone = null;
	Button mBtnSet = null;
	Button mBtnClear = null;
	Button mBtnAllClear = null;
	Spin mSpinDefaultTab = null;
	/// <summary>
	/// Set by Clear All; afterwards Clear stops rewriting the delete label, so the label keeps the
	/// "delete all" text.
	/// </summary>
	bool allClearState;
	/// <summary>
	/// Captions of removed stops, kept unique and string-sorted, so for example "10 mm" sorts
	/// before "5 mm".
	/// </summary>
	List<string> deleteTabList;
	bool disposed = false;
	protected override void Dispose(bool disposing)
	{
		// A repeated Dispose returns early, so the base class is disposed only once.
		if (disposed)
		{
			return;
		}

		if (disposing)
		{
			mListTabStatus.Clear();
		}

		base.Dispose(disposing);
		disposed = true;
	}
	protected override void OnInitDialog() {
		base.OnInitDialog();

		// Reset on every open so the delete label starts empty and Clear updates it again.
		deleteTabList = new List<string>();
		allClearState = false;
		InitComponent();
	}

	void InitComponent() {
		StylePropertiesDlg.SetCurStylePropertiesDlg();

		// When an active window with the style-properties dialog ID is found, the ID_SET_ITEM
		// entry is removed from Set before anything is read.
		foreach (Window subDlg in System.Windows.Application.Current.Windows)
		{
			var dimpl = subDlg as DialogImpl;

			if (dimpl != null && dimpl.IsActive && dimpl.DialogID == "StylePropertiesDlg")
			{
				Set.RemoveItem((int)ItemId.ID_SET_ITEM);
				break;
			}
		}

		mEditTabPos = Find("IDC_EDIT_TabStopPosition", true) as Talretec.Controls.Widgets.Edit;
		mEditTabPos.MaxLength = 20;
		mEditTabPos.TextChanged += new TextChangedEventHandler(this.EditTabPos_TextChanged);
		mListTab = Find("IDC_LIST_TabStopPosition", true) as Talretec.Controls.Widgets.List;
		if (mListTab != null)
		{
			mListTab.Commanding += new EventHandler(this.ListTab_Commanding);
			mListTab.IsFixColCount = true;
			mListTab.ColCount = 1;
		}

		mLabelDeleteTab = Find("IDC_TabDelete", true) as Label;


		mRadioLeft = Find("IDC_RADIO_Left", true) as Radio;
		if (mRadioLeft != null)
		{
			mRadioLeft.Commanding += new EventHandler(this.RadioFit_Commanding);
		}

		Radio TabAlignCenter = Find("IDC_RADIO_Center", true) as Radio;
		if (TabAlignCenter != null)
		{
			TabAlignCenter.Commanding += new EventHandler(this.RadioFit_Commanding);
		}

		Radio TabAlignRight = Find("IDC_RADIO_Right", true) as Radio;
		if (TabAlignRight != null)
		{
			TabAlignRight.Commanding += new EventHandler(this.RadioFit_Commanding);
		}

		Radio TabAlignDecimal = Find("IDC_RADIO_Decimal", true) as Radio;
		if (TabAlignDecimal != null)
		{
			TabAlignDecimal.Commanding += new EventHandler(this.RadioFit_Commanding);
		}

		Radio TabAlignBar = Find("IDC_RADIO_Bar", true) as Radio;
		if (TabAlignBar != null)
		{
			TabAlignBar.Commanding += new EventHandler(this.RadioFit_Commanding);
		}

		// Each leader radio takes a picture from the "IDD_TabLeaders" image list, in the index
		// order set below.
		var radio_group_image_list = HwordApp.DataSourceManager.GetAt("IDD_TabLeaders");
		mRadioNone = Find("IDC_RADIO_None", true) as Radio;
		if (mRadioNone != null)
		{
			mRadioNone.Image = radio_group_image_list.GetImage(0);
			mRadioNone.Commanding += new EventHandler(this.RadioLeader_Commanding);
		}

		Radio mRadioLeader1 = Find("IDC_RADIO_Leader1", true) as Radio;
		if (mRadioLeader1 != null)
		{
			mRadioLeader1.Image = radio_group_image_list.GetImage(1);
		}

		Radio mRadioLeader2 = Find("IDC_RADIO_Leader2", true) as Radio;
		if (mRadioLeader2 != null)
		{
			mRadioLeader2.Image = radio_group_image_list.GetImage(4);
		}

		Radio mRadioLeader3 = Find("IDC_RADIO_Leader3", true) as Radio;
		if (mRadioLeader3 != null)
		{
			mRadioLeader3.Image = radio_group_image_list.GetImage(2);
		}

		Radio mRadioLeader4 = Find("IDC_RADIO_Leader4", true) as Radio;
		if (mRadioLeader4 != null)
		{
			mRadioLeader4.Image = radio_group_image_list.GetImage(3);
		}

		mBtnSet = Find("IDC_BUTTON_Setting", true) as Button;
		if (mBtnSet != null)
		{
			mBtnSet.Commanding += new EventHandler(this.Setting_Commanding);
		}

		mBtnClear = Find("IDC_BUTTON_Clear", true) as Button;
		if (mBtnClear != null)
		{
			mBtnClear.Commanding += new EventHandler(this.Clear_Commanding);
		}



		mBtnAllClear = Find("IDC_BUTTON_ClearAll", true) as Button;
		if (mBtnAllClear != null)
		{
			mBtnAllClear.Commanding += new EventHandler(this.AllClear_Commanding);
		}

		mFontSize = Set.GetInt((int)ItemId.ID_FONT_SIZE);
		mTabStatusDefaultSize = Set.GetInt((int)ItemId.ID_TAB_STATUS_DEFAULT_SIZE);
		mTabStatusCount = Set.GetInt((int)ItemId.ID_TAB_STATUS_COUNT);

		int nCharunit = 0;

		// A character-unit flag from the engine: the value 1 forces list captions into "ch" below,
		// and any value above 0 switches the spin to characters.
		HwordApp.Instance.EngineSiteProxy.GetProperty((uint)GlobalPropertyID.PROPERTY_CHAR_UNIT, ref nCharunit);

		// Rows are built only when the count is positive and the array exists. The loop runs over
		// the array's own count rather than mTabStatusCount.
		if (mTabStatusCount > 0 && Set.ItemExist((int)ItemId.ID_SET_TAB_STATUS_ARRAY) && mListTab != null)
		{
			TalretecParameterArray arr_tabstops = Set.GetItemArray((int)ItemId.ID_SET_TAB_STATUS_ARRAY);
			Talretec.Controls.Data[] hwordArrayLevels = new Talretec.Controls.Data[mTabStatusCount];
			for (int i = 0; i < arr_tabstops.GetCount(); i++)
			{
				TalretecParameterSet set_tabstop = arr_tabstops.GetItemSet(i);

				int pos = set_tabstop.GetInt((int)ItemId.ID_TAB_STATUS_POSITION);
				int alg = set_tabstop.GetInt((int)ItemId.ID_TAB_STATUS_ALIGN);
				int lea = set_tabstop.GetInt((int)ItemId.ID_TAB_STATUS_LEADER);

				CTabstatus status = new CTabstatus(pos, alg, lea);
				mListTabStatus.Add(status);

				string mTabPos;
				// The caption format follows the recent default unit: Pica is shown in inches,
				// while Geup, Pixel and any other unit are shown in millimetres.
				UnitType? nCurSelect = HwordApp.RecentManager.GetDefaultUnit() ;

				if (nCurSelect == Talretec.Controls.UnitType.Character || nCharunit == 1)
				{
					mTabPos = Twip2Char(pos);
				}
				else if (nCurSelect == Talretec.Controls.UnitType.Centimeter)
				{
					mTabPos = Twip2Cm(pos);
				}
				else if (nCurSelect == Talretec.Controls.UnitType.Milimeter)
				{
					mTabPos = Twip2mm(pos);
				}
				else if (nCurSelect == Talretec.Controls.UnitType.Inch || nCurSelect == Talretec.Controls.UnitType.Pica)
				{
					mTabPos = Twip2Inch(pos);
				}
				else if (nCurSelect == Talretec.Controls.UnitType.Geup || nCurSelect == Talretec.Controls.UnitType.Pixel )
				{
					mTabPos = Twip2mm(pos);
				}
				else
				{
					mTabPos = Twip2mm(pos);
				}

				Talretec.Controls.Data Level = new Talretec.Controls.Data(mTabPos);
				mListTab.Insert(i, Level);

				// The first stop seeds the edit box and becomes the selection, so the dialog opens
				// showing a stop.
				if (i == 0)
				{
					mEditTabPos.Text = mTabPos;
					mListTab.SelectedIndex = 0;
				}

				// Each item sub-set is disposed as soon as its three values have been copied out.
				set_tabstop.Dispose();
				set_tabstop = null;
			}

			arr_tabstops.Dispose();
			arr_tabstops = null;
		}
		else if (mTabStatusCount <= 0)
		{
			if (mBtnSet != null)
			{
				mBtnSet.IsEnabled = false;
			}
		}

		mSpinDefaultTab = Find("IDC_SPIN_DefaultTabStops", true) as Spin;
		if (mSpinDefaultTab != null)
		{
			// Without a default-size item, the default-tab label and spin are hidden but still
			// exist. The spin's Unit still decides how typed text without a suffix is read.
			if (Set.ItemExist((int)ItemId.ID_TAB_STATUS_DEFAULT_SIZE) == false)
			{
				Label lal_default_spin = Find("IDC_DefaultTabStops", true) as Label;
				if (lal_default_spin != null)
				{
					lal_default_spin.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Hidden;
				}

				mSpinDefaultTab.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Hidden;
				mSpinDefaultTab.Cur = 0.1;
			}
			else
			{
				Binder.BindNumberEdit(mSpinDefaultTab, Set, (int)ItemId.ID_TAB_STATUS_DEFAULT_SIZE, (int)ItemId.ID_TAB_STATUS_DEFAULT_SIZE);

				int default_size = Set.GetInt((int)ItemId.ID_TAB_STATUS_DEFAULT_SIZE);

				mSpinDefaultTab.Value = default_size;
				if (nCharunit > 0)
				{
					mSpinDefaultTab.Unit = Talretec.Controls.UnitType.Character;
				}
			}
		}

		UpdateTabConfigStatus();

		// Refreshes the edit box and radios from the selection. From here on, positions are
		// formatted by the spin's Unit, which can differ from the default unit used for the
		// captions above.
		ListTab_Commanding(null, null);
	}

	/// <summary>
	/// Rounds to hundredths of a centimetre. Adding 0.004 away from zero absorbs float error before
	/// the int cast truncates. Example: 1440 twips gives 2.54, then 2.544, then 254, giving "2.54
	/// cm".
	/// </summary>
	string Twip2Cm(int twip)
	{
		float fchar_num = ConvertTwipToCm(twip);
		if (fchar_num > 0)
		{
			fchar_num = fchar_num + (0.01f / 2.5f);
		}
		else if (fchar_num < 0)
		{
			fchar_num = fchar_num - (0.01f / 2.5f);
		}

		int nchar_num = (int)(fchar_num * 100);
		fchar_num = nchar_num / 100.0f;

		return string.Format("{0:0.##} cm", fchar_num);
	}

	/// <summary>
	/// Same rounding as Twip2Cm, but the result goes into a ref string so AddTabPosition can
	/// overwrite its caption text.
	/// </summary>
	void Num2Cm(int position, ref string wordPosition)
	{
		float fchar_num = ConvertTwipToCm(position);
		if (fchar_num > 0)
		{
			fchar_num = fchar_num + (0.01f / 2.5f);
		}
		else if (fchar_num < 0)
		{
			fchar_num = fchar_num - (0.01f / 2.5f);
		}

		int nchar_num = (int)(fchar_num * 100);
		fchar_num = nchar_num / 100.0f;

		wordPosition = string.Format("{0:0.##} cm", fchar_num);
	}

	/// <summary>
	/// Rounds in centimetres to the nearest hundredth (0.005 is half a step) and prints ten times
	/// that. Example: 1000 twips is 1.7639 cm, which becomes 1.7689, then 176, then 1.76, giving
	/// "17.6 mm".
	/// </summary>
	string Twip2mm(int twip)
	{
		float fchar_num = ConvertTwipToCm(twip);
		if (fchar_num > 0)
		{
			fchar_num = fchar_num + 0.005f;
		}
		else if (fchar_num < 0)
		{
			fchar_num = fchar_num - 0.005f;
		}

		int nchar_num = (int)(fchar_num * 100);
		fchar_num = nchar_num / 100.0f;

		return string.Format("{0:0.##} mm", fchar_num * 10);
	}

	/// <summary>
	/// 숫자 인수에 해당하는 스트링 값을 밀리미터 단위에 해당하는 값으로 변환하는 함수
	void Num2mm(int position, ref string wordPosition)
	{
		float fchar_num = ConvertTwipToCm(position);
		if (fchar_num > 0)
		{
			fchar_num = fchar_num + 0.005f;
		}
		else if (fchar_num < 0)
		{
			fchar_num = fchar_num - 0.005f;
		}

		int nchar_num = (int)(fchar_num * 100);
		// Dividing by 10 instead of 100 gives millimetres directly, so the result matches Twip2mm
		// for the same input.
		fchar_num = nchar_num / 10.0f;

		wordPosition = string.Format("{0:0.##} mm", fchar_num);
	}

	/// <summary>
	/// The unit mark is a double quote, which ParseInputString accepts as the inch suffix, so
	/// captions parse back. Example: 1440 twips gives 1.004, then 100, giving "1 \"".
	/// </summary>
	private string Twip2Inch(int twip)
	{
		float fchar_num = ConvertTwipToInch(twip);
		if (fchar_num > 0)
		{
			fchar_num = fchar_num + (0.01f / 2.5f);
		}
		else if (fchar_num < 0)
		{
			fchar_num = fchar_num - (0.01f / 2.5f);
		}

		int nchar_num = (int)(fchar_num * 100);
		fchar_num = nchar_num / 100.0f;

		return string.Format("{0:0.##} \"", fchar_num);
	}

	void Num2Inch(int position, ref string wordPosition)
	{
		float fchar_num = 0.0f;
		int char_num = 0;

		fchar_num = ConvertTwipToInch(position);
		if (fchar_num > 0)
		{
			fchar_num = fchar_num + (0.01f / 2.5f);
		}
		else if (fchar_num < 0)
		{
			fchar_num = fchar_num - (0.01f / 2.5f);
		}

		char_num = (int)(fchar_num * 100);
		fchar_num = char_num / 100.0f;

		wordPosition = string.Format("{0:0.##} \"", fchar_num);
	}


	/// <summary>
	/// One character is treated as 200 twips, matching ConvertChToTwip. Example: 400 twips gives "2
	/// ch".
	/// </summary>
	string Twip2Char(int twip)
	{
		float fchar_num;
		if (twip != 0)
		{
			fchar_num = (float)(twip) / 200.0f;
		}
		else
		{
			fchar_num = 0.0f;
		}

		return string.Format("{0:0.##} ch", fchar_num);
	}

	void Num2Char(int position, ref string wordPosition)
	{
		float fchar_num = 0.0f;

		fchar_num = (float)(position) / 200.0f;

		wordPosition = string.Format("{0:0.##} ch", fchar_num);
	}
	/// <summary>
	/// Turns text such as "-12.5cm" into twips in Position. Digits and the first period build the
	/// number, and a minus anywhere in that prefix only sets the sign. A second period or any other
	/// character ends the scan. Returns false for an unknown suffix or a result outside ±31680
	/// twips (22 inches).
	/// </summary>
	bool ParseInputString(string strInputString, ref int Position)
	{
		string strNumber = "";
		string strMetric = "";
		bool fPeriod = false;
		float fPosition = 0.0f;
		bool fHasSign = false;
		strInputString = strInputString.Replace(" ", "");

		int len;
		len = strInputString.Length;
		for (int i = 0; i < len; ++i)
		{
			switch (strInputString[i])
			{
				case '0':
				case '1':
				case '2':
				case '3':
				case '4':
				case '5':
				case '6':
				case '7':
				case '8':
				case '9':
					strNumber += strInputString[i];
					break;

				case '.':
					if (fPeriod == true)
					{
						i = strInputString.Length;
					}
					else
					{
						strNumber += strInputString[i];
						fPeriod = true;
					}
					break;

				case '-':
					fHasSign = true;
					break;

				default:
					i = strInputString.Length;
					break;

			}
		}

		// The suffix starts after the number plus one character if a sign was seen. This assumes
		// the minus is a single leading character: "-12.5cm" gives "12.5" and "cm".
		strMetric = strInputString.Substring(strNumber.Length + ((fHasSign) ? 1 : 0));
		strMetric = strMetric.ToLower();
		strMetric = strMetric.Replace(" ", "");

		// An empty number or a lone period counts as 0, so "cm" alone parses as 0 cm.
		if (strNumber.Length <= 0 || strNumber == ".")
		{
			fPosition = (float)(0.0);
		}
		else
		{
			fPosition = float.Parse(strNumber);
		}

		Spin spin = Find("IDC_SPIN_DefaultTabStops", true) as Spin;
		// Text without a suffix is read in the spin's unit, with millimetres for any other unit.
		// With no spin, an empty suffix matches no branch below and parsing fails.
		if (spin != null && strMetric.Length == 0)
		{
			if (spin.Unit == Talretec.Controls.UnitType.Milimeter)
			{
				fPosition = (float)(ConvertMilliToTwip(fPosition));
			}
			else if (spin.Unit == Talretec.Controls.UnitType.Centimeter)
			{
				fPosition = (float)(ConvertCmtoTwip(fPosition));
			}
			else if (spin.Unit == Talretec.Controls.UnitType.Inch)
			{
				fPosition = (float)(ConvertInchToTwip(fPosition));
			}
			else if (spin.Unit == Talretec.Controls.UnitType.Character)
			{
				fPosition = (float)(ConvertChToTwip(fPosition));
			}
			else
			{
				fPosition = (float)(ConvertMilliToTwip(fPosition));
			}
		}

		else if (strMetric.CompareTo("mm") == 0)
		{
			fPosition = (float)(ConvertMilliToTwip(fPosition));
		}
		else if (strMetric.CompareTo("cm") == 0)
		{
			fPosition = (float)(ConvertCmtoTwip(fPosition));
		}
		else if (strMetric.CompareTo("\"") == 0)
		{
			fPosition = (float)(ConvertInchToTwip(fPosition));
		}
		else if (strMetric.CompareTo("ch") == 0)
		{
			fPosition = (float)(ConvertChToTwip(fPosition));
		}
		else
		{
			return false;
		}

		if (fHasSign == true)
		{
			fPosition *= -1;
		}

		if (fPosition < -31680 || 31680 < fPosition)
		{
			return false;
		}

		// Adds 0.5 before truncating. Example: "1cm" is 566.93 twips, which becomes 567.
		Position = (int)(fPosition + (float)(0.5));

		return true;
	}

	float ConvertTwipToInch(float twip)
	{
		return (twip / 1440);
	}
	float ConvertInchToTwip(float inch)
	{
		return (inch * 1440);
	}
	/// <summary>
	/// Equivalent to milli × 1440 / 25.4; for example, 10 mm gives about 566.93 twips.
	/// </summary>
	float ConvertMilliToTwip(float milli)
	{
		return (milli / ConvertTwipToInch(25.4f));
	}
	float ConvertCmtoTwip(float cm)
	{
		return (cm / ConvertTwipToInch(2.54f));
	}
	float ConvertTwipToCm(float twip)
	{
		return (ConvertTwipToInch(twip) * 2.54f);
	}
	float ConvertChToTwip(float ch)
	{
		return (ch * 200);
	}


	/// <summary>
	/// Set is enabled exactly when the edit box holds text, including when Clear or Clear All empty
	/// it in code.
	/// </summary>
	private void EditTabPos_TextChanged(object sender, RoutedEventArgs e) {
		var edit = sender as Edit;
		if (edit != null) {
			if (edit.Text.Length > 0) {
				mBtnSet.IsEnabled = true;
			} else {
				mBtnSet.IsEnabled = false;
			}
		}
	}

	/// <summary>
	/// With nothing selected, the first row is chosen; an empty list leaves every control
	/// unchanged. The radios and the Clear button are refreshed only when the spin is found.
	/// </summary>
	void ListTab_Commanding(object sender, EventArgs e) {
		int index = mListTab.SelectedIndex;
		if (index < 0) {
			if (mListTab.Count > 0) {
				mListTab.SelectedIndex = 0;
				index = 0;
			} else {
				return;
			}
		}
		CTabstatus tabStatus = new CTabstatus(mListTabStatus[index]);
		Spin spin = Find("IDC_SPIN_DefaultTabStops", true) as Spin;

		if (spin != null)
		{
			if (spin.Unit == Talretec.Controls.UnitType.Character)
			{
				mEditTabPos.Text = Twip2Char(tabStatus.position);
			}
			else if (spin.Unit == Talretec.Controls.UnitType.Centimeter)
			{
				mEditTabPos.Text = Twip2Cm(tabStatus.position);
			}
			else if (spin.Unit == Talretec.Controls.UnitType.Milimeter)
			{
				mEditTabPos.Text = Twip2mm(tabStatus.position);
			}
			else if (spin.Unit == Talretec.Controls.UnitType.Inch)
			{
				mEditTabPos.Text = Twip2Inch(tabStatus.position);
			}
			else
			{
				mEditTabPos.Text = Twip2mm(tabStatus.position);
			}

			((ITalretecSelectable)mRadioLeft).SelectedIndex = tabStatus.align;
			((ITalretecSelectable)mRadioNone).SelectedIndex = tabStatus.leader;

			UpdateTabConfigStatus();
		}
	}

	/// <summary>
	/// Index 4 is the fifth alignment radio (ALIGN_BAR in alignID order). It forces the leader to
	/// None and disables the leader options, while any other alignment re-enables them.
	/// </summary>
	void RadioFit_Commanding(object sender, EventArgs e) {
		Radio radio = sender as Radio;
		if (radio != null) {
			int nIndex = ((ITalretecSelectable)radio).SelectedIndex;
			if (nIndex == 4) {
				DisableFillLineButtons(false);
			} else {
				DisableFillLineButtons(true);
			}
		}

		UpdateTabConfigStatus();
	}
	void RadioLeader_Commanding(object sender, EventArgs e) {
		Radio radio = sender as Radio;

		UpdateTabConfigStatus();
	}

	/// <summary>
	/// The result of AddTabPosition is not checked here. SelectAll lets the next typing replace the
	/// shown value.
	/// </summary>
	void Setting_Commanding(object sender, EventArgs e) {
		{
			AddTabPosition();

			mEditTabPos.SelectAll();

			UpdateTabConfigStatus();
		}
	}

	/// <summary>
	/// Adds or updates a stop from the edit box and radios. It returns false only after showing the
	/// range warning and changing no list; otherwise it returns true, including when mRadioLeft is
	/// missing and nothing is done.
	/// </summary>
	bool AddTabPosition() {

		int nCharunit = 0;

		HwordApp.Instance.EngineSiteProxy.GetProperty((uint)GlobalPropertyID.PROPERTY_CHAR_UNIT, ref nCharunit);

		if (mRadioLeft != null) {
			string strNew = mEditTabPos.Text;
			int position = 0;
			int align = ((ITalretecSelectable)mRadioLeft).SelectedIndex;
			int leader = ((ITalretecSelectable)mRadioNone).SelectedIndex;
			// Empty text is treated as "0ch", which parses to position 0.
			if (strNew.Length <= 0) {
				strNew = "0ch";
			}

			if (ParseInputString(strNew, ref position) == false)
			{
				// The warning gives the ±31680-twip limit in the default unit chosen as in
				// InitComponent. The message receives the negative text and the same text without
				// its minus sign.
				int n31680 = 31680;
				string MinVal;
                if (HwordApp.RecentManager.GetDefaultUnit() == Talretec.Controls.UnitType.Character || nCharunit == 1)
                {
                    MinVal = "-" + Twip2Char(n31680);
                }
                else if (HwordApp.RecentManager.GetDefaultUnit() == Talretec.Controls.UnitType.Centimeter)
                {
                    MinVal = "-" + Twip2Cm(n31680);
                }
                else if (HwordApp.RecentManager.GetDefaultUnit() == Talretec.Controls.UnitType.Milimeter)
                {
                    MinVal = "-" + Twip2mm(n31680);
                }
                else if (HwordApp.RecentManager.GetDefaultUnit() == Talretec.Controls.UnitType.Inch || HwordApp.RecentManager.GetDefaultUnit() == Talretec.Controls.UnitType.Pica)
                {
                    MinVal = "-" + Twip2Inch(n31680);
                }
                else if (HwordApp.RecentManager.GetDefaultUnit() == Talretec.Controls.UnitType.Geup ||HwordApp.RecentManager.GetDefaultUnit() == Talretec.Controls.UnitType.Pixel)
                {
                    MinVal = "-" + Twip2mm(n31680);
                }
                else
                {
                    MinVal = "-" + Twip2mm(n31680);
                }



                string appname = HwordApp.StringManager.GetString("IDS_APP_TITLE");
				string strMsg = HwordApp.StringManager.GetFormatString("IDS_LIMIT_TABLE_SIZE");
				strMsg = string.Format(strMsg, MinVal, MinVal.Substring(1));
				HwordApp.Framework.ShowMessageBox(strMsg, appname, (int)System.Windows.Forms.MessageBoxIcon.Warning);

				return false;
			}

			// Rebuilds the caption from the parsed twips in the spin's unit, so "1cm" typed while
			// in millimetres is listed as "10 mm".
			Spin spin = Find("IDC_SPIN_DefaultTabStops", true) as Spin;
			if (spin != null)
			{
				if (spin.Unit == Talretec.Controls.UnitType.Character)
				{
					Num2Char(position, ref strNew);
				}
				else if (spin.Unit == Talretec.Controls.UnitType.Centimeter)
				{
					Num2Cm(position, ref strNew);
				}
				else if (spin.Unit == Talretec.Controls.UnitType.Milimeter)
				{
					Num2mm(position, ref strNew);
				}
				else if (spin.Unit == Talretec.Controls.UnitType.Inch || spin.Unit == Talretec.Controls.UnitType.Pica)
				{
					Num2Inch(position, ref strNew);
				}
				else
				{
					Num2mm(position, ref strNew);
				}
			}
			else
			{
				Num2mm(position, ref strNew);
			}


			//setting중복처리
			int mNumTabStatus = mListTabStatus.Count();
			// A stop closer than 25 twips to an existing one takes that stop's exact position and
			// replaces it, keeping the new alignment and leader. Example: 580 against an existing
			// 567 becomes 567, and the old row is removed. Only the first match is replaced.
			for (int i = 0; i < mNumTabStatus; ++i)
			{
				if (mListTabStatus[i].position > (position - 25) && mListTabStatus[i].position < (position + 25))
				{
					position = mListTabStatus[i].position;
					if (spin != null)
					{
						if (spin.Unit == Talretec.Controls.UnitType.Character)
						{
							Num2Char(position, ref strNew);
						}
						else if (spin.Unit == Talretec.Controls.UnitType.Centimeter)
						{
							Num2Cm(position, ref strNew);
						}
						else if (spin.Unit == Talretec.Controls.UnitType.Milimeter)
						{
							Num2mm(position, ref strNew);
						}
						else if (spin.Unit == Talretec.Controls.UnitType.Inch || spin.Unit == Talretec.Controls.UnitType.Pica)
						{
							Num2Inch(position, ref strNew);
						}
						else
						{
							Num2mm(position, ref strNew);
						}
					}
					else
					{
						Num2mm(position, ref strNew);
					}

					mListTabStatus.RemoveAt(i);
					mListTab.RemoveAt(i);
					break;
				}
			}

			int index = 0;
			CTabstatus status = new CTabstatus(position, align, leader);
			// The index of the first stop with a greater position, so equal positions go after and
			// ascending order is kept.
			foreach (CTabstatus item in mListTabStatus)
			{
				if (position < item.position)
				{
					break;
				}
				index++;
			}
			mListTabStatus.Insert(index, status);

			Talretec.Controls.Data Level = new Talretec.Controls.Data(strNew);
			mListTab.Insert(index, Level);
			mTabStatusCount = mListTabStatus.Count;


			// Finds the new row by reference and selects it, then refreshes the edit box and
			// radios from it.
			for (int i = 0; i < mListTab.Count; i++)
			{
				ITalretecData presetstep = mListTab.GetItemAt(i);
				if (presetstep == Level)
				{
					mListTab.SelectedIndex = i;
					ListTab_Commanding(null, null);
					break;
				}
			}
		}

		return true;

	}

	/// <summary>
	/// Removes the selected stop from both lists, then selects the first remaining stop and shows
	/// it like ListTab_Commanding does, falling back to millimetres when there is no spin. If no
	/// row is left, the edit box is emptied, which also disables Set.
	/// </summary>
	void Clear_Commanding(object sender, EventArgs e)
	{
		int index = mListTab.SelectedIndex;
		if (index >= 0)
		{

			if (!allClearState)
			{
				mLabelDeleteTab.Caption = GetLabelDeleteTab(mListTab, index);
			}

			mListTabStatus.RemoveAt(index);
			mListTab.RemoveAt(index);
		}

		mTabStatusCount = mListTabStatus.Count;

		if (mTabStatusCount > 0)
		{
			int nTab = 0;
			mListTab.SelectedIndex = nTab;
			CTabstatus tabStatus = new CTabstatus(mListTabStatus[nTab]);
			Spin spin = Find("IDC_SPIN_DefaultTabStops", true) as Spin;

			if (spin != null)
			{
				if (spin.Unit == Talretec.Controls.UnitType.Character)
				{
					mEditTabPos.Text = Twip2Char(tabStatus.position);
				}
				else if (spin.Unit == Talretec.Controls.UnitType.Centimeter)
				{
					mEditTabPos.Text = Twip2Cm(tabStatus.position);
				}
				else if (spin.Unit == Talretec.Controls.UnitType.Milimeter)
				{
					mEditTabPos.Text = Twip2mm(tabStatus.position);
				}
				else if (spin.Unit == Talretec.Controls.UnitType.Inch)
				{
					mEditTabPos.Text = Twip2Inch(tabStatus.position);
				}
				else
				{
					mEditTabPos.Text = Twip2mm(tabStatus.position);
				}
			}
			else
			{
				mEditTabPos.Text = Twip2mm(tabStatus.position);
			}

			((ITalretecSelectable)mRadioLeft).SelectedIndex = tabStatus.align;
			((ITalretecSelectable)mRadioNone).SelectedIndex = tabStatus.leader;
		}
		else {
			mEditTabPos.Text = "";
		}


		UpdateTabConfigStatus();
	}

	/// <summary>
	/// Records the caption once, re-sorts the list, and returns every removed caption joined with
	/// ", ", so the label shows the running total, such as "5 mm, 7.5 mm".
	/// </summary>
	string GetLabelDeleteTab(Talretec.Controls.Widgets.List listTab, int index)
	{
		string ret = null;
		ITalretecData choosenInfo = listTab.GetItemAt(index);
		if (choosenInfo != null)
		{
			string tabValue = choosenInfo.Caption;
			if (!deleteTabList.Contains(tabValue))
			{
				deleteTabList.Add(tabValue);
				deleteTabList.Sort();
			}
		}

		System.Text.StringBuilder builder = new System.Text.StringBuilder();
		for (int i = 0; i < deleteTabList.Count; i++)
		{
			builder.Append(deleteTabList[i]);

			if (i != deleteTabList.Count - 1)
				builder.Append(", ");
		}

		ret = builder.ToString();
		builder = null;
		
		return ret;
	}

	/// <summary>
	/// Empties both lists and the removed-caption record, and sets allClearState so later single
	/// clears leave the "delete all" label in place.
	/// </summary>
	void AllClear_Commanding(object sender, EventArgs e)
	{
		if (mListTabStatus.Count > 0)
		{
			mListTabStatus.RemoveRange(0, mListTabStatus.Count);
		}

		if (mListTab.Count > 0)
		{
			mListTab.Clear();
		}
		
		if (deleteTabList.Count > 0)
		{
			deleteTabList.Clear();
		}

		mEditTabPos.Text = "";
		mTabStatusCount = 0;
		allClearState = true;
		mLabelDeleteTab.Caption = HwordApp.StringManager.GetString("IDS_DELETEALL");
		UpdateTabConfigStatus();
	}

	/// <summary>
	/// Pending text in the edit box is first committed through AddTabPosition, so a value that was
	/// typed but never Set is kept. If that text is out of range or unparsable, the method returns
	/// before base.OnOK and the dialog stays open.
	/// </summary>
	protected override void OnOK() {
		string mStrParsingString = mEditTabPos.Text;

		if (mStrParsingString != null && mStrParsingString.Length > 0)
		{
			if (AddTabPosition() == false)
			{
				return;
			}
		}

		Set.SetInt((int)ItemId.ID_FONT_SIZE, 5, mFontSize);

		Set.SetInt((int)ItemId.ID_TAB_STATUS_COUNT, 5, mTabStatusCount);

		// The old array is always removed, so clearing every stop stores a count of 0 and no
		// array.
		Set.RemoveItem((int)ItemId.ID_SET_TAB_STATUS_ARRAY);

		if (mTabStatusCount > 0 && mListTab.Count > 0 && mListTabStatus.Count > 0)
		{
			TalretecParameterArray newtabstatus = new TalretecParameterArray(mTabStatusCount);
			if (newtabstatus != null)
			{
				// Each stop is written as its own sub-set under ID_SET_ITEM, in list order, so the
				// stored array stays ascending by position.
				for (int index = 0; index < mTabStatusCount; index++)
				{
					TalretecParameterSet newTabStop = new TalretecParameterSet((int)ItemId.ID_SET_ITEM);
					newTabStop.SetInt((int)ItemId.ID_TAB_STATUS_POSITION, 5, mListTabStatus[index].position);
					newTabStop.SetInt((int)ItemId.ID_TAB_STATUS_ALIGN, 5, mListTabStatus[index].align);
					newTabStop.SetInt((int)ItemId.ID_TAB_STATUS_LEADER, 5, mListTabStatus[index].leader);

					newtabstatus.SetItemSet(index, newTabStop);
					newTabStop.Dispose();
					newTabStop = null;
				}

				Set.SetItemArray((int)ItemId.ID_SET_TAB_STATUS_ARRAY, newtabstatus);
			}
			newtabstatus.Dispose();
			newtabstatus = null;
		}

		base.OnOK();
	}

	/// <summary>
	/// Clear is enabled only while the list has at least one row.
	/// </summary>
	void UpdateTabConfigStatus() {
		var btnDelTab = Find("IDC_BUTTON_Clear", true) as Button;
		if (btnDelTab != null) {
			if (mListTab.Count > 0) {
				btnDelTab.IsEnabled = true;
			} else {
				btnDelTab.IsEnabled = false;
			}
		}
	}

	/// <summary>
	/// Passing false checks None and then disables each leader option, one index per entry from the
	/// None radio's GetSiblings; passing true re-enables them.
	/// </summary>
	void DisableFillLineButtons(bool isEnable) {
		Radio group2 = Find("IDC_RADIO_None", true) as Radio;

		if (group2 != null) {
			if (!isEnable) {
				group2.IsChecked = true;
			}

			var siblings = group2.GetSiblings();
			if (siblings != null) {

				for (int i = 0; i < siblings.Count; i++) {
					group2.SetEnable(i, isEnable);
				}
			}
		}
	}
}
}
