/*
 * Fills a text box with the date axis's minimum from the Value item set of the date-axis parameter
 * set. The box is enabled only when AutoMin is 1, which is exactly when AxisMinDateAutoUpdater
 * leaves its checkbox unchecked, so the two controls stay opposite. The text is the stored
 * MinValue string, or empty when none is stored. Once the box is filled, the item set and then the
 * parameter set are disposed.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HwordDefine;

namespace Hword.Updater.Chart
{
	internal class AxisMinDateUpdater : HwordUpdater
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
			// A widget that is not text-editable is left untouched, and no parameter set is
			// fetched for it.
			var editable = widget as ITalretecTextEditable;
			if (null == editable)
			{
				return;
			}
			var set = helper.GetParameterSet(HwordAppModule.ParameterType.eChartFormatDateAxisParam);
			if (null == set)
			{
				return;
			}
			if (!set.ItemExist((int)EChartFormatDateAxisParamId.EChartFormatDateAxisParamId_Value))
			{
				return;
			}
			var itemSetValue = set.GetItemSet((int)EChartFormatDateAxisParamId.EChartFormatDateAxisParamId_Value);
			bool f = false;
			if (itemSetValue.ItemExist((int)EChartDateAxisValueParamId.EChartDateAxisValueParamId_AutoMin) &&
				1 == itemSetValue.GetUInt((int)EChartDateAxisValueParamId.EChartDateAxisValueParamId_AutoMin))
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
			string v = "";
			// The minimum is read from itemSetValue using a date-axis value id.
			if (itemSetValue.ItemExist((int)EChartDateAxisValueParamId.EChartDateAxisValueParamId_MinValue))
			{
				v = itemSetValue.GetString((int)EChartDateAxisValueParamId.EChartDateAxisValueParamId_MinValue);
			}
			editable.Text = v;
			itemSetValue.Dispose();
			itemSetValue = null;
			set.Dispose();
			set = null;
		}
	}
}
