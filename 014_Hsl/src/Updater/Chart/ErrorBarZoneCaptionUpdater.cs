/*
 * Sets a zone's caption to the horizontal or vertical error-bar string, depending on the stored
 * CHART_ERRYBAR_DIR value. Any value other than ErrorBarDirection.Horizontal, including unexpected
 * ones, picks the vertical caption. A missing frame, helper, set or item leaves the caption as it
 * was.
 */
using Talretec.Controls.Views;
using Talretec.Foundation.UI;
using System;
using Talretec.Controls.Widgets;
namespace Hsl.Updater.Chart
{
	internal class ErrorBarZoneCaptionUpdater : HslUpdater
	{
		protected override void OnUpdate(Widget widget, int flag)
		{
			HslFrame frmFrame = HslApp.Instance.Current;
			if (frmFrame == null)
				return;

			HslAppModule.HslUIHelper uiHelper = frmFrame.GetUIHelper();
			if (uiHelper == null)
				return;

			TalretecParameterSetModule.TalretecParameterSet chartErrorBarPS = uiHelper.GetChartSet((HslAppModule.ParameterType)Math.Abs((int)HslAppModule.ParameterType.PT_Chart_ErrorBar));
			if (chartErrorBarPS == null)
				return;

			if (!chartErrorBarPS.ItemExist((int)HslAppModule.ChartErrybarIndex.CHART_ERRYBAR_DIR))
			{
				chartErrorBarPS.Dispose();
				chartErrorBarPS = null;
				return;
			}

			int nSelectedIndex = chartErrorBarPS.GetUInt((int)HslAppModule.ChartErrybarIndex.CHART_ERRYBAR_DIR);
			// The set is disposed as soon as the value has been read, before the string lookup.
			chartErrorBarPS.Dispose();
			chartErrorBarPS = null;


			string zoneCaption = string.Empty;
			if (nSelectedIndex == (int)HslAppModule.ErrorBarDirection.Horizontal)
			{
				zoneCaption = HslApp.StringManager.GetString("IDS_HorizontalErrorBar");
			}
			else
			{
				zoneCaption = HslApp.StringManager.GetString("IDS_VerticalErrorBar");
			}

			// An empty lookup result leaves the existing caption in place.
			if (widget != null && !string.IsNullOrEmpty(zoneCaption))
			{
				(widget as Zone).Caption = zoneCaption;
			}
		}
	}
}
