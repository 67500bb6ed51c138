/*
 * Enables or disables a margin command's widget for the current selection in the active frame. The
 * widget is disabled when the selection is an Excel chart, a MathType OLE object or a line shape,
 * and enabled otherwise.
 */
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HwordAppModule;

namespace Hword.Updater.Shape
{
    class DecreaseMarginAllUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HwordMarkerProxy marker = HwordFrameManager.Instance.ActiveFrame.Marker;
            SelectionType type = marker.GetSelectionType();
            // Both sides are cast to int, which gives the same result as comparing the enum values
            // directly.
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
