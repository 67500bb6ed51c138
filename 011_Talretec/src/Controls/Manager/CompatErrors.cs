/*
 * Frames a widget's native element in red and attaches a red tooltip with a compatibility message.
 * The tooltip is set as the adorner's own ToolTip and opens above the widget. The frame is drawn
 * only while the widget reports VisibleCompatToolTip. Dispose detaches the handler and drops both
 * references, after which OnRender draws nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;

namespace Talretec.Controls.Manager
{
	/// <summary>
	///     Class defines the object representing the compatibility error adorner
	/// </summary>
	public class CompatErrors : Adorner, IDisposable
	{
		 bool disposed;

		// Window to display the errors for
		Widget Element { get; set; }

		private  CompatStyle CompatStyle { get; set; }

		/// <summary>
		///     Instantiates a new instance of a compatibility adorner
		/// </summary>
		/// <param name="widget">Window to place adorners on</param>
		public CompatErrors(Widget widget, string msg, CompatStyle compatStyle) : base(widget.GetNativeImpl())
		{
			Element = widget;
			CompatStyle = compatStyle;

			toolTip = new ToolTip();
			toolTip.Background = Brushes.Red;
			toolTip.Foreground = Brushes.White;
			toolTip.BorderBrush = Brushes.Black;
			toolTip.Content = msg;
			toolTip.PlacementTarget = Element.GetNativeImpl();
			toolTip.Placement = System.Windows.Controls.Primitives.PlacementMode.Top;
			toolTip.IsEnabledChanged += toolTip_IsEnabledChanged;

			ToolTip = toolTip;

			// The show duration is given in milliseconds, so the tooltip stays open for 15
			// seconds.
			ToolTipService.SetShowDuration(this, 15000);
		}

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposed)
			{
				return;
			}

			if (disposing)
			{
				UnregisterEvent();

				// Free the actual Element that owns us! (b/c we are holding reference!)
				Element = null;
				toolTip = null;
			}

			disposed = true;
		}

		private void UnregisterEvent()
		{
			if (Element != null )
			{
				toolTip.IsEnabledChanged -= toolTip_IsEnabledChanged;
			}
		}

		private ToolTip toolTip ;

		/// <summary>
		///     Draws a red border around the element when its compatibility tooltip is visible
		/// </summary>
		/// <param name="drawingContext">drawing context to draw the item </param>
		protected override void OnRender(DrawingContext drawingContext)
		{
			if (this.Element != null && this.Element.VisibleCompatToolTip == true)
			{
				double width = this.ActualWidth;
				double height = this.ActualHeight;

				// The frame is inset by one pixel and the 2-pixel pen is centred on the edge. For
				// a 100 × 30 element the rectangle is (1, 1, 98, 28), so the stroke exactly fills
				// 0–100 by 0–30. Sizes under 2 are left unchanged.
				if( 2 <= width )
				{
					width -= 2;
				}

				if( 2 <= height )
				{
					height -= 2;
				}

				drawingContext.DrawRectangle(null, new Pen(Brushes.IndianRed, 2.0), new Rect(1, 1, width, height));
			}
		}

		

		/// <summary>
		/// Link the tooltip closing to the element isEnabled binding
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void toolTip_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// This runs when the tooltip's own IsEnabled changes, but the test uses the widget's
			// IsEnabled, so an open tooltip closes once the widget is disabled.
			if (this.Element.IsEnabled == false && this.ToolTip != null && ((ToolTip)this.ToolTip).IsOpen == true)
			{
				((ToolTip)this.ToolTip).IsOpen = false;
			}
		}



	}
}
