/*
 * Enables the page margins button unless there is no marker or the caret is in a footnote,
 * endnote, table cell, text box or math.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using HwordAppModule;


namespace Hword.Updater.Page
{
    class PageMarginsButtonUpdater : HwordUpdater
    {
        protected override bool OnIsEnabled()
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy marker = HwordFrameManager.Instance.ActiveFrame.Marker;
            if (marker == null)
                return false;
            //根据光标定位更新
            StoryType type = marker.GetStoryType();
            // Unlike the page direction and page number checks, selNone does not disable it here.
            if (type == StoryType.StoryType_Endnote || type == StoryType.StoryType_Footnote || type == StoryType.StoryType_Cell)
                return false;

            if (marker.IsInTextBox())
                return false;

            if (marker.IsInMathRange() || marker.IsOnlyMathSelection())
            {
                return false;
            }
            return true;
        }
    }
}
