/*
 * Builds the gradient stop list for the text fill gradient. It reads from the chart text
 * attributes when a chart area is selected, and from the text attributes otherwise. Each stop
 * takes its position, color and alpha from one element of the brush's color array, and the
 * document color scheme is attached to its color. Both readers also pass the brush set on: the
 * text reader stores it as a workspace property, and the chart reader records it as the recent
 * brush.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using HwordAppModule;
using HwordDefine;
using Hword.Util;
using TalretecParameterSetModule;
using Talretec.Controls.Views;
using System.Windows.Controls;
using System.Windows;

namespace Hword.Updater.Shape
{
    class TextFillGradientBrushUpdater : GradientBaseUpdater
    {
        /// <summary>
        /// Returns null when any set on the way to the color array is missing, or when an array
        /// element or its color set is null. A stop whose color converts to null stays null in the
        /// array.
        /// </summary>
        private GradientStopData[] GetTextGradientBrush()
        {
			HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
			if (uiHelper == null) {
				return null;
			}
			TalretecParameterSet paraSet = uiHelper.GetParameterSet (ParameterType.PARA_TEXT_ATTR, -1, -1);
			if (paraSet == null) {
				return null;
			}
			if (!paraSet.ItemExist (HwordDefine.Default.ParameterName.NAME_TEXT_ATTR_TEXT_FILL_GRADIENT_BRUSH)) {
				return null;
			}
			TalretecParameterSet setTextFillBrush = paraSet.GetItemSet (HwordDefine.Default.ParameterName.NAME_TEXT_ATTR_TEXT_FILL_GRADIENT_BRUSH);
			if (setTextFillBrush == null) {
				return null;
			}
			if (!setTextFillBrush.ItemExist (HwordDefine.Default.ParameterName.NAME_TEXT_GRADIENT_BRUSH_COLORINFO)) {
				return null;
			}
			TalretecParameterArray arrayColor = setTextFillBrush.GetItemArray (HwordDefine.Default.ParameterName.NAME_TEXT_GRADIENT_BRUSH_COLORINFO);
			if (arrayColor == null) {
				return null;
			}
			int colorNumber = arrayColor.GetCount ();
			GradientStopData[] gradientColorInfo = new GradientStopData[colorNumber];
			for (int i = 0; i < colorNumber; ++i) {
				TalretecParameterSet color = arrayColor.GetItemSet (i);
				if (color == null) {
					return null;
				}
				float colorPos = color.GetFloat (HwordDefine.Default.ParameterName.NAME_TEXT_GRADIENT_STOP_POSITION);
				TalretecParameterSet paraSetColor = color.GetItemSet (HwordDefine.Default.ParameterName.NAME_TEXT_GRADIENT_STOP_COLOR);
				if (paraSetColor == null) {
					return null;
				}
				ColorInfo gradient_color = HwordParameterSetUtil.ToColorInfo(paraSetColor);
				// The color scheme is fetched again for each stop and disposed right after
				// conversion.
				TalretecParameterSet paraSetColorScheme = uiHelper.GetParameterSet (ParameterType.PARA_DOCUMENT_COLOR_SCHEME, -1, -1);
				ColorScheme colorScheme = null;
				if (paraSetColorScheme != null) {
					colorScheme = Talretec.Office.Util.ParameterSetUtil.ToColorScheme (paraSetColorScheme);
					paraSetColorScheme.Dispose ();
					paraSetColorScheme = null;
				}
				// The stored alpha is turned into a percentage counted down from 100: 0.25 becomes
				// 100 - 25 = 75.
				double alpha = color.GetFloat (HwordDefine.Default.ParameterName.NAME_TEXT_GRADIENT_STOP_ALPHA);
				alpha = (100.0d - alpha * 100.0d);
				if (gradient_color != null) {
					gradient_color.ColorSchemeRef = colorScheme;
					gradientColorInfo [i] = new GradientStopData (gradient_color, colorPos);
					gradientColorInfo [i].Alpha = (float)alpha;
				}
				paraSetColor.Dispose ();
				paraSetColor = null;
				color.Dispose ();
				color = null;
			}
			// The brush set is stored only after every stop has been read, so an early null return
			// skips storing it.
			HwordApp.Instance.AppProperty.SetProperty (HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_TEXT_FILL_GRADIENT, setTextFillBrush);
			arrayColor.Dispose();
			arrayColor = null;
			paraSet.Dispose();
			paraSet = null;
			return gradientColorInfo;
        }

		/// <summary>
		/// Walks from the global text item to its color info set, then to the gradient brush color
		/// array. Returns null if any of these items is missing.
		/// </summary>
		private GradientStopData[] GetChartTextGradientBrush()
		{
			HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
			if (uiHelper == null)
			{
				return null;
			}
			TalretecParameterSet paraSet = uiHelper.GetParameterSet(ParameterType.PARA_CHART_TEXT_ATTR, -1, -1);
			if (paraSet == null)
			{
				return null;
			}

			if (!paraSet.ItemExist(HwordDefine.Default.ParameterName.NAME_CHART_GLOBAL_TEXT))
			{
				return null;
			}
			TalretecParameterSet setChartTextBrush = paraSet.GetItemSet(HwordDefine.Default.ParameterName.NAME_CHART_GLOBAL_TEXT);
			if (setChartTextBrush == null)
			{
				return null;
			}
			if (!setChartTextBrush.ItemExist(HwordDefine.Default.ParameterName.NAME_CHART_GLOBAL_TEXT_COLOR_INFO))
			{
				return null;
			}

			TalretecParameterSet gradientBrush = setChartTextBrush.GetItemSet(HwordDefine.Default.ParameterName.NAME_CHART_GLOBAL_TEXT_COLOR_INFO);
			if (gradientBrush == null)
			{
				return null;
			}

			if (!gradientBrush.ItemExist(HwordDefine.Default.ParameterName.NAME_CHART_TEXT_GRADIENT_BRUSH_COLORINFO))
			{
				return null;
			}
			TalretecParameterArray arrayColor = gradientBrush.GetItemArray(HwordDefine.Default.ParameterName.NAME_CHART_TEXT_GRADIENT_BRUSH_COLORINFO);
			int colorNumber = arrayColor.GetCount();
			GradientStopData[] gradientColorInfo = new GradientStopData[colorNumber];
			for (int i = 0; i < colorNumber; ++i)
			{
				TalretecParameterSet color = arrayColor.GetItemSet(i);
				float colorPos = color.GetFloat(HwordDefine.Default.ParameterName.NAME_CHART_TEXT_GRADIENT_STOP_POSITION);
				float gradient_stop_alpha = color.GetFloat(HwordDefine.Default.ParameterName.NAME_CHART_TEXT_GRADIENT_STOP_ALPHA);
				// Unlike the text path, the chart alpha is only scaled, so 0.25 becomes 25, not
				// 75.
				gradient_stop_alpha = gradient_stop_alpha * 100f;

				TalretecParameterSet paraSetColor = color.GetItemSet(HwordDefine.Default.ParameterName.NAME_CHART_TEXT_GRADIENT_STOP_COLOR);
				ColorInfo gradient_color = Talretec.Office.Util.ParameterSetUtil.ToColorInfo(paraSetColor);

				TalretecParameterSet paraSetColorScheme = uiHelper.GetParameterSet(ParameterType.PARA_DOCUMENT_COLOR_SCHEME, -1, -1);
				ColorScheme colorScheme = null;
				if (paraSetColorScheme != null)
				{
					colorScheme = Talretec.Office.Util.ParameterSetUtil.ToColorScheme(paraSetColorScheme);
					paraSetColorScheme.Dispose();
					paraSetColorScheme = null;
				}

				if (gradient_color != null)
				{
					gradient_color.ColorSchemeRef = colorScheme;
					gradientColorInfo[i] = new GradientStopData(gradient_color, colorPos);
					gradientColorInfo[i].Alpha = (float)gradient_stop_alpha;
				}
			}
			// Records the chart's global text set as the recent brush once all stops are built.
			uiHelper.SetRecentBrush(setChartTextBrush, true);


			return gradientColorInfo;
		}

        /// <summary>
        /// Returns null without an active frame. Otherwise the selection kind picks the chart
        /// reader or the text reader.
        /// </summary>
        protected override GradientStopData[] GetGradientStopData()
        {
			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			if (frame == null) return null;

			HwordUIHelper uiHelper = frame.FrameProxy.GetUIHelper();
			HwordMarkerProxy markerProxy = frame.Marker;

			SelectionType markerType = markerProxy.GetSelectionType();
			if (markerType == SelectionType.SEL_CHART_AREA)
			{
				return GetChartTextGradientBrush();
			}

			return GetTextGradientBrush();
       }
    }
}
