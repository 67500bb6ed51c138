/*
 * Enables the widget for the current selection unless that selection is an Excel chart, a MathType
 * OLE object or a line shape. In those three cases the method returns with the widget disabled.
 */
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HwordAppModule;

namespace Hword.Updater.Shape
{
    class IncreaseMarginAllUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HwordMarkerProxy marker = HwordFrameManager.Instance.ActiveFrame.Marker;
            SelectionType type = marker.GetSelectionType();
            if ((int)type == (int)SelectionType.ST_EXCELCHART || (int)type == (int)SelectionType.ST_MATHTYPE_OLE)
            {
                widget.IsEnabled = false;
                return;
            }
            else if (marker.IsLineShapeType())
            {
                widget.IsEnabled = false;
                return;
            }
            widget.IsEnabled = true;
        }
    }
}
