/*
 * Picks the bevel gallery entry to highlight from the UI helper's bevel index. It returns -1,
 * meaning no selection, when there is no UI helper or when a chart is selected.
 */
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{
    class ShapeBevelListUpdater : HwordSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            AppModule.HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
            {
                return -1;
            }

            int selectedIndex = -1;

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            // Assumes an active frame with a marker once the UI helper exists.
            AppModule.HwordMarkerProxy mark = frame.Marker;

            AppModule.SelectionType selectionType = mark.GetSelectionType();
            if (selectionType == AppModule.SelectionType.Chart)
            {
                // Chart不支持下拉列表选择
                return -1;
            }

            selectedIndex = uiHelper.GetShapeBevelIndex();

            return selectedIndex;
        }
    }
}
