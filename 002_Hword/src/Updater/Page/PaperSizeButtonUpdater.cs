/*
 * Enables the paper size button only outside math, footnotes, endnotes, table cells and text
 * boxes, when a marker is present and the selection type is not selNone.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using HwordAppModule;
using static HwordDefine.HwordCoreDef;
using TalretecParameterSetModule;


namespace Hword.Updater.Page
{
    class PaperSizeButtonUpdater : HwordUpdater
    {
        protected override bool OnIsEnabled()
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy marker = HwordFrameManager.Instance.ActiveFrame.Marker;
            if (marker == null)
                return false;

            // Math is checked first, then story, selection and text box. Each check can only
            // return false, so any failing one disables the button.
            if (marker.IsInMathRange() || marker.IsOnlyMathSelection())
            {
                return false;
            }

            StoryType type = marker.GetStoryType();
            if (type == StoryType.StoryType_Endnote || type == StoryType.StoryType_Footnote || type == StoryType.StoryType_Cell)
                return false;

            if (marker.GetSelectionType() == HwordAppModule.SelectionType.selNone)
                return false;
            if (marker.IsInTextBox())
                return false;
            return true;
        }
    }
}
