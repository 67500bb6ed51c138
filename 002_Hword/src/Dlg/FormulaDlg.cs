/*
 * Builds a table-formula dialog from a layout file. On init, the formula edit is filled from the
 * parameter set's Main string, or "=" when that is absent, and the function, direction,
 * number-format and bookmark combos are filled and wired. Picking from a combo inserts its text at
 * the end of the current selection through InsertTextToFormula, rechecks validity and then resets
 * that combo's selection to -1. The OK button is enabled only while the text is neither empty nor
 * a lone "=". OnOK writes the formula and the chosen or typed format back to the set before the
 * base OK runs.
 */
namespace Hword.Dlg
{
	using Talretec.Controls;
	using Talretec.Controls.Views;
	using Talretec.Controls.Widgets;
	using Talretec.Foundation.Interface;
	using Talretec.Office.Dlg;
	using System;
	using System.Text;

	public class FormulaDlg : ParameterSetDlg
	{
		#region Enum
		/// <summary>
		/// Only IDC_COMBO_FORMULA_FORMAT (3) is used as a set key here, for the number format; the
		/// formula itself is stored under SetId.Main (0).
		/// </summary>
		public enum ItemId
		{
			None = -1,

			IDC_EDIT_FORMULA = 0,
			IDC_COMBO_FORMULA_FUNCTION = 1,
			IDC_COMBO_FORMULA_DIR = 2,
			IDC_COMBO_FORMULA_FORMAT = 3,
			IDC_COMBO_FORMULA_PASTBOOKMARK = 4
		}

		public enum SetId
		{
			Main = 0
		}
		#endregion

		#region Member vairable
		private Edit mFormulaTextEdit;
		private Combo mFormulaFormatCombo;
		private Button mOkButton;
		#endregion

		#region Property
		public String FormulaText
		{
			get { return mFormulaTextEdit.Text; }
		}

		/// <summary>
		/// When no list item is selected, the typed combo text is returned so a custom format
		/// string is kept; otherwise the selected item's caption is returned.
		/// </summary>
		public String FormatText
		{
			get
			{
				int selectedIndex = mFormulaFormatCombo.SelectedIndex;
				if (selectedIndex == -1)
					return mFormulaFormatCombo.Text;
				else
					return mFormulaFormatCombo.GetSelectedItem().Caption;
			}
		}
		#endregion

		#region Public function

		public FormulaDlg(Engine engine)
			: base(engine, "hword_table_formula_dlg.xml")
		{}
		#endregion

		#region Reimplementation function from class ControlDlg.
		protected override void OnInitDialog()
		{
			base.OnInitDialog();

			InitComponent();
		}
		#endregion

