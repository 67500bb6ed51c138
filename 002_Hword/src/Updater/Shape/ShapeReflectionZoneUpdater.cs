/*
 * Hides the widget when a chart area is selected and shows it for any other selection, each time
 * its visibility is requested. With no active frame, the visibility is left as it was.
 */
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using HwordAppModule;
using HwordDefine;
using Button = Talretec.Controls.Widgets.Button;
using Visibility = Talretec.Foundation.Interface.AttrType.Visibility;

namespace Hword.Updater.Shape
{
    class ShapeReflectionZoneUpdater : HwordUpdater
    {
        protected override void OnVisible(Widget widget)
        {
				HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
				if (frame == null)
					return;
				HwordMarkerProxy markerProxy = frame.Marker;
				SelectionType objectItemType = markerProxy.GetSelectionType();
				if(objectItemType == SelectionType.SEL_CHART_AREA)
                    (widget as Talretec.Controls.Views.View).Visibility = Visibility.Hide;
				else
                    (widget as Talretec.Controls.Views.View).Visibility = Visibility.Show;
			return;
        }
    }
}
