/*
 * Gives the selection index for the error-bar end-style list. The index is the raw
 * CHART_ERRYBAR_END value from the error-bar parameter set, or -1 when the frame, helper, set or
 * item is missing. The set is disposed on both return paths after the item check. The stored value
 * is used directly as the index, so the list order must match it.
 */
using Talretec.Controls.Views;
using Talretec.Foundation.UI;
using System;
using Talretec.Controls.Widgets;
namespace Hsl.Updater.Chart
{
	internal class ErrorBarEndStyleUpdater : HslSelectEditableUpdater
	{
		protected override int OnGetSelectedIndex(string id)
		{
			HslFrame frmFrame = HslApp.Instance.Current;
			if (frmFrame == null)
				return -1;

			HslAppModule.HslUIHelper uiHelper = frmFrame.GetUIHelper();
			if (uiHelper == null)
				return -1;
			TalretecParameterSetModule.TalretecParameterSet chartErrorBarPS = uiHelper.GetChartSet((HslAppModule.ParameterType)Math.Abs((int)HslAppModule.ParameterType.PT_Chart_ErrorBar));
			if (chartErrorBarPS == null)
				return -1;


			if (!chartErrorBarPS.ItemExist((int)HslAppModule.ChartErrybarIndex.CHART_ERRYBAR_END))
			{
				chartErrorBarPS.Dispose();
				chartErrorBarPS = null;
				return -1;
			}
			int nSelectedIndex = chartErrorBarPS.GetUInt((int)HslAppModule.ChartErrybarIndex.CHART_ERRYBAR_END);
			chartErrorBarPS.Dispose();
			chartErrorBarPS = null;
			return nSelectedIndex;
		}
	}
}
