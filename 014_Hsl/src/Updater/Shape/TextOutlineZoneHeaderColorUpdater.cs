/*
 * Supplies a zone header color by converting parameter set type 27, fetched through the current
 * frame's UI helper, into a ColorInfo.
 */
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;

namespace Hsl.Updater.Shape
{
    class TextOutlineZoneHeaderColorUpdater : ZoneHeaderColorBaseUpdater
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
            // A null frame, helper or set gives null. Otherwise the set is disposed once
            // converted, and only the ColorInfo is returned.
            TalretecParameterSet parameterset = uiHelper.GetParameterSet((HslAppModule.ParameterType)27, -1, -1);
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
