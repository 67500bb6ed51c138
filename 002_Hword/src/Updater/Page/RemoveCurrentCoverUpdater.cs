/*
 * Enables the remove-cover command for any selection type except selNone, and disables it when
 * there is no marker.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using HwordAppModule;


namespace Hword.Updater.Page
{
    class RemoveCurrentCoverUpdater : HwordUpdater
    {
        protected override bool OnIsEnabled()
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy marker = HwordFrameManager.Instance.ActiveFrame.Marker;
            if (marker == null )
                return false;

            if (marker.GetSelectionType() == SelectionType.selNone)
                return false;
            // No story, text box or math check applies.
            return true;
        }
    }
}
