/*
 * Shows the fill transparency of the current selection in a numeric editor. Chart selections read
 * the alpha from the brush property item set nested in the chart parameter set. Other selections
 * use the UI helper's shape fill alpha value. The overridable GetParameterSet supplies that nested
 * brush set, and OnUpdate disposes it after reading.
 */
using System;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hword.Util;
using HwordAppModule;
using TalretecParameterSetModule;

namespace Hword.Updater.Shape
{
    /// <summary>
    /// 填充透明度Updater
    /// </summary>
    class ShapeFillAlphaWSUpdater : HwordUpdater
    {
        /// <summary>
        /// Returns the brush property item set nested in the chart parameter set. It returns null
        /// when the helper, the chart set or the item is missing.
        /// </summary>
        protected virtual TalretecParameterSet GetParameterSet()
        {
            //获取全局对象
            HwordUIHelper hwordHelper = HwordFrame.GetUIHelper();
            if (hwordHelper == null)
                return null;

            TalretecParameterSet paramset =
                hwordHelper.GetParameterSet(HwordAppModule.ParameterType.Chart, -1, -1);
            if (paramset == null)
                return null;

            try
            {
                if (!paramset.ItemExist((UInt32)ChartPropertyKey.BrushPropertyItemSet))
                    return null;

                return paramset.GetItemSet((UInt32)ChartPropertyKey.BrushPropertyItemSet);
            }
            finally
            {
                // The finally block disposes the outer chart set on every path, including the
                // early null return, so only the returned nested set is left for the caller to
                // dispose.
                paramset.Dispose();
            }
        }

        protected override void OnUpdate(Widget widget, Int32 flag)
        {
            if (widget == null)
                return;

            ITalretecNumberEditable spin = widget as ITalretecNumberEditable;
            if (spin == null)
                return;

            HwordUIHelper hwordHelper = HwordFrame.GetUIHelper();
            if (hwordHelper == null)
                return;

            HwordFrame hwordFrame = HwordFrameManager.Instance.ActiveFrame;
            //获得光标对象
            HwordAppModule.HwordMarkerProxy markerProxy = hwordFrame.Marker;
            HwordAppModule.SelectionType selectType = markerProxy.GetSelectionType();
            if (selectType == HwordAppModule.SelectionType.Chart)
            {
                TalretecParameterSet talretecSet = GetParameterSet();
                if (talretecSet == null)
                    return;

                float alphaValue = 0;//默认值为0

                if (talretecSet.ItemExist((UInt32)BackgroundKey.Alpha))
                {
                    // The stored chart alpha is multiplied by 100 for display, so 0.35 shows as
                    // 35. A missing alpha key shows 0.
                    alphaValue = talretecSet.GetFloat((UInt32)BackgroundKey.Alpha) * 100;
                }
                spin.Value = Convert.ToDouble(alphaValue);
                talretecSet.Dispose();
                talretecSet = null;
            }
            else
            {
                // Non-chart selections take the helper's integer alpha value directly, with no
                // scaling.
                int alphaValue = hwordHelper.GetShapeFillAlphaValue();
                //赋值到控件中
                spin.Value = (System.Double)(alphaValue);
            }
        }
    }
}
