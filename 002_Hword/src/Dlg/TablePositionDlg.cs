/*
 * Edits a table's floating position through parameter set items: horizontal and vertical position
 * combos that take either a preset or a typed distance in millimetres, their base-type combos,
 * four margin spins, and move-with-text and allow-overlap checks. On init, a stored position value
 * is shown in millimetres: 1 means an explicit 0 mm, 0 means the preset type applies, and any
 * other value is treated as twips. Handlers keep the vertical base type, the vertical text and the
 * move-with-text check consistent with one another. On OK, the typed texts are parsed back into
 * twips and stored with type -1, or the value is reset to 0 when parsing fails.
 */
namespace Hword.Dlg
{
	using System;

	using Talretec.Controls.Widgets;

	using Talretec.Foundation.Interface;

	using Talretec.Office.Dlg;
	using Talretec.Controls.Views;

	using Hword.Util;

	public class TablePositionDlg : ParameterSetDlg
	{
		#region Private members
		#region Enum
		public enum ItemId
		{
			None = -1,

			IDC_HorizontalPositionType		= 38,
			IDC_HorizontalPositionValue		= 39,
			IDC_HorizontalBaseType			= 40,
			IDC_VerticalPositionType		= 41,
			IDC_VerticalPositionValue		= 42,
			IDC_VerticalBaseType			= 43,
			IDC_TableVerticalDistance		= 44,
			IDC_Top							= 45,
			IDC_Left						= 46,
			IDC_Bottom						= 47,
			IDC_Right						= 48,
			IDC_MoveWithText				= 49,
			IDC_AllowOverlap				= 50
		}

		public enum SetId
		{
			Main = 0
		}
		#endregion
		#endregion member variable

		#region Public function

		public TablePositionDlg(Talretec.Controls.Engine engine) : base(engine, "hword_table_properties_position_dlg.xml")
		{
		}

		public void SetItemStart(int start)
		{
			this.ItemIdStart = start;
		}
		#endregion Public functon

		#region Reimplementation function from class ControlDlg.
		protected override void OnInitDialog()
		{
			base.OnInitDialog();


			this.InitComponent();
		}
		#endregion

		#region Private function
		private int ItemIdStart = 0;

		private void InitComponent()
		{
			InitHorizontal();

			InitVertical();

			InitPosition();

			// Runs after InitVertical so the vertical base-type combo already holds its bound
			// selection when InitOption reads it.
			InitOption();
		}
		private void InitHorizontal()
		{
			// The same control is looked up twice, once as a text editor to set its text and once
			// as a combo to set its selection.
			ITalretecTextEditable editText = Find("IDC_COMBO_ParaHorizontalPosition", true) as ITalretecTextEditable;
			Combo horizontalPositionCombo = Find("IDC_COMBO_ParaHorizontalPosition", true) as Combo;
			Combo horizontalBaseTypeCombo = Find("IDC_COMBO_ParaHorizontalBaseType", true) as Combo;

			if (horizontalPositionCombo != null && horizontalBaseTypeCombo != null)
			{
				Binder.BindSelect(horizontalPositionCombo, Set, (int)ItemId.IDC_HorizontalPositionType, (int)SetArg.Apply.OnChange);
				// Values other than 0 and 1 are twips divided by 56.7 per millimetre. For example,
				// 1134 gives 1134 / 56.7 * 10 / 10 = 20.0, shown as "20.0 mm"; there is no
				// truncation here, unlike the move-with-text handler.
				float hValue = (float)Set.GetInt((int)ItemId.IDC_HorizontalPositionValue);
				if (hValue == 1f)
				{
					horizontalPositionCombo.SelectedIndex = -1;
				    editText.Text = "0 mm";
				}
				else if (hValue != 0f)
				{
					hValue = (hValue / 56.7f) * 10f;
					hValue = hValue / 10f;

					horizontalPositionCombo.SelectedIndex = -1;
					editText.Text = hValue.ToString("F1");
					editText.Text += " mm";
				}
                else
                {
                    // A type of -1, which OnOK stores when a typed value was written, falls back
                    // to the first preset.
                    int type = Set.GetInt((int)ItemId.IDC_HorizontalPositionType);
                    if(type == -1)
					{
						type = 0;
					}
						
					horizontalPositionCombo.SelectedIndex = type;
				}

				Binder.BindSelect(horizontalBaseTypeCombo, Set, (int)ItemId.IDC_HorizontalBaseType, (int)SetArg.Apply.OnChange);
				// The text handler is attached after the initial text and selection are set; its
				// first call is skipped by horizontalPositionTypeInit.
				horizontalPositionCombo.TextChanged += HorizontalPositionTextChanged_Commanding;
				
				horizontalPositionCombo.BindCommanding += HorizontalPosition_Commanding;
			}
		}

