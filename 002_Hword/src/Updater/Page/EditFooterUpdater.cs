/*
 * Enables the edit-footer command whenever a marker exists and the selection type is anything but
 * selNone.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using HwordAppModule;


namespace Hword.Updater.Page
{
    class EditFooterUpdater : HwordUpdater
    {
        protected override bool OnIsEnabled()
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy marker = HwordFrameManager.Instance.ActiveFrame.Marker;
            if (marker == null)
                return false;

            SelectionType sel = marker.GetSelectionType();
            if (sel == SelectionType.selNone)
                return false;

            // Story type, text boxes and math do not affect the result.
            return true;
        }
    }
}
