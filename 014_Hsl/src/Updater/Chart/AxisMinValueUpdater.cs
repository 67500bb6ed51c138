/*
 * Shows the axis minimum, item 40962 of sub-set 40961 in the current frame's axis-scale set, in a
 * text-editable widget. The widget is enabled only when item 40961 of that sub-set equals 1.
 * AxisMinValueAutoUpdater returns the inverse of that same test, so a stored 1 enables the box and
 * clears the auto check.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using TalretecParameterSetModule;
using HslAppModule;

namespace Hsl.Updater.Chart
{
    class AxisMinValueUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null) return;

            HslFrame frame = HslApp.Instance.Current as HslFrame;
            if (frame == null) return;
            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return;

            ITalretecTextEditable edit = widget as ITalretecTextEditable;
            if (edit == null) return;

            TalretecParameterSet set = uiHelper.GetChartSet((HslAppModule.ParameterType)ParameterType.ptAxisScale);
            if (set == null) return;

            if (!set.ItemExist(40961))
            {
                set.Dispose(); set = null;
                return;
            }

            TalretecParameterSet subset = set.GetItemSet(40961);
            bool ischecked = false;
            if (subset.ItemExist(40961))
            {
                if (subset.GetUInt(40961) == 1)
                    ischecked = true;
            }

            // Only a stored 1 enables editing, and a missing or different value disables it.
            if (ischecked)
                edit.IsEnabled = true;
            else
                edit.IsEnabled = false;

            // Falls back to 0 when item 40962 is absent. The number is formatted with the current
            // culture.
            double MinValue = 0;
            if (subset.ItemExist(40962))
                MinValue = subset.GetDouble(40962);
            edit.Text = MinValue.ToString();

            // The sub-set is disposed first, then its parent, once both reads are done.
            subset.Dispose(); subset = null;
            set.Dispose(); set = null;
        }
    }
}
