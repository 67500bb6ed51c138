/*
 * Sets the 'no soft edge' command id to the chart or shape variant for the current selection, then
 * runs the shared none-effect update.
 */
using Talretec.Controls.Widgets;
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{
    class ShapeSoftEdgeNoneUpdater: ShapeEffectNoneUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            AppModule.HwordMarkerProxy mark = frame.Marker;
            
            AppModule.SelectionType selectionType = mark.GetSelectionType();
            if (selectionType == AppModule.SelectionType.Chart)
            {
                // The id is reassigned on each update, so moving between chart and shape
                // selections switches the command without reinitialising.
                this.ActionID = AppModule.UIID.IDCS_DRAG_CHART_RIBBON_SOFTEDGE_NONE;
            }
            else
            {
                this.ActionID = AppModule.UIID.IDCS_DRAGSHAPE_RIBBON_SOFTEDGE_NONE;
            }


            base.OnUpdate(widget, flag);
        }
    }
}
