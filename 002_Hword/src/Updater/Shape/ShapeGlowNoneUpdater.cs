/*
 * Sets the 'no glow' command id to the chart or shape variant according to the current selection,
 * then lets the shared none-effect logic update the widget.
 */
using Talretec.Controls.Widgets;
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{
    class ShapeGlowNoneUpdater : ShapeEffectNoneUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            AppModule.HwordMarkerProxy mark = frame.Marker;

            AppModule.SelectionType selectionType = mark.GetSelectionType();
            if (selectionType == AppModule.SelectionType.Chart)
            {
                // ActionID is assigned on every update, before base.OnUpdate, so a switch between
                // chart and shape selections is picked up each time.
                this.ActionID = AppModule.UIID.IDCS_DRAG_CHART_RIBBON_GLOW_NONE;
            }
            else
            {
                this.ActionID = AppModule.UIID.IDCS_DRAG_SHAPE_RIBBON_GLOW_NONE;
            }


            base.OnUpdate(widget, flag);
        }
    }
}
