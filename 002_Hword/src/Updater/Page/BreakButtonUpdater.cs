/*
 * Enables the break button only in editable body text. Each check in turn disables it for math,
 * uneditable content controls, table cells, listed selection types, header and footer mode, and
 * text boxes.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using HwordAppModule;


namespace Hword.Updater.Page
{
    class BreakButtonUpdater : HwordUpdater
    {
        protected override bool OnIsEnabled()
        {

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy marker = HwordFrameManager.Instance.ActiveFrame.Marker;
            if (marker == null)
                return false;

            if (marker.IsInMathRange() || marker.IsOnlyMathSelection() || !marker.CanEditContentControl())
            {
                return false;
            }

            StoryType type = marker.GetStoryType();
            if (type == StoryType.StoryType_Cell)
                return false;

            SelectionType sel = marker.GetSelectionType();
            // Seven selection types disable it. A selected row, for example, stops here even
            // outside a cell story.
            if (sel == SelectionType.selNone || sel == SelectionType.selOb || sel == SelectionType.selColumn || sel == SelectionType.selCell || sel == SelectionType.selRow || sel == SelectionType.selOLE|| sel == SelectionType.selGraphic)
                return false;

            if (marker.IsHeaderFooterMode())
                return false;
            if (marker.IsInTextBox())
                return false;

            // Reached only when every check has passed.
            return true;
        }
    }
}
