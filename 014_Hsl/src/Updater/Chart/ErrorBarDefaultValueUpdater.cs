/*
 * Fills the three error-bar amount text boxes inside a container widget from the chart's error-bar
 * parameter set. It gets the set through the current frame's UI helper. Then, for each of the
 * fixed-value, percent and standard-deviation items that exists, it finds the child edit box with
 * the matching id and writes the number into it as text. An item missing from the set leaves its
 * box untouched. The set is disposed once all three items have been handled.
 */
using Talretec.Controls.Views;
using Talretec.Foundation.UI;
using System;
using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;
namespace Hsl.Updater.Chart
{
	internal class ErrorBarDefaultValueUpdater : HslUpdater
	{
		protected override void OnUpdate(Widget widget, int flag)
		{
			HslFrame frmFrame = HslApp.Instance.Current;
			if (frmFrame == null)
				return;

			HslAppModule.HslUIHelper uiHelper = frmFrame.GetUIHelper();
			if (uiHelper == null)
				return;
			// Math.Abs is applied to the enum's integer value, so the lookup always uses the
			// non-negative form of PT_Chart_ErrorBar.
			TalretecParameterSetModule.TalretecParameterSet chartErrorBarPS = uiHelper.GetChartSet((HslAppModule.ParameterType)Math.Abs((int)HslAppModule.ParameterType.PT_Chart_ErrorBar));
			if (chartErrorBarPS == null)
				return;

			// The same variable holds each of the three values in turn.
			double fixvalue = 0.0;

			if(chartErrorBarPS.ItemExist((int)HslAppModule.ChartErrybarIndex.CHART_ERRYBAR_FIXVALUE))
			{
				fixvalue = chartErrorBarPS.GetDouble((int)HslAppModule.ChartErrybarIndex.CHART_ERRYBAR_FIXVALUE);

				// Find searches the container for the id, and a found child that does not
				// implement ITalretecTextEditable is skipped.
				ITalretecTextEditable errorBarTypeFixedValue = (widget as Talretec.Controls.Views.View).Find("IDC_ErrorBarTypeFixedValue", true) as ITalretecTextEditable;
				
				if(errorBarTypeFixedValue != null)
				{
					// double.ToString follows the current culture, so 2.5 may appear as "2,5".
					errorBarTypeFixedValue.Text = fixvalue.ToString();
				}
			}

			if (chartErrorBarPS.ItemExist((int)HslAppModule.ChartErrybarIndex.CHART_ERRYBAR_PERCENT))
			{
				fixvalue = chartErrorBarPS.GetDouble((int)HslAppModule.ChartErrybarIndex.CHART_ERRYBAR_PERCENT);

				ITalretecTextEditable errorBarTypePercent = (widget as Talretec.Controls.Views.View).Find("IDC_ErrorBarTypePercent", true) as ITalretecTextEditable;

				if (errorBarTypePercent != null)
				{
					errorBarTypePercent.Text = fixvalue.ToString();
				}
			}

			if (chartErrorBarPS.ItemExist((int)HslAppModule.ChartErrybarIndex.CHART_ERRYBAR_STD))
			{
				fixvalue = chartErrorBarPS.GetDouble((int)HslAppModule.ChartErrybarIndex.CHART_ERRYBAR_STD);

				ITalretecTextEditable errorBarTypeStandardDeviation = (widget as Talretec.Controls.Views.View).Find("IDC_ErrorBarTypeStandardDeviation", true) as ITalretecTextEditable;
				
				if(errorBarTypeStandardDeviation != null)
				{
					errorBarTypeStandardDeviation.Text = fixvalue.ToString();
				}

			}

			// The set is fetched fresh on every update, so it is released here after the last
			// read.
			chartErrorBarPS.Dispose();
			chartErrorBarPS = null;
		}
	}
}
