/*
 * Supplies the outline gradient stops of the current selection to the shared gradient panel.
 * GetGradientStopData routes a chart selection to the chart reader and everything else to the
 * shape reader. The shape reader takes the outline fill item of the shape source; the chart reader
 * takes the line set under the chart frame. Both convert every stop into a GradientStopData with
 * an offset, a scheme-bound color and an alpha. On success the shape reader records the outline
 * fill set in the workspace line-gradient property, and the chart reader passes the chart frame
 * set to SetRecentBrush with true. Any missing level returns null, which disables the panel.
 */
using Talretec.Controls.Widgets;
using Talretec.Office.Util; 

using HwordAppModule;
using Hword.Util;

using HwordDefine;

namespace Hword.Updater.Shape
{
    class OutlineGradientBrushUpdater : GradientBaseUpdater
    {
        /// <summary>
        /// Unlike the fill reader, this one abandons the whole array and returns null as soon as
        /// one stop set or its color set is null.
        /// </summary>
        private GradientStopData[] GetShapeOutlineGardientBrush()
        {
            HwordUIHelper helper = HwordFrame.GetUIHelper();
            if (helper == null)
            {
                return null;
            }

            TalretecParameterSetModule.TalretecParameterSet outline = helper.GetParameterSet(ParameterType.PARAMETER_SOURCE_SHAPE, -1, -1);
            if (outline == null)
            {
                return null;
            }
            if (!outline.ItemExist((int)ShapeOutlineItem.ITEM_OUTLINE_FILL))
            {
                return null;
            }

            TalretecParameterSetModule.TalretecParameterSet outlineFill = outline.GetItemSet((int)ShapeOutlineItem.ITEM_OUTLINE_FILL);
            if (outlineFill == null)
            {
                return null;
            }
            if (!outlineFill.ItemExist((int)ShapeBrushItem.GRADIENT_ITEM_GRADIENT_STOPS))
            {
                return null;
            }

            TalretecParameterSetModule.TalretecParameterArray talretecParameterArray = outlineFill.GetItemArray((int)ShapeBrushItem.GRADIENT_ITEM_GRADIENT_STOPS);
            int gradArraySize = talretecParameterArray.GetCount();
            GradientStopData[] gradientStopArray = new GradientStopData[gradArraySize];

            for (int i = 0; i < talretecParameterArray.GetCount(); ++i)
            {
                TalretecParameterSetModule.TalretecParameterSet talretecParameterSet = talretecParameterArray.GetItemSet(i);
                // A single null stop set makes the panel disable itself, since the base class sees
                // null.
                if (talretecParameterSet == null)
                {
                    return null;
                }

                float offset = talretecParameterSet.GetFloat((int)ShapeBrushItem.GRADIENT_STOPS_ITEM_OFFSET);
                TalretecParameterSetModule.TalretecParameterSet color = talretecParameterSet.GetItemSet((int)ShapeBrushItem.GRADIENT_STOPS_ITEM_COLOR);
                if (color == null)
                {
                    return null;
                }

                // Shape colors go through HwordParameterSetUtil, while the chart reader uses
                // ParameterSetUtil.
                ColorInfo colorInfo = HwordParameterSetUtil.ToColorInfo(color);
                TalretecParameterSetModule.TalretecParameterSet clrScheme = helper.GetParameterSet(ParameterType.PARAMETER_COLOR_SCHEME, -1, -1);
                ColorScheme colorScheme = null;

                if (clrScheme != null)
                {
                    colorScheme = ParameterSetUtil.ToColorScheme(clrScheme);
                    clrScheme.Dispose();
                }

                //半透明
                double alpha = talretecParameterSet.GetFloat((int)ShapeBrushItem.GRADIENT_STOPS_ITEM_ALPHA);
                // The stored alpha is inverted into a 0–100 figure: 0.3 becomes 100 - 30 = 70.
                alpha = 100 - alpha * 100;
                if (colorInfo != null)
                {
                    colorInfo.ColorSchemeRef = colorScheme;
                    GradientStopData gdStopData = new GradientStopData(colorInfo, offset);
                    gradientStopArray[i] = gdStopData;
                    gradientStopArray[i].Alpha = (float)alpha;
                }
                // The color and stop sets are disposed per iteration, after the ColorInfo was
                // built from them.
                color.Dispose();
                color = null;

                talretecParameterSet.Dispose();
                talretecParameterSet = null;
            }

            // After all stops are read, outlineFill is recorded under the workspace line-gradient
            // property; the stops array is disposed, but outline and outlineFill are not disposed
            // here.
            HwordApp.Instance.AppProperty.SetProperty(HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_LINE_GRADIENT, outlineFill);

            talretecParameterArray.Dispose();
            talretecParameterArray = null;

            return gradientStopArray;
        }