		#region Private function
		private void InitComponent()
		{
			mOkButton = Find("IDC_Ok", true) as Button;
			mFormulaTextEdit = Find("IDC_EDIT_FORMULA", true) as Edit;
			if (mFormulaTextEdit != null)
			{
				// Stays false when the set has no Main item or that item is null; the edit then
				// starts as "=" with the caret after it.
				bool isTextSet = false;
				if (Set.ItemExist((int)SetId.Main) == true)
				{
					string formulaText = Set.GetString((int)SetId.Main);
					if (formulaText != null)
					{
						isTextSet = true;
						// The stored formula is trimmed, then the caret is placed at its end with
						// nothing selected.
						formulaText = formulaText.Trim();
						mFormulaTextEdit.Text = formulaText;
						mFormulaTextEdit.Select(formulaText.Length, 0);
					}
				}
				if (isTextSet == false)
				{

					mFormulaTextEdit.Text = "=";
					mFormulaTextEdit.Select(1, 0);
				}

				// The initial text is checked here because the TextChanged handler is attached
				// only afterwards, so the assignments above never reach
				// checkFormulaTextValidation.
				if (isFormulaTextValid(mFormulaTextEdit.Text) == false)
					mOkButton.IsEnabled = false;
				mFormulaTextEdit.TextChanged += OnFormulaTextEdited;
			}

			Combo combo = Find("IDC_COMBO_FORMULA_FUNCTION", true) as Combo;
			if (combo != null)
			{
				combo.Add(new Data("ABS"));
				combo.Add(new Data("AND"));
				combo.Add(new Data("AVERAGE"));
				combo.Add(new Data("COUNT"));
				combo.Add(new Data("DEFINED"));
				combo.Add(new Data("FALSE"));
				combo.Add(new Data("IF"));
				combo.Add(new Data("INT"));
				combo.Add(new Data("MAX"));
				combo.Add(new Data("MIN"));
				combo.Add(new Data("MOD"));
				combo.Add(new Data("NOT"));
				combo.Add(new Data("OR"));
				combo.Add(new Data("PRODUCT"));
				combo.Add(new Data("ROUND"));
				combo.Add(new Data("SIGN"));
				combo.Add(new Data("SUM"));
				combo.Add(new Data("TRUE"));

				combo.Commanding += OnFunctionSelected;
			}

			combo = Find("IDC_COMBO_FORMULA_DIR", true) as Combo;
			if (combo != null)
			{
				combo.Add(new Data("LEFT"));
				combo.Add(new Data("RIGHT"));
				combo.Add(new Data("ABOVE"));
				combo.Add(new Data("BELOW"));

				combo.Commanding += OnFormulaRangeSelected;

			}

			mFormulaFormatCombo = Find("IDC_COMBO_FORMULA_FORMAT", true) as Combo;
			if (mFormulaFormatCombo != null)
			{
				mFormulaFormatCombo.Add(new Data("#,##0"));
				mFormulaFormatCombo.Add(new Data("#,##0.00"));
				mFormulaFormatCombo.Add(new Data("₩#,##0;(₩#,##0)"));
				mFormulaFormatCombo.Add(new Data("0"));
				mFormulaFormatCombo.Add(new Data("0%"));
				mFormulaFormatCombo.Add(new Data("0.00"));
				mFormulaFormatCombo.Add(new Data("0.00%"));

				// A stored format matching a list item selects that item; any other string becomes
				// the combo text. For example, "0%" selects index 4, while "0.000" is shown as
				// typed text.
				if (Set.ItemExist((int)ItemId.IDC_COMBO_FORMULA_FORMAT) == true)
				{
					string strNumberFormat = Set.GetString((int)ItemId.IDC_COMBO_FORMULA_FORMAT);
					if (strNumberFormat != null)
					{
						int index = mFormulaFormatCombo.GetItemIndex(strNumberFormat);

						if (index == -1)
						{
							mFormulaFormatCombo.Text = strNumberFormat;
						}
						else
						{
							mFormulaFormatCombo.SelectedIndex = index;
						}
					}
				}
			}

			combo = Find("IDC_COMBO_FORMULA_PASTBOOKMARK", true) as Combo;
			if (combo != null)
			{
                int currentCurosrMode = 0;
                // The cursor mode decides the second argument to GetBookmarkNames. A null result
                // disables the combo and leaves it without a handler; an empty array leaves it
                // enabled but with no items.
                HwordApp.Instance.EngineSiteProxy.GetProperty((uint)DocProperty.DP_CURRENT_CURSORMODE, ref currentCurosrMode);
                bool isCellMode = (currentCurosrMode == (int)CURSORMODE.CELLMODE) ? true : false;
                string[] bookmarkNames = HwordApp.Marker.GetBookmarkNames( true, isCellMode);
				if (bookmarkNames != null)
				{
					foreach (string name in bookmarkNames)
					{
						combo.Add(new Data(name, null));
					}

					combo.Commanding += new System.EventHandler(OnBookmarkSelected);
				}
				else
					combo.IsEnabled = false;
			}
		}

		/// <summary>
		/// bookmark를 공식 입력 String에 추가한다.
		/// </summary>
		private void InsertTextToFormula(string text, bool isFunction)
		{
			// Text goes in after the end of the selection, not in place of it. With "=1+" and the
			// caret at 3, inserting SUM as a function gives "=1+SUM()" and puts the caret at 7,
			// between the parentheses.
			StringBuilder sb = new StringBuilder();
			sb.Append(mFormulaTextEdit.Text);
			int selStart = mFormulaTextEdit.SelectionStart + mFormulaTextEdit.SelectionLength;
			
			sb.Insert(selStart, text);	// caption.
			int resultStart;
			if (isFunction == true)
			{
				int openParenIndex = selStart + text.Length;
				// Inserting ")" and then "(" at the same index leaves "()" in the right order.
				sb.Insert(openParenIndex, ")");	// close parenthesis.
				sb.Insert(openParenIndex, "(");	// open parenthesis.
				resultStart = openParenIndex + 1;
			}
			else
			{
				resultStart = selStart + text.Length;
			}

			mFormulaTextEdit.Text = sb.ToString();
			mFormulaTextEdit.Select(resultStart, 0);
			mFormulaTextEdit.Focus();
		}

