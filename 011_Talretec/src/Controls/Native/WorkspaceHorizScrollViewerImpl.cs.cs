/*
 * Scroll viewer that keeps both scroll bars off until its available width drops below
 * ContentMinWidth while IsAuto is true. Each measure pass decides the case. Below that width, the
 * horizontal bar turns on and FrameworkElement content is pinned to exactly ContentMinWidth.
 * Otherwise the bar is turned off and the content's maximum width is released. The vertical bar
 * stays disabled.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    public sealed class WorkspaceHorizScrollViewerImpl : ScrollViewer, IDisposable
    {
        #region Static Fields
        public static readonly DependencyProperty IsAutoProperty;

        public static readonly DependencyProperty ContentMinWidthProperty;
        #endregion // Static Fields

        #region Static Constructor

        static WorkspaceHorizScrollViewerImpl()
        {
            // IsAuto defaults to true and ContentMinWidth to 0, so by default the narrow case
            // never occurs because a measured width is never below 0.
            IsAutoProperty = DependencyProperty.Register("IsAuto", typeof(bool), typeof(WorkspaceHorizScrollViewerImpl), new PropertyMetadata(true));

            ContentMinWidthProperty = DependencyProperty.Register("ContentMinWidth", typeof(double), typeof(WorkspaceHorizScrollViewerImpl), new PropertyMetadata(0.0));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(WorkspaceHorizScrollViewerImpl), new FrameworkPropertyMetadata(typeof(WorkspaceHorizScrollViewerImpl)));
        }

        #endregion // Static Constructor

        #region Instance Fields

        bool disposed;

        #endregion // Instance Fields

        #region Constructors

        public WorkspaceHorizScrollViewerImpl()
        {
            // Both bars start disabled, so the content gets the full viewport until
            // MeasureOverride turns the horizontal bar on.
            this.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
            this.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
        }
        #endregion // Constructors

        #region Public Properties
        public bool IsAuto
        {
            get
            {
                return (bool)GetValue(IsAutoProperty);
            }
            set
            {
                SetValue(IsAutoProperty, value);
            }
        }
        public double ContentMinWidth
        {
            get
            {
                return (double)GetValue(ContentMinWidthProperty);
            }
            set
            {
                SetValue(ContentMinWidthProperty, value);
            }
        }
        #endregion // Public Properties

        #region IDisposable Members
        public void Dispose()
        {
            this.Dispose(true);
        }

        // NOTE: 리소스가 해제된 객체 내 함수들(소멸자, Dispose 등)에서는 다른 맴버에 접근할 수가 없다.(참조하지 않도록 각별히 주의할 것)
        void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            this.disposed = true;
        }

        #endregion // IDisposable Members

        protected override Size MeasureOverride(Size constraint)
        {
            // Widths are only pinned or released when Content is a FrameworkElement; otherwise
            // only the bar visibility changes.
            FrameworkElement content = this.Content as FrameworkElement;
            // An infinite width always takes the else branch. Example: ContentMinWidth 800 and
            // constraint 600 give a visible bar and content fixed at 800, leaving 200 to scroll. A
            // constraint of 1000 disables the bar.
            if (this.IsAuto && !double.IsInfinity(constraint.Width) && constraint.Width < this.ContentMinWidth)
            {
                this.HorizontalScrollBarVisibility = ScrollBarVisibility.Visible;
                if (content != null)
                {
                    content.MinWidth = ContentMinWidth;
                    content.MaxWidth = ContentMinWidth; 
                }
            }
            else
            {
                this.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
                if (content != null)
                {
                    // Only MaxWidth is reset; the MinWidth set in the branch above stays on the
                    // content.
                    content.MaxWidth = double.PositiveInfinity;
                }
            }

            // The bar visibility is set before the base measure, so this same pass already uses
            // it.
            return base.MeasureOverride(constraint);
        }
    }
}
