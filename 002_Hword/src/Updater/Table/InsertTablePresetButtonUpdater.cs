/*
 * Controls the insert-table preset button from the active frame's marker. OnUpdate sets IsEnabled
 * from CanInsertTable. OnIsEnabled returns false when there is no marker, when the position is in
 * a math range, when only math is selected, or when the content control cannot be edited.
 */
using Talretec.Controls.Widgets;
using HwordAppModule;

namespace Hword.Updater.Table
{
    class InsertTablePresetButtonUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HwordFrame curFrame = HwordFrameManager.Instance.ActiveFrame;

            if (curFrame == null)
                return;

            // With no active frame, OnUpdate returns before this check and the button keeps its
            // previous state.
            if (curFrame.Marker.CanInsertTable())
            {
                widget.IsEnabled = true;
            }
            else
            {
                widget.IsEnabled = false;
            }
        }
        protected override bool OnIsEnabled()
        {
            HwordMarkerProxy markerProxy = HwordFrameManager.Instance.ActiveFrame.Marker;

            if (markerProxy == null)
                return false;

            if (markerProxy.IsInMathRange() || markerProxy.IsOnlyMathSelection() || !markerProxy.CanEditContentControl())
                return false;

            return true;
        }
    }
}
