/*
 * Picks one of five function groups from the list id and returns that group's preset count from
 * the UI helper. The base list updater uses the same group index when it tags each item, so the
 * count and the drawn images come from one group.
 */
using MathEditor;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace MathEditor.Updater.EquationPreset
{
    /// <summary>
    /// 预置函数公式的updater
    /// </summary>
    internal class EquationFunctionUIUpdater:MathEditorListOwnerDrawUpdater
    {
        public EquationFunctionUIUpdater()
        {
            ImageWidth = 88;
            ImageHeight = 68;
            ApplyDPI = true;
        }

        protected override int OnGetItemCount(string id)
        {
            // In the base update loop this runs only after OnUpdate has confirmed that the frame
            // exists.
            var uiHelper = MathEditorApp.Instance.Frame.GetUIHelper();

            if (null == uiHelper)
                return 0;

            int groupIndex = GetGroupIndex(id);
            if (groupIndex < 0) return 0;

            return uiHelper.GetMathPresetItemCount(54872, groupIndex);
        }

        protected override int OnGetGroupIndex(string id)
        {
            return GetGroupIndex(id);
        }

        private int GetGroupIndex(string id)
        {
            if (id == "IDC_TrigFunc")
            {
                return 0;
            }
            else if (id == "IDC_InverseFunc")
            {
                return 1;
            }
            else if (id == "IDC_HyperbolicFunc")
            {
                return 2;
            }
            else if (id == "IDC_InverseHyperbolicFunc")
            {
                return 3;
            }
            else if (id == "IDC_CommonFunc")
            {
                // IDC_CommonFunc is also mapped by EquationLimitAndLogUpdater, to group 1 there.
                return 4;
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
