/*
 * Reports a checked state from the current frame's axis-scale-option parameter set, reading item
 * 40961 inside the sub-set with the same id 40961. It is checked when that inner item is absent or
 * not 1. It is unchecked when the frame, helper, set or outer item is missing.
 */
using TalretecParameterSetModule;
using HslAppModule;

namespace Hsl.Updater.Chart
{
    class AxisMinDateAutoUpdater : HslCheckableUpdater
    {
        protected override bool OnIsChecked()
        {
            HslFrame frame = HslApp.Instance.Current as HslFrame;
            if (frame == null) return false;
            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return false;

            TalretecParameterSet set = uiHelper.GetChartSet((HslAppModule.ParameterType)ParameterType.ptAxisScaleOption);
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

            subset.Dispose();
            subset = null;
            set.Dispose(); set = null;
            // The result is inverted like the other auto updaters: an inner value of 1 gives
            // false, anything else gives true.
            return !ischecked;
        }
    }
}