		private void InitVertical()
		{
			ITalretecTextEditable editText = Find("IDC_COMBO_ParaVerticalPosition", true) as ITalretecTextEditable;
			Combo verticalBaseTypeCombo = Find("IDC_COMBO_ParaVerticalBaseType", true) as Combo;
			Combo verticalPositionCombo = Find("IDC_COMBO_ParaVerticalPosition", true) as Combo;

			if (verticalPositionCombo != null && verticalBaseTypeCombo != null && editText != null)
			{
				Binder.BindSelect(verticalPositionCombo, Set, (int)ItemId.IDC_VerticalPositionType, (int)SetArg.Apply.OnChange);
				// The stored value follows the same encoding as the horizontal one: 1 for zero, 0
				// for preset, and anything else as twips.
				float vValue = (float)Set.GetInt((int)ItemId.IDC_VerticalPositionValue);
				if (vValue == 1f)
				{
					verticalPositionCombo.SelectedIndex = -1;
					editText.Text = "0 mm";
				}
				else if (vValue != 0)
				{
					vValue = (vValue / 56.7f) * 10f;
					vValue = vValue / 10f;

                    verticalPositionCombo.SelectedIndex = -1;
					editText.Text = vValue.ToString("F1");
					editText.Text += " mm";
				}
				else
				{
					int type = Set.GetInt((int)ItemId.IDC_VerticalPositionType);
					if (type == -1)
						type = 0;
					verticalPositionCombo.SelectedIndex = type;
				}

				int verticalBaseType = Set.GetInt((int)ItemId.IDC_VerticalBaseType);
				Binder.BindSelect(verticalBaseTypeCombo, Set, (int)ItemId.IDC_VerticalBaseType, (int)SetArg.Apply.OnChange);

				verticalBaseTypeCombo.Commanding += VerticalBaseTypeCombo_Commanding;
				verticalPositionCombo.Commanding += VerticalPositionCombo_Commanding;

				verticalPositionCombo.TextChanged += VerticalPositionTextChanged_Commanding;
			}
		}



		private void InitPosition()
		{
			Spin topSpin = Find("IDC_SPIN_MarginTop", true) as Spin;
			Spin leftSpin = Find("IDC_SPIN_MarginLeft", true) as Spin;
			Spin bottomSpin = Find("IDC_SPIN_MarginBottom", true) as Spin;
			Spin rightSpin = Find("IDC_SPIN_MarginRight", true) as Spin;

			if (topSpin != null && leftSpin != null && bottomSpin != null && rightSpin != null)
			{
				float left = Set.GetFloat((int)ItemId.IDC_Left);
				Binder.BindNumberEdit(topSpin, Set, (int)ItemId.IDC_Top, (int)Talretec.Office.Dlg.SetArg.NumberEditType.Millimeters / 10);
				Binder.BindNumberEdit(leftSpin, Set, (int)ItemId.IDC_Left, (int)Talretec.Office.Dlg.SetArg.NumberEditType.Millimeters / 10);
				Binder.BindNumberEdit(bottomSpin, Set, (int)ItemId.IDC_Bottom, (int)Talretec.Office.Dlg.SetArg.NumberEditType.Millimeters / 10);
				Binder.BindNumberEdit(rightSpin, Set, (int)ItemId.IDC_Right, (int)Talretec.Office.Dlg.SetArg.NumberEditType.Millimeters / 10);
			}
		}

