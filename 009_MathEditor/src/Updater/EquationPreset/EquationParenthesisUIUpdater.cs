/*
 * Serves the bracket preset lists, where five list ids select groups 0 to 4 and the UI helper
 * reports how many presets each group has. The base updater tags every placeholder image with that
 * group, so drawing and counting agree.
 */
using MathEditor;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace MathEditor.Updater.EquationPreset
{
    /// <summary>
    /// 预置括号公式的updater
    /// </summary>
    internal class EquationParenthesisUIUpdater : MathEditorListOwnerDrawUpdater
    {
        public EquationParenthesisUIUpdater()
        {
            // At 128 wide, these are the widest of the 68-high preset images.
            ImageWidth = 128;
            ImageHeight = 68;
            ApplyDPI = true;
        }

        protected override int OnGetItemCount(string id)
        {
            var uiHelper = MathEditorApp.Instance.Frame.GetUIHelper();

            if (null == uiHelper)
                return 0;

            int groupIndex = GetGroupIndex(id);
            // An id outside the five leaves the list empty instead of querying group -1.
            if (groupIndex < 0) return 0;

            return uiHelper.GetMathPresetItemCount(54871, groupIndex);
        }

        protected override int OnGetGroupIndex(string id)
        {
            return GetGroupIndex(id);
        }

        private int GetGroupIndex(string id)
        {
            if (id == "IDC_Bracket")
            {
                return 0;
            }
            else if (id == "IDC_BracketsWithSeparators")
            {
                return 1;
            }
            else if (id == "IDC_SingleBracket")
            {
                return 2;
            }
            else if (id == "IDC_CasesAndStacks")
            {
                return 3;
            }
            else if (id == "IDC_CommonBrackets")
            {
                return 4;
            }
            else
            {
                return -1;
            }  
        }

        protected override int OnGetSelectedIndex(string id)
        {
            // SelectedIndex is set to -1 on every update.
            return -1;
        }
    }
}
