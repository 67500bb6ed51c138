/*
 * Enables the equation button only when a marker exists and the selection is not an object,
 * picture, table, column or none.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HwordAppModule;


namespace Hword.Updater.Insert
{
    class InsertEquationButtonUpdater : HwordUpdater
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
                case SelectionType.selColumn:
                // selNone also disables it. Cell, row and graphic selections stay enabled here,
                // unlike in InsertEquationUpdater.
                case SelectionType.selNone:
                    return false;
            }
            return true;
        }
    }
}
