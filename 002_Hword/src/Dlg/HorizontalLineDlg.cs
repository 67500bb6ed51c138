/*
 * Edits a horizontal line's settings held in the dialog's parameter set: width, height, no-shade,
 * colour and alignment. The width can be shown either as a percentage of MaxWidth or as a length
 * in the application's default unit. m_CurWidth and m_MaxWidth carry the absolute width between
 * the two modes. widthSpin_Commanding keeps m_CurWidth current as the spin changes.
 * UpdateWidthUnitCombo refills the unit combo, sets the spin's range and unit, and writes the
 * converted value back to IDC_SPIN_Width. Choosing a colour, or auto colour, writes a nested
 * colour set into IDC_Color and ticks the no-shade check.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using HwordAppModule;
using Hword.Util;

namespace Hword.Dlg
{
    public class HorizontalLineDlg : ParameterSetDlg
    {
        /// <summary>
        /// Current absolute width, in the same unit as m_MaxWidth; UpdateWidthUnitCombo passes both
        /// through ConvertTwipToEmu when showing a length.
        /// </summary>
        private int m_CurWidth;
        /// <summary>
        /// Largest allowed width, read from the MaxWidth item; it is the 100% reference for
        /// percentage mode.
        /// </summary>
        private int m_MaxWidth;

        public HorizontalLineDlg(Engine engine)
            : base(engine, "hword_horizontal_line_dlg.xml")
        {
            m_CurWidth = 0;
            m_MaxWidth = 0;
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            InitComponent();
        }

        private void InitComponent()
        {
            //IDC_SPIN_Width
            Spin spin = Find("IDC_SPIN_Width", true) as Spin;
            if (null != spin)
            {
                spin.Commanding += widthSpin_Commanding;
                // The Commanding handler is attached before binding, so each spin change updates
                // m_CurWidth before a later unit switch uses it.
                Binder.BindNumberEdit(spin, Set, (int)ItemId.IDC_SPIN_Width, 2);
            }
            //IDC_HorizontalLineUnit
            Combo combo = Find("IDC_HorizontalLineUnit", true) as Combo;
            if (null != combo)
            {
                combo.Commanding += widthUnitCombo_Commanding;
                Binder.BindSelect(combo, Set, (int)ItemId.IDC_COMBO_MeasureIn, 2);
                // In percentage mode (combo value 0) the stored width is a percentage and is
                // turned into an absolute width. MaxWidth 9000 with 50 gives 4500. Integer
                // division truncates, so 9000 with 33 gives 2970.
                m_MaxWidth = Set.GetInt((int)ItemId.MaxWidth);
                m_CurWidth = Set.GetInt((int)ItemId.IDC_SPIN_Width);
                bool measureIn = false;
                if (Set.GetInt((int)ItemId.IDC_COMBO_MeasureIn) == 0)
                {
                    measureIn = true;
                    m_CurWidth = (m_MaxWidth * m_CurWidth) / 100;
                }
                // Refills the combo and spin for the mode chosen above, turning m_CurWidth back
                // into the displayed value.
                UpdateWidthUnitCombo(measureIn);
                // Bound again after UpdateWidthUnitCombo has cleared and refilled the combo and
                // set its selection.
                Binder.BindSelect(combo, Set, (int)ItemId.IDC_COMBO_MeasureIn, 2);
            }
            //IDC_SPIN_Height
            Spin spinHeight = Find("IDC_SPIN_Height", true) as Spin;
            if (null != spinHeight)
            {
                Binder.BindNumberEdit(spinHeight, Set, (int)ItemId.IDC_SPIN_Height, 2);
            }
            //IDC_CHECK_Noshade
            Check check = Find("IDC_CHECK_Noshade", true) as Check;
            if (null != check)
            {
                Binder.BindCheck(check, Set, (int)ItemId.IDC_CHECK_NoShade, false);
            }
            //IDC_BUTTON_Horizontalcolor
            ColorButton colorButton = Find("IDC_BUTTON_Horizontalcolor", true) as ColorButton;
            // IDC_Color is a nested parameter set and is read only when present; otherwise the
            // button keeps the colour it was created with.
            if (null != colorButton && true == Set.ItemExist((int)ItemId.IDC_Color))
            {
                TalretecParameterSetModule.TalretecParameterSet colorSet = Set.GetItemSet((int)ItemId.IDC_Color);
                ColorInfo color = Util.HwordParameterSetUtil.ToColorInfo(colorSet);
                colorButton.ColorInfo = color;
                // When item 0 of the colour set holds 12, the button shows the auto-colour caption
                // instead of its usual caption.
                if ((true == colorSet.ItemExist(0))
                    && (colorSet.GetUInt(0) == 12))
                {
                    colorButton.Caption = Engine.StringManager.GetString("IDS_AutoColor", false);
                }
            }
            //IDC_COLORPICKER_color
            ColorPicker picker = Find("IDC_COLORPICKER_color", true) as ColorPicker;
            if (null != picker)
            {
                picker.CurrentColorChanged += ColorPicker_CurrentColorChanged;
            }
            //IDC_BUTTON_HorizontalColorAuto
            Button btnAutoColor = Find("IDC_BUTTON_HorizontalColorAuto", true) as Button;
            if (null != btnAutoColor)
            {
                btnAutoColor.Commanding += AutoColor_Commanding;
                // Starts checked when the colour button holds no colour, the same state
                // AutoColor_Commanding produces by clearing ColorInfo.
                if (null == colorButton.ColorInfo)
                {
                    btnAutoColor.IsChecked = true;
                }
            }
            //IDC_BUTTON_AlignmentLeft
            Button btnAlign = Find("IDC_BUTTON_AlignmentLeft", true) as Button;
            if (null != btnAlign)
            {
                Binder.BindSelect(btnAlign, Set, (int)ItemId.IDC_Button_Aglin, 2);
            }
        }

        private void widthSpin_Commanding(object sender, EventArgs e)
        {
            Combo combo = Find("IDC_HorizontalLineUnit", true) as Combo;
            if (null != combo)
            {
                if (combo.SelectedIndex == 1)
                {
                    // Index 1 is the absolute unit, in which the spin holds EMU values; these are
                    // converted back to the unit of m_MaxWidth.
                    m_CurWidth = (int)(Util.HwordUnitConverter.ConvertEmuToTwip(Set.GetInt((int)ItemId.IDC_SPIN_Width)));
                }
                else
                {
                    // Otherwise the spin holds a percentage of m_MaxWidth; for example, MaxWidth
                    // 9000 at 25 gives 2250.
                    m_CurWidth = (m_MaxWidth * Set.GetInt((int)ItemId.IDC_SPIN_Width)) / 100;
                }
            }
        }

        private void widthUnitCombo_Commanding(object sender, EventArgs e)
        {
            // The unit combo reports index 0 for percentage and 1 for the absolute unit.
            Combo combo = sender as Combo;
            int index = combo.SelectedIndex;
            UpdateWidthValue(index);
        }

        private void UpdateWidthValue(int index)
        {
            Spin widthSpin = Find("IDC_SPIN_Width", true) as Spin;
            if (null == widthSpin)
            {
                return;
            }
            int maxWidth = Set.GetInt((int)ItemId.MaxWidth);
            // A MaxWidth of -1 leaves the combo, spin and stored width unchanged.
            if (-1 == maxWidth)
            {
                return;
            }
            bool measureIn = false;
            if (index == 0)
            {
                measureIn = true;
            }
            UpdateWidthUnitCombo(measureIn);
            // Stores the spin's value after UpdateWidthUnitCombo has reset it, truncated to an
            // int.
            Set.SetInt((int)ItemId.IDC_SPIN_Width, 2, (int)widthSpin.Value);
        }

        private void ColorPicker_CurrentColorChanged(object sender, EventArgs e)
        {
            ColorPicker picker = sender as ColorPicker;
            if (null == picker)
            {
                return;
            }
            Check noShade = Find("IDC_CHECK_Noshade", true) as Check;
            if (null == noShade)
            {
                return;
            }
            // Choosing a colour always leaves no-shade ticked, the same as pressing the
            // auto-colour button.
            if (false == noShade.IsChecked)
            {
                noShade.IsChecked = true;
            }
            // The colour set is built locally, handed to Set, and then disposed.
            TalretecParameterSetModule.TalretecParameterSet colorSet = Util.HwordParameterSetUtil.ToColorParameterSet(picker.CurrentColor);
            Set.SetItemSet((int)ItemId.IDC_Color, colorSet);
            colorSet.Dispose();
            colorSet = null;
        }

        private void AutoColor_Commanding(object sender, EventArgs e)
        {
            Button btnAutoColor = sender as Button;
            if (null != btnAutoColor)
            {
                btnAutoColor.IsChecked = true;
                ColorButton colorButton = Find("IDC_BUTTON_Horizontalcolor", true) as ColorButton;
                if (null != colorButton)
                {
                    // A null ColorInfo together with a colour set built from null marks the line
                    // as auto-coloured in both the UI and the parameter set.
                    colorButton.ColorInfo = null;
                    TalretecParameterSetModule.TalretecParameterSet colorSet = Util.HwordParameterSetUtil.ToColorParameterSet(null);
                    Set.SetItemSet((int)ItemId.IDC_Color, colorSet);
                    colorButton.Caption = Engine.StringManager.GetString("IDS_AutoColor", false);
                    colorSet.Dispose();
                    colorSet = null;
                }
            }
            Check noShade = Find("IDC_CHECK_Noshade", true) as Check;
            if (null == noShade)
            {
                return;
            }
            if (false == noShade.IsChecked)
            {
                noShade.IsChecked = true;
            }
        }

        private void UpdateWidthUnitCombo(bool measureIn)
        {
            Combo combo = Find("IDC_HorizontalLineUnit", true) as Combo;
            Spin widthSpin = Find("IDC_SPIN_Width", true) as Spin;
            if (null == combo || null == widthSpin)
            {
                return;
            }
            // MaxWidth is read again so the percentage in the spin is computed against the current
            // maximum.
            m_MaxWidth = Set.GetInt((int)ItemId.MaxWidth);
            string target = Engine.StringManager.GetString("IDS_Percent", false);
            // The combo is rebuilt on every call with percentage first, so index 0 always means
            // percentage and index 1 the default unit.
            combo.Clear();
            combo.Add(new Data(target));
            HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            // Without a UI helper, the combo keeps only the percentage item and neither the spin
            // nor Set is updated.
            if (null == uiHelper)
            {
                return;
            }
            // Default-unit codes 1 to 6 select point, millimetre, centimetre, inch, pica and
            // pixel; any other code falls back to millimetre. The spin uses the same mapping
            // below.
            switch (uiHelper.GetDefualtUnit())
            {
                case 1:
                    target = Engine.StringManager.GetString("IDS_Point", false);
                    break;
                case 2:
                    target = Engine.StringManager.GetString("IDS_Mili", false);
                    break;
                case 3:
                    target = Engine.StringManager.GetString("IDS_Centi", false);
                    break;
                case 4:
                    target = Engine.StringManager.GetString("IDS_Inch", false);
                    break;
                case 5:
                    target = Engine.StringManager.GetString("IDS_Pica", false);
                    break;
                case 6:
                    target = Engine.StringManager.GetString("IDS_Pixel", false);
                    break;
                default:
                    target = Engine.StringManager.GetString("IDS_Mili", false);
                    break;
            }
            combo.Add(new Data(target));
            double value = 0.0;
            if (measureIn)
            {
                // With m_CurWidth 4500 and MaxWidth 9000, the spin shows 50 with a range capped at
                // 100 and no decimals.
                value = m_CurWidth * 100.0 / (double)m_MaxWidth;
                combo.SelectedIndex = 0;
                widthSpin.Max = 100;
                widthSpin.Value = value;
                widthSpin.Unit = UnitType.Percentage;
                widthSpin.Precision = 0;
            }
            else
            {
                combo.SelectedIndex = 1;
                // Both the range and the value are converted to EMU, so the spin works in EMU and
                // shows it in the chosen unit.
                widthSpin.Max = (double)Util.HwordUnitConverter.ConvertTwipToEmu(m_MaxWidth);
                value = (double)Util.HwordUnitConverter.ConvertTwipToEmu(m_CurWidth);
                widthSpin.Value = value;
                // 914400 is the number of EMU in one inch, the base from which the spin converts
                // to its display unit.
                widthSpin.BaseUnit = 914400.0;
                switch (uiHelper.GetDefualtUnit())
                {
                    case 1:
                        widthSpin.Unit = UnitType.Point;
                        widthSpin.Precision = 1;
                        break;
                    case 2:
                        widthSpin.Unit = UnitType.Milimeter;
                        widthSpin.Precision = 1;
                        break;
                    case 3:
                        widthSpin.Unit = UnitType.Centimeter;
                        widthSpin.Precision = 2;
                        break;
                    case 4:
                        widthSpin.Unit = UnitType.Inch;
                        widthSpin.Precision = 3;
                        break;
                    case 5:
                        widthSpin.Unit = UnitType.Pica;
                        widthSpin.Precision = 1;
                        break;
                    case 6:
                        widthSpin.Unit = UnitType.Pixel;
                        widthSpin.Precision = 0;
                        break;
                    default:
                        widthSpin.Unit = UnitType.Milimeter;
                        widthSpin.Precision = 1;
                        break;
                }
            }
            // The double is truncated when stored, so 33.7 is written as 33.
            Set.SetInt((int)ItemId.IDC_SPIN_Width, 2, (int)value);
        }

        /// <summary>
        /// Item keys in the dialog's parameter set. Each name follows the control bound to it;
        /// MaxWidth is only read in this dialog.
        /// </summary>
        public enum ItemId : int
        {
            None = -1,
            MaxWidth = 0,
            IDC_SPIN_Width = 1,
            IDC_COMBO_MeasureIn = 2,
            IDC_SPIN_Height = 3,
            IDC_CHECK_NoShade = 4,
            IDC_Color = 5,
            IDC_Button_Aglin = 6,
        }

        public enum SetId : int
        {
            Main = 0,
        }
    }
}
