/*
 * Picks the soft-edge gallery entry to highlight. It reads the chart soft-edge index when a chart
 * is selected and the shape index otherwise, and returns -1 when no UI helper exists.
 */
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{    
    class ShapeSoftEdgeListUpdater : HwordSelectEditableUpdater
    {       
        protected override int OnGetSelectedIndex(string id)
        {
            AppModule.HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
            {
                return -1;
            }

            // After the helper check this -1 is never returned, because one of the two branches
            // always assigns the helper's index.
            int selectedIndex = -1;

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            AppModule.HwordMarkerProxy mark = frame.Marker;

            AppModule.SelectionType selectionType = mark.GetSelectionType();
            if (selectionType == AppModule.SelectionType.Chart)
            {
                selectedIndex = uiHelper.GetChartShapeSoftEdgeIndex();
            }
            else
            {
                selectedIndex = uiHelper.GetShapeSoftEdgeIndex();
            }

            return selectedIndex;
        }
    }
}
