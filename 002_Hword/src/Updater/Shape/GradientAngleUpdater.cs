/*
 * Shows the gradient angle of the current selection in a Spin control. OnUpdate asks the active
 * frame's marker for the selection type. Chart selections are read from the chart fill gradient
 * parameter set, and all other selections from the fill format nested in the state parameter set.
 * In both paths the angle is shown only for a linear gradient, and other gradient types disable
 * the spin. Each path disposes the nested set and then the outer set it fetched once the control
 * has been set.
 */
using System;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hword.Util;
using HwordAppModule;
using TalretecParameterSetModule;

namespace Hword.Updater.Shape
{
    class GradientAngleUpdater : HwordUpdater
    {
        /// <summary>
        /// Reads the gradient item set nested under FillGradient.Key. A missing set or key ends the
        /// update and leaves the spin unchanged.
        /// </summary>
        private void OnChartGradientAngleUpdate(Widget widget, Int32 flag)
        {
            Spin spin = widget as Spin;
            if (spin == null)
                return;

            HwordUIHelper hwordHelper = HwordFrame.GetUIHelper();
            if (hwordHelper == null)
                return;

            TalretecParameterSet paramItemset = hwordHelper.GetParameterSet(ParameterType.ChartFillGradient, -1, -1);
            if(paramItemset == null)
                return;

            if(false == paramItemset.ItemExist((UInt32)FillGradient.Key))
                return;

            TalretecParameterSet gradientParamItemset = paramItemset.GetItemSet((UInt32)FillGradient.Key);
            if(gradientParamItemset == null)
                return;
            Int32 gradType = gradientParamItemset.GetInt((UInt32)FillGradient.Type);
            if(spin !=null && gradType == (int)GradType.Line)
            {
                // A linear gradient with no stored angle shows 0.
                float angle = 0f;
                if(gradientParamItemset.ItemExist((UInt32)FillGradient.Angle))
                {
                    angle = gradientParamItemset.GetFloat((UInt32)FillGradient.Angle);
                }
                spin.Value = (System.Double)(angle);
            }
            else
            {
                // A non-linear chart gradient disables the spin and leaves its value as it was.
                spin.IsEnabled = false;
            }			
			
            gradientParamItemset.Dispose();
            gradientParamItemset = null;

            paramItemset.Dispose();
            paramItemset = null;
        }

        private void OnShapeGradientAngleUpdate(Widget widget, Int32 flag)
        {
            Spin spin = widget as Spin;
            if (spin == null)
                return;
			// The spin is marked don't-care before any lookup, so every early return below leaves
			// it in that state.
			spin.IsDontCare = true;

            HwordUIHelper hwordHelper = HwordFrame.GetUIHelper();
            if (hwordHelper == null)
                return;

            // The fill format sits under ShapeCommonFormat.FillFormat in the state set, and the
            // angle is stored under FillFormatItem.Value. A missing type or value key returns
            // without touching the spin's enabled state.
            TalretecParameterSet paramItemset = hwordHelper.GetParameterSet(ParameterType.State, -1, -1);
            if(false == paramItemset.ItemExist((UInt32)ShapeCommonFormat.FillFormat))
                return;

            TalretecParameterSet gradientParamItemset = paramItemset.GetItemSet((UInt32)ShapeCommonFormat.FillFormat);
            if(false == gradientParamItemset.ItemExist((UInt32)FillFormat.Type))
                return;
            Int32 gradType = gradientParamItemset.GetInt((UInt32)FillFormat.Type);
            if(gradType == (int)GradType.Line)
            {
                if(false == gradientParamItemset.ItemExist((UInt32)FillFormatItem.Value))
                    return;
                float angle = gradientParamItemset.GetFloat((UInt32)FillFormatItem.Value);
                // A linear shape gradient re-enables the spin before its angle is shown.
                spin.IsEnabled = true;
                spin.Value = (System.Double)(angle);
            }
            else
            {
                spin.IsEnabled = false;
            }

            gradientParamItemset.Dispose();
            gradientParamItemset = null;

            paramItemset.Dispose();
            paramItemset = null;
        }
        protected override void OnUpdate(Widget widget, Int32 flag)
        {
            HwordFrame hwordFrame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy markerProxy = hwordFrame.Marker;

            HwordAppModule.SelectionType selectType = markerProxy.GetSelectionType();
            // Chart selections go to the chart reader and return. Every other selection type goes
            // to the shape reader.
            if (selectType == HwordAppModule.SelectionType.Chart)
            {
                OnChartGradientAngleUpdate(widget, flag);
                return;
            }
            OnShapeGradientAngleUpdate(widget, flag);
        }
    }
}
