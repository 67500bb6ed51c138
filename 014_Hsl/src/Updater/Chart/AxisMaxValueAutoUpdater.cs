/*
 * Reports a checked state from the current frame's axis-scale parameter set, reading item 40963
 * inside sub-set 40961. It is checked when that inner item is absent or holds anything but 1. It
 * is unchecked when the frame, helper, set or item 40961 is missing.
 */
using TalretecParameterSetModule;
using HslAppModule;

namespace Hsl.Updater.Chart
{
    class AxisMaxValueAutoUpdater : HslCheckableUpdater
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
            // The inner item is optional, and its absence counts the same as a value other than 1.
            if (subset.ItemExist(40963))
            {
                if (subset.GetUInt(40963) == 1)
                    ischecked = true;
            }

            // Disposal runs child first, then parent. The earlier exits dispose only the parent,
            // because the sub-set has not been fetched there.
            subset.Dispose(); subset = null;
            set.Dispose(); set = null;
            // The result is inverted: a stored 1 returns false, while 0 or a missing item returns
            // true.
            return !ischecked;
        }
    }
}
