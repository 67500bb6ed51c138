using HwordDefine;

namespace Hword.Updater.Chart
{
	internal class AxisMaxValueAutoUpdater : HwordCheckableUpdater
	{
		/// <summary>
		/// Returns the inverse of the AutoMax flag, which is 1 while a fixed maximum is in use, so the
		/// box is checked while the maximum is automatic.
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
			if (itemSetValue.ItemExist((int)EChartAxisValueParamId.EChartAxisValueParamId_AutoMax) &&
				1 == itemSetValue.GetUInt((int)EChartAxisValueParamId.EChartAxisValueParamId_AutoMax))
			{
				f = true;
			}
			itemSetValue.Dispose();
			itemSetValue = null;
			set.Dispose();
			set = null;
			// Inverted: AutoMax set to 1 gives false.
			return !f;
		}
	}
}
