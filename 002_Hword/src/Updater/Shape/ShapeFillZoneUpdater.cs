/*
 * Shows the fill zone by default, then collapses it in two cases. The first is a chart with a
 * known form when the UI helper reports the chart brush as disabled. The second is a shape
 * selection that is a line shape. Other selection types keep the zone visible, and a null marker
 * returns before visibility is set.
 */
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Updater.Shape
{
	class ShapeFillZoneUpdater : HwordUpdater
	{
		

		protected override void OnVisible(Widget widget)
		{
			var frame = HwordFrameManager.Instance.ActiveFrame;
			HwordMarkerProxy marker = frame.Marker;
			if (marker == null)
				return;

			widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;


			SelectionType selectionType = marker.GetSelectionType();
			if (SelectionType.SELECTION_CHART == selectionType)
			{
				// A chart form of -1 skips the brush check, leaving the zone visible.
				int chartForm = marker.GetSelectedChartForm();
				if (chartForm != -1)
				{
					HwordUIHelper uihelper = frame!=null? frame.FrameProxy.GetUIHelper() : null;
					if (uihelper == null)
						return;

					// The helper's result is cast to bool; false collapses the zone and ends the
					// update.
					bool fIsEnableChartBrush = (bool)uihelper.IsEnableChartBrush();
					if (fIsEnableChartBrush == false)
					{
						widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
						return;
					}
				}
			}
			else if (SelectionType.SELECTION_SHAPE == selectionType)
			{
				// Only line shapes collapse the zone; other shapes keep the visibility set above.
				bool isLineShapeType = marker.IsLineShapeType();
				if (isLineShapeType)
				{
					widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
					return;
				}
			}

		}
	}
}
