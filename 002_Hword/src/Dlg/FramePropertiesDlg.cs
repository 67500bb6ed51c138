/*
 * Runs the frame properties dialog. It binds combos, spins and checks to numbered items of the
 * shared parameter Set, then keeps related controls consistent as the user edits them. The init
 * methods run once from OnInitDialog in a fixed order. Change handlers send each edit through
 * SetSizeControls or SetVerticalControls with the ItemId of the control that moved, and
 * ItemId.None means a first full pass. The position combos hold both a bound alignment choice and
 * free text such as "12.3 mm". OnOK parses that text with CheckValueType and writes it to the
 * position items, guided by three flags, before calling the base dialog.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using System.Windows.Controls;
using Hword.Util;

namespace Hword.Dlg
{
    public class FramePropertiesDlg : ParameterSetDlg
    {
        public enum SetId
        {
            Main
        }

        /// <summary>
        /// The implicit values double as item indexes in Set, and the numeric literals passed to
        /// Binder and Set elsewhere are the same numbers; for example, 6 is IDC_XAlign and 11 is
        /// IDC_VerticalBaseType. Inserting or reordering a member shifts every later index and no
        /// longer matches those literals.
        /// </summary>
        public enum ItemId
        {
            None = -1,

            IDC_Arround = 0,

            IDC_Width,
            IDC_WidthSize,

            IDC_Height,
            IDC_HeightSize,

            IDC_HorizontalPosition,
            IDC_XAlign,
            IDC_HorizontalBaseType,
            IDC_HorizontalMargin,

            IDC_YAlign,
            IDC_VerticalPosition,
            IDC_VerticalBaseType,
            IDC_VerticalMargin,
            IDC_MoveWidthText,
            IDC_LockAnchor,
            IDC_RemoveFrame,

            /// <summary>
            /// The layout items are never written by this dialog; they are read as fallback sizes
            /// and as the vertical position while setVPositionLayoutValue is set.
            /// </summary>
            IDC_LayoutWidth,
            IDC_LayoutHeight,
            IDC_LayoutX,
            IDC_LayoutY
        }

        /// <summary>
        /// True after MoveWidthText is unchecked; while it holds, SetVerticalControls shows
        /// IDC_LayoutY in the vertical combo and OnOK copies IDC_LayoutY into IDC_VerticalPosition.
        /// A text change in the vertical combo or checking MoveWidthText clears it.
        /// </summary>
        private bool setVPositionLayoutValue = false;
        /// <summary>
        /// Set only by TextChanged on the matching position combo; OnOK writes a parsed typed value
        /// only while the flag for that side is true.
        /// </summary>
        private bool horizontalPosValueChanged = false;
        private bool verticalPosValueChanged = false;

        // Constructor
        public FramePropertiesDlg(Talretec.Controls.Engine engine) : base(engine, "hword_frame_properties_dlg.xml")
        {
            
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            
            // Dialog를 초기화한다.
            InitComponent();
        }

        private void InitComponent()
        {
            float valueFrameWidth = Set.GetFloat(4);

            // Dialog를 위한 Bind 작업
            InitText();
            InitSize();
            InitHorizontal();
            InitVertical();
            // InitOption runs after InitVertical, so any check-state change that
            // SetVerticalControls makes during InitVertical happens before
            // moveWidthText_Commanding is attached.
            InitOption();
        }

        private void InitText()
        {
            Talretec.Controls.Widgets.Button buttonNone = Find("IDC_BUTTON_None", true) as Talretec.Controls.Widgets.Button;
            Talretec.Controls.Widgets.Button buttonArround = Find("IDC_BUTTON_Arround", true) as Talretec.Controls.Widgets.Button;

            // Both buttons must be found, but only buttonNone is bound, to item 0 (IDC_Arround).
            if (null != buttonNone && null != buttonArround)
            {
                Binder.BindSelect(buttonNone, Set, 0, 5);
            }
        }
        
        private void InitSize()
        {
            Talretec.Controls.Widgets.Combo comboWidth = Find("IDC_COMBO_Width", true) as Combo;
            Talretec.Controls.Widgets.Spin spinWidthSize = Find("IDC_SPIN_WidthSize", true) as Spin;
            Talretec.Controls.Widgets.Combo comboHeight = Find("IDC_COMBO_Height", true) as Combo;
            Talretec.Controls.Widgets.Spin spinHeightSize = Find("IDC_SPIN_HeightSize", true) as Spin;

            if (null != comboWidth && null != spinWidthSize && 
                null != comboHeight && null != spinHeightSize)
            {
                // Each combo binds to a mode item and each spin to the size item that follows it:
                // 1 with 2 for width, 3 with 4 for height.
                Binder.BindSelect(comboWidth, Set, 1, 5);	// IDC_WIDTH
                Binder.BindNumberEdit(spinWidthSize, Set, 2, 10);	// IDC_WIDTHSIZE

                Binder.BindSelect(comboHeight, Set, 3, 5);	// IDC_HEIGHT
                Binder.BindNumberEdit(spinHeightSize, Set, 4, 10);	// IDC_HEIGHTSIZE

                // Each handler passes the ItemId of its own control, so SetSizeControls updates
                // only the width pair or the height pair.
                comboWidth.BindCommanding += width_BindCommanding;
                spinWidthSize.BindCommanding += widthSize_BindCommanding;
                comboHeight.BindCommanding += height_BindCommanding;
                spinHeightSize.BindCommanding += heightSize_BindCommanding;

                // ItemId.None takes the first branch of both the width and the height checks, so
                // each spin is filled from its combo's current choice.
                SetSizeControls((int)FramePropertiesDlg.ItemId.None);
            }
        }

        void heightSize_BindCommanding(object sender, EventArgs e)
        {
            SetSizeControls((int)FramePropertiesDlg.ItemId.IDC_HeightSize);
        }

        void height_BindCommanding(object sender, EventArgs e)
        {
            SetSizeControls((int)FramePropertiesDlg.ItemId.IDC_Height);
        }

        void widthSize_BindCommanding(object sender, EventArgs e)
        {
            SetSizeControls((int)FramePropertiesDlg.ItemId.IDC_WidthSize);
        }

        void width_BindCommanding(object sender, EventArgs e)
        {
            SetSizeControls((int)FramePropertiesDlg.ItemId.IDC_Width);
        }

        private void InitHorizontal()
        {
            Talretec.Controls.Widgets.Combo comboHorizontalPos = Find("IDC_COMBO_HorizontalPosition", true) as Combo;
            Talretec.Controls.Widgets.Combo comboHorizontalRel = Find("IDC_COMBO_HorizontalBaseType", true) as Combo;
            Talretec.Controls.Widgets.Spin spinHorizontal = Find("IDC_SPIN_HorizontalMargin", true) as Spin;

            if (null != comboHorizontalPos && null != comboHorizontalRel && null != spinHorizontal)
            {
                Binder.BindSelect(comboHorizontalPos, Set, 6, 5);	// IDC_HORIZONTALPOS
                Binder.BindSelect(comboHorizontalRel, Set, 7, 5);	// IDC_HORIZONTALREL
                 Binder.BindNumberEdit(spinHorizontal, Set, 8, 10);	// IDC_HORIZONTALMARGIN

                // TextChanged is attached before the stored position is written into the text
                // below, so if that assignment raises the event, it already counts as a change for
                // OnOK.
                comboHorizontalPos.TextChanged += horizontalPosition_TextChanged;

                // Item 5 is IDC_HorizontalPosition. An existing value is shown as text with one
                // decimal and " mm", and the list selection is cleared; for example, a converted
                // 12.34 becomes "12.3 mm".
                if (Set.ItemExist(5))
                {
                    float layoutHorPos = Set.GetFloat(5);
                    layoutHorPos = HwordUnitConverter.ConvertTwipToMilli((float)layoutHorPos);

                    comboHorizontalPos.Text = layoutHorPos.ToString("F1");
                    comboHorizontalPos.Text += " mm";
                    comboHorizontalPos.SelectedIndex = (int)ComboBoxSelectIndex.Unselected;
                }

                // Missing items get defaults: base type index 2 and a zero margin.
                if (!Set.ItemExist(7))
                {
                    comboHorizontalRel.SelectedIndex = 2;
                }

                if (!Set.ItemExist(8))
                {
                    spinHorizontal.Value = 0;
                }
            }
        }

        void horizontalPosition_TextChanged(object sender, TextChangedEventArgs e)
        {
            horizontalPosValueChanged = true;
        }

        private void InitVertical()
        {
            Talretec.Controls.Widgets.Combo comboVerticalPos = Find("IDC_COMBO_VerticalPosition", true) as Combo;
            Talretec.Controls.Widgets.Combo comboVerticalRel = Find("IDC_COMBO_VerticalBaseType", true) as Combo;
            Talretec.Controls.Widgets.Spin spinVertical = Find("IDC_SPIN_VerticalMargin", true) as Spin;

            if (null != comboVerticalPos && null != comboVerticalRel && null != spinVertical)
            {
                Binder.BindSelect(comboVerticalPos, Set, 9, 5);	// IDC_VERTICALPOS
                Binder.BindSelect(comboVerticalRel, Set, 11, 5);	// IDC_VERTICALREL
                Binder.BindNumberEdit(spinVertical, Set, 12, 10);	// IDC_VERTICALMARGIN

                // The combo is filled before TextChanged is attached below, so this initial text
                // neither sets verticalPosValueChanged nor clears setVPositionLayoutValue.
                SetVerticalControls((int)FramePropertiesDlg.ItemId.None);

               
                if (!Set.ItemExist(12))
                {
                    spinVertical.Value = 0;
                }

                comboVerticalPos.BindCommanding += verticalPosition_BindCommanding;
                comboVerticalPos.TextChanged += verticalPosition_TextChanged;
                comboVerticalRel.BindCommanding += new System.EventHandler(verticalBaseType_BindCommanding);
            }
        }

        void verticalPosition_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Any text change, typed or programmatic, drops the layout-based vertical value, and
            // OnOK then uses the combo text instead.
            setVPositionLayoutValue = false;
            verticalPosValueChanged = true;
        }

        void verticalPosition_BindCommanding(object sender, EventArgs e)
        {
            SetVerticalControls((int)FramePropertiesDlg.ItemId.IDC_VerticalPosition);
        }

        void verticalBaseType_BindCommanding(object sender, EventArgs e)
        {
            SetVerticalControls((int)FramePropertiesDlg.ItemId.IDC_VerticalBaseType);
        }


        private void InitOption()
        {
            Talretec.Controls.Widgets.Check checkMoveTextWidth = Find("IDC_Check_MoveWidthText", true) as Check;
            Talretec.Controls.Widgets.Check checkLockAnchor = Find("IDC_Check_LockAnchor", true) as Check;
            Talretec.Controls.Widgets.Button btnExceptFrame = Find("IDC_RemoveFrame", true) as Talretec.Controls.Widgets.Button;

            if (null != checkMoveTextWidth && null != checkLockAnchor && null != btnExceptFrame)
            {
                // Only LockAnchor is bound to Set. The MoveWidthText check has no binding and acts
                // through SetVerticalControls, which rewrites the vertical base type when it
                // toggles.
                Binder.BindCheck(checkLockAnchor, Set, 14, false);	// IDC_LOCKANCHOR
                btnExceptFrame.Commanding += removeFrame_Commanding;
                checkMoveTextWidth.Commanding += moveWidthText_Commanding;
            }
        }

        void moveWidthText_Commanding(object sender, EventArgs e)
        {
            SetVerticalControls((int)FramePropertiesDlg.ItemId.IDC_MoveWidthText);
        }

        /// <summary>
        /// Re-finds the four size controls on each call and updates only the side named by
        /// modifiedItemId. Choosing a mode fills the spin: index 0 marks it don't-care, and any
        /// other index loads the stored size or, if that is absent, the layout size. Editing a spin
        /// switches its combo and writes the new index to the mode item: index 1 for width, index 2
        /// for height.
        /// </summary>
        private void SetSizeControls(int modifiedItemId)
        {
            Talretec.Controls.Widgets.Combo comboWidth = Find("IDC_COMBO_Width", true) as Combo;
            Talretec.Controls.Widgets.Spin spinWidthSize = Find("IDC_SPIN_WidthSize", true) as Spin;
            Talretec.Controls.Widgets.Combo comboHeight = Find("IDC_COMBO_Height", true) as Combo;
            Talretec.Controls.Widgets.Spin spinHeightSize = Find("IDC_SPIN_HeightSize", true) as Spin;

            if (null != comboWidth && null != spinWidthSize &&
                null != comboHeight && null != spinHeightSize)
            {
                if (modifiedItemId == (int)FramePropertiesDlg.ItemId.None || modifiedItemId == (int)FramePropertiesDlg.ItemId.IDC_Width)
                {
                    if (comboWidth.SelectedIndex == 0)
                    {
                        spinWidthSize.IsDontCare = true;
                    }
                    else
                    {
                        // Example: with no IDC_WidthSize item in Set, the spin shows the
                        // IDC_LayoutWidth value.
                        float layoutTextWidth = Set.ItemExist((int)FramePropertiesDlg.ItemId.IDC_WidthSize) ?
                                                Set.GetFloat((int)FramePropertiesDlg.ItemId.IDC_WidthSize) : Set.GetFloat((int)FramePropertiesDlg.ItemId.IDC_LayoutWidth);

                        spinWidthSize.Value = layoutTextWidth;
                    }
                }
                else if (modifiedItemId == (int)FramePropertiesDlg.ItemId.IDC_WidthSize)
                {
                    if (comboWidth.SelectedIndex != 1)
                    {
                        comboWidth.SelectedIndex = 1;
                        Set.SetInt((int)FramePropertiesDlg.ItemId.IDC_Width, 5, 1);
                    }
                }

                if (modifiedItemId == (int)FramePropertiesDlg.ItemId.None || modifiedItemId == (int)FramePropertiesDlg.ItemId.IDC_Height)
                {
                    if (comboHeight.SelectedIndex == 0)
                    {
                        spinHeightSize.IsDontCare = true;
                    }
                    else
                    {
                        float layoutTextHeight = Set.ItemExist((int)FramePropertiesDlg.ItemId.IDC_HeightSize) ?
                                                 Set.GetFloat((int)FramePropertiesDlg.ItemId.IDC_HeightSize) : Set.GetFloat((int)FramePropertiesDlg.ItemId.IDC_LayoutHeight);

                        spinHeightSize.Value = layoutTextHeight;
                    }
                }
                else if (modifiedItemId == (int)FramePropertiesDlg.ItemId.IDC_HeightSize)
                {
                    if (comboHeight.SelectedIndex != 2)
                    {
                        comboHeight.SelectedIndex = 2;
                        Set.SetInt((int)FramePropertiesDlg.ItemId.IDC_Height, 5, 2);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the vertical position text, the base-type combo and the MoveWidthText check in
        /// step. newSelection collects at most one base-type index to apply at the end, and
        /// Unselected means the combo is left as it is. Item 11 (IDC_VerticalBaseType) is written
        /// as 0, 1 or 2 together with the Paper, PaperMargin and ParaTextBoundary selections.
        /// </summary>
        private void SetVerticalControls(int modifiedItemId)
        {
            Talretec.Controls.Widgets.Combo comboVerticalPos = Find("IDC_COMBO_VerticalPosition", true) as Combo;
            Talretec.Controls.Widgets.Combo comboVerticalRel = Find("IDC_COMBO_VerticalBaseType", true) as Combo;
            Talretec.Controls.Widgets.Spin spinVertical = Find("IDC_SPIN_VerticalMargin", true) as Spin;
            Talretec.Controls.Widgets.Check checkMoveTextWidth = Find("IDC_Check_MoveWidthText", true) as Check;

            if (null != comboVerticalPos && null != comboVerticalRel && null != spinVertical && null != checkMoveTextWidth)
            {
                int newSelection = (int)ComboBoxSelectIndex.Unselected;

                // ItemId.None also takes this branch when a vertical position is already stored,
                // so on opening a stored value is shown as text whatever the base type.
                if (modifiedItemId == (int)FramePropertiesDlg.ItemId.None || modifiedItemId == (int)FramePropertiesDlg.ItemId.IDC_VerticalBaseType)
                {
                    // to Margin
                    if (comboVerticalRel.SelectedIndex == (int)VerticalBaseType.ParaTextBoundary || comboVerticalRel.SelectedIndex == (int)ComboBoxSelectIndex.Unselected ||
                        (Set.ItemExist((int)FramePropertiesDlg.ItemId.IDC_VerticalPosition) && modifiedItemId == (int)FramePropertiesDlg.ItemId.None))
                    {
                        comboVerticalPos.SelectedIndex = (int)ComboBoxSelectIndex.Unselected;
                        // The text comes from layout Y when setVPositionLayoutValue is set,
                        // otherwise from the stored position, otherwise "0"; each then gets " mm"
                        // appended, for example "0 mm".
                        if (setVPositionLayoutValue)
                        {
                            float layoutVerticalPos = Set.GetFloat((int)FramePropertiesDlg.ItemId.IDC_LayoutY);
                            layoutVerticalPos = HwordUnitConverter.ConvertTwipToMilli((float)layoutVerticalPos);

                            comboVerticalPos.Text = layoutVerticalPos.ToString("F1");
                        }
                        else if (Set.ItemExist((int)FramePropertiesDlg.ItemId.IDC_VerticalPosition))
                        {
                            float verticalMargin = Set.GetFloat((int)FramePropertiesDlg.ItemId.IDC_VerticalPosition);
                            verticalMargin = HwordUnitConverter.ConvertTwipToMilli((float)verticalMargin);

                            comboVerticalPos.Text = verticalMargin.ToString("F1");
                        }
                        else
                        {
                            comboVerticalPos.Text = "0";
                        }

                        comboVerticalPos.Text += " mm";

                        // An unselected base type is turned into ParaTextBoundary only at the end,
                        // through newSelection. The check below still sees the unselected index
                        // and so takes the branch that unchecks MoveWidthText.
                        if (comboVerticalRel.SelectedIndex == (int)ComboBoxSelectIndex.Unselected)
                        {
                            newSelection = (int)VerticalBaseType.ParaTextBoundary;
                        }

                        if (comboVerticalRel.SelectedIndex == (int)VerticalBaseType.ParaTextBoundary)
                        {
                            // With ParaTextBoundary the alignment item is set to -1 and
                            // MoveWidthText is checked. Only a definite false is changed, so a
                            // null (indeterminate) state stays as it is.
                            Set.SetInt((int)FramePropertiesDlg.ItemId.IDC_YAlign, 5, -1);

                            // Check textbox width and To Margin setting
                            bool? isCheckedWidth = checkMoveTextWidth.IsChecked;
                            if (isCheckedWidth == false)
                            {
                                checkMoveTextWidth.SetCheckState(true);
                            }
                        }
                        else
                        {
                            bool? isCheckedWidth = checkMoveTextWidth.IsChecked;
                            if (isCheckedWidth == true)
                             {
                                checkMoveTextWidth.SetCheckState(false);
                             }
                        }
                    }
                    // Cancel To Margin
                    else if (comboVerticalRel.SelectedIndex == (int)VerticalBaseType.Paper ||
                             comboVerticalRel.SelectedIndex == (int)VerticalBaseType.PaperMargin)
                    {
                        checkMoveTextWidth.IsChecked = false;
                    }
                }
                else if (modifiedItemId == (int)FramePropertiesDlg.ItemId.IDC_VerticalPosition)
                {
                    // To Margin
                    if (comboVerticalRel.SelectedIndex == (int)VerticalBaseType.ParaTextBoundary && comboVerticalPos.IsDropDownOpen)
                    {
                        // Only a choice made from the open drop-down counts here, so typing a
                        // position leaves the base type alone. Picking a listed position while on
                        // ParaTextBoundary moves the base type to Paper, and item 11 is set to 0.
                        newSelection = (int)VerticalBaseType.Paper;
                        Set.SetInt((int)FramePropertiesDlg.ItemId.IDC_VerticalBaseType, 5, 0);
                    }
                }
                else if (modifiedItemId == (int)FramePropertiesDlg.ItemId.IDC_VerticalBaseType)
                {
                    // Cancel To Margin
                    if (comboVerticalRel.SelectedIndex != (int)VerticalBaseType.ParaTextBoundary)
                    {
                        bool? isCheckedWidth = checkMoveTextWidth.IsChecked;
                        if (isCheckedWidth == true)
                        {
                            checkMoveTextWidth.SetCheckState(false);
                        }
                    }
                    
                }
                else if (modifiedItemId == (int)FramePropertiesDlg.ItemId.IDC_MoveWidthText)
                {
                    // To Margin
                    bool? isCheckedWidth = checkMoveTextWidth.IsChecked;
                    // Checking MoveWidthText sets the base-type combo to ParaTextBoundary directly
                    // and writes 2 to item 11; a null check state matches neither branch.
                    if (isCheckedWidth == true && comboVerticalRel.SelectedIndex != (int)VerticalBaseType.ParaTextBoundary)
                    {
                        Set.SetInt((int)FramePropertiesDlg.ItemId.IDC_VerticalBaseType, 5, 2);
                        setVPositionLayoutValue = false;
                        comboVerticalRel.SelectedIndex = (int)VerticalBaseType.ParaTextBoundary;
                    }
                    // To Text
                    else if (isCheckedWidth == false)
                    {
                        // Unchecking switches to PaperMargin, with item 11 set to 1, and turns on
                        // setVPositionLayoutValue. The combo then shows IDC_LayoutY as the
                        // position, and OnOK later stores that value.
                        newSelection = (int)VerticalBaseType.PaperMargin;
                        Set.SetInt((int)FramePropertiesDlg.ItemId.IDC_VerticalBaseType, 5, 1);
                        float valueFrame = Set.GetFloat((int)FramePropertiesDlg.ItemId.IDC_LayoutY);
                        setVPositionLayoutValue = true;
                        valueFrame = HwordUnitConverter.ConvertTwipToMilli(valueFrame);
                        comboVerticalPos.Text = ((float)valueFrame).ToString("F1");
                        comboVerticalPos.Text += " mm";
                    }
                }

                // The selection is applied last, so every earlier read of
                // comboVerticalRel.SelectedIndex in this call sees the index from before the call.
                if (newSelection != (int)ComboBoxSelectIndex.Unselected)
                {
                    comboVerticalRel.SelectedIndex = newSelection;
                }
            }
        }
        /// <summary>
        /// Marks item 15 (IDC_RemoveFrame) with 1 and closes through base.OnOK. That bypasses this
        /// class's OnOK, so neither the typed positions nor the layout-based vertical value are
        /// written on this path.
        /// </summary>
        void removeFrame_Commanding(object sender, EventArgs e)
        {
            Set.SetInt((int)FramePropertiesDlg.ItemId.IDC_RemoveFrame, 5, 1);
            base.OnOK();
        }

        /// <summary>
        /// Converts position text to the stored unit and returns -1 when the text cannot be parsed.
        /// The text is lowercased and cut at the first "mm"; the rest, or the whole text when there
        /// is no "mm", goes to float.TryParse, whose default style accepts the trailing space. A
        /// parsed 0 returns 1 without conversion, and any other number goes through
        /// ConvertMilliToTwip. Examples: "12.5 mm" gives ConvertMilliToTwip(12.5), "0" gives 1, and
        /// both "mm" and "abc" give -1.
        /// </summary>
        private float CheckValueType(string valueText)
        {
            float newFrameValue = -1f;
            string checkedText = valueText.ToLower();
            string textNumber;
            int mmIdx = 0;

            mmIdx = checkedText.IndexOf("mm");
            if (mmIdx >= 0)
            {
                textNumber = checkedText.Remove(mmIdx);
                if (float.TryParse(textNumber, out newFrameValue) == false)
                {
                    return -1f;
                }

                // 구역의 좌우 중앙일 경우를 위해서, 0보다 큰 수 넣어줌.
                if (newFrameValue == 0)
                {
                    return 1f;
                }

                return HwordUnitConverter.ConvertMilliToTwip(newFrameValue);
            }

            newFrameValue = -1f;
            if (float.TryParse(checkedText, out newFrameValue) == true)
            {
                if (newFrameValue == 0)
                {
                    return 1f;
                }

                return HwordUnitConverter.ConvertMilliToTwip(newFrameValue);
            }

            newFrameValue = -1f;
            return newFrameValue;
        }

        protected override void OnOK()
        {
            // This copy runs before the typed-text check, so a changed typed value that differs
            // from it overwrites it below.
            if (setVPositionLayoutValue)
            {
                // 레이아웃 정보에서 세로 위치 값 가져 오기
                float valueFrameTop = Set.GetFloat((int)FramePropertiesDlg.ItemId.IDC_LayoutY);
                Set.SetFloat((int)FramePropertiesDlg.ItemId.IDC_VerticalPosition, 10, valueFrameTop);
            }

            Talretec.Controls.Widgets.Combo comboVerticalPos = Find("IDC_COMBO_VerticalPosition", true) as Combo;
            Talretec.Controls.Widgets.Combo comboHorizontalPos = Find("IDC_COMBO_HorizontalPosition", true) as Combo;

            if (null != comboVerticalPos)
            {
                // 수동으로 입력하여 값을 보내준다.
                string textValue = comboVerticalPos.EditingText;
                float newFrameValue = CheckValueType(textValue);
                // A typed value is written only if the text changed after setup and differs from
                // the stored position, and writing it sets YAlign to -1. If the text parses but
                // was not changed while a list entry is selected, the position is stored as -1
                // instead.
                if (newFrameValue >= 0 && verticalPosValueChanged == true)
                {
                    bool writeVerticalPos = true;
                    if (Set.ItemExist((int)FramePropertiesDlg.ItemId.IDC_VerticalPosition))
                    {
                        float verticalPos = Set.GetFloat((int)FramePropertiesDlg.ItemId.IDC_VerticalPosition);
                        if (verticalPos == newFrameValue)
                        {
                            writeVerticalPos = false;
                        }
                    }

                    if (writeVerticalPos == true)
                    {
                        Set.SetFloat((int)FramePropertiesDlg.ItemId.IDC_VerticalPosition, 10, newFrameValue);
                        Set.SetInt((int)FramePropertiesDlg.ItemId.IDC_YAlign, 5, -1);
                    }
                }
                else if (newFrameValue >= 0 && comboVerticalPos.SelectedIndex != (int)ComboBoxSelectIndex.Unselected)
                {
                    Set.SetFloat((int)FramePropertiesDlg.ItemId.IDC_VerticalPosition, 10, -1f);
                }
            }

            if (null != comboHorizontalPos)
            {
                // 수동으로 입력하여 값을 보내준다.
                string textValue = comboHorizontalPos.EditingText;
                float newFrameValue = CheckValueType(textValue);
                // The horizontal side follows the same rule and sets XAlign to -1. The stored
                // value is truncated to a whole number first (850.7 is stored as 850), while the
                // equality check uses the untruncated value.
                if (newFrameValue >= 0 && horizontalPosValueChanged == true)
                {
                    bool writeVerticalPos = true;
                    if (Set.ItemExist((int)FramePropertiesDlg.ItemId.IDC_HorizontalPosition))
                    {
                        float verticalPos = Set.GetFloat((int)FramePropertiesDlg.ItemId.IDC_HorizontalPosition);
                        if (verticalPos == newFrameValue)
                        {
                            writeVerticalPos = false;
                        }
                    }

                    if (writeVerticalPos == true)
                    {
                        Set.SetFloat((int)FramePropertiesDlg.ItemId.IDC_HorizontalPosition, 10, (float)(int)newFrameValue);
                        Set.SetInt((int)FramePropertiesDlg.ItemId.IDC_XAlign, 5, -1);
                    }
                }
                else if (newFrameValue >= 0 && comboHorizontalPos.SelectedIndex != (int)ComboBoxSelectIndex.Unselected)
                {
                    Set.SetFloat((int)FramePropertiesDlg.ItemId.IDC_HorizontalPosition, 10, -1f);
                }
            }

            base.OnOK();
        }
    }
}
