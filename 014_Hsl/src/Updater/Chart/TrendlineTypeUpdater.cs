/*
 * Selects the trendline type radio from the stored DIR value and adjusts which type radios are
 * enabled. Update runs the base update first. Then, for a radio widget, it walks the radio's
 * siblings. The moving-average radio is enabled only when the chart has more than two categories.
 * The exponential and power radios are disabled while the helper reports trendline error data.
 * OnGetSelectedIndex returns the stored type directly as the index, or -1 when the frame, helper,
 * set or item is missing.
 */
using Talretec.Controls.Views;
using Talretec.Foundation.UI;
using HslAppModule;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using System;
using Talretec.Foundation.Interface;
namespace Hsl.Updater.Chart
{
	internal class TrendlineTypeUpdater : HslSelectEditableUpdater
	{
		public override void Update(Widget widget, int flag)
		{
			base.Update(widget, flag);

			HslFrame frmFrame = HslApp.Instance.Current;
			if (frmFrame == null)
				return;
			HslAppModule.HslUIHelper uiHelper = frmFrame.GetUIHelper();
			if (uiHelper == null)
				return;

			Radio radio = widget as Radio;
			if (radio != null)
			{
				// The foreach casts each sibling to Radio, so every sibling must be a Radio.
				// Siblings with other ids keep their enabled state.
				foreach(Radio siblingRadio in radio.GetSiblings())
				{
					if (siblingRadio.Id == "IDC_TrendlineType_MovingAvg")
					{
						// With 3 categories moving average is enabled; with 2 it is disabled.
						siblingRadio.IsEnabled = uiHelper.GetChartCategoryCount() > 2;
					}
					else if (siblingRadio.Id == "IDC_TrendlineType_Exp" || siblingRadio.Id == "IDC_TrendlineType_Power")
					{
						siblingRadio.IsEnabled = !uiHelper.GetTrendlineErrData();
					}

				}
			}
		}

		protected override int OnGetSelectedIndex(string id)
		{
			HslFrame frmFrame = HslApp.Instance.Current;
			if (frmFrame == null)
				return -1;
			HslAppModule.HslUIHelper uiHelper = frmFrame.GetUIHelper();
			if (uiHelper == null)
				return -1;

			//-----TrendLine ParameterSet GET
			TalretecParameterSetModule.TalretecParameterSet trendLinePS = uiHelper.GetChartSet((ParameterType)Math.Abs((int)ParameterType.PT_Chart_TrendLine));
			if (trendLinePS == null)
				return -1;

			if (!trendLinePS.ItemExist((int)HslAppModule.ChartErrybarIndex.CHART_ERRYBAR_DIR))
			{
				trendLinePS.Dispose();
				trendLinePS = null;
				return -1;
			}
			int nSelectedIndex = trendLinePS.GetUInt((int)HslAppModule.ChartErrybarIndex.CHART_ERRYBAR_DIR);
			trendLinePS.Dispose();
			trendLinePS = null;

			return nSelectedIndex;
		}
	}
}
