/*
 * Shows or hides every child of a Linear widget when the widget becomes visible, based on the
 * current pen/brush type. For an Excel chart selection the type comes from the chart helper;
 * otherwise it comes from the graphic object parameter set. Types 0 and 3 hide the children, and
 * any other type shows them.
 */
using HwordAppModule;
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HwordDefine;

namespace Hword.Updater.Shape
{
    class LineStyleUpdater : HwordUpdater
    {
        public LineStyleUpdater()
        {

        }

        protected override void OnVisible(Widget widget)
        {
            if (widget == null)
                return;

            Linear linear = widget as Linear;
            if (linear == null)
                return;

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return;
            HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
                return;
            TalretecParameterSetModule.TalretecParameterSet pPenPara = uiHelper.GetParameterSet(ParameterType.GraphicObject, -1, -1);
            HwordMarkerProxy marker = frame.Marker;
            var selectType = marker.GetSelectionType();
            // Stays 0, so the children are hidden, when the selection is not a chart and the
            // parameter set has no pen/brush type entry.
            int nLineType = 0;

            if (selectType == SelectionType.ST_EXCELCHART)
            {
                nLineType = uiHelper.GetChartPenBrushType();
                // Chart types are remapped before the shared test below: chart type 3 becomes 4,
                // so its children are shown, and chart type 4 or 7 becomes 3, so its children are
                // hidden.
                if (nLineType == 3)
                {
                    nLineType = 4;
                }
                else if (nLineType == 4 ||
                        nLineType == 7)
                {
                    nLineType = 3;
                }
            }
            else if (pPenPara.ItemExist((int)ParameterDef.PName.PENBRUSH_TYPE))
            {
                nLineType = pPenPara.GetInt((int)ParameterDef.PName.PENBRUSH_TYPE);
            }
            if (nLineType == 0 ||
                nLineType == 3)
            {
                foreach (Widget w in linear.Children)
                {
                    w.Visibility = AttrType.Visibility.Hide;
                }
            }
            else
            {
                foreach (Widget w in linear.Children)
                {
                    w.Visibility = AttrType.Visibility.Show;
                }
            }
        }
    }
}
