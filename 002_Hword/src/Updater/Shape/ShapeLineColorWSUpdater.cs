/*
 * Points the line colour button at the pen brush parameters of the current selection.
 * GetParameterType chooses the chart pen brush set for chart selections and the plain pen brush
 * set otherwise. The constructor's base argument is the non-chart choice.
 */
using HwordAppModule;

namespace Hword.Updater.Shape
{
    class ShapeLineColorWSUpdater : HwordColorButtonWSUpdater
    {
        public ShapeLineColorWSUpdater() :
            base(ParameterType.eParaSetPenBrush)
        {
        }
        protected override ParameterType GetParameterType()
        {
            HwordFrame pFrame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy pMarker = pFrame.Marker;
            SelectionType type = pMarker.GetSelectionType();

            if (type == SelectionType.eSelectionChart)
            {
                return ParameterType.eParaSetChartPenBrush;
            }
            else
            {
                return ParameterType.eParaSetPenBrush;
            }            
        }
        
    }
}
