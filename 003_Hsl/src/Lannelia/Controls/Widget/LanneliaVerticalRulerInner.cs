/*
 * Draws a vertical ruler's ticks and rotated numbers from the LanneliaRulerViewModel in
 * DataContext. Each OnRender rebuilds the retained DrawingGroup through Render and then draws it.
 * RenderMarker picks one of four tick spacings from the page size and a marker count derived from
 * PageSizeY. DrawMarker then draws from the zero position downward and upward, stopping at half
 * the page length or, while indents are edited, at limits taken from the object's position.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Lannelia.Controls.ViewModel;
using Talretec.Controls;

namespace Lannelia.Controls.Widget
{
	/// <summary>
	/// Vertical ruler canvas: marks and numbers are drawn into a retained DrawingGroup that is
	/// rebuilt on every render from the LanneliaRulerViewModel in DataContext.
	/// </summary>
	public class LanneliaVerticalRulerInner : Canvas, IDisposable
	{
        public LanneliaVerticalRulerInner()
		{
			// Aliased edges and text keep the one-pixel ticks and small numbers crisp.
			SetValue(RenderOptions.EdgeModeProperty, EdgeMode.Aliased);
			VisualTextRenderingMode = TextRenderingMode.Aliased;
		}

		#region IDisposable Support
		bool disposed = false;

		public void Dispose()
		{
			Dispose(true);
		}

		private void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				if (disposing)
				{
					m_DrawingGroup = null;
				}

				disposed = true;
			}
		}

		#endregion

		protected override void OnRender(DrawingContext drawingContext)
		{
			base.OnRender(drawingContext);
			// Rebuilding before each draw keeps the picture in step with the current view model.
			Render();

			drawingContext.DrawDrawing(m_DrawingGroup);
		}

		#region
		DrawingGroup m_DrawingGroup = new DrawingGroup();
		public void Render()
		{
			// Open clears the group's previous contents and Close commits the new drawing, so the
			// two must bracket every rebuild.
			DrawingContext drawingContext = m_DrawingGroup.Open();

			RenderMarker(drawingContext);

			drawingContext.Close();
		}

		double m_FontSize = 9;
		/// <summary>
		/// Overwritten from PageSizeY in every RenderMarker; the initial value is only a default.
		/// </summary>
		int m_TotalMarkerCount = 152;
		/// <summary>
		/// Index of the first labelled marker; DrawMarker labels every fourth marker from there.
		/// </summary>
		int m_DrawNumberCount = 4;
		/// <summary>
		/// Key and Value are the start and end x of the long ticks; the short ticks below span x 4
		/// to 9.
		/// </summary>
		KeyValuePair<int, int> m_BigMarkerSize = new KeyValuePair<int, int>(2, 11);
		KeyValuePair<int, int> m_SmallMarkerSize = new KeyValuePair<int, int>(4, 9);

		void RenderMarker(DrawingContext drawingContext)
		{
			if (this.DataContext == null)
				return;

			LanneliaRulerViewModel rulerViewModel = (LanneliaRulerViewModel)this.DataContext;

			double zeroPosition = rulerViewModel.ZeroPosition;
			bool needDrawBegin = true;

			// While indents are edited, counting starts at the object's zero. A negative zero is
			// clamped to 0, and its 0 label is left out.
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
				// The -90° rotation about (1, y) turns the number so it reads along the ruler.
				drawingContext.PushTransform((new RotateTransform(-90, 1, zeroPosition)));
				drawingContext.DrawText(this.MakeDrawingText(0), new Point(1, zeroPosition));
				drawingContext.Pop();
			}

			m_TotalMarkerCount = (int)(rulerViewModel.PageSizeY * CoordinateUtil.DipToPixel(0.212, false));

			// Integer division throughout: a count of 152 gives 76, 36, 7 and 3 markers for the
			// four spacings.
			int nTwoCm = m_TotalMarkerCount / 2;
			double sizeTwoCm = rulerViewModel.PageSize / nTwoCm;
			int nOneCm = nTwoCm / 2 - 2;
			double sizeOneCm = sizeTwoCm * 2;
			int nFiveMm = nOneCm / 4 - 2;
			double sizeFiveMm = rulerViewModel.PageSize / (nFiveMm * 2);
			int nOneMm = nFiveMm / 2;
			double sizeOneMm = sizeFiveMm * 2;

			// With a 9 pt font, minSize is 6.5, halfMinSize 3.25 and quarterMinSize 1.625; these thresholds
			// choose among the spacings below.
			double minSize = m_FontSize / 2 + 2;
			double halfMinSize = minSize / 2;
			double quarterMinSize = halfMinSize / 2;

			Pen drawPen = new Pen((Brush)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Ruler.Graduation"], 1);
			drawPen.Thickness = CoordinateUtil.PixelToDip(1, false);

			int nMarkerType;
			// Label steps are 1 for the widest spacing, 2 for the middle band, and 5 or 10 for the
			// narrow ones. With 76 markers and PageSize 800, the spacing is about 10.5, which
			// passes 6.5, so the labels read 1, 2, 3 at every fourth tick.
			if (sizeTwoCm >= minSize)
			{
				nMarkerType = 1;
				// Multiplying by 10 only raises the loop bound; drawing ends at this bound or at
				// the length limits checked in DrawMarker, whichever comes first.
				nTwoCm *= 10;

				DrawMarker(drawingContext, drawPen, zeroPosition, nTwoCm, sizeTwoCm, nMarkerType, m_DrawNumberCount, true);	//아래그리기
				DrawMarker(drawingContext, drawPen, zeroPosition, nTwoCm, sizeTwoCm, nMarkerType, m_DrawNumberCount, false); //윗쪽 그리기
			}
			else if (sizeTwoCm <= halfMinSize)
			{
				int nSixMMType;
				if (sizeTwoCm <= quarterMinSize)
				{
					nSixMMType = 10;
					nOneMm *= 10;
					DrawMarker(drawingContext, drawPen, zeroPosition, nOneMm, sizeOneMm, nSixMMType, m_DrawNumberCount, true);	//아래그리기
					DrawMarker(drawingContext, drawPen, zeroPosition, nOneMm, sizeOneMm, nSixMMType, m_DrawNumberCount, false); //윗쪽 그리기
				}
				else
				{
					nMarkerType = 5;
					nFiveMm *= 10;
					DrawMarker(drawingContext, drawPen, zeroPosition, nFiveMm, sizeFiveMm, nMarkerType, m_DrawNumberCount, true);	//아래그리기
					DrawMarker(drawingContext, drawPen, zeroPosition, nFiveMm, sizeFiveMm, nMarkerType, m_DrawNumberCount, false); //윗쪽 그리기
				}
			}
			else
			{
				nMarkerType = 2;
				nOneCm *= 10;
				DrawMarker(drawingContext, drawPen, zeroPosition, nOneCm, sizeOneCm, nMarkerType, m_DrawNumberCount, true);	//아래그리기
				DrawMarker(drawingContext, drawPen, zeroPosition, nOneCm, sizeOneCm, nMarkerType, m_DrawNumberCount, false); //윗쪽 그리기
			}
		}

		void DrawMarker(DrawingContext drawingContext, Pen drawPen, double zeroPosition, int markerCount, double markerSize, int drawNumber, int drawNumberCount, bool isDown)
		{
			if (this.DataContext == null || drawPen == null)
				return;

			LanneliaRulerViewModel rulerViewModel = (LanneliaRulerViewModel)this.DataContext;

			double markerStart = 0;
			double compareStart = 0;
            double compareSize = 0;

			// Keeps the label step. drawNumber and drawNumberCount are copies, so both directions
			// start labelling at marker 4 with the same first value.
			int nDrawMarkerNumber = drawNumber;
			double compareCaret = rulerViewModel.PageSize;
			if (!rulerViewModel.EditIndentSpace)
			{
				// Without indent editing, each direction covers half the page length.
				compareCaret /= 2;
			}
			else
			{
                // Upward drawing covers the distance from page start to object start. Downward
                // drawing covers the object's length when it starts or ends past the page end;
                // otherwise it covers the page from the object start, plus ViewOffset.
                compareStart = rulerViewModel.ObjectStart - rulerViewModel.PageStart;
				if(rulerViewModel.ObjectStart > rulerViewModel.PageEnd || rulerViewModel.ObjectEnd > rulerViewModel.PageEnd )
				{
					compareSize = rulerViewModel.ObjectEnd - rulerViewModel.ObjectStart;
				}
				else
				{
                    compareSize = rulerViewModel.PageEnd - rulerViewModel.ObjectStart + rulerViewModel.ViewOffset;
				}
			}

			if (isDown)
			{
				for (int i = 1; i < markerCount; ++i)
				{
					if (!rulerViewModel.EditIndentSpace)
					{
						// markerStart holds the previous marker's distance, so tick i is drawn
						// while (i - 1) × markerSize is within the limit. A limit of 100 with
						// spacing 10 draws ticks 1 to 11.
						if (compareCaret < markerStart)
							return;
					}
					else
					{
						if (compareSize < markerStart)
							return;
					}

					// Odd markers get short ticks and even ones long ticks, except every fourth,
					// where the number replaces the tick.
					if (IsOdd(i))
					{
						drawingContext.DrawLine(drawPen, new Point(this.m_SmallMarkerSize.Key, zeroPosition + markerSize * i), new Point(this.m_SmallMarkerSize.Value, zeroPosition + markerSize * i));
					}
					else
					{
						if (i == drawNumberCount)
						{
							drawingContext.PushTransform((new RotateTransform(-90, 1, zeroPosition + markerSize * i)));
							drawingContext.DrawText(this.MakeDrawingText(drawNumber), new Point(1, zeroPosition + markerSize * i));
							drawingContext.Pop();

							drawNumber += nDrawMarkerNumber;
							drawNumberCount += 4;
						}
						else
						{
							drawingContext.DrawLine(drawPen, new Point(this.m_BigMarkerSize.Key, zeroPosition + markerSize * i), new Point(this.m_BigMarkerSize.Value, zeroPosition + markerSize * i));
						}
					}

					markerStart += markerSize;
				}
			}
			else
			{
				// Mirrors the downward loop, subtracting positions from zeroPosition and, while
				// indents are edited, stopping at compareStart.
				for (int i = 1; i < markerCount; ++i)
				{
					if (!rulerViewModel.EditIndentSpace)
					{
						if (compareCaret < markerStart)
							return;
					}
					else
					{
                        if (compareStart < markerStart)
							return;
					}

					if (IsOdd(i))
					{
						drawingContext.DrawLine(drawPen, new Point(this.m_SmallMarkerSize.Key, zeroPosition - markerSize * i), new Point(this.m_SmallMarkerSize.Value, zeroPosition - markerSize * i));
					}
					else
					{
						if (i == drawNumberCount)
						{
							drawingContext.PushTransform((new RotateTransform(-90, 1, zeroPosition - markerSize * i)));
							drawingContext.DrawText(this.MakeDrawingText(drawNumber), new Point(1, zeroPosition - markerSize * i));
							drawingContext.Pop();

							drawNumber += nDrawMarkerNumber;
							drawNumberCount += 4;
						}
						else
						{
							drawingContext.DrawLine(drawPen, new Point(this.m_BigMarkerSize.Key, zeroPosition - markerSize * i), new Point(this.m_BigMarkerSize.Value, zeroPosition - markerSize * i));
						}
					}

					markerStart += markerSize;
				}
			}
		}

        bool IsOdd(int number)
        {
			if (number % 2 == 1)
				return true;

			return false;
        }

		FormattedText MakeDrawingText(int number)
		{
			// The skin entry must be a Color, or the cast throws.
			Brush drawingBrush = new SolidColorBrush((Color)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Rular_No5"]);

			FormattedText drawingText = new FormattedText(number.ToString(),
				new System.Globalization.CultureInfo("en-us"),
				FlowDirection.LeftToRight,
				new Typeface(new FontFamily("tahoma"), FontStyles.Normal, FontWeights.Normal, new FontStretch()),
				m_FontSize,
				drawingBrush,
				CoordinateUtil.PixelsPerDip);

			// With no maximum width, centred text is centred on its draw point, so after the
			// callers' rotation each number sits centred on its tick position.
			drawingText.TextAlignment = TextAlignment.Center;

			return drawingText;
		}
		#endregion
	}
}
