/*
 * Enables the section break button unless there is no marker or selection, the caret is in a
 * footnote, endnote, text box or frame, or the selection type is selSelOb.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using HwordAppModule;


namespace Hword.Updater.Page
{
    class BreakSectionButtonUpdater : HwordUpdater
    {
        protected override bool OnIsEnabled()
        {
            HwordMarkerProxy marker = HwordFrameManager.Instance.ActiveFrame.Marker;
            if (marker == null)
                return false;

            // Unlike BreakButtonUpdater, this updater does not check cells, math, or header and
            // footer mode.
            if (marker.GetSelectionType() == SelectionType.selNone)
                return false;

            StoryType type = marker.GetStoryType();
            if (type == StoryType.StoryType_Endnote || type == StoryType.StoryType_Footnote)
                return false;
            if (marker.IsInTextBox())
                return false;

            if(marker.IsInFrame() || marker.GetSelectionType() == SelectionType.selSelOb)
                return false;

            return true;
        }
    }
}