        /// <summary>
        /// Chart variant: the stop array sits under the chart frame's line set, alpha is scaled
        /// without inversion, and Light1 colors are handled by changing the scheme rather than the
        /// color style.
        /// </summary>
        private GradientStopData[] GetChartOutlineGardientBrush()
        {
            HwordUIHelper helper = HwordFrame.GetUIHelper();
            if (helper == null)
            {
                return null;
            }
            TalretecParameterSetModule.TalretecParameterSet outline = helper.GetParameterSet(ParameterType.PARAMETER_SOURCE_CHART, -1, -1);
            if (outline == null)
            {
                return null;
            }
            if (!outline.ItemExist((int)DgnChart.ITEM_CHART_FRAME))
            {
                return null;
            }
            TalretecParameterSetModule.TalretecParameterSet chartFrame = outline.GetItemSet((int)DgnChart.ITEM_CHART_FRAME);
            if (chartFrame == null)
            {
                return null;
            }
            if (!chartFrame.ItemExist((int)DgnChart.CHART_FRAME_ITEM_LINE))
            {
                return null;
            }

            TalretecParameterSetModule.TalretecParameterSet outlineFill = chartFrame.GetItemSet((int)DgnChart.CHART_FRAME_ITEM_LINE);
            if (outlineFill == null)
            {
                return null;
            }
            if (!outlineFill.ItemExist((int)DgnChartFill.GRADIENT_ITEM_GRADIENT_STOPS))
            {
                return null;
            }

            TalretecParameterSetModule.TalretecParameterArray talretecParameterArray = outlineFill.GetItemArray((int)DgnChartFill.GRADIENT_ITEM_GRADIENT_STOPS);
            int gradArraySize = talretecParameterArray.GetCount();
            GradientStopData[] gradientStopArray = new GradientStopData[gradArraySize];

            for (int i = 0; i < talretecParameterArray.GetCount(); ++i)
            {
                TalretecParameterSetModule.TalretecParameterSet talretecParameterSet = talretecParameterArray.GetItemSet(i);
                float offset = talretecParameterSet.GetFloat((int)DgnChartFill.GRADIENT_STOPS_ITEM_OFFSET);
                // Scaled directly, so 0.3 becomes 30, where the shape reader would give 70.
                float alpha = talretecParameterSet.GetFloat((int)DgnChartFill.GRADIENT_STOPS_ITEM_ALPHA) * 100;
                TalretecParameterSetModule.TalretecParameterSet color = talretecParameterSet.GetItemSet((int)DgnChartFill.GRADIENT_STOPS_ITEM_COLOR);
                ColorInfo colorInfo = ParameterSetUtil.ToColorInfo(color);
                TalretecParameterSetModule.TalretecParameterSet clrScheme = helper.GetParameterSet(ParameterType.PARAMETER_COLOR_SCHEME, -1, -1);
                ColorScheme colorScheme = null;

                if (clrScheme != null)
                {
                    colorScheme = ParameterSetUtil.ToColorScheme(clrScheme);
                    clrScheme.Dispose();
                }

                if (colorInfo != null)
                {
                    colorInfo.ColorSchemeRef = colorScheme;
                    // For a Light1 color, the Light1 slot of the color's attached scheme is set to
                    // white; the color keeps its Light1 style, whereas the fill reader switches
                    // the style to Dark1.
                    if (colorInfo.ColorSchemeStyle == ColorSchemeStyle.Light1)
                    {
                        colorInfo.ColorSchemeRef.SetAt(ColorSchemeStyle.Light1, System.Windows.Media.Colors.White);
                    }
                    GradientStopData gdStopData = new GradientStopData(colorInfo, offset);
                    gradientStopArray[i] = gdStopData;
                    gradientStopArray[i].Alpha = alpha;
                }
            }

            // The chart frame set, not the line set, is passed to SetRecentBrush, with true where
            // the fill reader passes false.
            helper.SetRecentBrush(chartFrame, true);

            // Only the chart source set is disposed; the frame and line sets are left as they are.
            outline.Dispose();
            outline = null;

            return gradientStopArray;
        }

        /// <summary>
        /// Returns null without an active frame; otherwise the selection type picks the reader.
        /// </summary>
        protected override GradientStopData[] GetGradientStopData()
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return null;
            }
            HwordUIHelper helper = frame.FrameProxy.GetUIHelper();
            HwordMarkerProxy markerProxy = frame.Marker;
            SelectionType type = markerProxy.GetSelectionType();

            if (type == SelectionType.SELECTION_CHART)
            {
                return GetChartOutlineGardientBrush();
            }

            return GetShapeOutlineGardientBrush();
        }
    }
}
