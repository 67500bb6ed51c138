/*
 * Enables the chart button only when the base check passes, a current frame exists and that frame
 * enables ACTION_INSERT_CHART.
 */
using Talretec.Controls.Widgets;

namespace Hsl.Updater.Insert
{
    class InsertChartButtonUpdater : HslUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            return frame.IsEnabledAction((int)HslAppModule.ActionID.ACTION_INSERT_CHART, true);
        }
    }
}