		protected override void OnOK()
		{
			// The formula is stored as typed. The format is written only when an item is selected
			// or the typed text is non-empty, so an empty combo leaves the set's format item as it
			// was.
			Set.SetString((int)SetId.Main, mFormulaTextEdit.Text);
			int selectedIndex = mFormulaFormatCombo.SelectedIndex;
			if (selectedIndex > -1)
			{
				Data d = mFormulaFormatCombo.GetSelectedItem();
				Set.SetString((int)ItemId.IDC_COMBO_FORMULA_FORMAT, d.Caption);
			}
			else
			{
				string strFormat = mFormulaFormatCombo.Text;
				if (strFormat.Length > 0)
				{
					Set.SetString((int)ItemId.IDC_COMBO_FORMULA_FORMAT, strFormat);
				}
			}

			// Called last so the set already holds both values when the base OK handling runs.
			base.OnOK();
		}

		private void OnBookmarkSelected(object sender, System.EventArgs e)
		{
			Combo combo = sender as Combo;
			if (combo != null)
			{
				Data d = combo.GetSelectedItem();
				InsertTextToFormula(d.Caption, false);
				checkFormulaTextValidation();
				combo.SelectedIndex = -1;
				mFormulaTextEdit.Focus();
			}
		}

		private void OnFunctionSelected(object sender, System.EventArgs e)
		{
			Combo combo = sender as Combo;
			if (combo != null)
			{
				Data d = combo.GetSelectedItem();
				bool isFunction = true;
				// TRUE and FALSE are inserted as bare words; every other listed name gets "()"
				// with the caret placed inside.
				if (d.Caption.Equals("TRUE") == true || d.Caption.Equals("FALSE") == true)
					isFunction = false;
				InsertTextToFormula(d.Caption, isFunction);
				checkFormulaTextValidation();
				combo.SelectedIndex = -1;
				mFormulaTextEdit.Focus();
			}
		}

		private void OnFormulaTextEdited(object sender, System.EventArgs e)
		{
			checkFormulaTextValidation();
		}

		private void checkFormulaTextValidation()
		{
			if (mFormulaTextEdit == null)
				return;

			if (isFormulaTextValid(mFormulaTextEdit.Text) == false)
			{
				mOkButton.IsEnabled = false;
				return;
			}

			mOkButton.IsEnabled = true;
		}

		private bool isFormulaTextValid(string text)
		{
			// Only null, empty and a lone "=" are rejected; anything else counts as valid,
			// including text without a leading "=".
			if (text == null
				|| text.Length == 0
				|| (text.Length == 1 && text.StartsWith("=") == true))
			{
				return false;
			}
			return true;
		}

		private void OnFormulaRangeSelected(object sender, System.EventArgs e)
		{
			Combo combo = sender as Combo;
			string keyword = null;
			int selectedIndex = combo.SelectedIndex;
			// The index is mapped back to the keyword in list order; any index other than 0 to 2,
			// including -1, yields BELOW.
			if (selectedIndex == 0)
				keyword = "LEFT";
			else if (selectedIndex == 1)
				keyword = "RIGHT";
			else if (selectedIndex == 2)
				keyword = "ABOVE";
			else
				keyword = "BELOW";

			InsertTextToFormula(keyword, false);
			checkFormulaTextValidation();
			combo.SelectedIndex = -1;
			mFormulaTextEdit.Focus();
		}
		#endregion

		protected override void OnInitFocus()
		{
			// Acts only when the edit still holds the default "="; any other starting text keeps
			// the caret placed by InitComponent.
			if (mFormulaTextEdit.Text == "=")
				mFormulaTextEdit.Select(1, 1);
		}
	}
}
