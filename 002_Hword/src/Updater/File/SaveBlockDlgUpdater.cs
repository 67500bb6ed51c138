/*
 * Shows the widget only while the active frame's selection is an object block. It is collapsed
 * when there is no marker or the selection has another type.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using static Talretec.Foundation.Interface.AttrType;

namespace Hword.Updater.File
{
    class SaveBlockDlgUpdater : HwordUpdater
    {
        protected override void OnVisible(Widget widget)
        {
			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			// With no active frame, the widget's visibility is left as it was.
			if(frame == null)
				return;

			Visibility visibility = Visibility.Collapsed;

			HwordAppModule.HwordMarkerProxy marker = frame.Marker;
			if(marker != null) 
			{
				if(marker.GetSelectionType() == HwordAppModule.SelectionType.ObjBlock)
				    visibility = Visibility.Visible;
			}

			widget.Visibility = visibility;
        }

        protected override void ForcedUpdate(Widget widget)
        {
            // A forced update goes through the normal update path with flag -1, not through
            // OnVisible.
            OnUpdate(widget, -1);
        }
    }
}
