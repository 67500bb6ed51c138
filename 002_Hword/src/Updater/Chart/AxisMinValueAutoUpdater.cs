using HwordDefine;

namespace Hword.Updater.Chart
{
	internal class AxisMinValueAutoUpdater : HwordCheckableUpdater
	{
		/// <summary>
		/// Returns the inverse of the auto-minimum flag, so the box is checked when a fixed minimum
		/// is in use.
		/// </summary>
		protected override bool OnIsChecked()
		{
			var helper = HwordFrame.GetUIHelper();
			if (null == helper)
			{
				return false;
			}
			var set = helper.GetParameterSet(HwordAppModule.ParameterType.eChartFormatAxisParam);
			if (null == set)
			{
				return false;
			}
			if (!set.ItemExist((int)EChartFormatAxisParamId.EChartFormatAxisParamId_Value))
			{
				return false;
			}
			var itemSetValue = set.GetItemSet((int)EChartFormatAxisParamId.EChartFormatAxisParamId_Value);
			bool f = false;
			if (itemSetValue.ItemExist((int)EChartAxisValueParamId.EChartAxisValueParamId_AutoMin) &&
				1 == itemSetValue.GetUInt((int)EChartAxisValueParamId.EChartAxisValueParamId_AutoMin))
			{
				f = true;
			}
			itemSetValue.Dispose();
			itemSetValue = null;
			set.Dispose();
			set = null;
			// Inverted: AutoMin set to 1 gives false.
			return !f;
		}
	}
}
