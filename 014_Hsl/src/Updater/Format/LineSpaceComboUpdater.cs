/*
 * Shows the line spacing of the current text in a spin combo, and marks the combo as indeterminate
 * when the UI helper reports no single spacing value.
 */
using Talretec.Controls.Widgets;
using Hsl.Define;
using Hsl.Messenger;

namespace Hsl.Updater.Format
{
    class LineSpaceComboUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            // Other widget types are ignored, and so is a missing frame or helper; in those cases
            // the combo keeps its previous state.
            SpinCombo spc = widget as SpinCombo;
            if (spc == null)
                return;

            var frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            var helper = frame.GetUIHelper();
            if (helper == null)
                return;

            // The indeterminate flag is cleared first so it does not linger from an earlier mixed
            // selection; it is set again only when the spacing string is empty.
            spc.IsDontCare = false;
            string space = helper.GetTextLineSpace();
            if (string.IsNullOrEmpty(space))
            {
                // An empty or null spacing string means there is no single value to show, so Cur
                // keeps its old number and only the flag changes.
                spc.IsDontCare = true;
                return;
            }

            spc.Cur = System.Convert.ToDouble(space);
        }
    }
}