		private void InitOption()
		{
			Check moveWithTextCheck = Find("IDC_CHECK_MoveText", true) as Check;
			Check allowOverlapCheck = Find("IDC_CHECK_AllowOverlap", true) as Check;

			if (moveWithTextCheck != null && allowOverlapCheck != null)
			{
				Binder.BindCheck(moveWithTextCheck, Set, (int)ItemId.IDC_MoveWithText, false);
				Binder.BindCheck(allowOverlapCheck, Set, (int)ItemId.IDC_AllowOverlap, false);

				moveWithTextCheck.Commanding += MoveWithTextCheck_Commanding;

				Combo verticalBasetypeCombo = Find("IDC_COMBO_ParaVerticalBaseType", true) as Combo;
				if (verticalBasetypeCombo != null)
				{
					// Overrides the check's bound state: base type index 0 always starts with
					// move-with-text checked.
					if (verticalBasetypeCombo.SelectedIndex == 0)
					{
						moveWithTextCheck.IsChecked = true;
					}
				}
			}
		}

		private void VerticalBaseTypeCombo_Commanding(object sender, System.EventArgs e)
		{
			Combo combo = sender as Combo;
			Check moveWithTextCheck = Find("IDC_CHECK_MoveText", true) as Check;

			if (combo != null && moveWithTextCheck != null)
			{
				// Keeps base type index 0 tied to move-with-text being checked; choosing index 0
				// also resets the vertical position text to "0 mm".
				if (combo.SelectedIndex != 0)
				{
					moveWithTextCheck.IsChecked = false;
				}
				else
				{
					moveWithTextCheck.IsChecked = true;
					ITalretecTextEditable edit = Find("IDC_COMBO_ParaVerticalPosition", true) as ITalretecTextEditable;
					if (edit != null)
					{
						edit.Text = "0 mm";
					}
				}
			}
		}

		private void VerticalPositionCombo_Commanding(object sender, System.EventArgs e)
		{
			Combo combo = sender as Combo;
			Combo verticalBaseTypeCombo = Find("IDC_COMBO_ParaVerticalBaseType", true) as Combo;
			Check moveWithTextCheck = Find("IDC_CHECK_MoveText", true) as Check;

			if(combo != null && moveWithTextCheck != null && verticalBaseTypeCombo != null)
			{
				// Choosing a vertical preset unchecks move-with-text, and it moves the base type
				// from index 0 to 1 so the pairing between index 0 and a checked box still holds.
				moveWithTextCheck.IsChecked = false;
				if (verticalBaseTypeCombo.SelectedIndex == 0)
				{
					verticalBaseTypeCombo.SelectedIndex = 1;
				}
			}	
		}

		/// <summary>
		/// Skips the combo's first text change so the initial text does not clear its selection.
		/// After that, any text edit while the drop-down is closed sets SelectedIndex to -1, which
		/// marks the position as a typed value rather than a preset.
		/// </summary>
		private bool verticalPositionTypeInit = true;
		public void VerticalPositionTextChanged_Commanding(object sender, System.Windows.Controls.TextChangedEventArgs e)
		{

			Combo combo = sender as Combo;
			if (combo.IsDropDownOpen == false)
			{
				if (verticalPositionTypeInit == true)
				{
					verticalPositionTypeInit = false;
				}
				else
				{
					combo.SelectedIndex = -1;
				}
			}
		}

		/// <summary>
		/// Works the same as the vertical flag, but for the horizontal position combo.
		/// </summary>
		private bool horizontalPositionTypeInit = true;
		public void HorizontalPositionTextChanged_Commanding(object sender, System.Windows.Controls.TextChangedEventArgs e)
		{
			Combo combo = sender as Combo;
			if (combo.IsDropDownOpen == false)
			{
				if (horizontalPositionTypeInit == true)
				{
					horizontalPositionTypeInit = false;
				}
				else
				{
					combo.SelectedIndex = -1;
				}
			}
		}

		private void HorizontalPosition_Commanding(object sender, System.EventArgs e)
		{
			Combo combo = sender as Combo;
			// Only indexes below PositionType.Text are written, under the FocusOrder.Horizontal
			// key with the OnChange apply mode.
			if (combo != null && combo.SelectedIndex < (int)TablePropertyArg.PositionType.Text)
			{
				Set.SetInt((int)TablePropertyArg.FocusOrder.Horizontal, (int)TablePropertyArg.Apply.OnChange, combo.SelectedIndex);
			}
		}

