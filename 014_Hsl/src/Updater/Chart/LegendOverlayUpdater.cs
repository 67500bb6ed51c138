/*
 * Reports a checked state from the current frame's chart-legend parameter set: it is checked only
 * when item 40962 reads 1 through GetInt. Unlike the axis auto updaters, there is no sub-set and
 * no inversion, and a missing frame, helper, set or item returns false.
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
    class LegendOverlayUpdater : HslCheckableUpdater
    {
        protected override bool OnIsChecked()
        {
            HslFrame frame = HslApp.Instance.Current as HslFrame;
            if (frame == null) return false;
            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return false;

            TalretecParameterSet set = uiHelper.GetChartSet((HslAppModule.ParameterType)ParameterType.ptChartLegend);
            if (set == null) return false;

            if (!set.ItemExist(40962))
            {
                set.Dispose(); set = null;
                return false;
            }

            bool ischecked = false;
            if (set.GetInt(40962) == 1)
                ischecked = true;
            
            // The set is released before returning, on both the found and the missing-item paths.
            set.Dispose(); set = null;
            return ischecked;
        }
    }
}
