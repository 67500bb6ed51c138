/*
 * Disables the widget when the active frame's Marker reports STORY_TYPE_HEADER_FOOTER. In any
 * other story the enabled state is left as it was.
 */
using Talretec.Controls.Widgets;
using HwordAppModule;

namespace Hword.Updater.Tool
{ 
    internal class MakeTOCDlgUpdater : HwordUpdater
    {
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            HwordMarkerProxy Marker = HwordFrameManager.Instance.ActiveFrame.Marker;
            StoryType storyType = Marker.GetStoryType();

            if (storyType == StoryType.STORY_TYPE_HEADER_FOOTER)
            {
                widget.IsEnabled = false;
                return;
            }
        }
    }
}
