/*
 * Gives the fraction preset lists their item counts, with IDC_Fraction as group 0 and
 * IDC_CommonFraction as group 1. The group index both sizes the list and tags each item for
 * drawing.
 */
using MathEditor;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace MathEditor.Updater.EquationPreset
{
    /// <summary>
    /// 预置分式公式的updater
    /// </summary>
    internal class EquationFractionUIUpdater : MathEditorListOwnerDrawUpdater
    {
        public EquationFractionUIUpdater()
        {
            ImageWidth = 68;
            ImageHeight = 68;
            ApplyDPI = true;
        }

        protected override int OnGetItemCount(string id)
        {
            var uiHelper = MathEditorApp.Instance.Frame.GetUIHelper();

            if (null == uiHelper)
                return 0;

            int groupIndex = GetGroupIndex(id);
            // Any other id yields group -1 and a count of 0, so the base updater adds no items.
            if (groupIndex < 0) return 0;

            return uiHelper.GetMathPresetItemCount(54866, groupIndex);
        }

        protected override int OnGetGroupIndex(string id)
        {
            return GetGroupIndex(id);
        }

        private int GetGroupIndex(string id)
        {
            if (id == "IDC_Fraction")
            {
                return 0;
            }
            else if (id == "IDC_CommonFraction")
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }

        protected override int OnGetSelectedIndex(string id)
        {
            // No preset is shown as selected, because the list's SelectedIndex is set to -1.
            return -1;
        }
    }
}
