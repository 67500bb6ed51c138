/*
 * Supplies the current fill color for a marker's color list by walking the current frame's shape
 * parameter set. The walk goes through Shape_EX_FillFormat, then EX_FillFormat_BrushParamSet, then
 * FillBrush_Background, then the sub-set with id BackgroundColorSetId, which is converted to a
 * ColorInfo. Each level is checked with ItemExist and for null before it is read, and any gap
 * returns null. Every set obtained along the way is disposed on each path, innermost first.
 */
using Talretec.Controls.Widgets;
using Talretec.Office.Util;
using TalretecParameterSetModule;
using HslAppModule;

namespace Hsl.Updater.Shape
{
    class MarkerFillColorListUpdater : FillColorListUpdater
    {
        /// <summary>
        /// Item id of the color sub-set under the background set; MarkerOutlineColorListUpdater
        /// uses the same id for outline colors.
        /// </summary>
        private const int BackgroundColorSetId = 40962;

        /// <summary>
        /// Returns the top-level shape parameter set, or null when there is no current frame or UI
        /// helper; the caller owns the result and must dispose it.
        /// </summary>
        protected TalretecParameterSet GetParameterMarkerSet()
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return null;
            }

            var uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return null;
            }

            return uiHelper.GetParameterSet(ParameterType.PT_Shape, -1, -1);
        }

        protected override ColorInfo OnGetColorInfo()
        {
            var parameterSet = GetParameterMarkerSet();

            if (parameterSet == null)
            {
                return null;
            }
            //参数集最顶层参数集不包含填充
            if (!parameterSet.ItemExist((int)AttrID.Shape_EX_FillFormat))
            {
                parameterSet.Dispose();
                parameterSet = null;
                return null;
            }

            var shapeEXFillSet = parameterSet.GetItemSet((int)AttrID.Shape_EX_FillFormat);

            if (shapeEXFillSet == null)
            {
                parameterSet.Dispose();
                parameterSet = null;
                return null;
            }

            if (!shapeEXFillSet.ItemExist((int)AttrID.EX_FillFormat_BrushParamSet))
            {
                shapeEXFillSet.Dispose();
                shapeEXFillSet = null;
                parameterSet.Dispose();
                parameterSet = null;
                return null;
            }

            TalretecParameterSet fillBrushSet = shapeEXFillSet.GetItemSet((int)AttrID.EX_FillFormat_BrushParamSet);

            if (fillBrushSet == null)
            {
                shapeEXFillSet.Dispose();
                shapeEXFillSet = null;
                parameterSet.Dispose();
                parameterSet = null;
                return null;
            }

            if(!fillBrushSet.ItemExist((int)AttrID.FillBrush_Background))
            {
                fillBrushSet.Dispose();
                fillBrushSet = null;
                shapeEXFillSet.Dispose();
                shapeEXFillSet = null;
                parameterSet.Dispose();
                parameterSet = null;
                return null;
            }

            TalretecParameterSet backgroundSet = fillBrushSet.GetItemSet((int)AttrID.FillBrush_Background);

            if (backgroundSet == null)
            {
                fillBrushSet.Dispose();
                fillBrushSet = null;
                shapeEXFillSet.Dispose();
                shapeEXFillSet = null;
                parameterSet.Dispose();
                parameterSet = null;
                return null;
            }

            if (!backgroundSet.ItemExist(BackgroundColorSetId))
            {
                backgroundSet.Dispose();
                backgroundSet = null;
                fillBrushSet.Dispose();
                fillBrushSet = null;
                shapeEXFillSet.Dispose();
                shapeEXFillSet = null;
                parameterSet.Dispose();
                parameterSet = null;
                return null;
            }

            TalretecParameterSet colorSet = backgroundSet.GetItemSet(BackgroundColorSetId);

            if (colorSet == null)
            {
                backgroundSet.Dispose();
                backgroundSet = null;
                fillBrushSet.Dispose();
                fillBrushSet = null;
                shapeEXFillSet.Dispose();
                shapeEXFillSet = null;
                parameterSet.Dispose();
                parameterSet = null;
                return null;
            }


            // The conversion runs before colorSet is disposed, because ToColorInfo reads from that
            // set.
            ColorInfo colorInfo = ParameterSetUtil.ToColorInfo(colorSet);

            // Sets are disposed in the reverse of the order in which they were obtained.
            colorSet.Dispose();
            colorSet = null;

            backgroundSet.Dispose();
            backgroundSet = null;
            fillBrushSet.Dispose();
            fillBrushSet = null;
            shapeEXFillSet.Dispose();
            shapeEXFillSet = null;
            parameterSet.Dispose();
            parameterSet = null;

            return colorInfo;
        }
    }
}