		private void MoveWithTextCheck_Commanding(object sender, System.EventArgs e)
		{
			Check check = sender as Check;
			ITalretecTextEditable edit = Find("IDC_COMBO_ParaVerticalPosition", true) as ITalretecTextEditable;
			Combo combo = Find("IDC_COMBO_ParaVerticalBaseType", true) as Combo;
			Combo horizontalCombo = Find("IDC_COMBO_ParaHorizontalPosition", true) as Combo;

			if (check != null && horizontalCombo != null && combo != null && edit != null)
			{
				if (check.IsChecked == true)
				{
					combo.SelectedIndex = 0;
					edit.Text = "0 mm";
				}
				else
				{
					// The table's vertical distance is shown truncated to one decimal: 1000 twips
					// gives 1000 / 56.7 * 10 = 176.36, which becomes 176 and then "17.6 mm".
					float current = (float)Set.GetInt((int)ItemId.IDC_TableVerticalDistance);
					current = (int)((current / 56.7f) * 10f);
					current /= 10f;
					edit.Text = current.ToString("F1");
					edit.Text += " mm";

					combo.SelectedIndex = 2;
				}
			}
		}

		private float CheckValueType(string valueText)
		{
			// Returns twips for text such as "12.5 mm", "12.5MM" or a bare number, 1 for a zero
			// value so it stays distinct from the 0 that means no value, and -1 when nothing
			// parses. ToLower makes "mm" case-insensitive, Remove drops everything from "mm"
			// onward, and float.TryParse accepts the trailing space left by "20 mm".
			float returnValue = -1f;
			string text = valueText.ToLower();

			int index = 0;
			string value;
			
			index = text.IndexOf("mm");

			if (index >= 0)
			{
				value = text.Remove(index);
				if (float.TryParse(value, out returnValue) == false)
					return -1f;
				if (returnValue == 0f)
					return 1f;
				returnValue = HwordUnitConverter.ConvertMilliToTwip(returnValue);
				return returnValue;
			}

			returnValue = -1f;
			if (float.TryParse(text, out returnValue))
			{
				if (returnValue == 0f)
					return 1f;
				returnValue = HwordUnitConverter.ConvertMilliToTwip(returnValue);
				return returnValue;
			}

			returnValue = -1f;
			return returnValue;
		}

		protected override void OnOK()
		{

			// vertical position manual value
			Combo vCombo = Find("IDC_COMBO_ParaVerticalPosition", true) as Combo;
			if (vCombo != null)
			{
				string verticalText = vCombo.EditingText;

				float result = this.CheckValueType(verticalText);

				// A non-negative result is stored as the value with type -1 to mark a typed
				// position, and the int cast drops any fractional twips. On failure, only the
				// value is reset to 0, so the bound preset type applies.
				if (result >= 0)
				{
					Set.SetInt((int)ItemId.IDC_VerticalPositionValue, (int)SetArg.Apply.OnChange, (int)result);
					Set.SetInt((int)ItemId.IDC_VerticalPositionType, (int)SetArg.Apply.OnChange, -1);
				}
				else
				{
					Set.SetInt((int)ItemId.IDC_VerticalPositionValue, (int)SetArg.Apply.OnChange, 0);
				}
			}

			Combo hCombo = Find("IDC_COMBO_ParaHorizontalPosition", true) as Combo;
			if(hCombo != null)
			{
				string horizontalText = hCombo.EditingText;

				float result = this.CheckValueType(horizontalText);

				if (result >= 0)
				{
					Set.SetInt((int)ItemId.IDC_HorizontalPositionValue, (int)SetArg.Apply.OnChange, (int)result);
					Set.SetInt((int)ItemId.IDC_HorizontalPositionType, (int)SetArg.Apply.OnChange, -1);
				}
				else
				{
					Set.SetInt((int)ItemId.IDC_HorizontalPositionValue, (int)SetArg.Apply.OnChange, 0);
				}
			}

			// Runs after both position items are written, so the base OK handling sees the parsed
			// values.
			base.OnOK();
		}
		#endregion
	}
}
