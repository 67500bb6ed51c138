/*
 * Resolves a marker's outline settings from the current frame's shape parameter set. The brush
 * updaters walk from the top-level set through Shape_EX_FillFormat and EX_FillFormat_Line to
 * EX_FillFormat_Line_BrushParamSet and return that brush set, which the caller then owns. The
 * gradient updater also requires a LineBrush_Gradient item. The color list continues through
 * LineBrush_Background to the BackgroundColorSetId sub-set and returns a ColorInfo. Any missing
 * item or null set gives null, and each intermediate set is disposed on every path.
 */
using Talretec.Controls.Widgets;
using Talretec.Office.Util;
using TalretecParameterSetModule;
using Talretec.Foundation.Interface;
using Talretec.Controls.Views;
using HslAppModule;

namespace Hsl.Updater.Shape
{
    /// <summary>
    /// Supplies the solid brush updater with the marker's line brush set.
    /// </summary>
    class MarkerOutlineSolidBrushUpdater : OutlineSolidBrushUpdater
    {
        /// <summary>
        /// Returns null when the frame, UI helper, any set or any item along the walk is missing.
        /// </summary>
        protected override TalretecParameterSet GetParameterSet()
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
            //参数集最顶层参数集不包含填充
            if (!parameterSet.ItemExist((int)AttrID.Shape_EX_FillFormat))
            {
                // This early return disposes parameterSet, like the later exits.
                parameterSet.Dispose();
                parameterSet = null;
                return null;
            }

            // A passing ItemExist check is still followed by a null check on the set that
            // GetItemSet returns.
            TalretecParameterSet shapeEXFillSet = parameterSet.GetItemSet((int)AttrID.Shape_EX_FillFormat);
            if (shapeEXFillSet == null)
            {
                parameterSet.Dispose();
                parameterSet = null;
                return null;
            }

            if (!shapeEXFillSet.ItemExist((int)AttrID.EX_FillFormat_Line))
            {
                // This exit also disposes shapeEXFillSet and parameterSet.
                shapeEXFillSet.Dispose();
                shapeEXFillSet = null;
                parameterSet.Dispose();
                parameterSet = null;
                return null;
            }
            TalretecParameterSet line = shapeEXFillSet.GetItemSet((int)AttrID.EX_FillFormat_Line);

            if (line == null)
            {
                shapeEXFillSet.Dispose();
                shapeEXFillSet = null;
                parameterSet.Dispose();
                parameterSet = null;
                return null;
            }

            if (!line.ItemExist((int)AttrID.EX_FillFormat_Line_BrushParamSet))
            {
                line.Dispose();
                line = null;
                shapeEXFillSet.Dispose();
                shapeEXFillSet = null;
                parameterSet.Dispose();
                parameterSet = null;
                return null;
            }
            // The returned brush set belongs to the caller. The line set itself is disposed on
            // this path.
            TalretecParameterSet lineFillSet = line.GetItemSet((int)AttrID.EX_FillFormat_Line_BrushParamSet);

            line.Dispose();
            line = null;
            shapeEXFillSet.Dispose();
            shapeEXFillSet = null;
            parameterSet.Dispose();
            parameterSet = null;

