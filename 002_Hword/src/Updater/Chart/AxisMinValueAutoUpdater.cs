using HwordDefine;

namespace Hword.Updater.Chart
{
	internal class AxisMinValueAutoUpdater : HwordCheckableUpdater
	{
		/// <summary>
		/// Returns the inverse of the AutoMin flag, which is 1 while a fixed minimum is in use, so the
		/// box is checked while the minimum is automatic.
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
