/*
 * Reports which chart-type list item should look selected, and whether the control is enabled,
 * using the current frame's UI helper. OnGetSelectedIndex maps the control id to a chart section.
 * It returns the helper's stored index only when the helper's current pair names that section.
 * OnIsEnabled turns the control off when there is no frame or helper, when the helper reports
 * IsVtChart, or when the chart has no series.
 */
using Talretec.Controls.Views;
using Talretec.Foundation.UI;
using System.Collections.Generic;
using Talretec.Controls.Widgets;

namespace Hsl.Updater.Chart
{
	internal class ChangeChartListUpdater : HslSelectEditableUpdater
	{
		protected override int OnGetSelectedIndex(string id)
		{
			HslFrame frmFrame = HslApp.Instance.Current;
			if (frmFrame == null)
				return -1;
			HslAppModule.HslUIHelper uiHelper = frmFrame.GetUIHelper();
			if (uiHelper == null)
				return -1;

			int nSection = -1;

			// An unknown id returns -1 straight away, so the helper is only queried for the six
			// listed chart ids.
			switch (id)
			{
				case "IDC_HorizBarChart":
					nSection = (int)HslAppModule.ChartWidgetSection.HorizBarChart;
					break;
				case "IDC_VertBarChart":
					nSection = (int)HslAppModule.ChartWidgetSection.VertBarChart;
					break;
				case "IDC_LineChart":
					nSection = (int)HslAppModule.ChartWidgetSection.LineChart;
					break;
				case "IDC_PieChart":
					nSection = (int)HslAppModule.ChartWidgetSection.PieChart;
					break;
				case "IDC_ScatterChart":
					nSection = (int)HslAppModule.ChartWidgetSection.ScatterChart;
					break;
				case "IDC_EtcChart":
					nSection = (int)HslAppModule.ChartWidgetSection.EtcChart;
					break;
				default:
					return -1;
			}

			// Key is compared with the section and Value is returned as the index. For example, if
			// the helper returns (PieChart, 3), IDC_PieChart gets 3 and an id that maps to a
			// different section gets -1.
			KeyValuePair<int, int> changeChartIndex = uiHelper.GetChangeChartIndex();

			if(changeChartIndex.Key == nSection)
			{
				return changeChartIndex.Value;
			}

			return -1;
		}

		protected override bool OnIsEnabled()
		{
			HslFrame frmFrame = HslApp.Instance.Current;
			if (frmFrame == null)
				return false;
			HslAppModule.HslUIHelper uiHelper = frmFrame.GetUIHelper();
			if (uiHelper == null)
				return false;

			if(uiHelper.IsVtChart())
			{
				return false;
			}

            if (uiHelper.GetChartSeriesCount() == 0)
                return false;
            
			return true;
		}
    }
}