            return lineFillSet;
        }
    }


    /// <summary>
    /// Finds a marker's current outline color by walking one level deeper than the brush updaters:
    /// into LineBrush_Background and then into the BackgroundColorSetId sub-set.
    /// </summary>
    class MarkerOutlineColorListUpdater : OutlineColorListUpdater
    {
        /// <summary>
        /// Item id of the color sub-set inside the line background set; it has the same value as in
        /// MarkerFillColorListUpdater.
        /// </summary>
        private const int BackgroundColorSetId = 40962;

        /// <summary>
        /// Returns the top-level shape set, or null without a frame or UI helper; the caller must
        /// dispose it.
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
        /// <summary>
        /// Each exit disposes exactly the sets obtained so far, innermost first, so every level
        /// reached adds one Dispose call to that exit.
        /// </summary>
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

            if (!shapeEXFillSet.ItemExist((int)AttrID.EX_FillFormat_Line))
            {
                shapeEXFillSet.Dispose();
                shapeEXFillSet = null;
                parameterSet.Dispose();
                parameterSet = null;
                return null;
            }

            TalretecParameterSet line = shapeEXFillSet.GetItemSet((int)AttrID.EX_FillFormat_Line);

            if (line == null)
            {
                shapeEXFillSet.Dispose();
                shapeEXFillSet = null;
                parameterSet.Dispose();
                parameterSet = null;
                return null;
            }

            if (!line.ItemExist((int)AttrID.EX_FillFormat_Line_BrushParamSet))
            {
                line.Dispose();
                line = null;
                shapeEXFillSet.Dispose();
                shapeEXFillSet = null;
                parameterSet.Dispose();
                parameterSet = null;
                return null;
            }

            // Unlike in the brush updaters, this brush set is null-checked because the method
            // reads further into it.
            TalretecParameterSet lineFillSet = line.GetItemSet((int)AttrID.EX_FillFormat_Line_BrushParamSet);

            if (lineFillSet == null)
            {
                line.Dispose();
                line = null;
                shapeEXFillSet.Dispose();
                shapeEXFillSet = null;
                parameterSet.Dispose();
                parameterSet = null;
                return null;
            }

            if (!lineFillSet.ItemExist((int)AttrID.LineBrush_Background))
            {
                lineFillSet.Dispose();
                lineFillSet = null;
                line.Dispose();
                line = null;
                shapeEXFillSet.Dispose();
                shapeEXFillSet = null;
                parameterSet.Dispose();
                parameterSet = null;
                return null;
            }

            TalretecParameterSet backgroundSet = lineFillSet.GetItemSet((int)AttrID.LineBrush_Background);

            if (backgroundSet == null)
            {
                lineFillSet.Dispose();
                lineFillSet = null;
                line.Dispose();
                line = null;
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
                lineFillSet.Dispose();
                lineFillSet = null;
                line.Dispose();
                line = null;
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
                lineFillSet.Dispose();
                lineFillSet = null;
                line.Dispose();
                line = null;
                shapeEXFillSet.Dispose();
                shapeEXFillSet = null;
                parameterSet.Dispose();
                parameterSet = null;
                return null;
            }


            // The conversion runs before colorSet is disposed, because ToColorInfo reads from it.
            ColorInfo colorInfo = ParameterSetUtil.ToColorInfo(colorSet);

            // All six sets are disposed here, and only the ColorInfo leaves the method.
            colorSet.Dispose();
            colorSet = null;
            backgroundSet.Dispose();
            backgroundSet = null;
            lineFillSet.Dispose();
            lineFillSet = null;
            line.Dispose();
            line = null;
            shapeEXFillSet.Dispose();
            shapeEXFillSet = null;
            parameterSet.Dispose();
            parameterSet = null;

            return colorInfo;
        }
    }

    /// <summary>
    /// Gives the solid brush updater base the same marker line brush set as
    /// MarkerOutlineSolidBrushUpdater, through an identical walk.
    /// </summary>
    class MarkerOutlineColorUpdater : SolidBrushUpdater
    {
        /// <summary>
        /// 获取参数集
        /// </summary>
        /// <returns>参数集</returns>
        protected override TalretecParameterSet GetParameterSet()
        {
            // Returns null when no frame or UI helper is available.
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

            if (!shapeEXFillSet.ItemExist((int)AttrID.EX_FillFormat_Line))
            {
                shapeEXFillSet.Dispose();
                shapeEXFillSet = null;
                parameterSet.Dispose();
                parameterSet = null;
                return null;
            }

            TalretecParameterSet line = shapeEXFillSet.GetItemSet((int)AttrID.EX_FillFormat_Line);

            if (line == null)
            {
                shapeEXFillSet.Dispose();
                shapeEXFillSet = null;
                parameterSet.Dispose();
                parameterSet = null;
                return null;
            }

            if (!line.ItemExist((int)AttrID.EX_FillFormat_Line_BrushParamSet))
            {
                line.Dispose();
                line = null;
                shapeEXFillSet.Dispose();
                shapeEXFillSet = null;
                parameterSet.Dispose();
                parameterSet = null;
                return null;
            }

            // The brush set is returned without a null check, so a null from GetItemSet reaches
            // the caller as null. Otherwise the caller takes ownership, while the three parent
            // sets are disposed here.
            TalretecParameterSet lineFillSet = line.GetItemSet((int)AttrID.EX_FillFormat_Line_BrushParamSet);

            line.Dispose();
            line = null;
            shapeEXFillSet.Dispose();
            shapeEXFillSet = null;
            parameterSet.Dispose();
            parameterSet = null;

            return lineFillSet;
        }
    }

    /// <summary>
    /// Reports which preset or custom line gradient is selected in the marker outline gradient
    /// lists.
    /// </summary>
    class MarkerOutlineGradationListUpdater : FillGradationListUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            // A null id gives -1 before the frame is consulted.
            if (id == null)
            {
                return -1;
            }

            var frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return -1;
            }

            var uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return -1;
            }

            // For PT_Line, GetGradientBrushIndex gives the item in Key and a flag in Value: true
            // maps to group PGI_Preset and false to PGI_Customize.
            var indexInfo = uiHelper.GetGradientBrushIndex(ParameterType.PT_Line);
            int selectedGroupIndex = indexInfo.Value ? PresetGradientIndex.PGI_Preset : PresetGradientIndex.PGI_Customize;
            int selectedItemIndex = indexInfo.Key;
            int currentGroupIndex = OnGetGroupIndex(id);

            // Example: a pair (4, true) gives 4 to the list whose id OnGetGroupIndex maps to
            // PGI_Preset, and -1 to the other lists.
            if (selectedGroupIndex == currentGroupIndex)
            {
                return selectedItemIndex;
            }

            return -1;
        }
    }

    /// <summary>
    /// Hands the outline gradient angle updater the marker line brush set.
    /// </summary>
    class MarkerOutlineGradientBrushAngleUpdater : OutlineGradientBrushAngleUpdater
    {
        /// <summary>
        /// Same walk as the solid brush updater, with the fill-format level held in markerSet. The
        /// brush set that is returned belongs to the caller.
        /// </summary>
        protected override TalretecParameterSet GetParameterSet()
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

            if (!parameterSet.ItemExist((int)AttrID.Shape_EX_FillFormat))
            {
                parameterSet.Dispose();
                parameterSet = null;
                return null;
            }

            TalretecParameterSet markerSet = parameterSet.GetItemSet((int)AttrID.Shape_EX_FillFormat);

            if (markerSet == null)
            {
                parameterSet.Dispose();
                parameterSet = null;
                return null;
            }

            if (!markerSet.ItemExist((int)AttrID.EX_FillFormat_Line))
            {
                markerSet.Dispose();
                markerSet = null;
                parameterSet.Dispose();
                parameterSet = null;
                return null;
            }

            TalretecParameterSet line = markerSet.GetItemSet((int)AttrID.EX_FillFormat_Line);

            if (line == null)
            {
                markerSet.Dispose();
                markerSet = null;
                parameterSet.Dispose();
                parameterSet = null;
                return null;
            }

            if (!line.ItemExist((int)AttrID.EX_FillFormat_Line_BrushParamSet))
            {
                line.Dispose();
                line = null;
                markerSet.Dispose();
                markerSet = null;
                parameterSet.Dispose();
                parameterSet = null;
                return null;
            }

            // The brush set is taken before its three parent sets are disposed, and it is returned
            // without a null check.
            TalretecParameterSet gradientLine = line.GetItemSet((int)AttrID.EX_FillFormat_Line_BrushParamSet);

            line.Dispose();
            line = null;
            markerSet.Dispose();
            markerSet = null;
            parameterSet.Dispose();
            parameterSet = null;


            return gradientLine;
        }
    }

    //线
    class MarkerOutlineGradientBrushUpdater : OutlineGradientBrushUpdater
    {
        /// <summary>
        /// Sets the inherited isTextTab flag when the updater is created.
        /// </summary>
        public MarkerOutlineGradientBrushUpdater()
        {
            this.isTextTab = true;
        }
        /// <summary>
        /// 获取参数集
        /// </summary>
        /// <returns>参数集</returns>
        protected override TalretecParameterSet GetParameterSet()
        {
            // Returns the marker line brush set only when it holds a LineBrush_Gradient item; a
            // brush set without that item yields null.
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

            if (!parameterSet.ItemExist((int)AttrID.Shape_EX_FillFormat))
            {
                parameterSet.Dispose();
                parameterSet = null;
                return null;
            }
            TalretecParameterSet markerSet = parameterSet.GetItemSet((int)AttrID.Shape_EX_FillFormat);

            if (markerSet == null)
            {
                parameterSet.Dispose();
                parameterSet = null;
                return null;
            }

            if (!markerSet.ItemExist((int)AttrID.EX_FillFormat_Line))
            {
                markerSet.Dispose();
                markerSet = null;
                parameterSet.Dispose();
                parameterSet = null;
                return null;
            }

            TalretecParameterSet line = markerSet.GetItemSet((int)AttrID.EX_FillFormat_Line);

            if (line == null)
            {
                markerSet.Dispose();
                markerSet = null;
                parameterSet.Dispose();
                parameterSet = null;
                return null;
            }

            if (!line.ItemExist((int)AttrID.EX_FillFormat_Line_BrushParamSet))
            {
                line.Dispose();
                line = null;
                markerSet.Dispose();
                markerSet = null;
                parameterSet.Dispose();
                parameterSet = null;
                return null;
            }

            TalretecParameterSet gradientLine = line.GetItemSet((int)AttrID.EX_FillFormat_Line_BrushParamSet);

            if (gradientLine == null)
            {
                line.Dispose();
                line = null;
                markerSet.Dispose();
                markerSet = null;
                parameterSet.Dispose();
                parameterSet = null;
                return null;
            }

            // On this exit gradientLine is disposed along with its parents. On success it is
            // returned undisposed for the caller.
            if (!gradientLine.ItemExist((int)AttrID.LineBrush_Gradient))
            {
                gradientLine.Dispose();
                gradientLine = null;
                line.Dispose();
                line = null;
                markerSet.Dispose();
                markerSet = null;
                parameterSet.Dispose();
                parameterSet = null;
                return null;
            }

            // The line, extended fill and shape sets are disposed on this path.
            line.Dispose();
            line = null;
            markerSet.Dispose();
            markerSet = null;
            parameterSet.Dispose();
            parameterSet = null;

            return gradientLine;
        }
    }
}
