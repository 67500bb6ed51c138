/*
 * Scroll viewer that sizes its FrameworkElement content to the viewport and records the content's
 * minimum height before it is first rendered. On that first measure, the content is measured at
 * the given width with unlimited height in DialogMin mode, and its desired height becomes
 * MinHeight. Later viewport changes set the content width, and with IsStretched also its height.
 * The vertical bar shows only when that height is below the recorded minimum.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Talretec.Controls.Widgets;

namespace Talretec.Controls.Native
{
    sealed class WorkspaceScrollViewer : ScrollViewer, IDisposable
    {
        public static readonly DependencyProperty IsStretchedProperty = DependencyProperty.Register("IsStretched", typeof(bool), typeof(WorkspaceScrollViewer), new PropertyMetadata(false));

        public bool IsStretched
        {
            get
            {
                return (bool)GetValue(IsStretchedProperty);
            }
            set
            {
                SetValue(IsStretchedProperty, value);
            }
        }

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

            this.disposed = true;
        }

        #region Protected Methods
        protected override void OnScrollChanged(ScrollChangedEventArgs e)
        {
            base.OnScrollChanged(e);

            // Only viewport size changes resize the content; changes of offset or extent alone
            // fall through.
            if (e.ViewportWidthChange != 0 || e.ViewportHeightChange != 0)
            {
                var element = this.Content as FrameworkElement;
                if (element != null)
                {
                    // Content width follows the viewport width on every viewport change.
                    element.Width = e.ViewportWidth;

                    if (this.IsStretched)
                    {
                        element.Height = e.ViewportHeight;
                        // Example: MinHeight 320 and viewport height 250 make the bar visible; a
                        // viewport height of 400 hides it.
                        if(element.Height < element.MinHeight)
                        {
                            VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
                        }
                        else
                        {
                            VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
                        }
                    }
                    
                }
            }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            var element = this.Content as FrameworkElement;
            if (element != null)
            {
                if (element.RenderSize.Width == 0) // panel이 load되면 place 하기 위한 panel의 크기를 구하기 위해 MeeasureOverride 
                {
                    // A RenderSize of 0 × 0 means the content has not been laid out yet, so the
                    // minimum is recorded only before the first layout.
                    if (element.RenderSize.Height == 0)
                    {
                        // DialogMin is set only for this measure and set back to Normal
                        // afterwards. Example: width 500 measured with infinite height giving 320
                        // sets MinHeight to 320.
                        Util.SetMeasureMode(element, MeasureMode.DialogMin);
                        var measured = new Size(constraint.Width, double.PositiveInfinity);
                        element.Measure(measured);
                        element.MinHeight = element.DesiredSize.Height;
                        Util.SetMeasureMode(element, MeasureMode.Normal);
                    }
                }
            }

            return base.MeasureOverride(constraint);
        }
        #endregion // Protected Methods
    }
}
