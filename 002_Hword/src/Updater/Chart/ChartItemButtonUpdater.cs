/*
 * Enables a chart item button only when the active frame has a UI helper and a marker, and the
 * marker reports selection type 210.
 */
using Hword.Util;

namespace Hword.Updater.Chart
{
    class ChartItemButtonUpdater : HwordUpdater
    {
        protected override bool OnIsEnabled()
        {
            HwordFrame oFrame = HwordFrameManager.Instance.ActiveFrame;
            if (oFrame == null)
                return false;

            // The helper is only checked for null here. A frame without one keeps the button
            // disabled.
            HwordAppModule.HwordUIHelper oHelper = oFrame.FrameProxy.GetUIHelper();
            if (oHelper == null)
                return false;

            if (oFrame.Marker == null)
                return false;

            HwordAppModule.SelectionType type = oFrame.Marker.GetSelectionType();
            // Every other selection type, along with any missing frame, helper or marker, gives
            // false.
            if ((int)type == 210)
                return true;

            return false;
        }
    }
}
