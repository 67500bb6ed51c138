/*
 * Maps the id of an accent-family preset list to a group index and reports how many preset images
 * that group holds. The inherited list updater calls OnGetItemCount to size the list and
 * OnGetGroupIndex to tag each item, so each image is drawn from the same group that was counted.
 */
using MathEditor;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace MathEditor.Updater.EquationPreset
{
    /// <summary>
    /// 预置修饰符公式的Updater
    /// </summary>
    internal class EquationAccentUIUpdater:MathEditorListOwnerDrawUpdater
    {
        public EquationAccentUIUpdater()
        {
            // With ApplyDPI set, these 108 by 68 sizes are converted to pixels before the frame is
            // asked for a bitmap.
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

            return uiHelper.GetMathPresetItemCount(54873, groupIndex); 
        }

        protected override int OnGetGroupIndex(string id)
        {
            return GetGroupIndex(id);
        }

        private int GetGroupIndex(string id)
        {
            if (id == "IDC_Accent")
            {
                return 0;
            }
            else if (id == "IDC_BoxedFormulas")
            {
                // IDC_BoxedFormulas is also mapped by EquationOperatorUIUpdater, where it is group
                // 0.
                return 1;
            }
            else if (id == "IDC_OverAndUnderbars")
            {
                return 2;
            }
            else if (id == "IDC_CommonAccentObject")
            {
                return 3;
            }
            else
            {
                return -1;
            }
        }

        protected override int OnGetSelectedIndex(string id)
        {
            return -1;
        }
    }
}
