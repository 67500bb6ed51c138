/*
 * Supplies the fill gradient stops of the current selection to the shared gradient panel.
 * GetGradientStopData checks the selection type: a chart selection is read from the chart fill
 * parameters, and anything else from the shape source parameters. Each reader walks from the outer
 * set to the gradient item and its stops array, and turns every stop into a GradientStopData with
 * an offset, a color tied to the current color scheme, and an alpha. A missing level makes the
 * reader return null, which the base class treats as "disable the panel". On success the shape
 * reader stores the gradient set in an app property, and the chart reader passes the fill set to
 * SetRecentBrush.
 */
using Talretec.Controls.Widgets;
using Talretec.Office.Util;

using HwordAppModule;
using Hword.Util;
using HwordDefine;

namespace Hword.Updater.Shape
{
    class GradientBrushUpdater : GradientBaseUpdater
    {
        /// <summary>
        /// Reads the shape's gradient fill; for the same stored alpha it yields a different alpha
        /// from the chart reader, because this one inverts it.
        /// </summary>
        private GradientStopData[] GetShapeGardientBrush()
        {
            HwordUIHelper helper = HwordFrame.GetUIHelper();

            if (helper == null)

                return null;

            TalretecParameterSetModule.TalretecParameterSet outline = helper.GetParameterSet(ParameterType.PARAMETER_SOURCE_SHAPE, -1, -1);

            if (outline == null)

                return null;

            if (!outline.ItemExist((int)ShapeBrushItem.ITEM_GRADIENT))

                return null;

            TalretecParameterSetModule.TalretecParameterSet gradientFill = outline.GetItemSet((int)ShapeBrushItem.ITEM_GRADIENT);

            if (!gradientFill.ItemExist((int)ShapeBrushItem.GRADIENT_ITEM_GRADIENT_STOPS))

                return null;

            TalretecParameterSetModule.TalretecParameterArray talretecParameterArray = gradientFill.GetItemArray((int)ShapeBrushItem.GRADIENT_ITEM_GRADIENT_STOPS);

            int sizeTalretecParameterArray = talretecParameterArray.GetCount();

            // The array is sized from the stop count up front; a slot whose color conversion
            // returns null is left null.
            GradientStopData[] gradientStopData_Array = new GradientStopData[sizeTalretecParameterArray];

            for (int i = 0; i < talretecParameterArray.GetCount(); ++i)
            {
                TalretecParameterSetModule.TalretecParameterSet talretecParameterSet = talretecParameterArray.GetItemSet(i);
                float offset = talretecParameterSet.GetFloat((int)ShapeBrushItem.GRADIENT_STOPS_ITEM_OFFSET);
                TalretecParameterSetModule.TalretecParameterSet color = talretecParameterSet.GetItemSet((int)ShapeBrushItem.GRADIENT_STOPS_ITEM_COLOR);
                ColorInfo colorInfo = HwordParameterSetUtil.ToColorInfo(color);
                // The color scheme is fetched, converted and disposed again on each stop, and the
                // converted scheme is attached to that stop's color.
                TalretecParameterSetModule.TalretecParameterSet clrScheme = helper.GetParameterSet(ParameterType.PARAMETER_COLOR_SCHEME, -1, -1);
                ColorScheme colorScheme = null;

                if (clrScheme != null)
                {
                    colorScheme = ParameterSetUtil.ToColorScheme(clrScheme);
                    clrScheme.Dispose();
                }

                //半透明

                double alpha = talretecParameterSet.GetFloat((int)ShapeBrushItem.GRADIENT_STOPS_ITEM_ALPHA);

                // The stored value is inverted into a 0–100 figure: 0.25 becomes 100 - 25 = 75.
                alpha = 100 - alpha * 100;

                if (colorInfo != null)
                {
                    colorInfo.ColorSchemeRef = colorScheme;
                    GradientStopData gdStopData = new GradientStopData(colorInfo, offset);
                    gradientStopData_Array[i] = gdStopData;
                    gradientStopData_Array[i].Alpha = (float)alpha;
                }
            }

            // Reached only after every stop was read; the gradient set is recorded under the
            // workspace fill-gradient property.
            HwordApp.Instance.AppProperty.SetProperty(HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_FILL_GRADIENT, gradientFill);

            // Only the outer set is disposed here; gradientFill, just stored in the app property,
            // is not.
            outline.Dispose();
            outline = null;
            
            return gradientStopData_Array;
        }

        /// <summary>
        /// Chart variant of the fill reader: it converts colors with ParameterSetUtil, scales alpha
        /// without inverting it, and maps Light1 scheme colors to Dark1.
        /// </summary>
        private GradientStopData[] GetChartGardientBrush()
        {
            HwordUIHelper helper = HwordFrame.GetUIHelper();

            if (helper == null)

                return null;

            TalretecParameterSetModule.TalretecParameterSet outline = helper.GetParameterSet(ParameterType.PARAMETER_CHART_FILL, -1, -1);

            if (outline == null)

                return null;

            if (!outline.ItemExist((int)DgnChartFill.FILL_GRADIENT))

                return null;

            TalretecParameterSetModule.TalretecParameterSet gradientFill = outline.GetItemSet((int)DgnChartFill.FILL_GRADIENT);

            if (gradientFill == null)

                return null;

            if (!gradientFill.ItemExist((int)DgnChartFill.GRADIENT_ITEM_GRADIENT_STOPS))

                return null;

            TalretecParameterSetModule.TalretecParameterArray talretecParameterArray = gradientFill.GetItemArray((int)DgnChartFill.GRADIENT_ITEM_GRADIENT_STOPS);

            int sizeTalretecParameterArray = talretecParameterArray.GetCount();

            GradientStopData[] gradientStopData_Array = new GradientStopData[sizeTalretecParameterArray];

            for (int i = 0; i < talretecParameterArray.GetCount(); ++i)
            {
                TalretecParameterSetModule.TalretecParameterSet talretecParameterSet = talretecParameterArray.GetItemSet(i);

                float offset = talretecParameterSet.GetFloat((int)DgnChartFill.GRADIENT_STOPS_ITEM_OFFSET);

                // The alpha is scaled directly rather than inverted: 0.25 becomes 25, where the
                // shape reader would give 75.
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
                    // A stop whose color uses the Light1 scheme slot is shown with the Dark1 slot
                    // instead; other styles are left as read.
                    if (colorInfo.ColorSchemeStyle== ColorSchemeStyle.Light1)
                    {
                        colorInfo.ColorSchemeStyle = ColorSchemeStyle.Dark1;
                    }
                    GradientStopData gdStopData = new GradientStopData(colorInfo, offset);
                    gradientStopData_Array[i] = gdStopData;
                    gradientStopData_Array[i].Alpha = alpha;
                }
            }

            // The chart fill set is handed to SetRecentBrush with false; it is not disposed here.
            helper.SetRecentBrush(outline, false);

            return gradientStopData_Array;
        }

        /// <summary>
        /// Returns null when no frame is active, which disables the panel.
        /// </summary>
        protected override GradientStopData[] GetGradientStopData()
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;

            if (frame == null)

                return null;

            HwordUIHelper helper = frame.FrameProxy.GetUIHelper();

            HwordMarkerProxy markerProxy = frame.Marker;

            SelectionType type = markerProxy.GetSelectionType();

            // Only a chart selection takes the chart path; every other selection type is read as a
            // shape.
            if (type == SelectionType.SELECTION_CHART)
            {
                return GetChartGardientBrush();
            }

            return GetShapeGardientBrush();
        }
    }
}
