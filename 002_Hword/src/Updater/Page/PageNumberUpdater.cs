/*
 * Enables the page number button when a marker exists, the story is not a footnote, endnote or
 * table cell, and the selection type is not selNone.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using HwordAppModule;


namespace Hword.Updater.Page
{
    class PageNumberUpdater : HwordUpdater
    {
        protected override bool OnIsEnabled()
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy marker = HwordFrameManager.Instance.ActiveFrame.Marker;
            if (marker == null)
                return false;

            StoryType type = marker.GetStoryType();
            if (type == StoryType.StoryType_Footnote || type == StoryType.StoryType_Endnote || type == StoryType.StoryType_Cell)
                return false;

            // Text boxes and math are not checked here, unlike in PaperSizeButtonUpdater.
            if (marker.GetSelectionType() == SelectionType.selNone)
                return false;
            return true;
        }
    }
}
