/*
 * Checks the legend-overlay box only when the legend format parameter set holds an Overlay value
 * of 1. Any other value, a missing item, or a missing helper or set leaves the box unchecked.
 */
namespace Hword.Updater.Chart
{
	internal class LegendOverlayUpdater : HwordCheckableUpdater
	{
		protected override bool OnIsChecked()
		{
			var helper = HwordFrame.GetUIHelper();
			if (null == helper)
			{
				return false;
			}

			var set = helper.GetParameterSet(HwordAppModule.ParameterType.eChartLegendFormatDlgParam);
			if (null == set)
			{
				return false;
			}
			if (!set.ItemExist((int)HwordDefine.EChartLegendParamId.EChartLegendParamId_Overlay))
			{
				return false;
			}
			bool v = false;
			if (set.GetInt((int)HwordDefine.EChartLegendParamId.EChartLegendParamId_Overlay) == 1)
			{
				v = true;
			}
			set.Dispose();
			set = null;
			return v;
		}
	}
}
