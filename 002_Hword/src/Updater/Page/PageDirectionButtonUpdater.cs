/*
 * Enables the page direction button outside footnotes, endnotes, table cells and text boxes, as
 * long as a marker exists and the selection type is not selNone.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using HwordAppModule;


namespace Hword.Updater.Page
{
    class PageDirectionButtonUpdater : HwordUpdater
    {
        protected override bool OnIsEnabled()
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy marker = HwordFrameManager.Instance.ActiveFrame.Marker;
            if (marker == null)
                return false;
            //根据光标定位更新
            StoryType type = marker.GetStoryType();
            // The story checks run first, so a cell story disables it even when the selection is
            // valid.
            if (type == StoryType.StoryType_Endnote || type == StoryType.StoryType_Footnote || type == StoryType.StoryType_Cell)
                return false;

            if (marker.GetSelectionType() == SelectionType.selNone)
                return false;
            if (marker.IsInTextBox())
                return false;
            return true;
        }
    }
}
