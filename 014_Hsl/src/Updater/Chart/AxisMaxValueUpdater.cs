/*
 * Shows the axis maximum, item 40964 of sub-set 40961 in the current frame's axis-scale set, in a
 * text-editable widget. The widget is enabled only when item 40963 of that sub-set equals 1, the
 * inverse of the check in AxisMaxValueAutoUpdater. A missing frame, helper, editable widget, set
 * or sub-set 40961 leaves the widget untouched.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using TalretecParameterSetModule;
using HslAppModule;

namespace Hsl.Updater.Chart
{
    class AxisMaxValueUpdater : HslUpdater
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
            if (subset.ItemExist(40963))
            {
                if (subset.GetUInt(40963) == 1)
                    ischecked = true;
            }

            // Editing is enabled only for a stored 1, so an absent or different value disables the
            // box.
            if (ischecked)
                edit.IsEnabled = true;
            else
                edit.IsEnabled = false;

            // The value defaults to 0 when item 40964 is absent, so the box shows 0 rather than
            // keeping old text. ToString formats with the current culture.
            double MaxValue = 0;
            if (subset.ItemExist(40964))
                MaxValue = subset.GetDouble(40964);
            edit.Text = MaxValue.ToString();

            // Both sets are released only after every read and widget write, child before parent.
            subset.Dispose(); subset = null;
            set.Dispose(); set = null;
        }
    }
}
