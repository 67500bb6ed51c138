/*
 * Reports a checked state from the current frame's axis-scale parameter set, using item 40961
 * inside sub-set 40961. This is the same pair that AxisMinValueUpdater tests to enable its edit
 * box.
 */
using TalretecParameterSetModule;
using HslAppModule;

namespace Hsl.Updater.Chart
{
    class AxisMinValueAutoUpdater : HslCheckableUpdater
    {
        protected override bool OnIsChecked()
        {
            HslFrame frame = HslApp.Instance.Current as HslFrame;
            if (frame == null) return false;
            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return false;

            TalretecParameterSet set = uiHelper.GetChartSet((HslAppModule.ParameterType)ParameterType.ptAxisScale);
            if (set == null) return false;

            if (!set.ItemExist(40961))
            {
                set.Dispose(); set = null;
                return false;
            }

            TalretecParameterSet subset = set.GetItemSet(40961);
            bool ischecked = false;
            if (subset.ItemExist(40961))
            {
                if (subset.GetUInt(40961) == 1)
                    ischecked = true;
            }

            subset.Dispose(); subset = null;
            set.Dispose(); set = null;
            // Returns true when the inner item is missing or differs from 1. Returns false when it
            // is 1, or when an earlier lookup failed.
            return !ischecked;
        }
    }
}
