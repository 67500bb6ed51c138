/*
 * Picks the trendline name option. It returns index 0 when LEGEND is 1 or missing, and index 1 for
 * any other stored LEGEND value. A missing frame or helper gives -1, but a missing parameter set
 * gives 0. Index 0 therefore pairs with the state in which the default-name label is filled.
 */
using Talretec.Controls.Views;
using Talretec.Foundation.UI;
using HslAppModule;
using System;
using Talretec.Controls.Widgets;
namespace Hsl.Updater.Chart
{
	internal class TrendlineNameUpdater : HslSelectEditableUpdater
	{
		protected override int OnGetSelectedIndex(string id)
		{
			HslFrame frmFrame = HslApp.Instance.Current;
			if (frmFrame == null)
				return -1;

			HslAppModule.HslUIHelper uiHelper = frmFrame.GetUIHelper();
			if (uiHelper == null)
				return -1;

			//-----TrendLine ParameterSet GET
			TalretecParameterSetModule.TalretecParameterSet trendLinePS = uiHelper.GetChartSet((HslAppModule.ParameterType)Math.Abs((int)HslAppModule.ParameterType.PT_Chart_TrendLine));
			if (trendLinePS == null)
				return 0;

			int nSelectedIndex = 0;
			if (trendLinePS.ItemExist((int)HslAppModule.ChartErrybarIndex.CHART_ERRYBAR_LEGEND))
			{
				nSelectedIndex = trendLinePS.GetUInt((int)HslAppModule.ChartErrybarIndex.CHART_ERRYBAR_LEGEND) == 1 ? 0 : 1;
			}

			trendLinePS.Dispose();
			trendLinePS = null;

			return nSelectedIndex;
		}
	}
}
