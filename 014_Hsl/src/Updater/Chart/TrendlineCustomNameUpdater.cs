/*
 * Drives the custom trendline name box from the trendline parameter set. When the LEGEND item
 * reads 1, the box is cleared and disabled. Otherwise it shows and enables the stored NAME.
 */
using Talretec.Controls.Views;
using Talretec.Foundation.UI;
using HslAppModule;
using System;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
namespace Hsl.Updater.Chart
{
	internal class TrendlineCustomNameUpdater : HslUpdater
	{
		protected override void OnUpdate(Widget widget, int flag)
		{
			ITalretecTextEditable textEdit = widget as ITalretecTextEditable;
			if (textEdit == null)
				return;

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

			if (trendLinePS.GetUInt((int)ChartErrybarIndex.CHART_ERRYBAR_LEGEND) == 1)
			{
				textEdit.Text = "";
				textEdit.IsEnabled = false;
			}
			else
			{
				// If NAME is absent, the box keeps its previous text and enabled state.
				if (trendLinePS.ItemExist((int)ChartErrybarIndex.CHART_ERRYBAR_NAME))
				{
					textEdit.Text = trendLinePS.GetString((int)ChartErrybarIndex.CHART_ERRYBAR_NAME);
					textEdit.IsEnabled = true;
				}
			}

			trendLinePS.Dispose();
			trendLinePS = null;
		}
	}
}
