/*
 * Supplies counts for the sub- and superscript preset lists: the list id picks group 0 or 1, and
 * the UI helper returns that group's size. The same group index tags each drawn item.
 */
using MathEditor;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace MathEditor.Updater.EquationPreset
{
    /// <summary>
    /// 预置脚本公式的Updater
    /// </summary>
    internal class EquationScriptUIUpdater : MathEditorListOwnerDrawUpdater
    {
        public EquationScriptUIUpdater()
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
            if (groupIndex < 0) return 0;

            return uiHelper.GetMathPresetItemCount(54867, groupIndex);
        }

        protected override int OnGetGroupIndex(string id)
        {
            return GetGroupIndex(id);
        }

        private int GetGroupIndex(string id)
        {
            if (id == "IDC_SubAndSuperscripts")
            {
                return 0;
            }
            else if (id == "IDC_CommonSubAndSuperscripts")
            {
                return 1;
            }

            // Any other id falls through to -1, and OnGetItemCount then reports no items.
            return -1;
        }

        protected override int OnGetSelectedIndex(string id)
        {
            // Selection is reset to none on each update.
            return -1;
        }
    }
}
