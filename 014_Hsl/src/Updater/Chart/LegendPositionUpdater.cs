/*
 * Turns the legend position value, item 40961 of the current frame's chart-legend set, into a
 * selected index for a select-editable widget. It returns -1 when the frame, helper, set or item
 * is missing.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using TalretecParameterSetModule;
using HslAppModule;
using System.Windows;

namespace Hsl.Updater.Chart
{
    class LegendPositionUpdater : HslSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            HslFrame frame = HslApp.Instance.Current as HslFrame;
            if (frame == null) return -1;
            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return -1;

            TalretecParameterSet set = uiHelper.GetChartSet((HslAppModule.ParameterType)ParameterType.ptChartLegend);
            if (set == null) return -1;

            if (!set.ItemExist(40961))
            {
                set.Dispose(); set = null;
                return -1;
            }

            // Read with GetUInt into an int, as the axis updaters do for their flags.
            int legend = set.GetUInt(40961);
            int index = 0;
            // Stored values 0 to 4 map to indices 1, 2, 3, 0 and 4, so a stored 3 becomes the
            // first entry. Any other value keeps index 0, the same result as a stored 3.
            switch (legend)
            {
                case 0:
                    index = 1;
                    break;
                case 1:
                    index = 2;
                    break;
                case 2:
                    index = 3;
                    break;
                case 3:
                    index = 0;
                    break;
                case 4:
                    index = 4;
                    break;
            }
            // Disposed once the value is read, before the mapped index is returned.
            set.Dispose(); set = null;
            return index;
        }
    }
}
