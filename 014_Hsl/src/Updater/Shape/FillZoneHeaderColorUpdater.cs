/*
 * Supplies a zone header color by converting parameter set type 2, fetched through the current
 * frame's UI helper, into a ColorInfo.
 */
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;

namespace Hsl.Updater.Shape
{
    class FillZoneHeaderColorUpdater : ZoneHeaderColorBaseUpdater
    {
        protected override ColorInfo GetColorInfo()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return null;
            }
            HslAppModule.HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return null;
            }
            ColorInfo info = null;
            // Without a frame, helper or set the result is null. Otherwise the set is converted
            // first and then disposed, so only the ColorInfo leaves the method.
            TalretecParameterSet parameterset = uiHelper.GetParameterSet((HslAppModule.ParameterType)2, -1, -1);
            if (parameterset != null)
            {
                info = Talretec.Office.Util.ParameterSetUtil.ToColorInfo(parameterset);
                parameterset.Dispose();
                parameterset = null;
            }
            return info;
        }
    }
}
