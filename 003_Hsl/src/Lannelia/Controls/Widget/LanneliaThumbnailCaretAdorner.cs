/*
 * Draws the insertion caret shown over thumbnail items: a line with short end ticks, laid
 * horizontally across an item row or vertically beside an item. It ignores hit testing and fades
 * in over 0.3 seconds when loaded unless IsLoadAnimation is cleared. Its pen comes from the skin
 * resource "Thumbnail.Caret". A horizontal caret takes its length from the parent control chosen
 * at construction. IsEnd moves the caret to the far edge of the adorned element. The Type setter
 * resets the margin and may push m_MarginOffset away from the root's edge.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;

using Hsl.Controls.Util;
using System.Windows.Media.Animation;

namespace Lannelia.Controls.Widget
{
    /// <summary>
    /// 섬네일 리스트 컨트롤의 이동커서
    /// </summary>
	public class LanneliaThumbnailCaretAdorner : Adorner
	{
		public enum CaretType { Vertical, Horizontal };

		/// <summary>
		/// Coordinate origin for GetItemRect. Only the four-argument constructor sets it, so with
		/// the other constructor GetItemRect always returns an empty Rect.
		/// </summary>
		private FrameworkElement m_RootCtrl = null;
		/// <summary>
		/// Its ActualWidth sets a horizontal caret's length; when it is null, the adorner's own
		/// width is used.
		/// </summary>
		private FrameworkElement m_ParentCtrl = null;

		/// <summary>
		/// Inset of the caret's ends along its length: 7 when horizontal and 2 when vertical, reset
		/// by every Type assignment.
		/// </summary>
		private double m_Margin = 7;
		/// <summary>
		/// Length of the end ticks, and also the minimum distance the Type setter keeps between the
		/// caret and the root's edge.
		/// </summary>
		private readonly double m_LineHeight = 5;
		private CaretType m_Type = CaretType.Horizontal;
		/// <summary>
		/// Added to every drawn point; the Type setter may increase it.
		/// </summary>
		private Point m_MarginOffset;

		public LanneliaThumbnailCaretAdorner(UIElement uiElement, Point marginOffset)
			: base(uiElement)
		{
			FrameworkElement parentCtrl = null;

			// Falls back from the thumbnail panel to any Panel, then to the outermost StackPanel,
			// found by climbing StackPanel ancestors until none is left.
			parentCtrl = HslSearchControl.GetParent(uiElement, typeof(LanneliaThumbnailViewCtrlPanel), true) as LanneliaThumbnailViewCtrlPanel;

			if (parentCtrl == null)
			{
				parentCtrl = HslSearchControl.GetParent(uiElement, typeof(Panel), true) as Panel;

				if (parentCtrl == null)
				{
					FrameworkElement stackPanel = HslSearchControl.GetParent(uiElement, typeof(StackPanel), true) as StackPanel;

					while (stackPanel != null)
					{
						parentCtrl = stackPanel as StackPanel;
						stackPanel = HslSearchControl.GetParent(parentCtrl, typeof(StackPanel), false) as StackPanel;
					}
				}

			}
			
			Init(parentCtrl, marginOffset);
		}

		public LanneliaThumbnailCaretAdorner(UIElement uiElement, FrameworkElement parentCtrl, FrameworkElement rootCtrl, Point marginOffset)
			: base(uiElement)
		{
			m_RootCtrl = rootCtrl;

			Init(parentCtrl, marginOffset);
		}

		public CaretType Type
		{
			get { return m_Type; }
			set
			{
				m_Type = value;

				Rect rect = GetItemRect(this.AdornedElement);

				if (m_Type == CaretType.Vertical)				// 세로
				{
					m_Margin = 2;

					// Example: an item at root X = 2 adds 3, which puts the caret 5 from the root
					// edge plus the original offset. An empty Rect has X = 0 and adds the full 5.
					// Each assignment adds again, so repeated sets accumulate.
					if (rect.X >= 0 && rect.X < m_LineHeight)
					{
						m_MarginOffset.X += m_LineHeight - rect.X;
					}
				}
				else if (m_Type == CaretType.Horizontal)	// 가로
				{
					m_Margin = 7;

					if (rect.Y >= 0 && rect.Y < m_LineHeight)
					{
						m_MarginOffset.Y += m_LineHeight - rect.Y;
					}
				}
			}
		}

		public bool IsEnd { get; set; }
		public bool IsLoadAnimation { get; set; }

		private void Init(FrameworkElement parentCtrl, Point marginOffset)
		{
			m_ParentCtrl = parentCtrl;

			IsLoadAnimation = true;

			this.Loaded += new RoutedEventHandler(LanneliaThumbnailCaretAdorner_Loaded);

			// Mouse input passes through the caret to the items underneath.
			this.IsHitTestVisible = false;

			m_MarginOffset = marginOffset;

			// Must come after m_MarginOffset is assigned, because the Type setter adjusts that
			// offset.
			Type = CaretType.Horizontal;

			RenderOptions.SetEdgeMode(this, EdgeMode.Aliased);
			this.SnapsToDevicePixels = true;
		}

		private void LanneliaThumbnailCaretAdorner_Loaded(object sender, RoutedEventArgs e)
		{
			// With IsLoadAnimation cleared, the caret keeps the default opacity of 1 and appears
			// at once.
			if (IsLoadAnimation == false)
				return;
			
			double advanceTime = 0.3;

			DoubleAnimation da = new DoubleAnimation()
			{
				From = 0,
				To = 1,
				Duration = new Duration(TimeSpan.FromSeconds(advanceTime)),
			};

			Storyboard sb = new Storyboard()
			{
				Children = { da }
			};

			Storyboard.SetTarget(sb, this);
			Storyboard.SetTargetProperty(da, new PropertyPath(UIElement.OpacityProperty));

			// Opacity runs from 0 to 1 over 0.3 seconds. With the default HoldEnd fill, the
			// animation keeps holding 1 afterwards.
			sb.Begin(this);
		}

		protected override void OnRender(DrawingContext drawingContext)
		{
			var caretPen = (Pen)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.Caret"];

			if (caretPen == null)
				return;

			if (this.Type == CaretType.Horizontal)
			{
				double objectWidth = 0;

                if (m_ParentCtrl == null)
                {
                    objectWidth = this.ActualWidth;
                }
                else
                {
                    objectWidth = m_ParentCtrl.ActualWidth;
                }

				// Both ends shift by m_MarginOffset.X. For width 200, margin 7 and offset.X 5, the
				// line runs from x 12 to 198.
				double maxWidth = objectWidth - (m_Margin - m_MarginOffset.X);

				// IsEnd draws at the bottom edge: the line sits m_LineHeight/2 above it and the
				// ticks rise m_LineHeight from it, all lifted by m_MarginOffset.Y. Otherwise the
				// same shape hangs from the top edge.
				if (IsEnd == true)
				{
					double height = this.ActualHeight;

					drawingContext.DrawLine(caretPen, new Point(m_Margin + m_MarginOffset.X, height - m_LineHeight / 2 - m_MarginOffset.Y), new Point(maxWidth, height - m_LineHeight / 2 - m_MarginOffset.Y));
					drawingContext.DrawLine(caretPen, new Point(m_Margin + m_MarginOffset.X, height - m_MarginOffset.Y), new Point(m_Margin + m_MarginOffset.X, height - m_LineHeight - m_MarginOffset.Y));
					drawingContext.DrawLine(caretPen, new Point(maxWidth, height - m_MarginOffset.Y), new Point(maxWidth, height - m_LineHeight - m_MarginOffset.Y));
				}
				else
				{
                    drawingContext.DrawLine(caretPen, new Point(m_Margin + m_MarginOffset.X, m_LineHeight / 2 + m_MarginOffset.Y), new Point(maxWidth, m_LineHeight / 2 + m_MarginOffset.Y));
                    drawingContext.DrawLine(caretPen, new Point(m_Margin + m_MarginOffset.X, m_MarginOffset.Y), new Point(m_Margin + m_MarginOffset.X, m_LineHeight + m_MarginOffset.Y));
                    drawingContext.DrawLine(caretPen, new Point(maxWidth, m_MarginOffset.Y), new Point(maxWidth, m_LineHeight + m_MarginOffset.Y));
				}
			}
			else if (this.Type == CaretType.Vertical)
			{
				double objectWidth = this.ActualWidth;

				double maxHeight = this.ActualHeight - (m_Margin - m_MarginOffset.X);

				// IsEnd puts the vertical line on the element's right edge, otherwise on its left
				// edge; both are shifted by m_MarginOffset.X, with ticks m_LineHeight wide centred
				// on each end.
				if (IsEnd == true)
				{
					drawingContext.DrawLine(caretPen, new Point(objectWidth + m_MarginOffset.X, m_Margin + m_MarginOffset.Y), new Point(objectWidth + m_MarginOffset.X, maxHeight));
					drawingContext.DrawLine(caretPen, new Point(objectWidth - m_LineHeight / 2 + m_MarginOffset.X, m_Margin + m_MarginOffset.Y), new Point(objectWidth + m_LineHeight / 2 + m_MarginOffset.X, m_Margin + m_MarginOffset.Y));
					drawingContext.DrawLine(caretPen, new Point(objectWidth - m_LineHeight / 2 + m_MarginOffset.X, maxHeight), new Point(objectWidth + m_LineHeight / 2 + m_MarginOffset.X, maxHeight));
				}
				else
				{
					drawingContext.DrawLine(caretPen, new Point(m_MarginOffset.X, m_Margin + m_MarginOffset.Y), new Point(m_MarginOffset.X, maxHeight));
					drawingContext.DrawLine(caretPen, new Point(m_MarginOffset.X - m_LineHeight / 2, m_Margin + m_MarginOffset.Y), new Point(m_MarginOffset.X + m_LineHeight / 2, m_Margin + m_MarginOffset.Y));
					drawingContext.DrawLine(caretPen, new Point(m_MarginOffset.X - m_LineHeight / 2, maxHeight), new Point(m_MarginOffset.X + m_LineHeight / 2, maxHeight));
				}
			}
		}

		#region for Animation Button
		private Rect GetItemRect(UIElement uiElement)
		{
			// A missing element or control yields an empty Rect at (0, 0), which the Type setter
			// treats as lying at the root's edge.
			if (uiElement == null)
				return new Rect();

			if (m_ParentCtrl == null)
				return new Rect();

			if (m_RootCtrl == null)
				return new Rect();

			Rect rect = new Rect();

			try
			{
				// TransformToAncestor throws when m_RootCtrl is not an ancestor of the element.
				// That case shows the message and yields an empty Rect.
				rect = uiElement.TransformToAncestor(m_RootCtrl).TransformBounds(new Rect(new Point(0, 0), uiElement.RenderSize));
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
				return new Rect();
			}

			return rect;
		}
		#endregion for Animation Button
	}
}
