/*
 * Builds the automatic trendline name shown in a label: a localized type name followed by the
 * selected chart form's name in parentheses. The label is filled only when the trendline set's
 * LEGEND item is 1. This is the same state in which the custom-name box is cleared and disabled.
 * Any other LEGEND value blanks the label.
 */
using Talretec.Controls.Views;
using Talretec.Foundation.UI;
using HslAppModule;
using System;
using System.Collections.Generic;
using Talretec.Controls.Widgets;
namespace Hsl.Updater.Chart
{
	internal class TrendlineDefaultNameUpdater : HslUpdater
	{
		protected override void OnUpdate(Widget widget, int flag)
		{
			Label label = widget as Label;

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

			// The set is disposed before returning on this path, since nothing more is read from
			// it.
			if (trendLinePS.GetUInt((int)ChartErrybarIndex.CHART_ERRYBAR_LEGEND) != 1)
			{
				trendLinePS.Dispose();
				trendLinePS = null;

				label.Caption = "";
				return;
			}

			// The trendline type is stored under the DIR index of the set.
			int trendTypeSelectedIndex = trendLinePS.GetUInt((int)ChartErrybarIndex.CHART_ERRYBAR_DIR);

			string DefaultName = "";

			// A type matching none of the cases leaves DefaultName empty, so the label reads just
			// " (FormName)".
			switch(trendTypeSelectedIndex)
			{
				case (int)TrendLineType.TrendLineType_exponential:
					{
						DefaultName = HslApp.StringManager.GetString("IDS_TrendlineType_Exp");
						break;
					}
				case (int)TrendLineType.TrendLineType_linear:
					{
						DefaultName = HslApp.StringManager.GetString("IDS_TrendlineType_Linear");
						break;
					}
				case (int)TrendLineType.TrendLineType_logarithm:
					{
						DefaultName = HslApp.StringManager.GetString("IDS_TrendlineType_Log");
						break;
					}
				case (int)TrendLineType.TrendLineType_polynomial:
					{
						DefaultName = HslApp.StringManager.GetString("IDS_TrendlineType_Polynomial");
						break;
					}
				case (int)TrendLineType.TrendLineType_power:
					{
						DefaultName = HslApp.StringManager.GetString("IDS_TrendlineType_Power");
						break;
					}
				case (int)TrendLineType.TrendLineType_movingAverage:
					{
						int nPeriodSelectedIndex = trendLinePS.GetUInt((int)ChartErrybarIndex.CHART_ERRYBAR_SIZE);
						// The period comes from the SIZE item. For example, a period of 3 is
						// passed as the single argument to the localized moving-average format
						// string.
						DefaultName = String.Format(HslApp.StringManager.GetFormatString("IDS_TrendlineType_MovingAvg_Legend"), nPeriodSelectedIndex);
						break;
					}
			}

			// The selected form index must be a key in this map; the Dictionary indexer throws
			// KeyNotFoundException otherwise. For example, the linear type on a form named "Sales"
			// produces the linear type string followed by " (Sales)".
			Dictionary<int, string> seriesMap = uiHelper.GetChartFormsIndex();
			int seriesIndex = uiHelper.GetSelectedChartForm();
			string FormName = seriesMap[seriesIndex];

			DefaultName += " (" + FormName + ")";

			label.Caption = DefaultName;


			trendLinePS.Dispose();
			trendLinePS = null;
		}
	}
}
