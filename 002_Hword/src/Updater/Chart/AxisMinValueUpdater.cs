/*
 * Fills a text box with the value axis's minimum from the Value item set of the axis parameter
 * set. The box is enabled only when AutoMin is 1, the opposite of AxisMinValueAutoUpdater's
 * checkbox. The text is MinValue read as a double, or 0 when it is absent. The item set and then
 * the parameter set are disposed afterwards.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HwordDefine;

namespace Hword.Updater.Chart
{
	internal class AxisMinValueUpdater : HwordUpdater
	{
		protected override void OnUpdate(Widget widget, int flag)
		{
			if (null == widget)
			{
				return;
			}
			var helper = HwordFrame.GetUIHelper();
			if (null == helper)
			{
				return;
			}
			// Only text-editable widgets are filled; any other widget keeps its state.
			var editable = widget as ITalretecTextEditable;
			if (null == editable)
			{
				return;
			}
			var set = helper.GetParameterSet(HwordAppModule.ParameterType.eChartFormatAxisParam);
			if (null == set)
			{
				return;
			}
			if (!set.ItemExist((int)EChartFormatAxisParamId.EChartFormatAxisParamId_Value))
			{
				return;
			}
			var itemSetValue = set.GetItemSet((int)EChartFormatAxisParamId.EChartFormatAxisParamId_Value);
			bool f = false;
			// AutoMin is 1 while the minimum is fixed, as AxisMinValueAutoUpdater reads it; a missing one
			// counts as automatic, so the box is disabled.
			if (itemSetValue.ItemExist((int)EChartAxisValueParamId.EChartAxisValueParamId_AutoMin) &&
				1 == itemSetValue.GetUInt((int)EChartAxisValueParamId.EChartAxisValueParamId_AutoMin))
			{
				f = true;
			}
			if (f)
			{
				editable.IsEnabled = true;
			}
			else
			{
				editable.IsEnabled = false;
			}
			// A missing MinValue shows "0" rather than an empty box, unlike the date-axis updater.
			double v = 0.0;
			if (itemSetValue.ItemExist((int)EChartAxisValueParamId.EChartAxisValueParamId_MinValue))
			{
				v = itemSetValue.GetDouble((int)EChartAxisValueParamId.EChartAxisValueParamId_MinValue);
			}
			// double.ToString uses the current culture, so 1.5 may appear as "1,5" under some
			// locales.
			editable.Text = v.ToString();
			itemSetValue.Dispose();
			itemSetValue = null;
			set.Dispose();
			set = null;
		}
	}
}
