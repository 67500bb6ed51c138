/*
 * Sets up the moving-average period spin from the trendline parameter set and the chart's category
 * count. The spin is enabled only when DIR exists and equals moving average. In that case its
 * maximum is the category count minus one, and its value is the stored SIZE (default 2) capped at
 * the category count. Any other type resets the spin to 2 and disables it. A widget that is not a
 * spin, or a missing frame, helper or set, changes nothing.
 */
using Talretec.Controls.Views;
using Talretec.Foundation.UI;
using HslAppModule;
using Talretec.Controls.Widgets;
using System;
namespace Hsl.Updater.Chart
{
	internal class TrendlineMovingAvgPeriodUpdater : HslUpdater
	{
		protected override void OnUpdate(Widget widget, int flag)
		{
			Spin spin = widget as Spin;
			if (spin == null)
				return;

			HslFrame frmFrame = HslApp.Instance.Current;
			if (frmFrame == null)
				return;

			HslAppModule.HslUIHelper uiHelper = frmFrame.GetUIHelper();
			if (uiHelper == null)
				return;

			//-----TrendLine ParameterSet GET
			TalretecParameterSetModule.TalretecParameterSet trendLinePS = uiHelper.GetChartSet((HslAppModule.ParameterType)Math.Abs((int)HslAppModule.ParameterType.PT_Chart_TrendLine));
			if (trendLinePS == null)
				return;

			if (trendLinePS.ItemExist((int)HslAppModule.ChartErrybarIndex.CHART_ERRYBAR_DIR) && trendLinePS.GetUInt((int)HslAppModule.ChartErrybarIndex.CHART_ERRYBAR_DIR) == (int)HslAppModule.TrendLineType.TrendLineType_movingAverage)
			{
				spin.IsEnabled = true;

				int nCount = uiHelper.GetChartCategoryCount();

				spin.Max = nCount - 1;

				int nPeriodValue = 2;
				if (trendLinePS.ItemExist((int)HslAppModule.ChartErrybarIndex.CHART_ERRYBAR_SIZE))
				{
					nPeriodValue = trendLinePS.GetUInt((int)HslAppModule.ChartErrybarIndex.CHART_ERRYBAR_SIZE);
				}
				// Trace: with 5 categories, Max is 4; a stored period of 7 is capped to 5 and a
				// period of 3 is kept.
				spin.Value = nPeriodValue > nCount ? nCount : nPeriodValue;
				trendLinePS.Dispose();
				trendLinePS = null;
			}
			else
			{
				spin.Value = 2.0;
				spin.IsEnabled = false;
				trendLinePS.Dispose();
				trendLinePS = null;
				return;
			}
		}
	}
}
