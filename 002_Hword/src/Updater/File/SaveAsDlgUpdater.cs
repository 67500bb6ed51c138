/*
 * Collapses the widget while the active frame's selection is SELECTION_TYPE_SQUIG and shows it for
 * any other selection. With no active frame it returns without changing the widget.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HwordAppModule;

namespace Hword.Updater.File
{
    internal class SaveAsDlgUpdater : HwordUpdater
    {
        protected override void OnVisible(Talretec.Controls.Widgets.Widget widget)
        {
            HwordFrame hwordFrame = HwordFrameManager.Instance.ActiveFrame;
            if (hwordFrame == null)
            {
                return;
            }

            AttrType.Visibility visibility = AttrType.Visibility.Visible;

            // A null Marker keeps the default of Visible.
            HwordMarkerProxy Marker = hwordFrame.Marker;
            if (Marker != null && Marker.GetSelectionType() == SelectionType.SELECTION_TYPE_SQUIG)
            {
                visibility = AttrType.Visibility.Collapsed;
            }

            widget.Visibility = visibility;
        }
    }
}
