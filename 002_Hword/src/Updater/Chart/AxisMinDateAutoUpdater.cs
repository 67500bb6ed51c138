/*
 * Decides whether the date axis's automatic-minimum checkbox is checked by reading AutoMin from
 * the Value item set of the date-axis parameter set and returning the inverse.
 */
using HwordDefine;

namespace Hword.Updater.Chart
{
	internal class AxisMinDateAutoUpdater : HwordCheckableUpdater
	{
		protected override bool OnIsChecked()
		{
			var helper = HwordFrame.GetUIHelper();
			if (null == helper)
			{
				return false;
			}
			var set = helper.GetParameterSet(HwordAppModule.ParameterType.eChartFormatDateAxisParam);
			if (null == set)
			{
				return false;
			}
			if (!set.ItemExist((int)EChartFormatDateAxisParamId.EChartFormatDateAxisParamId_Value))
			{
				return false;
			}
			var itemSetValue = set.GetItemSet((int)EChartFormatDateAxisParamId.EChartFormatDateAxisParamId_Value);
			bool f = false;
			if (itemSetValue.ItemExist((int)EChartDateAxisValueParamId.EChartDateAxisValueParamId_AutoMin) &&
				1 == itemSetValue.GetUInt((int)EChartDateAxisValueParamId.EChartDateAxisValueParamId_AutoMin))
			{
				f = true;
			}
			itemSetValue.Dispose();
			itemSetValue = null;
			set.Dispose();
			set = null;
			// An AutoMin of 1 gives false, and 0 or a missing AutoMin gives true. A missing
			// helper, set or Value item above also gives false.
			return !f;
		}
	}
}
