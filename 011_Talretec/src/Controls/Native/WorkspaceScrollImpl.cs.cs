/*
 * Content control that scrolls its content by shifting the template's content presenter with
 * negative margins. Each arrange pass compares the available size with the content's MinWidth and
 * MinHeight and records extent (content size) and viewport (presenter size). It then shows, sizes
 * and positions the two ScrollBarImpl parts. The bars work in fractions of the scrollable range,
 * value = offset / (extent - viewport), and their events turn that back into the pixel offset.
 * OnApplyTemplate must run before arrange or wheel input, since both use the parts directly.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Talretec.Controls.Native
{
    [TemplatePart(Name = "PART_Content", Type = typeof(ContentPresenter))]
    [TemplatePart(Name = "PART_HorizScrollBar", Type = typeof(ScrollImpl))]
    [TemplatePart(Name = "PART_VertScrollBar", Type = typeof(ScrollImpl))]
    sealed class WorkspaceScrollImpl : ContentControl, IDisposable
    {
        #region Instance Fields
        ContentPresenter partContent;
        ScrollBarImpl partHorizScrollBar;
        ScrollBarImpl partVertScrollBar;
        /// <summary>
        /// Current scroll position in pixels; X and Y are the negated left and top margins of
        /// partContent.
        /// </summary>
        Point offset = new Point(0, 0);
        /// <summary>
        /// Extent is the content's actual size and viewport the presenter's; both are refreshed in
        /// ArrangeOverride and used by every pixel-to-fraction conversion.
        /// </summary>
        Size extent;
        Size viewport;
        #endregion // Instance Fields

        #region Static Constructor

        static WorkspaceScrollImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(WorkspaceScrollImpl), new FrameworkPropertyMetadata(typeof(WorkspaceScrollImpl)));
        }

        #endregion // Static Constructor

        #region Constructors
        public WorkspaceScrollImpl()
        {
            this.extent = new Size(0.0, 0.0);
            this.viewport = new Size(0.0, 0.0);
        }
        #endregion // Constructors

        #region IDisposable Members
        public void Dispose()
        {
            this.Dispose(true);
        }

        bool disposed;

        // NOTE: 리소스가 해제된 객체 내 함수들(소멸자, Dispose 등)에서는 다른 맴버에 접근할 수가 없다.(참조하지 않도록 각별히 주의할 것)
        void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                // Handlers are removed while the part fields are still set, because nulling the
                // fields first would leave nothing to unhook them from.
                UnregisterEvent();

                partContent = null;

                if (partHorizScrollBar != null)
                {
                    partHorizScrollBar.Dispose();
                    partHorizScrollBar = null;
                }
                if (partVertScrollBar != null)
                {
                    partVertScrollBar.Dispose();
                    partVertScrollBar = null;
                }
            }

            disposed = true;
        }
        #endregion // IDisposable Members

        #region Private Methods
        void UnregisterEvent()
        {
            if (this.partHorizScrollBar != null)
            {
                this.partHorizScrollBar.Scroll -= this.partHorizScrollBar_Scroll;
            }
            if(this.partVertScrollBar != null)
            {
                this.partVertScrollBar.ValueChanged -= this.partVertScrollBar_ValueChanged;
            }
        }
        #endregion // Private Methods

        /// <summary>
        /// A wheel delta moves the view by the same number of pixels, with positive delta scrolling
        /// up. The pixels are converted to a fraction of the scrollable range.
        /// </summary>
        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnPreviewMouseWheel(e);  // Note, I tested this with OnPreviewMouseWheel and it does not work, OnMouseWheel does work.
            // The wheel acts only while the vertical bar is visible, which the last arrange
            // decided.
            if(partVertScrollBar.IsVisible)
            {
                // Example: extent height 1000, viewport 400 and delta 120 lower the value by 120 /
                // 600 = 0.2, and ValueChanged turns that back into 0.2 * 600 = 120 pixels.
                partVertScrollBar.Value = partVertScrollBar.Value - ((double)e.Delta / (this.extent.Height - this.viewport.Height)); // affects the vertScrollBar and scrolls down same amt as mousewheel 
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.partContent = this.GetTemplateChild("PART_Content") as ContentPresenter;
            
            // The template must supply both bars as ScrollBarImpl, since the results are used
            // without null checks.
            this.partHorizScrollBar = this.GetTemplateChild("PART_HorizScrollBar") as ScrollBarImpl;
            // The horizontal bar reacts to Scroll (user interaction with the bar) and the vertical
            // bar to ValueChanged, so setting the vertical Value in code, as OnMouseWheel does,
            // also moves the content.
            this.partHorizScrollBar.Scroll += this.partHorizScrollBar_Scroll;
            
            
            this.partVertScrollBar = this.GetTemplateChild("PART_VertScrollBar") as ScrollBarImpl;
            this.partVertScrollBar.ValueChanged += this.partVertScrollBar_ValueChanged;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            return base.MeasureOverride(constraint);
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            Size constraint = new Size(arrangeBounds.Width - this.partVertScrollBar.DesiredSize.Width,arrangeBounds.Height - this.partVertScrollBar.DesiredSize.Height);

            bool needHorizScrollBar = false;
            // The content must be a FrameworkElement. A bar is wanted when the reduced size is
            // below the content's minimum, e.g. width 600 against MinWidth 800.
            if (constraint.Width < (this.partContent.Content as FrameworkElement).MinWidth)
            {
                needHorizScrollBar = true;
            }

            bool needVertScrollBar = false;
            if (constraint.Height < (this.partContent.Content as FrameworkElement).MinHeight)
            {
                needVertScrollBar = true;
            }

            // The offset is saved and both margins zeroed, so the base arrange and the sizes read
            // after it see unscrolled content. The saved offset is reapplied below.
            Point oldOffset = this.offset;

            this.SetHorizOffset(0);
            this.SetVertOffset(0);

            Size result = base.ArrangeOverride(arrangeBounds); // result는 == arrangeBounds

            this.extent.Width = (this.partContent.Content as FrameworkElement).ActualWidth;
            this.extent.Height = (this.partContent.Content as FrameworkElement).ActualHeight;
            this.viewport.Width = this.partContent.ActualWidth;
            this.viewport.Height = this.partContent.ActualHeight;


            // The inequality test keeps the divisions below away from a zero range.
            if (needHorizScrollBar && this.extent.Width != this.viewport.Width)
            {
                // ViewportSize is the visible part relative to the scrollable range: extent 1000
                // and viewport 400 give 400 / 600 ≈ 0.67, and an old offset of 300 gives a value
                // of 0.5.
                this.partHorizScrollBar.Track.ViewportSize = this.viewport.Width / (this.extent.Width - this.viewport.Width);
                this.partHorizScrollBar.Visibility = Visibility.Visible;
                this.partHorizScrollBar.Track.Value = (oldOffset.X / (this.extent.Width - this.viewport.Width));
                this.SetHorizOffset(oldOffset.X);
            }
            else
            {
                // With no bar needed, the offset stays at the 0 set above and the thumb returns to
                // the start.
                this.partHorizScrollBar.Visibility = Visibility.Hidden;
                this.partHorizScrollBar.Track.Value = 0;
            }

            if (needVertScrollBar && this.extent.Height != this.viewport.Height)
            {
                this.partVertScrollBar.Track.ViewportSize = this.viewport.Height / (this.extent.Height - this.viewport.Height);
                this.partVertScrollBar.Visibility = Visibility.Visible;
                this.partVertScrollBar.Track.Value = (oldOffset.Y / (this.extent.Height - this.viewport.Height));
                this.SetVertOffset(oldOffset.Y);
            }
            else
            {
                this.partVertScrollBar.Visibility = Visibility.Hidden;
                this.partVertScrollBar.Track.Value = 0;                
            }          

            return result;
        }

        #region Non Public Methods
        void partHorizScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            // Example: NewValue 0.5 with extent 1000 and viewport 400 gives an offset of 300
            // pixels.
            SetHorizOffset(e.NewValue * (this.extent.Width - this.viewport.Width));
        }
        void partVertScrollBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            SetVertOffset(e.NewValue * (this.extent.Height - this.viewport.Height));
        }

        void SetHorizOffset(double offset)
        {
            this.offset.X = offset;
            // Only the left margin changes; the top is kept so the vertical offset survives, e.g.
            // offsets (50, 30) give Margin(-50, -30, 0, 0).
            this.partContent.Margin = new Thickness(-offset, this.partContent.Margin.Top, 0, 0);
        }
        void SetVertOffset(double offset)
        {
            this.offset.Y = offset;
            // Keeps the left margin so the horizontal offset survives.
            this.partContent.Margin = new Thickness(this.partContent.Margin.Left, -offset, 0, 0);            
        }
        #endregion // Non Public Methods
    }
}
