/*
 * When the panel becomes visible, shows the shape 3D settings panel and hides the chart 3D effect
 * panel, then adjusts them when a chart is selected. For a chart the shape panel is hidden, and
 * the chart panel is shown only for the listed chart forms when the marker allows a 3D view. If
 * either panel cannot be found, the method returns before the later steps.
 */
using Talretec.Foundation;
using Talretec.Foundation.Interface;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Updater.Shape
{
	class ShapeBevelPanelUpdater : HwordUpdater
	{
		protected override void OnVisible(Widget widget)
		{
			if (widget == null)
				return;

			var frame = HwordFrameManager.Instance.ActiveFrame;
			if (frame == null)
				return;

			// 도형 3D 속성설정창
			Linear shape3DPanel = widget.Find("IDC_Shape3DPanel", true) as Linear;
			if (shape3DPanel == null)
				return;

			shape3DPanel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;

			// 차트 3D입체효과
			Linear chart3DPanel = widget.Find("IDC_Chart3DPanel", true) as Linear;
			// A missing chart panel leaves the shape panel visible as just set.
			if (chart3DPanel == null)
				return;

			chart3DPanel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;

			// Without a marker the default state stays: shape panel visible, chart panel
			// collapsed.
			HwordMarkerProxy marker = frame.Marker;
			if (marker == null)
				return;

			SelectionType selectionType = marker.GetSelectionType();
			if (selectionType == SelectionType.SELECTION_CHART)
			{
				shape3DPanel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;

				bool isMixed3DChart = false;
				// A form of -1 skips the form check, so for a chart selection both panels stay
				// collapsed.
				int chartForm = marker.GetSelectedChartForm();
				if (chartForm != -1)
				{
					// Forms 2, 3, 5, 6, 7 and 8 qualify; for example form 4 keeps the chart panel
					// collapsed even when 3D view is enabled.
					switch (chartForm)
					{
						case 2:           //막대형 차트
						case 3:           //꺾은선형 차트
						case 5:           //원형 차트
						case 6:
						case 7:           //조각원형 차트
						case 8:           //도넛형 차트
							isMixed3DChart = true;
							break;
						default:
							isMixed3DChart = false;
							break;
					}

					if (marker.EnableView3D() && isMixed3DChart)
					{
						chart3DPanel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
					}
				}
			}

		}
	}
}
