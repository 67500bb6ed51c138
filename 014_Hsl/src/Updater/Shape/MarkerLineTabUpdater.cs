/*
 * Reads a marker's line settings from the current frame's shape parameter set for the line tab.
 * GetParameterSet returns the EX_FillFormat_Line set found under Shape_EX_FillFormat.
 * GetPenBrushType reads LineBrush_Type from that set's brush sub-set, or falls back to checking
 * the top-level shape set. Every set taken along the way is disposed before returning, except the
 * line set that GetParameterSet hands to its callers.
 */
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using HslAppModule;

namespace Hsl.Updater.Shape
{
    class MarkerLineTabUpdater : LineTabUpdater
    {
        protected TalretecParameterSet GetParameterSet()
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

            TalretecParameterSet parameterSet = uiHelper.GetParameterSet(ParameterType.PT_Shape, -1, -1);

            if (parameterSet == null)
            {
                return null;
            }

            // lineSet stays null unless both items exist; the caller owns a non-null result and
            // must dispose it.
            TalretecParameterSet lineSet = null;
            if (parameterSet.ItemExist((int)AttrID.Shape_EX_FillFormat))
            {
                TalretecParameterSet markerSet = parameterSet.GetItemSet((int)AttrID.Shape_EX_FillFormat);

                if (markerSet.ItemExist((int)AttrID.EX_FillFormat_Line))
                {
                    lineSet = markerSet.GetItemSet((int)AttrID.EX_FillFormat_Line);
                }

                markerSet.Dispose();
            }

            parameterSet.Dispose();
            return lineSet;
        }

        protected override int GetPenBrushType()
        {
            // -1 is returned whenever the type cannot be read.
            int result = -1;

            TalretecParameterSet lineSet = GetParameterSet();
            if (lineSet == null)
            {
                // Without a line set, a shape whose Shape_ImgDrawManager item equals 1 reports
                // type 3; any other case reports -1.
                HslFrame frame = HslApp.Instance.Current;
                if (frame == null)
                    return result;
                HslUIHelper uiHelper = frame.GetUIHelper();
                if (uiHelper == null)
                    return result;

                TalretecParameterSet speCialSet = uiHelper.GetParameterSet(ParameterType.PT_Shape, -1, -1);

                if (speCialSet == null)
                {
                    return result;
                }

                if ((speCialSet.ItemExist((int)AttrID.Shape_ImgDrawManager) && speCialSet.GetInt((int)AttrID.Shape_ImgDrawManager) == 1))
                {
                    speCialSet.Dispose();
                    speCialSet = null;
                    return 3;
                }

                speCialSet.Dispose();
                return result;
            }

            if (!lineSet.ItemExist((int)AttrID.EX_FillFormat_Line_BrushParamSet))
            {
                lineSet.Dispose();
                lineSet = null;
                return result;
            }

            TalretecParameterSet lineFillSet = lineSet.GetItemSet((int)AttrID.EX_FillFormat_Line_BrushParamSet);
            if (lineFillSet == null)
            {
                lineSet.Dispose();
                lineSet = null;
                return result;
            }

            if (!lineFillSet.ItemExist((int)AttrID.LineBrush_Type))
            {
                lineFillSet.Dispose();
                lineFillSet = null;
                lineSet.Dispose();
                lineSet = null;
                return result;
            }

            result = lineFillSet.GetInt((int)AttrID.LineBrush_Type);

            // Start and end triangle values are swapped before returning: a stored
            // PenBrushType_StartTriangle comes back as PenBrushType_EndTriangle and the reverse.
            // All other types pass through unchanged.
            if (result == PenBrushType.PenBrushType_StartTriangle)
            {
                result = PenBrushType.PenBrushType_EndTriangle;
            }
            else if (result == PenBrushType.PenBrushType_EndTriangle)
            {
                result = PenBrushType.PenBrushType_StartTriangle;
            }

            // Both sets are disposed only after the value has been read from them.
            lineFillSet.Dispose();
            lineFillSet = null;
            lineSet.Dispose();
            lineSet = null;

            return result;
        }
    }
}
