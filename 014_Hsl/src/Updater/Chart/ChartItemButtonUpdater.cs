/*
 * Enables a chart item button only when a chart form is selected (not -1) and the chart has at
 * least one series. A missing frame or helper also disables it.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using HslAppModule;
using System.Windows;

namespace Hsl.Updater.Chart
{
    class ChartItemButtonUpdater : HslUpdater
    {
        protected override bool OnIsEnabled()
        {
            var frame = HslApp.Instance.Current as HslFrame;
            if (frame == null) return false;
            var uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return false;

            // -1 from the helper means no chart form is selected.
            if (uiHelper.GetSelectedChartForm() == -1)
                return false;
            
            if (uiHelper.GetChartSeriesCount() == 0)
                return false;

            return true;
        }
    }
}
