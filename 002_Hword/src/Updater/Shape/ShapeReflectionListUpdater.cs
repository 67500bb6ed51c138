/*
 * Picks the reflection gallery entry to highlight from the UI helper's shape reflection index. It
 * returns -1 when no UI helper exists or when a chart is selected.
 */
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{    
    class ShapeReflectionListUpdater : HwordSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            AppModule.HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
            {
                return -1;
            }

            // Starts at -1, but every path that reaches the end overwrites it with the helper's
            // index.
            int selectedIndex = -1;

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            AppModule.HwordMarkerProxy mark = frame.Marker;

            AppModule.SelectionType selectionType = mark.GetSelectionType();
            if (selectionType == AppModule.SelectionType.Chart)
            {
                // Chart不支持下拉列表选择
                return -1;
            }

            selectedIndex = uiHelper.GetShapeReflectionIndex();

            return selectedIndex;
        }

    }
}
