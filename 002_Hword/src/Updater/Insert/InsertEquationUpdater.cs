/*
 * Enables the equation command only when a marker exists and the selection is not an object,
 * picture, table, graphic, column, cell, row or none.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HwordAppModule;


namespace Hword.Updater.Insert
{
    class InsertEquationUpdater : HwordUpdater
    {
        protected override bool OnIsEnabled()
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy marker = HwordFrameManager.Instance.ActiveFrame.Marker;
            if (marker == null)
                return false;
            SelectionType selType = marker.GetSelectionType();
            switch (selType)
            {
                case SelectionType.selOb:
                case SelectionType.selObPic://为文档插入菜单项时,可能会存在选中嵌套公式的文本框,而不是表格的情况
                case SelectionType.selTable:
                case SelectionType.selGraphic:
                case SelectionType.selColumn:
                // Cell and row selections are disabled here too, which is a stricter set than
                // InsertEquationButtonUpdater uses.
                case SelectionType.selCell:
                case SelectionType.selRow:
                case SelectionType.selNone:
                    return false;
            }
            // Any other type, such as a text selection, enables it.
            return true;
        }
    }
}
