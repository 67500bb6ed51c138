/*
 * Enables the footnote command unless there is no marker or the caret or selection is in math, as
 * reported by IsInMathRange or IsOnlyMathSelection.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HwordAppModule;


namespace Hword.Updater.Insert
{
    class FootnotesFowardUpdater : HwordUpdater
    {
        protected override bool OnIsEnabled()
        {
            HwordMarkerProxy marker = HwordFrameManager.Instance.ActiveFrame.Marker;
            if (marker == null)
                return false;

            if (marker.IsInMathRange() || marker.IsOnlyMathSelection())
            {
                return false;
            }

            return true;
        }
    }
}
