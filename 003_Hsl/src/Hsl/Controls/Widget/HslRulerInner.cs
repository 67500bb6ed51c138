/*
 * Draws a horizontal ruler's ticks and numbers on a Canvas, using a DrawingGroup that is refilled
 * on every OnRender. RenderMarker reads the ruler view model from DataContext, places the zero
 * label and picks one tick spacing and label step from the page size. It then calls DrawMarker
 * once for each direction from the zero line. DrawMarker alternates short and long ticks and puts
 * a number on every fourth step. After Dispose, Render draws nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Lannelia.Controls.ViewModel;
using Lannelia.Controls.Widget;
using Talretec.Controls;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// Horizontal ruler canvas, the counterpart of LanneliaVerticalRulerInner: marks and numbers
    /// are drawn into a retained DrawingGroup, rebuilt on every render from the
    /// LanneliaRulerViewModel in DataContext, to the right and to the left of the zero line.
    /// </summary>
    public class HslRulerInner : Canvas, IDisposable
    {
        /// <summary>
        /// Retained drawing that OnRender draws; Render replaces its content each time.
        /// </summary>
        private DrawingGroup m_DrawingGroup = new DrawingGroup();
        private readonly double m_FontSize = 9;
        /// <summary>
        /// A number is drawn on every fourth step, at i = 4, 8, 12 and so on, instead of a long
        /// tick.
        /// </summary>
        private readonly int m_DrawNumberCount = 4;
        /// <summary>
        /// Key and Value are the start and end Y of a tick: long ticks run 2 to 11, short ticks 4
        /// to 9.
        /// </summary>
        private readonly KeyValuePair<int, int> m_BigMarkerSize = new KeyValuePair<int, int>(2, 11);
        private readonly KeyValuePair<int, int> m_SmallMarkerSize = new KeyValuePair<int, int>(4, 9);
        private bool disposed = false;

        public HslRulerInner()
        {
            // Aliased edges and text keep the one-pixel ticks and small digits sharp, with no blur
            // between pixels.
            SetValue(RenderOptions.EdgeModeProperty, EdgeMode.Aliased);
            VisualTextRenderingMode = TextRenderingMode.Aliased;
        }

        public void Dispose()
        {
            if (!disposed)
            {
                m_DrawingGroup = null;
                disposed = true;
            }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            Render();
            drawingContext.DrawDrawing(m_DrawingGroup);
        }

        public void Render()
        {
            if (m_DrawingGroup == null)
                return;
            // Open discards the group's earlier content, so each render rebuilds every tick
            // instead of adding to old ones; Close commits the new drawing.
            DrawingContext drawingContext = m_DrawingGroup.Open();
            RenderMarker(drawingContext);
            drawingContext.Close();
        }

        /// <summary>
        /// Picks the finest tick spacing whose step is still wide enough for the text, as the
        /// vertical ruler does, then draws to the right and to the left of the zero line.
        /// </summary>
        private void RenderMarker(DrawingContext drawingContext)
        {
            var rulerViewModel = this.DataContext as LanneliaRulerViewModel;
            if (rulerViewModel == null)
                return;

            double zeroPosition = rulerViewModel.ZeroPosition;
            bool needDrawBegin = true;
            // In indent-editing mode the zero line moves to the object's zero; a negative value is
            // clamped to the left edge and the zero label is then skipped.
            if (rulerViewModel.EditIndentSpace)
            {
                zeroPosition = rulerViewModel.ObjectZeroPosition;
                if (zeroPosition < 0)
                {
                    zeroPosition = 0;
                    needDrawBegin = false;
                }
            }
            if (needDrawBegin)
            {
                drawingContext.DrawText(MakeDrawingText(0), new Point(zeroPosition, 0));
            }

            // totalMarkerCount scales PageSizeX by a pixel factor; halving it gives nTwoCm. A
            // value of zero or less ends rendering before PageSize is divided by it.
            int totalMarkerCount = (int)(rulerViewModel.PageSizeX * CoordinateUtil.DipToPixel(0.212, true));
            int nTwoCm = totalMarkerCount / 2;
            if (nTwoCm <= 0)
                return;
            double sizeTwoCm = rulerViewModel.PageSize / nTwoCm;
            int nOneCm = nTwoCm / 2 - 2;
            double sizeOneCm = sizeTwoCm * 2;
            int nFiveMm = nOneCm / 4 - 2;
            double sizeFiveMm = rulerViewModel.PageSize / (nFiveMm * 2);
            int nOneMm = nFiveMm / 2;
            double sizeOneMm = sizeFiveMm * 2;

            // With font size 9 the thresholds are minSize 6.5, half 3.25 and quarter 1.625.
            double minSize = m_FontSize / 2 + 2;
            double halfMinSize = minSize / 2;
            double quarterMinSize = halfMinSize / 2;

            // The skin entry must be a Brush for the cast to work; the thickness is reset to one
            // device pixel whatever the DPI.
            Pen drawPen = new Pen((Brush)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Ruler.Graduation"], 1);
            drawPen.Thickness = CoordinateUtil.PixelToDip(1, true);

            int markerCount;
            double markerSize;
            int markerType;
            // The spacing is chosen from sizeTwoCm: 6.5 or more gives type 1; over 3.25 and under
            // 6.5 gives type 2 with doubled spacing; over 1.625 up to 3.25 gives type 5; 1.625 or
            // less gives type 10. For example, sizeTwoCm 5 picks type 2 with step 10, so the
            // labels read 2, 4, 6.
            if (sizeTwoCm >= minSize)
            {
                markerType = 1; markerCount = nTwoCm * 10; markerSize = sizeTwoCm;
            }
            else if (sizeTwoCm <= halfMinSize)
            {
                if (sizeTwoCm <= quarterMinSize)
                {
                    markerType = 10; markerCount = nOneMm * 10; markerSize = sizeOneMm;
                }
                else
                {
                    markerType = 5; markerCount = nFiveMm * 10; markerSize = sizeFiveMm;
                }
            }
            else
            {
                markerType = 2; markerCount = nOneCm * 10; markerSize = sizeOneCm;
            }
            // Both calls share the same spacing and label step, so the two sides of the zero line
            // match.
            DrawMarker(drawingContext, rulerViewModel, drawPen, zeroPosition, markerCount, markerSize, markerType, true);
            DrawMarker(drawingContext, rulerViewModel, drawPen, zeroPosition, markerCount, markerSize, markerType, false);
        }

        private void DrawMarker(DrawingContext drawingContext, LanneliaRulerViewModel rulerViewModel, Pen drawPen, double zeroPosition, int markerCount, double markerSize, int drawNumber, bool isRight)
        {
            // drawNumber holds the value of the next label and step keeps the amount it grows by,
            // so labels count 1, 2, 3… or 2, 4, 6… depending on the type.
            int step = drawNumber;
            int drawNumberCount = m_DrawNumberCount;
            double markerStart = 0;
            // When not editing indents each direction covers half the page; in indent mode the
            // left limit is the object's distance from the page start and the right limit the room
            // after the object's start.
            double limit;
            if (!rulerViewModel.EditIndentSpace)
            {
                limit = rulerViewModel.PageSize / 2;
            }
            else if (!isRight)
            {
                limit = rulerViewModel.ObjectStart - rulerViewModel.PageStart;
            }
            else if (rulerViewModel.ObjectStart > rulerViewModel.PageEnd || rulerViewModel.ObjectEnd > rulerViewModel.PageEnd)
            {
                limit = rulerViewModel.ObjectEnd - rulerViewModel.ObjectStart;
            }
            else
            {
                limit = rulerViewModel.PageEnd - rulerViewModel.ObjectStart + rulerViewModel.ViewOffset;
            }

            // The left side uses the same loop with x mirrored around zeroPosition.
            double sign = isRight ? 1 : -1;
            for (int i = 1; i < markerCount; ++i)
            {
                // markerStart is the distance covered before tick i, so a tick is drawn while that
                // distance is within limit. With limit 25 and step 10, ticks 1 to 3 are drawn, so
                // the last one can fall up to one step past the limit. A negative limit draws
                // nothing.
                if (limit < markerStart)
                    return;
                double x = zeroPosition + sign * markerSize * i;
                // Odd steps get short ticks; even steps get long ticks unless they carry a label.
                if (i % 2 == 1)
                {
                    drawingContext.DrawLine(drawPen, new Point(x, m_SmallMarkerSize.Key), new Point(x, m_SmallMarkerSize.Value));
                }
                else if (i == drawNumberCount)
                {
                    drawingContext.DrawText(MakeDrawingText(drawNumber), new Point(x, 0));
                    drawNumber += step;
                    drawNumberCount += 4;
                }
                else
                {
                    drawingContext.DrawLine(drawPen, new Point(x, m_BigMarkerSize.Key), new Point(x, m_BigMarkerSize.Value));
                }
                markerStart += markerSize;
            }
        }

        private FormattedText MakeDrawingText(int number)
        {
            // A new brush and typeface are built for each label; the fixed culture keeps the
            // digits the same in every UI language.
            Brush drawingBrush = new SolidColorBrush((Color)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Rular_No5"]);
            FormattedText drawingText = new FormattedText(number.ToString(),
                new System.Globalization.CultureInfo("en-us"),
                FlowDirection.LeftToRight,
                new Typeface(new FontFamily("tahoma"), FontStyles.Normal, FontWeights.Normal, new FontStretch()),
                m_FontSize,
                drawingBrush,
                CoordinateUtil.PixelsPerDip);
            // With no maximum width, centered text is drawn centered on the given point, so each
            // number sits over its tick.
            drawingText.TextAlignment = TextAlignment.Center;
            return drawingText;
        }
    }
}
