/*
 * Points the shared 'none' effect updater at the top-bevel none command before delegating. The
 * widget is left untouched when a chart is selected.
 */
using Talretec.Controls.Widgets;
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{
    class ShapeBevelTopNoneUpdater : ShapeEffectNoneUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            AppModule.HwordMarkerProxy mark = frame.Marker;

            AppModule.SelectionType selectionType = mark.GetSelectionType();
            if (selectionType == AppModule.SelectionType.Chart)
            {
                // Returning here skips base.OnUpdate entirely, so for charts the widget keeps its
                // previous state.
                return;
            }

            this.ActionID = AppModule.UIID.IDCS_DRAG_SHAPE_RIBBON_BEVELTOP_NONE;

            base.OnUpdate(widget, flag);
        }
    }
}
