/*
 * Enables the percent text box only while the error-bar set's bar style equals
 * ErrorBarType.PERCENT, and disables it for any other style. A widget that is not editable text,
 * or a missing frame, helper or set, leaves the widget unchanged. The text itself is filled by the
 * error-bar default-value updater, not here. The set is disposed on both branches.
 */
using Talretec.Controls.Views;
using Talretec.Foundation.UI;
using System;
using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;
namespace Hsl.Updater.Chart
{
	internal class ErrorBarTypePercentUpdater : HslUpdater
	{
		protected override void OnUpdate(Widget widget, int flag)
		{
			ITalretecTextEditable edittext = widget as ITalretecTextEditable;
			if (edittext == null)
				return;

			HslFrame frmFrame = HslApp.Instance.Current;
			if (frmFrame == null)
				return;

			HslAppModule.HslUIHelper uiHelper = frmFrame.GetUIHelper();
			if (uiHelper == null)
				return;
			TalretecParameterSetModule.TalretecParameterSet chartErrorBarPS = uiHelper.GetChartSet((HslAppModule.ParameterType)Math.Abs((int)HslAppModule.ParameterType.PT_Chart_ErrorBar));
			if (chartErrorBarPS == null)
				return;

			if (chartErrorBarPS.GetUInt((int)HslAppModule.ChartErrybarIndex.CHART_ERRYBAR_BARSTYLE) != (int)HslAppModule.ErrorBarType.PERCENT)
			{
				edittext.IsEnabled = false;
				chartErrorBarPS.Dispose();
				chartErrorBarPS = null;
				return;
			}
			else
			{
				edittext.IsEnabled = true;
			}

			chartErrorBarPS.Dispose();
			chartErrorBarPS = null;
		}
	}
}
