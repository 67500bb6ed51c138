/*
 * Sets the polynomial order number box from the trendline parameter set. When DIR exists and is
 * polynomial, the box is enabled and shows the stored LESSDATA value, or 2 if that item is absent.
 * For any other type it is reset to 2 and disabled. A widget that is not a number editor, or a
 * missing frame, helper or set, changes nothing.
 */
using Talretec.Controls.Views;
using Talretec.Foundation.UI;
using Talretec.Controls.Widgets;
using System;
using Talretec.Foundation.Interface;
namespace Hsl.Updater.Chart
{
	internal class TrendlinePolynomialOrderUpdater : HslUpdater
	{
		protected override void OnUpdate(Widget widget, int flag)
		{
			ITalretecNumberEditable numberEdit = widget as ITalretecNumberEditable;
			if (numberEdit == null)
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

			if (trendLinePS.ItemExist((int)HslAppModule.ChartErrybarIndex.CHART_ERRYBAR_DIR) && trendLinePS.GetUInt((int)HslAppModule.ChartErrybarIndex.CHART_ERRYBAR_DIR) == (int)HslAppModule.TrendLineType.TrendLineType_polynomial)
			{
				numberEdit.IsEnabled = true;

				int nOrderValue = 2;
				if (trendLinePS.ItemExist((int)HslAppModule.ChartErrybarIndex.CHART_ERRYBAR_LESSDATA))
				{
					nOrderValue = trendLinePS.GetUInt((int)HslAppModule.ChartErrybarIndex.CHART_ERRYBAR_LESSDATA);
				}
				// The set is disposed before Value is assigned, since only the integer read from
				// it is still needed.
				trendLinePS.Dispose();
				trendLinePS = null;

				numberEdit.Value = nOrderValue;
			}
			else
			{
				numberEdit.Value = 2.0;
				numberEdit.IsEnabled = false;
				trendLinePS.Dispose();
				trendLinePS = null;
				return;
			}
		}
	}
}
