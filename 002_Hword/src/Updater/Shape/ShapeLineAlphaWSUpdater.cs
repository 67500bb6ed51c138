/*
 * Shows the line transparency of the current selection in a numeric control such as a slider or
 * spin. Chart selections take a nested parameter set from GetParameterSet and scale its stored
 * fraction to a percentage. Other objects ask the UI helper for an integer alpha value and show it
 * as is.
 */
using System;

using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HwordAppModule;
using TalretecParameterSetModule;

namespace Hword.Updater.Shape
{
    class ShapeLineAlphaWSUpdater : HwordUpdater
    {
        /// <summary>
        /// 获取参数指针
        /// </summary>
        /// <returns>参数指针</returns>
        protected virtual TalretecParameterSet GetParameterSet()
        {
            // Walks from the chart set to sub-set 40971 and then to sub-set 40963, returning the
            // innermost one, or null if any level is missing. The intermediate sets are disposed
            // here, so the caller owns and disposes only the returned set.
            HwordUIHelper pUIHelper = HwordFrame.GetUIHelper();
            if (pUIHelper == null) return null;

            TalretecParameterSet set = pUIHelper.GetParameterSet(ParameterType.eParaSetChart, -1, -1);
            if (set == null)
                return null;


            TalretecParameterSet pResult = null;
            if (set.ItemExist(40971))
            {
                TalretecParameterSet pPenBrushSet = set.GetItemSet(40971);
                if (pPenBrushSet != null)
                {
                    if (pPenBrushSet.ItemExist(40963))
                    {
                        pResult = pPenBrushSet.GetItemSet(40963);
                    }
                    pPenBrushSet.Dispose();
                }
            }

            set.Dispose();
            return pResult;
        }

        /// <summary>
        /// 更新回调
        /// </summary>
        /// <param name="widget"></param>
        /// <param name="flag"></param>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;
            ITalretecNumberEditable pNumberEditable = widget as ITalretecNumberEditable;
            if (pNumberEditable == null)
                return;

            HwordUIHelper pUIHelper = HwordFrame.GetUIHelper();
            if (pUIHelper == null) return;

            HwordFrame pFrame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy pMarker = pFrame.Marker;
            SelectionType type = pMarker.GetSelectionType();

            if (type == SelectionType.eSelectionChart)
            {
                TalretecParameterSet pParaSet = GetParameterSet();
                if (pParaSet == null)
                    return;

                float fValue = 0f;
                // A missing item 40961 shows 0; otherwise the fraction becomes a percentage, with
                // 0.3 giving 30.
                if (pParaSet.ItemExist(40961))
                    fValue = pParaSet.GetFloat(40961) * 100;

                pNumberEditable.Value = Convert.ToDouble(fValue);

                pParaSet.Dispose();
                pParaSet = null;
            }
            else
            {
                // No scaling on this path: the helper's integer goes straight into the control.
                int penBrushAlpha = pUIHelper.GetShapeLineAlphaValue();
                pNumberEditable.Value = (double)(penBrushAlpha);
            }
        }
        
    }
}
