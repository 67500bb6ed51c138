/*
 * Runs the tracking-changes options dialog. Each control is found by the name of an ItemId member
 * and tied to the parameter-set item with that member's number. Plain combos, checks and the spin
 * go through Binder. The seven colour groups, each a colour-type combo, a colour button and a
 * colour picker, are wired by hand in InitColorInfo. After that, ColorCombo_Commanding and the
 * picker handler keep button state and the set in step, using lookup helpers that match controls
 * by reference and per-group mPrev* fields that hold a custom colour across switches to none or
 * auto.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Office.Dlg;
using Hword.Util;

namespace Hword.Dlg
{
	/// <summary>
	/// Dialog whose controls edit a parameter set, reached through Set, keyed by ItemId numbers.
	/// </summary>
	public class TrackingChangesOptionDlg : ParameterSetDlg
	{
		#region Defines

		/// <summary>
		/// Each member's number is the parameter-set item id for the control of the same name. None
		/// is -1, so numbering starts at 0 with IDC_COMBO_Insertion. Inserting or reordering
		/// members shifts every id after it.
		/// </summary>
		public enum ItemId
		{
			None = -1,

			#region Change Display

			IDC_COMBO_Insertion,
			IDC_COMBO_InsertionColorList,
			IDC_BUTTON_InsertionColor,
			IDC_COLORPICKER_InsertionColor,
			
			IDC_COMBO_Delete,
			IDC_COMBO_DeleteColorList,
			IDC_BUTTON_DeleteColor,
			IDC_COLORPICKER_DeleteColor,

			IDC_COMBO_MemoList,
			IDC_BUTTON_MemoColor,
			IDC_COLORPICKER_MemoColor,

			IDC_COMBO_ChangedLine,
			IDC_COMBO_ChangedLineColorList,
			IDC_BUTTON_ChangedLineColor,
			IDC_COLORPICKER_ChangedLineColor,
			IDC_LABEL_ChangedLine,

			IDC_COMBO_InsertedCellsList,
			IDC_BUTTON_InsertedCellsColor,
			IDC_COLORPICKER_InsertedCellsColor,
			IDC_MergedCellColor,

			IDC_COMBO_DeletedCellsList,
			IDC_BUTTON_DeletedCellsColor,
			IDC_COLORPICKER_DeletedCellsColor,
			IDC_SplitedCellColor,

			IDC_CHECK_TrackFormatting,
			IDC_COMBO_Format,
			IDC_COMBO_FormatList,
			IDC_BUTTON_FormatColor,
			IDC_COLORPICKER_FormatColor,

			#endregion

			#region Printing

			IDC_COMBO_UseBalloons,
			IDC_SPIN_PreferredWidth,
			IDC_COMBO_Margin,
			IDC_CHECK_DisplayConnectedLineWithText,

			#endregion
		};

		/// <summary>
		/// Only one set id is declared, Main.
		/// </summary>
		public enum SetId
		{
			Main,
		};

		#endregion Defines

		#region Member variables

		/// <summary>
		/// The fields below stay null if Find does not locate the control or it has another type.
		/// InitColorInfo then skips that group, so its handlers are never attached.
		/// </summary>
		private Combo mInsertColorCombo;
		private ColorButton mInsertColorButton;
		private ColorPicker mInsertColorPicker;
		/// <summary>
		/// Holds the button colour from the moment the combo moved to none or auto, so that picking
		/// a custom entry again brings it back. Each group has one such field.
		/// </summary>
		private ColorInfo mPrevInsertColor;

		private Combo mDeleteColorCombo;
		private ColorButton mDeleteColorButton;
		private ColorPicker mDeleteColorPicker;
		private ColorInfo mPrevDeleteColor;

		private Combo mMemoColorCombo;
		private ColorButton mMemoColorButton;
		private ColorPicker mMemoColorPicker;
		private ColorInfo mPrevMemoColor;

		private Combo mChangedLineColorCombo;
		private ColorButton mChangedLineColorButton;
		private ColorPicker mChangedLineColorPicker;
		private Label mChangedLineLabel;
		private ColorInfo mPrevChangedLineColor;

		private Combo mInsertedCellColorCombo;
		private ColorButton mInsertedCellColorButton;
		private ColorPicker mInsertedCellColorPicker;
		private ColorInfo mPrevInsertedCellColor;

		private Combo mDeletedCellColorCombo;
		private ColorButton mDeletedCellColorButton;
		private ColorPicker mDeletedCellColorPicker;
		private ColorInfo mPrevDeletedCellColor;

		private Combo mFormatColorCombo;
		private ColorButton mFormatColorButton;
		private ColorPicker mFormatColorPicker;
		private ColorInfo mPrevFormatColor;

		#endregion Member variables
		#region Constructor/Destructor

		/// <summary>
		/// Hands the engine and the dialog's layout file name to ParameterSetDlg.
		/// </summary>
		public TrackingChangesOptionDlg(Engine engine)
			: base(engine, "hword_change_tracking_option_dlg.xml")
		{
		}

		#endregion Constructor/Destructor

		#region Event handlers

		/// <summary>
		/// base.OnInitDialog runs first so that Find and Set can be used in InitComponent.
		/// </summary>
		protected override void OnInitDialog()
		{
			base.OnInitDialog();

			InitComponent();
		}

		/// <summary>
		/// Finds controls by name and binds each one. Every control is optional: a missing or
		/// mistyped control is skipped, not treated as an error.
		/// </summary>
		private void InitComponent()
		{
			#region Change Display

			Combo insertionCombo = this.Find("IDC_COMBO_Insertion", true) as Combo;
			if(insertionCombo != null) {
				Binder.BindSelect(insertionCombo, Set, (int)ItemId.IDC_COMBO_Insertion, 5);
			}

			mInsertColorCombo = this.Find("IDC_COMBO_InsertionColorList", true) as Combo;
			mInsertColorButton = this.Find("IDC_BUTTON_InsertionColor", true) as ColorButton;
			mInsertColorPicker = this.Find("IDC_COLORPICKER_InsertionColor", true) as ColorPicker;
			// The combo's item holds the colour-type code and the button's item holds the colour
			// value. InitColorInfo reads both.
			InitColorInfo(mInsertColorCombo, mInsertColorButton, mInsertColorPicker, (int)ItemId.IDC_COMBO_InsertionColorList, (int)ItemId.IDC_BUTTON_InsertionColor);


			Combo deleteCombo = this.Find("IDC_COMBO_Delete", true) as Combo;
			if(deleteCombo != null) {
				Binder.BindSelect(deleteCombo, Set, (int)ItemId.IDC_COMBO_Delete, 5);
			}

			mDeleteColorCombo = this.Find("IDC_COMBO_DeleteColorList", true) as Combo;
			mDeleteColorButton = this.Find("IDC_BUTTON_DeleteColor", true) as ColorButton;
			mDeleteColorPicker = this.Find("IDC_COLORPICKER_DeleteColor", true) as ColorPicker;
			InitColorInfo(mDeleteColorCombo, mDeleteColorButton, mDeleteColorPicker, (int)ItemId.IDC_COMBO_DeleteColorList, (int)ItemId.IDC_BUTTON_DeleteColor);

			mMemoColorCombo = this.Find("IDC_COMBO_MemoList", true) as Combo;
			mMemoColorButton = this.Find("IDC_BUTTON_MemoColor", true) as ColorButton;
			mMemoColorPicker = this.Find("IDC_COLORPICKER_MemoColor", true) as ColorPicker;
			InitColorInfo(mMemoColorCombo, mMemoColorButton, mMemoColorPicker, (int)ItemId.IDC_COMBO_MemoList, (int)ItemId.IDC_BUTTON_MemoColor);

			Combo changedLineCombo = this.Find("IDC_COMBO_ChangedLine", true) as Combo;
			mChangedLineLabel = this.Find("IDC_LABEL_ChangedLine", true) as Label;
			// The image updater writes to mChangedLineLabel without a null check, so the handler
			// and the first image are set up only when the label exists. The combo is still bound
			// if the label is missing.
			if (changedLineCombo != null) {
				if (mChangedLineLabel != null) {
					changedLineCombo.Commanding += ChangeLineCombo_Commanding;
					// The first image comes from the stored value, not the combo, because
					// BindSelect is called only afterwards.
					int index = Set.GetInt((int)ItemId.IDC_COMBO_ChangedLine);
					UpdateChangedLineImage(index);
				}
				Binder.BindSelect(changedLineCombo, Set, (int)ItemId.IDC_COMBO_ChangedLine, 5);
			}

			mChangedLineColorCombo = this.Find("IDC_COMBO_ChangedLineColorList", true) as Combo;
			mChangedLineColorButton = this.Find("IDC_BUTTON_ChangedLineColor", true) as ColorButton;
			mChangedLineColorPicker = this.Find("IDC_COLORPICKER_ChangedLineColor", true) as ColorPicker;
			InitColorInfo(mChangedLineColorCombo, mChangedLineColorButton, mChangedLineColorPicker, (int)ItemId.IDC_COMBO_ChangedLineColorList, (int)ItemId.IDC_BUTTON_ChangedLineColor);

			mInsertedCellColorCombo = this.Find("IDC_COMBO_InsertedCellsList", true) as Combo;
			mInsertedCellColorButton = this.Find("IDC_BUTTON_InsertedCellsColor", true) as ColorButton;
			mInsertedCellColorPicker = this.Find("IDC_COLORPICKER_InsertedCellsColor", true) as ColorPicker;
			InitColorInfo(mInsertedCellColorCombo, mInsertedCellColorButton, mInsertedCellColorPicker, (int)ItemId.IDC_COMBO_InsertedCellsList, (int)ItemId.IDC_BUTTON_InsertedCellsColor);

			mDeletedCellColorCombo = this.Find("IDC_COMBO_DeletedCellsList", true) as Combo;
			mDeletedCellColorButton = this.Find("IDC_BUTTON_DeletedCellsColor", true) as ColorButton;
			mDeletedCellColorPicker = this.Find("IDC_COLORPICKER_DeletedCellsColor", true) as ColorPicker;
			InitColorInfo(mDeletedCellColorCombo, mDeletedCellColorButton, mDeletedCellColorPicker, (int)ItemId.IDC_COMBO_DeletedCellsList, (int)ItemId.IDC_BUTTON_DeletedCellsColor);

			Check trackFormattingCheck = this.Find("IDC_CHECK_TrackFormatting", true) as Check;
			if (trackFormattingCheck != null) {
				Binder.BindCheck(trackFormattingCheck, Set, (int)ItemId.IDC_CHECK_TrackFormatting, false);
			}

			Combo formatCombo = this.Find("IDC_COMBO_Format", true) as Combo;
			mFormatColorCombo = this.Find("IDC_COMBO_FormatList", true) as Combo;
			mFormatColorButton = this.Find("IDC_BUTTON_FormatColor", true) as ColorButton;
			mFormatColorPicker = this.Find("IDC_COLORPICKER_FormatColor", true) as ColorPicker;
			InitColorInfo(mFormatColorCombo, mFormatColorButton, mFormatColorPicker, (int)ItemId.IDC_COMBO_FormatList, (int)ItemId.IDC_BUTTON_FormatColor);

			// This runs after InitColorInfo for the format group so that mFormatColorCombo already
			// shows its stored selection. UpdateForamatColorInfos reads that selection to decide
			// whether the button is enabled.
			if(formatCombo != null) {
				formatCombo.Commanding += FormatCombo_Commanding;
				int index = Set.GetInt((int)ItemId.IDC_COMBO_Format);
				UpdateForamatColorInfos(index);
				Binder.BindSelect(formatCombo, Set, (int)ItemId.IDC_COMBO_Format, 5);
			}
			#endregion

			#region Printing

			Combo useBalloonsCombo = this.Find("IDC_COMBO_UseBalloons", true) as Combo;
			if(useBalloonsCombo != null) {
				Binder.BindSelect(useBalloonsCombo, Set, (int)ItemId.IDC_COMBO_UseBalloons, 5);
			}

			Spin widthSpin = this.Find("IDC_SPIN_PreferredWidth", true) as Spin;
			if(widthSpin != null) {
				// The unit is set before binding so that the bound value is shown in centimetres.
				widthSpin.Unit = UnitType.Centimeter;
				Binder.BindNumberEdit(widthSpin, Set, (int)ItemId.IDC_SPIN_PreferredWidth, 4);
			}

			Combo marginCombo = this.Find("IDC_COMBO_Margin", true) as Combo;
			if(marginCombo != null) {
				Binder.BindSelect(marginCombo, Set, (int)ItemId.IDC_COMBO_Margin, 5);
			}

			Check usConnectedLineCheck = this.Find("IDC_CHECK_DisplayConnectedLineWithText", true) as Check;
			if(usConnectedLineCheck != null) {
				Binder.BindCheck(usConnectedLineCheck, Set, (int)ItemId.IDC_CHECK_DisplayConnectedLineWithText, false);
			}

			#endregion
		}

		/// <summary>
		/// Every colour picker uses this handler. It works out the matching button and item from
		/// the sender, so one method serves all seven groups.
		/// </summary>
		private void InsertColorPicker_CurrentColorChanged(object sender, EventArgs e)
		{
			ColorPicker colorPicker = sender as ColorPicker;
			if(colorPicker == null) {
				return;
			}

			// The picker's colour is turned into a uint. The same number is shown on the button,
			// through ToColorInfo, and stored, so the two cannot drift apart.
			uint color = HwordParameterSetUtil.GetColor(colorPicker.CurrentColor);
			ColorInfo colorInfo = HwordParameterSetUtil.ToColorInfo(color);

			ColorButton colorButton = GetColorButtonByColorPicker(colorPicker);
			colorButton.ColorInfo = colorInfo;

			// The colour goes under the button's item id, the same item InitColorInfo reads with
			// GetUInt.
			Set.SetInt(GetColorButtonItemId(colorPicker), 8, (int)color);
		}

		/// <summary>
		/// Returns the button in the same group as the given picker, or null for an unknown picker.
		/// </summary>
		private ColorButton GetColorButtonByColorPicker(ColorPicker colorPicker)
		{
			if(colorPicker == mInsertColorPicker) {
				return mInsertColorButton;
			}
			if(colorPicker == mDeleteColorPicker) {
				return mDeleteColorButton;
			}
			if(colorPicker == mMemoColorPicker) {
				return mMemoColorButton;
			}
			if(colorPicker == mChangedLineColorPicker) {
				return mChangedLineColorButton;
			}
			if(colorPicker == mInsertedCellColorPicker) {
				return mInsertedCellColorButton;
			}
			if(colorPicker == mDeletedCellColorPicker) {
				return mDeletedCellColorButton;
			}
			if(colorPicker == mFormatColorPicker) {
				return mFormatColorButton;
			}

			return null;
		}

		/// <summary>
		/// Maps a picker to its group's colour item id. For an unknown picker it returns 0, which
		/// is the same number as ItemId.IDC_COMBO_Insertion.
		/// </summary>
		private int GetColorButtonItemId(ColorPicker colorPicker)
		{
			if(colorPicker == mInsertColorPicker) {
				return (int)ItemId.IDC_BUTTON_InsertionColor;
			}
			if(colorPicker == mDeleteColorPicker) {
				return (int)ItemId.IDC_BUTTON_DeleteColor;
			}
			if(colorPicker == mMemoColorPicker) {
				return (int)ItemId.IDC_BUTTON_MemoColor;
			}
			if(colorPicker == mChangedLineColorPicker) {
				return (int)ItemId.IDC_BUTTON_ChangedLineColor;
			}
			if(colorPicker == mInsertedCellColorPicker) {
				return (int)ItemId.IDC_BUTTON_InsertedCellsColor;
			}
			if(colorPicker == mDeletedCellColorPicker) {
				return (int)ItemId.IDC_BUTTON_DeletedCellsColor;
			}
			if(colorPicker == mFormatColorPicker) {
				return (int)ItemId.IDC_BUTTON_FormatColor;
			}

			return 0;
		}

		/// <summary>
		/// Same mapping as the picker overload above, but starting from a group's colour-type
		/// combo.
		/// </summary>
		private ColorButton GetColorButtonByColorCombo(Combo colorCombo)
		{
			if(colorCombo == mInsertColorCombo) {
				return mInsertColorButton;
			}
			if(colorCombo == mDeleteColorCombo) {
				return mDeleteColorButton;
			}
			if(colorCombo == mMemoColorCombo) {
				return mMemoColorButton;
			}
			if(colorCombo == mChangedLineColorCombo) {
				return mChangedLineColorButton;
			}
			if(colorCombo == mInsertedCellColorCombo) {
				return mInsertedCellColorButton;
			}
			if(colorCombo == mDeletedCellColorCombo) {
				return mDeletedCellColorButton;
			}
			if(colorCombo == mFormatColorCombo) {
				return mFormatColorButton;
			}

			return null;
		}

		private int GetColorButtonItemId(Combo colorCombo)
		{
			if(colorCombo == mInsertColorCombo) {
				return (int)ItemId.IDC_BUTTON_InsertionColor;
			}
			if(colorCombo == mDeleteColorCombo) {
				return (int)ItemId.IDC_BUTTON_DeleteColor;
			}
			if(colorCombo == mMemoColorCombo) {
				return (int)ItemId.IDC_BUTTON_MemoColor;
			}
			if(colorCombo == mChangedLineColorCombo) {
				return (int)ItemId.IDC_BUTTON_ChangedLineColor;
			}
			if(colorCombo == mInsertedCellColorCombo) {
				return (int)ItemId.IDC_BUTTON_InsertedCellsColor;
			}
			if(colorCombo == mDeletedCellColorCombo) {
				return (int)ItemId.IDC_BUTTON_DeletedCellsColor;
			}
			if(colorCombo == mFormatColorCombo) {
				return (int)ItemId.IDC_BUTTON_FormatColor;
			}

			return 0;
		}

		/// <summary>
		/// Maps a colour-type combo to the item that stores its type code. An unmatched combo gives
		/// 0.
		/// </summary>
		private int GetColorComboItemId(Combo colorCombo)
		{
			if(colorCombo == mInsertColorCombo) {
				return (int)ItemId.IDC_COMBO_InsertionColorList;
			}
			if(colorCombo == mDeleteColorCombo) {
				return (int)ItemId.IDC_COMBO_DeleteColorList;
			}
			if(colorCombo == mMemoColorCombo) {
				return (int)ItemId.IDC_COMBO_MemoList;
			}
			if(colorCombo == mChangedLineColorCombo) {
				return (int)ItemId.IDC_COMBO_ChangedLineColorList;
			}
			if(colorCombo == mInsertedCellColorCombo) {
				return (int)ItemId.IDC_COMBO_InsertedCellsList;
			}
			if(colorCombo == mDeletedCellColorCombo) {
				return (int)ItemId.IDC_COMBO_DeletedCellsList;
			}
			if(colorCombo == mFormatColorCombo) {
				return (int)ItemId.IDC_COMBO_FormatList;
			}

			return 0;
		}

		/// <summary>
		/// Saves a colour into the group's mPrev* field so that ColorCombo_Commanding can restore
		/// it later. A combo that matches no group is ignored.
		/// </summary>
		private void InformPreviousColorInfo(Combo colorCombo, ColorInfo prevColorInfo)
		{
			if(colorCombo == mInsertColorCombo) {
				mPrevInsertColor = prevColorInfo;
				return;
			}

			if(colorCombo == mDeleteColorCombo) {
				mPrevDeleteColor = prevColorInfo;
				return;
			}

			if(colorCombo == mMemoColorCombo) {
				mPrevMemoColor = prevColorInfo;
				return;
			}

			if(colorCombo == mChangedLineColorCombo) {
				mPrevChangedLineColor = prevColorInfo;
				return;
			}

			if(colorCombo == mInsertedCellColorCombo) {
				mPrevInsertedCellColor = prevColorInfo;
				return;
			}

			if(colorCombo == mDeletedCellColorCombo) {
				mPrevDeletedCellColor = prevColorInfo;
				return;
			}

			if(colorCombo == mFormatColorCombo) {
				mPrevFormatColor = prevColorInfo;
				return;
			}
		}

		/// <summary>
		/// Returns the remembered colour. It is null if the group never left a custom colour, or if
		/// the combo is unknown.
		/// </summary>
		private ColorInfo GetPreviousColorInfo(Combo colorCombo)
		{
			if(colorCombo == mInsertColorCombo) {
				return mPrevInsertColor;
			}

			if(colorCombo == mDeleteColorCombo) {
				return mPrevDeleteColor;
			}

			if(colorCombo == mMemoColorCombo) {
				return mPrevMemoColor;
			}

			if(colorCombo == mChangedLineColorCombo) {
				return mPrevChangedLineColor;
			}

			if(colorCombo == mInsertedCellColorCombo) {
				return mPrevInsertedCellColor;
			}

			if(colorCombo == mDeletedCellColorCombo) {
				return mPrevDeletedCellColor;
			}

			if(colorCombo == mFormatColorCombo) {
				return mPrevFormatColor;
			}

			return null;
		}

		/// <summary>
		/// Tells whether a combo's entry index equals its stored type code. Only the changed-line
		/// list returns false; its entries start one code higher, at auto, so index 0 stands for
		/// code 1. Unknown combos also return false.
		/// </summary>
		private bool IsPerUserItem(Combo colorCombo)
		{
			if(colorCombo == mInsertColorCombo) {
				return true;
			}

			if(colorCombo == mDeleteColorCombo) {
				return true;
			}

			if(colorCombo == mMemoColorCombo) {
				return true;
			}

			if(colorCombo == mChangedLineColorCombo) {
				return false;
			}

			if(colorCombo == mInsertedCellColorCombo) {
				return true;
			}

			if(colorCombo == mDeletedCellColorCombo) {
				return true;
			}

			if(colorCombo == mFormatColorCombo) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Redraws the changed-line sample image whenever the selection changes.
		/// </summary>
		private void ChangeLineCombo_Commanding(object sender, EventArgs e)
		{
			Combo changeLineCombo = sender as Combo;
			if (changeLineCombo == null || mChangedLineLabel == null) {
				return; 
			}

			UpdateChangedLineImage(changeLineCombo.SelectedIndex);
		}

		/// <summary>
		/// Re-evaluates whether the format colour controls are enabled when the format combo
		/// changes.
		/// </summary>
		private void FormatCombo_Commanding(object sender, EventArgs e)
		{
			Combo formatCombo = sender as Combo;
			if (formatCombo == null || mFormatColorCombo == null || mFormatColorButton == null) {
				return;
			}

			UpdateForamatColorInfos(formatCombo.SelectedIndex);
		}


		/// <summary>
		/// Turns the format colour combo and button on or off from the format mode index. Both do
		/// nothing if either control is missing.
		/// </summary>
		private void UpdateForamatColorInfos(int index)
		{
			if (mFormatColorCombo == null || mFormatColorButton == null) {
				return;
			}

			// Mode 0 disables both colour controls, whatever is selected in them.
			if (index == 0) {
				mFormatColorCombo.IsEnabled = false;
				mFormatColorButton.IsEnabled = false;
				return;
			}

			mFormatColorCombo.IsEnabled = true;
			// The button is enabled only when the colour list is on entry 2. For example, with
			// mode 1 and list index 1, the list is usable but the button is not.
			if (mFormatColorCombo.SelectedIndex == 2) {
				mFormatColorButton.IsEnabled = true;
			} else { 
				mFormatColorButton.IsEnabled = false;
			}
		}

		/// <summary>
		/// Picks the label image from the changed-line index: 1, 2 and 3 each have their own image,
		/// and any other value, 0 included, shows the none image. Callers must make sure
		/// mChangedLineLabel is not null.
		/// </summary>
		private void UpdateChangedLineImage(int index)
		{
			switch (index) {
				case 1:
					mChangedLineLabel.Image = Engine.ImageManager.GetImage("dlg_trackchange_leftline.png");
					break;
				case 2:
					mChangedLineLabel.Image = Engine.ImageManager.GetImage("dlg_trackchange_rightline.png");
					break;
				case 3:
					mChangedLineLabel.Image = Engine.ImageManager.GetImage("dlg_trackchange_outline.png");
					break;
				default:
					mChangedLineLabel.Image = Engine.ImageManager.GetImage("dlg_trackchange_none.png");
					break;
			}
		}

		/// <summary>
		/// Handles a change in any colour-type combo. It turns the selected index into a type code,
		/// updates the sibling button and stores the code.
		/// </summary>
		private void ColorCombo_Commanding(object sender, EventArgs e)
		{
			Combo colorCombo = sender as Combo;
			if(colorCombo == null) {
				return;
			}

			// Example: on the changed-line list, index 0 becomes code 1 (auto). On the insertion
			// list, index 0 stays code 0 (none).
			int color = colorCombo.SelectedIndex;
			if(!IsPerUserItem(colorCombo)) {
				color++;
			}
			
			ColorButton colorButton = GetColorButtonByColorCombo(colorCombo);

			// Codes 0 and 1 have no custom colour, so the button is disabled and emptied.
			if(color == 0 || color == 1)   // none, auto
			{
				// The current custom colour is remembered before it is cleared, but only when
				// there is one. That way a switch from none to auto does not wipe out a colour
				// saved earlier.
				if(colorButton.ColorInfo != null) {
					InformPreviousColorInfo(colorCombo, colorButton.ColorInfo);
				}
				colorButton.IsEnabled = false;
				colorButton.ColorInfo = null;

				// Auto also stores a fixed value, 0xFF000000, in the colour item. None leaves the
				// stored colour as it is.
				if(color == 1) {
					uint autoColor = 0xFF000000u;
					Set.SetInt(GetColorButtonItemId(colorCombo), 8, (int)autoColor);
				}
			}
			else {
				// For custom codes, 2 and above, the button shows the remembered colour, or
				// ToColorInfo(0) if there is none. In this branch only the type code is written to
				// the set, not a colour.
				colorButton.IsEnabled = true;

				ColorInfo prevColorInfo = GetPreviousColorInfo(colorCombo);
				if(prevColorInfo != null) {
					colorButton.ColorInfo = prevColorInfo;
				}
				else {
					colorButton.ColorInfo = HwordParameterSetUtil.ToColorInfo(0);
				}
			}

			// Runs for every code, so the type item always reflects the latest selection.
			Set.SetInt(GetColorComboItemId(colorCombo), 6, color);
		}

		/// <summary>
		/// Sets up one colour group from stored values. It attaches both handlers, selects the
		/// combo entry and shows the stored colour when the code is a custom one. It does nothing
		/// unless all three controls exist.
		/// </summary>
		private void InitColorInfo(Combo colorCombo, ColorButton colorButton, ColorPicker colorPicker, int colorTypeItemId, int colorItemId)
		{
			if(colorCombo == null || colorButton == null || colorPicker == null) {
				return;
			}

			// The handlers are attached before SelectedIndex is set at the end of this method. If
			// setting it raises Commanding, ColorCombo_Commanding handles that change too.
			colorCombo.Commanding += ColorCombo_Commanding;
			colorPicker.CurrentColorChanged += InsertColorPicker_CurrentColorChanged;

			int color = Set.GetInt(colorTypeItemId);
			int selectedComboColorIndex = 0;

			// Mirrors the shift in ColorCombo_Commanding: for the changed-line list a stored code
			// of 1 (auto) becomes index 0 here, while other lists use the code as is. Both places
			// must change together if the list contents change.
			if(!IsPerUserItem(colorCombo)) {
				selectedComboColorIndex = color - 1;
			}
			else {
				selectedComboColorIndex = color;
			}

			// Example: a stored code of 1 on the insertion list gives index 1 and a disabled,
			// empty button. A code of 3 gives index 3 and loads the colour.
			if(color == 0 || color == 1) {
				colorButton.IsEnabled = false;
				colorButton.ColorInfo = null;
			}
			else {
				// The colour is read only for custom codes. The picker is also given the colour,
				// so it opens on the value the button shows.
				uint colorRef = (uint)Set.GetUInt(colorItemId);

				ColorInfo colorInfo = HwordParameterSetUtil.ToColorInfo(colorRef);
				colorButton.ColorInfo = colorInfo;
				colorPicker.CurrentColor = colorInfo;
			}

			// The shifted index is written back as the selected index, so for the changed-line
			// list the shown entry matches the stored colour-type code.
			colorCombo.SelectedIndex = selectedComboColorIndex;
		}

		#endregion Event handlers
	}
}
