/*
 * Serves the large-operator preset lists, which are split into five groups by list id. The group
 * index drives the count query to the UI helper and is stored with each item, so the frame draws
 * it from the same group.
 */
using MathEditor;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace MathEditor.Updater.EquationPreset
{
    /// <summary>
    /// 预置大型运算符公式的updater
    /// </summary>
    internal class EquationLargeOperatorUIUpdater:MathEditorListOwnerDrawUpdater
    {
        public EquationLargeOperatorUIUpdater()
        {
            // Placeholder images and DPI-scaled draw requests both use these 108 by 68 sizes.
            ImageWidth = 108;
            ImageHeight = 68;
            ApplyDPI = true;
        }

        protected override int OnGetItemCount(string id)
        {
            var uiHelper = MathEditorApp.Instance.Frame.GetUIHelper();

            if (null == uiHelper)
                return 0;

            int groupIndex = GetGroupIndex(id);
            if (groupIndex < 0) return 0;

            return uiHelper.GetMathPresetItemCount(54870, groupIndex);
        }

        protected override int OnGetGroupIndex(string id)
        {
            return GetGroupIndex(id);
        }

        private int GetGroupIndex(string id)
        {
            if (id == "IDC_Summation")
            {
                return 0;
            }
            else if (id == "IDC_ProductsAndCoProducts")
            {
                return 1;
            }
            else if (id == "IDC_UnionsAndIntersections")
            {
                return 2;
            }
            else if (id == "IDC_OtherLargeOperators")
            {
                return 3;
            }
            else if (id == "IDC_CommonLargeOperators")
            {
                return 4;
            }
            else
            {
                // Ids outside the five give -1, which OnGetItemCount turns into an empty list.
                return -1;
            }
        }

        protected override int OnGetSelectedIndex(string id)
        {
            // The list's SelectedIndex is reset to -1 after each update.
            return -1;
        }
    }
}
