/*
 * Converts between ruler numbers, layout (logical) units and on-screen positions, using the app's
 * current DPI. One ruler step is 0.25 cm. The screen conversions also apply the zoom factor and
 * the DIP/pixel adjustment.
 */
using System;
using Talretec.Controls;
namespace Hsl.Ruler
{
    class HslRulerUtil
    {
        /// <summary>
        /// Together with the 0.1 factor below, this makes one ruler step 2.5 × 0.1 = 0.25 cm, so
        /// ruler value 4 means 1 cm.
        /// </summary>
        static private double TABSPACEINTERVAL = 2.5;

        #region 标尺数字和长度转换

        ///<summary>
        ///把标尺上的数值转换为布局单位
        ///</summary>
        ///<param name="nValue">标尺数值</param>
        ///<param name="isWidth">水平或者垂直方向</param>
        ///<returns>布局单位</returns>
        static public int IntervalToLogical(double nValue, bool isWidth = true)
        {
            double dTabSpaceInt = Talretec.Office.Util.UnitConverter.CmToLogical(CoordinateUtil.PixelToDip(TABSPACEINTERVAL * nValue * 0.1, isWidth), HslApp.Instance.AppUnit.Dpi);
            // The cast truncates toward zero, so any fractional logical unit is dropped.
            return (int)(dTabSpaceInt);
        }

        ///<summary>
        ///把布局单位转换为标尺上的数值
        ///</summary>
        ///<param name="logicalValue">布局单位</param>
        ///<returns>标尺数值</returns>
        static public double LogicalToInterval(double logicalValue)
        {
            // Dividing centimetres by 0.25 gives the ruler value, so 1 cm gives 4. The input is
            // narrowed to float first.
            return Talretec.Office.Util.UnitConverter.LogicalToCm(Convert.ToSingle(logicalValue), HslApp.Instance.AppUnit.Dpi) / TABSPACEINTERVAL / 0.1;
        }
        #endregion 标尺数字和长度转换

        /// <summary>
        /// 将逻辑值转换为屏幕的坐标值
        /// </summary>
        static public double IntervalToDevice(double interval, double zoom, bool isWidth = true)
        {
            // Ruler value goes to centimetres, then logical units, then render units. It is then
            // scaled by zoom, adjusted from pixels to DIPs and rounded to a whole number.
            return Math.Round(CoordinateUtil.PixelToDip(Talretec.Office.Util.UnitConverter.LogicalToRender(Talretec.Office.Util.UnitConverter.CmToLogical(interval * TABSPACEINTERVAL * 0.1, HslApp.Instance.AppUnit.Dpi), HslApp.Instance.AppUnit.Dpi) * (float)zoom, isWidth));
        }

        /// <summary>
        /// 将屏幕坐标值转换为标尺逻辑值
        /// </summary>
        static public double DeviceToInterval(double position, double zoom, bool isWidth = true)
        {
            // The DIP position is turned into pixels and truncated to int before the zoom-aware
            // conversion, so sub-pixel precision is lost.
            int logicalPos = Hsl.Util.HslRenderConverter.DeviceToLogical((int)CoordinateUtil.DipToPixel(position, isWidth), HslApp.Instance.AppUnit.Dpi, zoom);
            return LogicalToInterval(logicalPos);
        }
    }
}
