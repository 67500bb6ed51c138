/*
 * Enables the column layout menu item only when a marker exists, the story is outside the blocked
 * range, and the selection is not one of seven types. Text boxes, frames, selSelOb selections and
 * math also disable it.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HwordAppModule;


namespace Hword.Updater.Page
{
    /// <summary>
    /// 分栏菜单项的更新器类
    /// </summary>
    class ColumnListButtonUpdater : HwordUpdater
    {
        /// <summary>
        /// 是否可用
        /// </summary>
        /// <returns>可用返回true，否则返回false</returns>
        protected override bool OnIsEnabled()
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy marker = HwordFrameManager.Instance.ActiveFrame.Marker;
            if (marker == null)
                return false;

            StoryType type = marker.GetStoryType();
            // Rejects every story type greater than StoryType_All, up to and including
            // StoryType_Footnote. The result therefore depends on the order of the StoryType enum,
            // and reordering it changes which stories are blocked.
            if (type > StoryType.StoryType_All && type <= StoryType.StoryType_Footnote)
                return false;
            SelectionType sel = marker.GetSelectionType();
            // Uses the same seven selection types as BreakButtonUpdater.
            if (sel == SelectionType.selNone || sel == SelectionType.selOb || sel == SelectionType.selColumn || sel == SelectionType.selCell || sel == SelectionType.selRow
                || sel == SelectionType.selOLE || sel == SelectionType.selGraphic)
                return false;

            if (marker.IsInTextBox())
                return false;

            if (marker.IsInFrame() || marker.GetSelectionType() == SelectionType.selSelOb)
                return false;

            if (marker.IsInMathRange() || marker.IsOnlyMathSelection())
            {
                return false;
            }
            return true;
        }
    }
}
