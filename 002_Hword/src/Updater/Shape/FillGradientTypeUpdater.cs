/*
 * Checks the gradient type button whose id matches the gradient type now in effect. It uses the
 * chart fill type when a chart area is selected and the object back fill type otherwise.
 */
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Hword.Util;
using HwordAppModule;
using HwordDefine;
using Button = Talretec.Controls.Widgets.Button;

namespace Hword.Updater.Shape
{
	class FillGradientTypeUpdater : HwordUpdater
	{
		/// <summary>
		/// Unknown ids and an UNDEFINED type both give false, so no button is checked when the type
		/// cannot be read.
		/// </summary>
		private bool GetCheck(string widgetId, HwordCoreDef.GradientType gradientType)
		{
			switch (widgetId)
			{
				case "IDC_Gradient_Linear":
					return gradientType == HwordCoreDef.GradientType.GRADIENT_LINEAR;
				case "IDC_Gradient_Radar":
					return gradientType == HwordCoreDef.GradientType.GRADIENT_CIRCLE;
				case "IDC_Gradient_Square":
					return gradientType == HwordCoreDef.GradientType.GRADIENT_RECTANGLE;
				case "IDC_Gradient_Path":
					return gradientType == HwordCoreDef.GradientType.GRADIENT_SHAPE;
				default:
					return false;
			}
		}

        protected override void OnUpdate(Widget widget, int flag)
        {
			Button button = widget as Button;
			if (button == null)
				return;
			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			HwordMarkerProxy markerProxy = frame.Marker;
			SelectionType markerType = markerProxy.GetSelectionType();
			HwordCoreDef.GradientType gradientType = HwordCoreDef.GradientType.UNDEFINED;
			if (markerType == SelectionType.SEL_CHART_AREA) {
				gradientType = FillGradationListUpdater.GetChartSelectedGridentType ();
			} else {
				gradientType = FillGradationListUpdater.GetShapeSelectedGridentType (); 
			}

                // The check state is written on every update, so a button checked for an earlier
                // type is unchecked again.
                button.IsChecked = GetCheck((widget as Talretec.Controls.Views.View).Id, gradientType);
        }
    }
}
