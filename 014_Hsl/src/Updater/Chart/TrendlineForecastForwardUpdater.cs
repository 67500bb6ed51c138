/*
 * Handles the forward forecast box in the same way as the backward one. The box is disabled for
 * moving-average trendlines. Otherwise it is enabled and filled from the FLOWGUARD item of the
 * trendline parameter set, which is disposed on both branches.
 */
using Talretec.Controls.Views;
using Talretec.Foundation.UI;
using HslAppModule;
using System;
using Talretec.Foundation.Interface;
using System.Globalization;
using Talretec.Controls.Widgets;
namespace Hsl.Updater.Chart
{
    internal class TrendlineForecastForwardUpdater : HslUpdater
	{
		protected override void OnUpdate(Widget widget, int flag)
		{
			ITalretecTextEditable textEditable = widget as ITalretecTextEditable;

			HslFrame frmFrame = HslApp.Instance.Current;
			if (frmFrame == null)
				return;

			HslAppModule.HslUIHelper uiHelper = frmFrame.GetUIHelper();
			if (uiHelper == null)
				return;

			//-----TrendLine ParameterSet GET
			TalretecParameterSetModule.TalretecParameterSet trendLinePS = uiHelper.GetChartSet((ParameterType)Math.Abs((int)ParameterType.PT_Chart_TrendLine));
			if (trendLinePS == null)
				return;

			if (trendLinePS.GetUInt((int)ChartErrybarIndex.CHART_ERRYBAR_DIR) == (int)TrendLineType.TrendLineType_movingAverage)
			{
				textEditable.IsEnabled = false;
				trendLinePS.Dispose();
				trendLinePS = null;
				return;
			}
			else
			{
				textEditable.IsEnabled = true;

				// Without a stored FLOWGUARD item, the box is enabled but keeps its previous text.
				if (trendLinePS.ItemExist((int)ChartErrybarIndex.CHART_ERRYBAR_FLOWGUARD))
				{
					double forwardPeriods = trendLinePS.GetDouble((int)ChartErrybarIndex.CHART_ERRYBAR_FLOWGUARD);
					string point = "";
					// Whole numbers gain the culture's separator and a 0, so 5 displays as "5.0"
					// while 0.5 stays "0.5".
					if (forwardPeriods % 1 == 0)
					{
						point = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "0";
					}

					textEditable.Text = forwardPeriods.ToString() + point;
				}
			}

			trendLinePS.Dispose();
			trendLinePS = null;
		}
	}
}
