/*
 * Enables the gradation button unless the current fill gradient type is the shape gradient. It
 * reads the chart's global fill type when a chart area is selected, and the object's back fill
 * type otherwise.
 */
using Talretec.Controls.Widgets;
using HwordAppModule;
using HwordDefine;

namespace Hword.Updater.Shape
{
    class FillGradationButtonUpdater : HwordUpdater
    {
        protected override bool OnIsEnabled()
        {
			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			HwordMarkerProxy markerProxy = frame.Marker;

			SelectionType markerType = markerProxy.GetSelectionType();
			if(markerType == SelectionType.SEL_CHART_AREA)
			{
				return !(FillGradationListUpdater.GetChartSelectedGridentType() == HwordCoreDef.GradientType.GRADIENT_SHAPE);
			}
			else
			{
				return !(FillGradationListUpdater.GetShapeSelectedGridentType() == HwordCoreDef.GradientType.GRADIENT_SHAPE); 
			}
        }
    }
}
