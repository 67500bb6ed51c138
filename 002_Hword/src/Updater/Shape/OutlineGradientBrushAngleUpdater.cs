/*
 * Shows the linear gradient angle of the selected object's outline in a spin box. OnUpdate picks
 * the chart or shape path by selection type. Both paths walk nested parameter sets down to the
 * outline's fill data. When the gradient type value there is 0, the spin shows the stored angle;
 * any other value disables the spin. The shape path marks the spin as don't-care before reading,
 * but the chart path does not.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;


using HwordAppModule;

using Hword.Util;

using HwordDefine;

namespace Hword.Updater.Shape
{
    class OutlineGradientBrushAngleUpdater : HwordUpdater
    {
        /// <summary>
        /// Chart path: descends from the chart source through the chart frame to its line set, and
        /// reads the shade type and start angle from that set.
        /// </summary>
        private void OnChartGradientAngleUpdate(Widget widget, int flag)
        {
            Spin spin = widget as Spin;
            if (spin == null)
            {
                return;
            }
            HwordUIHelper helper = HwordFrame.GetUIHelper();
            if (helper == null)
            {
                return;
            }
            TalretecParameterSetModule.TalretecParameterSet talretecParameterSet = helper.GetParameterSet(ParameterType.PARAMETER_SOURCE_CHART, -1, -1);
            if (talretecParameterSet == null)
                return;

            if (!talretecParameterSet.ItemExist((int)DgnChart.ITEM_CHART_FRAME))
                return;
            
            TalretecParameterSetModule.TalretecParameterSet chartParam = talretecParameterSet.GetItemSet((int)DgnChart.ITEM_CHART_FRAME);
            if (chartParam == null)
                return;
            
            if (!chartParam.ItemExist((int)DgnChart.CHART_FRAME_ITEM_LINE))
                return;
            
            TalretecParameterSetModule.TalretecParameterSet slidrCharGradient = chartParam.GetItemSet((int)DgnChart.CHART_FRAME_ITEM_LINE);
            if (slidrCharGradient == null)
                return;

            // Shade type 0 shows the start angle, defaulting to 0 when the angle item is absent;
            // every other shade type disables the spin.
            int gradientValue = slidrCharGradient.GetInt((int)DgnChartFill.FILL_GRADIENT_SHADE_TYPE);
            if (spin != null && gradientValue == 0)
            {
                float fValue = 0f;
                if (slidrCharGradient.ItemExist((int)DgnChartFill.FILL_GRADIENT_START_ANGLE))
                {
                    fValue = slidrCharGradient.GetFloat((int)DgnChartFill.FILL_GRADIENT_START_ANGLE);
                }
                spin.Value = fValue;
            }
            else
            {
                spin.IsEnabled = false;
            }


            // The three sets are disposed in the order line set, source set, frame set once the
            // spin has been updated.
            if(slidrCharGradient!= null)
            {
                slidrCharGradient.Dispose();
                slidrCharGradient = null;
            }

            if (talretecParameterSet != null)
            {
                talretecParameterSet.Dispose();
                talretecParameterSet = null;
            }

            if(chartParam!= null)
            {
                chartParam.Dispose();
                chartParam = null;
            }
        }

        private void OnShapeGradientAngleUpdate(Widget widget, int flag)
        {
            Spin spin = widget as Spin;
            if (spin == null)
            {
                return;
            }
            // Don't-care is set before any lookup, so every early return below leaves the spin
            // showing no value.
            spin.IsDontCare = true;
            HwordUIHelper helper = HwordFrame.GetUIHelper();
            if (helper == null)
            {
                return;
            }
            TalretecParameterSetModule.TalretecParameterSet outline = helper.GetParameterSet(ParameterType.PARAMETER_SOURCE_SHAPE, -1, -1);
            if (outline == null)
                return;
            
            if (!outline.ItemExist((int)ShapeOutlineItem.ITEM_OUTLINE_FILL))
                return;
            
            TalretecParameterSetModule.TalretecParameterSet outlineFillSet = outline.GetItemSet((int)ShapeOutlineItem.ITEM_OUTLINE_FILL);
            if (outlineFillSet == null)
                return;
            
            if (!outlineFillSet.ItemExist((int)ShapeOutlineItem.OUTLINE_FILL_TYPE))
                return;
            
            int fillType = outlineFillSet.GetInt((int)ShapeOutlineItem.OUTLINE_FILL_TYPE);
            // Fill type 0 shows the angle and re-enables the spin; if the angle item is missing,
            // the method returns with the spin still in don't-care.
            if (fillType == 0)
            {
                //渐变的角度。
                if (!outlineFillSet.ItemExist((int)ShapeBrushItem.BRUSH_ITEM_GRADIENT_LINEAR_ANGLE))
                    return;
                
                float angle = outlineFillSet.GetFloat((int)ShapeBrushItem.BRUSH_ITEM_GRADIENT_LINEAR_ANGLE);
                spin.IsEnabled = true;
                spin.Value = angle;
            }
            else
            {
                // Any other fill type disables the spin, and the sets are then disposed.
                spin.IsEnabled = false;
            }
            outlineFillSet.Dispose();
            outlineFillSet = null;

            outline.Dispose();
            outline = null;
        }

        /// <summary>
        /// Charts go to the chart path; every other selection type is handled as a shape.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy markerProxy = frame.Marker;
            SelectionType type = markerProxy.GetSelectionType();
            if (type == SelectionType.SELECTION_CHART)
            {
                OnChartGradientAngleUpdate(widget, flag);
                return;
            }
           
            OnShapeGradientAngleUpdate(widget, flag);
        }
    }
}
