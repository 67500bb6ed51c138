/*
 * Moves line spacing between the app proxy and the line spacing options dialog. MathEditorDlgActor
 * calls OnUpdateDlgSet to fill the dialog's set from GetLineSpacing before showing it, and
 * OnUpdateEngineSet after OK to hand the edited items to SetLineSpacing. Both sides key items by
 * LineSpacingOptionDlg.ItemId, and the combo item holds a LineSpacingType index. For example, rule
 * 0 with spacing 300 opens as LINESPACING_MULTIPLE with 300 in the spin item, and comes back as
 * rule 0, spacing 300.
 */
using Talretec.Controls;
using TalretecParameterSetModule;
using MathEditor.Dlg;

namespace MathEditor.Actor
{
    class LineSpacingOptionDlgActor : MathEditorDlgActor
    {
        /// <summary>
        /// Names the same values in the same order as LineSpacingOptionDlg.LineSpacingType.
        /// </summary>
        public enum lineSpacingID
        {
            LINESPACING_EXACT,
            LINESPACING_MULTIPLE,
            LINESPACING_1,
            LINESPACING_15,
            LINESPACING_2
        };

        protected override void OnUpdateDlgSet(TalretecParameterSet dlgSet)
        {
            sbyte eLineRule = 0;
            short spacing = 0;
            short beforePara = 0;
            short afterPara = 0;
            // Paragraph before and after values go into the dialog set unchanged;
            // OnUpdateEngineSet divides them by 20 on the way back.
            MathEditorApp.Instance.AppProxy.GetLineSpacing(ref eLineRule, ref spacing, ref beforePara, ref afterPara);
            int spinBefore = (int)(beforePara);
            int spinAfter = (int)(afterPara);

            dlgSet.SetInt((int)LineSpacingOptionDlg.ItemId.IDC_SPIN_ParaBefore, 5, spinBefore);
            dlgSet.SetInt((int)LineSpacingOptionDlg.ItemId.IDC_SPIN_ParaAfter, 5, spinAfter);

            sbyte nSpacingRule = -1;
            int setValue = -1;

            setValue = spacing;
            nSpacingRule = eLineRule;

            // Rule 0 is read as a multiple of 240. Values 240, 360 and 480 give 1.0, 1.5 and 2.0
            // and select the fixed entries with a zero spin; any other value, such as 300, selects
            // LINESPACING_MULTIPLE and keeps the raw 300 in the spin item.
            if (nSpacingRule == 0)
            {
                float tempValue = (float)((double)setValue / 240.0);
                if (tempValue == 1)
                {
                    dlgSet.SetInt((int)LineSpacingOptionDlg.ItemId.IDC_COMBO_LineSpacing, 5, (int)LineSpacingOptionDlg.LineSpacingType.LINESPACING_1);
                    dlgSet.SetInt((int)LineSpacingOptionDlg.ItemId.IDC_SPIN_LineSpacing, 5, 0);
                }
                else if (tempValue == 1.5)
                {
                    dlgSet.SetInt((int)LineSpacingOptionDlg.ItemId.IDC_COMBO_LineSpacing, 5, (int)LineSpacingOptionDlg.LineSpacingType.LINESPACING_15);
                    dlgSet.SetInt((int)LineSpacingOptionDlg.ItemId.IDC_SPIN_LineSpacing, 5, 0);
                }
                else if (tempValue == 2)
                {
                    dlgSet.SetInt((int)LineSpacingOptionDlg.ItemId.IDC_COMBO_LineSpacing, 5, (int)LineSpacingOptionDlg.LineSpacingType.LINESPACING_2);
                    dlgSet.SetInt((int)LineSpacingOptionDlg.ItemId.IDC_SPIN_LineSpacing, 5, 0);
                }
                else
                {
                    dlgSet.SetInt((int)LineSpacingOptionDlg.ItemId.IDC_COMBO_LineSpacing, 5, (int)LineSpacingOptionDlg.LineSpacingType.LINESPACING_MULTIPLE);
                    dlgSet.SetInt((int)LineSpacingOptionDlg.ItemId.IDC_SPIN_LineSpacing, 5, setValue);
                }
            }
            else if (nSpacingRule == 2)
            {
                // Rule 2 is exact spacing, passed to the spin unchanged. A rule other than 0 and 2
                // leaves both items unset.
                dlgSet.SetInt((int)LineSpacingOptionDlg.ItemId.IDC_COMBO_LineSpacing, 5, (int)LineSpacingOptionDlg.LineSpacingType.LINESPACING_EXACT);
                dlgSet.SetInt((int)LineSpacingOptionDlg.ItemId.IDC_SPIN_LineSpacing, 5, setValue);
            }

            // Both values come straight from GetLineSpacing, so this marks both items as unset
            // only when the proxy reports -1.
            if (nSpacingRule == -1 || setValue == -1)
            {
                dlgSet.SetInt((int)LineSpacingOptionDlg.ItemId.IDC_COMBO_LineSpacing, 5, -1);
                dlgSet.SetInt((int)LineSpacingOptionDlg.ItemId.IDC_SPIN_LineSpacing, 5, -1);
            }
            return;
        }

        protected override void OnUpdateEngineSet(TalretecParameterSet engineSet)
        {
            // Defaults used when items are missing: rule 0, and -1 for spacing and both paragraph
            // values.
            sbyte eLineRule = 0;
            short spacing = -1;
            short beforePara = -1;
            short afterPara = -1;

            if (engineSet.ItemExist((int)LineSpacingOptionDlg.ItemId.IDC_COMBO_LineSpacing) &&
               engineSet.ItemExist((int)LineSpacingOptionDlg.ItemId.IDC_SPIN_LineSpacing))
            {
                int selectType = engineSet.GetInt((int)LineSpacingOptionDlg.ItemId.IDC_COMBO_LineSpacing);
                spacing = (short)engineSet.GetInt((int)LineSpacingOptionDlg.ItemId.IDC_SPIN_LineSpacing);

                // Only LINESPACING_EXACT maps to rule 2; every other type, including
                // LINESPACING_MULTIPLE and -1, maps to rule 0. Spacing is passed on as stored in
                // the spin item.
                if (selectType == (int)LineSpacingOptionDlg.LineSpacingType.LINESPACING_EXACT) eLineRule = 2;
                else if (selectType == (int)LineSpacingOptionDlg.LineSpacingType.LINESPACING_1) eLineRule = 0;
                else if (selectType == (int)LineSpacingOptionDlg.LineSpacingType.LINESPACING_15) eLineRule = 0;
                else if (selectType == (int)LineSpacingOptionDlg.LineSpacingType.LINESPACING_2) eLineRule = 0;
                else eLineRule = 0;
            }

            if (engineSet.ItemExist((int)LineSpacingOptionDlg.ItemId.IDC_SPIN_ParaBefore))
            {
                int value = engineSet.GetInt((int)LineSpacingOptionDlg.ItemId.IDC_SPIN_ParaBefore);
                // Integer division truncates, so a stored 250 becomes 12.
                beforePara = (short)(value / 20);
            }

            if (engineSet.ItemExist((int)LineSpacingOptionDlg.ItemId.IDC_SPIN_ParaAfter))
            {
                int value = engineSet.GetInt((int)LineSpacingOptionDlg.ItemId.IDC_SPIN_ParaAfter);
                afterPara = (short)(value / 20);
            }

            MathEditorApp.Instance.AppProxy.SetLineSpacing(eLineRule, spacing, beforePara, afterPara);

            return;
        }
    }
}
