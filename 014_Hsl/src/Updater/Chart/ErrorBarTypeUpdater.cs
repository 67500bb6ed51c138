/*
 * Turns the stored error-bar style into that style's position in the error-bar type list. It reads
 * CHART_ERRYBAR_BARSTYLE from the error-bar parameter set. It returns -1 when the frame, helper,
 * set or item is missing. Otherwise it remaps the value through the switch below and disposes the
 * set before returning.
 */
using Talretec.Controls.Views;
using Talretec.Foundation.UI;
using System;
using Talretec.Controls.Widgets;
namespace Hsl.Updater.Chart
{
	internal class ErrorBarTypeUpdater : HslSelectEditableUpdater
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

			if (!chartErrorBarPS.ItemExist((int)HslAppModule.ChartErrybarIndex.CHART_ERRYBAR_BARSTYLE))
			{
				chartErrorBarPS.Dispose();
				chartErrorBarPS = null;
				return -1;
			}
			int nSelectedIndex = chartErrorBarPS.GetUInt((int)HslAppModule.ChartErrybarIndex.CHART_ERRYBAR_BARSTYLE);

			// Example: a stored FIXVAL becomes item 0, STDERR becomes 3 and NONE becomes 4, the
			// last item. A value that matches none of the five cases is returned unchanged.
			switch (nSelectedIndex)
			{
				case (int)HslAppModule.ErrorBarType.NONE: //-- Enum 정의된 ErrorBarType != ComboBox의 ItemIndex 이와 같이 매치시켜줌.
					{
						nSelectedIndex = 4;
						break;
					}
				case (int)HslAppModule.ErrorBarType.FIXVAL:
					{
						nSelectedIndex = 0;
						break;
					}
				case (int)HslAppModule.ErrorBarType.PERCENT:
					{
						nSelectedIndex = 1;
						break;
					}
				case (int)HslAppModule.ErrorBarType.STDDEVIAT:
					{
						nSelectedIndex = 2;
						break;
					}
				case (int)HslAppModule.ErrorBarType.STDERR:
					{
						nSelectedIndex = 3;
						break;
					}
			}
			chartErrorBarPS.Dispose();
			chartErrorBarPS = null;

			return nSelectedIndex;
		}
	}
}
