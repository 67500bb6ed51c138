/*
 * Serves one ungrouped preset list: whatever the list id, the count is read from the UI helper for
 * group 0, the inherited group index is 0, and items are 328 by 90 with DPI scaling.
 */
using MathEditor;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace MathEditor.Updater.EquationPreset
{
    /// <summary>
    /// 预置非归类公式的Updater
    /// </summary>
    internal class EquationDefaultUIUpdater : MathEditorListOwnerDrawUpdater
    {
        public EquationDefaultUIUpdater()
        {
            ImageWidth = 328;
            ImageHeight = 90;
            ApplyDPI = true;
        }

        protected override int OnGetItemCount(string id)
        {
            var uiHelper = MathEditorApp.Instance.Frame.GetUIHelper();

            if (null == uiHelper)
                return 0;

            return uiHelper.GetMathPresetItemCount(54864, 0);
        }

        protected override int OnGetSelectedIndex(string id)
        {
            return -1;
        }
    }
}
