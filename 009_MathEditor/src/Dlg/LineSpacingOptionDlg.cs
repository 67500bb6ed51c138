/*
 * Dialog for line spacing and paragraph spacing, built from matheditor_line_spacing_option_dlg.xml
 * and driven by its parameter set. OnInitDialog calls InitComponent, which reads Set to set up the
 * two paragraph spins, the spacing type combo and the spacing spin, and attaches Commanding
 * handlers. Those handlers write each change back into Set, and OnOK stores the combo selection
 * last. Set must therefore be assigned before the dialog initializes. Spacing values in Set are
 * raw: for LINESPACING_MULTIPLE they are the multiple times 240, and for LINESPACING_EXACT they
 * are the spin value itself.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using Talretec.Foundation.Interface;

namespace MathEditor.Dlg
{
    public class LineSpacingOptionDlg : ParameterSetDlg
    {
        public enum SetId
        {
            Main,
        }

        /// <summary>
        /// Keys of the items in Set, shared with LineSpacingOptionDlgActor. A -1 in a paragraph
        /// item means automatic, and a -1 in a spacing item leaves that control unselected or
        /// don't-care.
        /// </summary>
        public enum ItemId
        {
            None = -1,
            IDC_SPIN_ParaBefore = 0,
            IDC_SPIN_ParaAfter = 1,
            IDC_COMBO_LineSpacing = 2,
            IDC_SPIN_LineSpacing = 3
        }

        /// <summary>
        /// Combo item order: SelectedIndex is stored and compared as this type directly, so the
        /// combo's entries must appear in this order.
        /// </summary>
        public enum LineSpacingType
        {
            LINESPACING_EXACT,
            LINESPACING_MULTIPLE,
            LINESPACING_1,
            LINESPACING_15,
            LINESPACING_2
        }

        private bool disposed = false;

        public LineSpacingOptionDlg(Talretec.Controls.Engine engine)
        : base(engine, "matheditor_line_spacing_option_dlg.xml")
        {
        }
        
        /// <summary>
        /// The disposed flag makes every call after the first do nothing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    UnregisterEvent();
                }
                base.Dispose(disposing);
                disposed = true;
            }
        }

        private void UnregisterEvent()
        {
        }

        /// <summary>
        /// InitComponent runs after base initialization and reads Set, so Set has to be assigned by
        /// then.
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            InitComponent();
        }

        protected override void OnOK()
        {
            // The combo item is rewritten from the current selection right before base.OnOK,
            // overriding whatever InitComponent or the combo handler stored; no selection stores
            // -1.
            Combo combo = Find("IDC_COMBO_LineSpacing", true) as Combo;
            if (combo != null)
            {
                Set.SetInt((int)ItemId.IDC_COMBO_LineSpacing, 5, combo.SelectedIndex);
            }

            base.OnOK();
        }
        
        /// <summary>
        /// Controls missing from the layout are skipped, except the combo, whose SelectedIndex the
        /// spacing spin setup reads.
        /// </summary>
        private void InitComponent()
        {
            double baseUnit = 0f;

            Spin spinParaBefore = Find("IDC_SPIN_ParaBefore", true) as Spin;
            if (spinParaBefore != null)
            {
                int nParaBefore = (int)ItemId.IDC_SPIN_ParaBefore;
                if (Set.ItemExist(nParaBefore))
                {
                    int paraBefore = Set.GetInt(nParaBefore);
                    // A stored -1 means automatic: the spin shows its minimum with the IDS_Auto
                    // text instead of a number.
                    if (paraBefore == -1)
                    {
                        spinParaBefore.Cur = spinParaBefore.Min;
                        spinParaBefore.VisibleStateText = true;
                        spinParaBefore.StateText = Engine.StringManager.GetString("IDS_Auto", false);
                    }
                }

                // Don't-care is marked by -1, and Binder ties the spin to the paraBefore item of
                // Set.
                spinParaBefore.Commanding += new EventHandler(paraBeforeSpin_Commanding);
                spinParaBefore.SetDontCareValue(-1);
                Binder.BindNumberEdit(spinParaBefore, Set, nParaBefore, 2);
            }

            Spin spinParaAfter = Find("IDC_SPIN_ParaAfter", true) as Spin;
            if (spinParaAfter != null)
            {
                int nParaAfter = (int)ItemId.IDC_SPIN_ParaAfter;
                if (Set.ItemExist(nParaAfter))
                {
                    int paraAfter = Set.GetInt(nParaAfter);
                    // Same automatic handling as the before spin.
                    if (paraAfter == -1)
                    {
                        spinParaAfter.Cur = spinParaAfter.Min;
                        spinParaAfter.VisibleStateText = true;
                        spinParaAfter.StateText = Engine.StringManager.GetString("IDS_Auto", false);
                    }
                }

                spinParaAfter.Commanding += new EventHandler(paraAfterSpin_Commanding);
                spinParaAfter.SetDontCareValue(-1);
                Binder.BindNumberEdit(spinParaAfter, Set, nParaAfter, 2);
            }

            Combo comboLineSpacing = Find("IDC_COMBO_LineSpacing", true) as Combo;
            if (comboLineSpacing != null)
            {
                int type = -1;
                int nLineSpacingType = (int)ItemId.IDC_COMBO_LineSpacing;
                // A stored type other than -1 selects that combo entry, a stored -1 leaves the
                // combo as it is, and a missing item clears the selection.
                if (Set.ItemExist(nLineSpacingType))
                {
                    type = Set.GetInt(nLineSpacingType);
                    if (type != -1)
                    {
                        comboLineSpacing.SelectedIndex = type;
                    }
                }
                else
                {
                    comboLineSpacing.SelectedIndex = -1;
                }

                comboLineSpacing.Commanding += new EventHandler(lineSpacingCombo_Commanding);
            }

            Spin spinLineSpacing = Find("IDC_SPIN_LineSpacing", true) as Spin;
            if (spinLineSpacing != null)
            {
                int nValue = (int)ItemId.IDC_SPIN_LineSpacing;
                int selectedType = comboLineSpacing.SelectedIndex;
                // Fixed multiples disable the spin at zero and store the multiple times 240 in the
                // spacing item, so 1, 1.5 and 2 give 240, 360 and 480. The combo item is set to 0
                // here, but OnOK later replaces it with the combo's selection.
                if (selectedType == (int)LineSpacingType.LINESPACING_1 ||
                    selectedType == (int)LineSpacingType.LINESPACING_15 ||
                    selectedType == (int)LineSpacingType.LINESPACING_2)
                {
                    spinLineSpacing.Value = 0;
                    spinLineSpacing.IsEnabled = false;
                    Set.SetInt((int)ItemId.IDC_COMBO_LineSpacing, 5, 0);
                    double multiple = 0.0f;
                    if (selectedType == (int)LineSpacingType.LINESPACING_1) multiple = 1.0f;
                    else if (selectedType == (int)LineSpacingType.LINESPACING_15) multiple = 1.5f;
                    else multiple = 2.0f;
                    Set.SetInt(nValue, 5, (int)(multiple * 240));
                }
                else
                {
                    baseUnit = spinLineSpacing.BaseUnit;
                    int spValue = Set.GetInt(nValue);
                    // For LINESPACING_MULTIPLE the spin shows the raw value divided by 240 with no
                    // unit, so 300 shows as 1.25; a value of zero or less leaves Cur as it was.
                    if (comboLineSpacing.SelectedIndex == 1)
                    {
                        float setFloatValue = spValue;
                        spinLineSpacing.Unit = Talretec.Controls.UnitType.None;
                        if (spValue > 0)
                        {
                            setFloatValue = (float)(setFloatValue / 240.0);
                            spinLineSpacing.Cur = setFloatValue;
                        }
                    }
                    else if (comboLineSpacing.SelectedIndex == -1)
                    {
                        // No selection disables the spin at zero.
                        spinLineSpacing.Value = 0;
                        spinLineSpacing.IsEnabled = false;
                    }
                    else
                    {
                        // Exact spacing, or any other index, shows the raw value in points.
                        spinLineSpacing.Unit = Talretec.Controls.UnitType.Point;
                        if (spValue > 0) spinLineSpacing.Cur = spValue;
                    }
                }

                // Ranges follow the type: 0.25 to 132 as a multiple, and 20 to 31680 for exact.
                // 132 times 240 is 31680, so both upper bounds match in raw units; other
                // selections keep the spin's existing range.
                if (comboLineSpacing.SelectedIndex == 1)
                {
                    spinLineSpacing.Min = 0.25;
                    spinLineSpacing.Max = 132;
                }
                else if (comboLineSpacing.SelectedIndex == 0)
                {
                    spinLineSpacing.Max = 31680;
                    spinLineSpacing.Min = 20;
                }
                
                spinLineSpacing.Commanding += new EventHandler(lineSpacingSpin_Commanding);
                spinLineSpacing.SetDontCareValue(-1);
                // A missing or -1 spacing item puts the spin in the don't-care state.
                if (!Set.ItemExist(nValue) || Set.GetInt(nValue) == -1)
                {
                    spinLineSpacing.IsDontCare = true;
                }
                else
                {
                    spinLineSpacing.IsDontCare = false;
                }
            }
        }

        #region Event Handler
        private void paraBeforeSpin_Commanding(object sender, EventArgs e)
        {
            Spin spinParaBefore = Find("IDC_SPIN_ParaBefore", true) as Spin;
            if (spinParaBefore != null)
            {
                int nParaBefore = (int)ItemId.IDC_SPIN_ParaBefore;
                // In the don't-care state the spin is reset to 0 and Set is not written.
                if (spinParaBefore.IsDontCare)
                {
                    spinParaBefore.Cur = 0;
                }
                else
                {
                    // A non-negative value is stored truncated, so 12.7 becomes 12, and the Auto
                    // text is hidden; a negative value stores -1 and shows IDS_Auto again.
                    if (spinParaBefore.Cur >= 0.0f)
                    {
                        Set.SetInt(nParaBefore, 5, (int)spinParaBefore.Cur);
                        if (spinParaBefore.VisibleStateText)
                        {
                            spinParaBefore.VisibleStateText = false;
                            spinParaBefore.StateText = null;
                        }
                    }
                    else
                    {
                        Set.SetInt(nParaBefore, 5, -1);
                        spinParaBefore.VisibleStateText = true;
                        spinParaBefore.StateText = Engine.StringManager.GetString("IDS_Auto", false);
                    }
                }
            }
        }

        private void paraAfterSpin_Commanding(object sender, EventArgs e)
        {
            Spin spinParaAfter = Find("IDC_SPIN_ParaAfter", true) as Spin;
            if (spinParaAfter != null)
            {
                int nParaAfter = (int)ItemId.IDC_SPIN_ParaAfter;
                if (spinParaAfter.IsDontCare)
                {
                    spinParaAfter.Cur = 0;
                }
                else
                {
                    // Same rule as the before spin: non-negative values are stored truncated, and
                    // negatives become -1 with the Auto text shown.
                    if (spinParaAfter.Cur >= 0.0f)
                    {
                        Set.SetInt(nParaAfter, 5, (int)spinParaAfter.Cur);
                        if (spinParaAfter.VisibleStateText)
                        {
                            spinParaAfter.VisibleStateText = false;
                        }
                    }
                    else
                    {
                        Set.SetInt(nParaAfter, 5, -1);
                        spinParaAfter.VisibleStateText = true;
                        spinParaAfter.StateText = Engine.StringManager.GetString("IDS_Auto", false);
                    }
                }
            }
        }

        private void lineSpacingCombo_Commanding(object sender, EventArgs e)
        {
            Combo comboBox = sender as Combo;
            Spin spinLineSpacing = Find("IDC_SPIN_LineSpacing", true) as Spin;
            if (comboBox != null)
            {
                int selectedIndex = comboBox.SelectedIndex;
                // Only LINESPACING_EXACT uses points; every other selection shows a plain number.
                bool isPoint = selectedIndex == (int)LineSpacingType.LINESPACING_EXACT;
                spinLineSpacing.Unit = isPoint ? 
                    Talretec.Controls.UnitType.Point :
                    Talretec.Controls.UnitType.None;
                // Each branch resets the spin to a starting value and writes both the type and the
                // raw spacing into Set.
                if (selectedIndex == (int)LineSpacingType.LINESPACING_MULTIPLE)
                {
                    spinLineSpacing.Min = 0.25;
                    spinLineSpacing.Max = 132;
                    spinLineSpacing.Value = 1;
                    spinLineSpacing.IsEnabled = true;
                    Set.SetInt((int)ItemId.IDC_COMBO_LineSpacing, 5, selectedIndex);
                    // The cast applies to Value before multiplying, so the starting multiple of 1
                    // is stored as 240.
                    Set.SetInt((int)ItemId.IDC_SPIN_LineSpacing, 5, (int)(spinLineSpacing.Value) * 240);
                }
                else if (selectedIndex == (int)LineSpacingType.LINESPACING_EXACT)
                {
                    spinLineSpacing.Max = 31680;
                    spinLineSpacing.Min = 20;
                    // Exact spacing starts at 240 and is stored as is.
                    spinLineSpacing.Value = 240;
                    spinLineSpacing.IsEnabled = true;
                    Set.SetInt((int)ItemId.IDC_COMBO_LineSpacing, 5, selectedIndex);
                    Set.SetInt((int)ItemId.IDC_SPIN_LineSpacing, 5, (int)(spinLineSpacing.Value));
                }
                else if (selectedIndex > (int)LineSpacingType.LINESPACING_MULTIPLE &&
                         selectedIndex <= (int)LineSpacingType.LINESPACING_2)
                {
                    // Fixed multiples disable the spin and store 240, 360 or 480 for 1, 1.5 and 2.
                    double multiple = 0;
                    spinLineSpacing.Value = 0;
                    spinLineSpacing.IsEnabled = false;
                    if (selectedIndex == (int)LineSpacingType.LINESPACING_1) multiple = 1;
                    else if (selectedIndex == (int)LineSpacingType.LINESPACING_15) multiple = 1.5;
                    else multiple = 2;
                    Set.SetInt((int)ItemId.IDC_COMBO_LineSpacing, 5, selectedIndex);
                    Set.SetInt((int)ItemId.IDC_SPIN_LineSpacing, 5, (int)(multiple * 240));
                }
                else
                {
                    // Any index outside the known types, such as -1, enables the spin at 1200 and
                    // stores it raw; like the fixed multiples, this leaves the spin's range
                    // unchanged.
                    spinLineSpacing.Value = 1200;
                    spinLineSpacing.IsEnabled = true;
                    Set.SetInt((int)ItemId.IDC_COMBO_LineSpacing, 5, selectedIndex);
                    Set.SetInt((int)ItemId.IDC_SPIN_LineSpacing, 5, (int)(spinLineSpacing.Value));
                }
            }
        }

        private void lineSpacingSpin_Commanding(object sender, EventArgs e)
        {
            double baseUnit = 0;
            Spin spinLineSpacing = Find("IDC_SPIN_LineSpacing", true) as Spin;
            if (spinLineSpacing != null)
            {
                int nValue = (int)ItemId.IDC_SPIN_LineSpacing;
                baseUnit = spinLineSpacing.BaseUnit;

                // A zero spin stores 0. Otherwise a multiple is stored as Cur times 240,
                // truncated, so 1.25 becomes 300, and other types store Cur truncated; if the
                // combo is not found, nothing is written.
                if (spinLineSpacing.Cur != 0)
                {
                    Combo comboLineSpacing = Find("IDC_COMBO_LineSpacing", true) as Combo;
                    if (comboLineSpacing != null)
                    {
                        if (comboLineSpacing.SelectedIndex == (int)LineSpacingType.LINESPACING_MULTIPLE)
                            Set.SetInt(nValue, 5, (int)(spinLineSpacing.Cur * 240));
                        else
                            Set.SetInt(nValue, 5, (int)(spinLineSpacing.Cur));
                    }
                }
                else
                {
                    Set.SetInt(nValue, 5, 0);
                }
            }
        }
        #endregion
    }
}
