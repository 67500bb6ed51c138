using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Scroll viewer of the Scroll panel, lists, edits and expanders. It holds one child view,
    /// scrolls vertically or horizontally (Vert), and asks for no more than its default size when
    /// one is set.
    /// </summary>
    public class ScrollImpl : ScrollViewer, IDisposable
    {
        public static readonly DependencyProperty ContainerTypeProperty =
            DependencyProperty.Register("ContainerType", typeof(ContainerType), typeof(ScrollImpl), new PropertyMetadata(ContainerType.None));

        public static readonly DependencyProperty BorderVisibilityProperty =
            DependencyProperty.Register("BorderVisibility", typeof(bool), typeof(ScrollImpl), new PropertyMetadata(false));

        public static readonly DependencyProperty HasScrollSpaceProperty =
            DependencyProperty.Register("HasScrollSpace", typeof(bool), typeof(ScrollImpl), new PropertyMetadata(false));

        public static readonly DependencyProperty ScrollPaddingProperty =
            DependencyProperty.Register("ScrollPadding", typeof(Thickness), typeof(ScrollImpl), new PropertyMetadata(new Thickness()));

        private View child;
        private bool? vert;
        private bool disposed;

        static ScrollImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ScrollImpl), new FrameworkPropertyMetadata(typeof(ScrollImpl)));
        }

        public ScrollImpl()
        {
            this.SmallChange = 16;
            this.LargeChange = 48;
        }

        public ContainerType ContainerType
        {
            get { return (ContainerType)GetValue(ContainerTypeProperty); }
            set { SetValue(ContainerTypeProperty, value); }
        }

        public bool BorderVisibility
        {
            get { return (bool)GetValue(BorderVisibilityProperty); }
            set { SetValue(BorderVisibilityProperty, value); }
        }

        /// <summary>
        /// Keeps room for the scroll bar even while it is hidden.
        /// </summary>
        public bool HasScrollSpace
        {
            get { return (bool)GetValue(HasScrollSpaceProperty); }
            set { SetValue(HasScrollSpaceProperty, value); }
        }

        public Thickness ScrollPadding
        {
            get { return (Thickness)GetValue(ScrollPaddingProperty); }
            set { SetValue(ScrollPaddingProperty, value); }
        }

        /// <summary>
        /// Width and height the viewer asks for at most; null leaves it to the content.
        /// </summary>
        public double? DefaultWidth { get; set; }

        public double? DefaultHeight { get; set; }

        /// <summary>
        /// Distance of one scroll-bar arrow click or wheel notch.
        /// </summary>
        public double SmallChange { get; set; }

        /// <summary>
        /// Distance of one page.
        /// </summary>
        public double LargeChange { get; set; }

        /// <summary>
        /// Set by a workspace item: the arrow keys move between the widgets of the menu-like
        /// content instead of scrolling.
        /// </summary>
        public bool IsKeyboardInMenu { get; set; }

        /// <summary>
        /// True scrolls vertically, false horizontally, null both ways.
        /// </summary>
        public bool? Vert
        {
            get { return this.vert; }
            set
            {
                this.vert = value;
                this.VerticalScrollBarVisibility = value == false ? ScrollBarVisibility.Disabled : ScrollBarVisibility.Auto;
                this.HorizontalScrollBarVisibility = value == true ? ScrollBarVisibility.Disabled : ScrollBarVisibility.Auto;
            }
        }

        public Color BackgroundColor
        {
            get
            {
                SolidColorBrush brush = this.Background as SolidColorBrush;
                return brush != null ? brush.Color : Colors.Transparent;
            }
            set { this.Background = new SolidColorBrush(value); }
        }

        public View Child
        {
            get { return this.child; }
            set
            {
                this.child = value;
                this.Content = value != null ? value.GetNativeImpl() : null;
            }
        }

        /// <summary>
        /// The child, when it is a widget.
        /// </summary>
        public List<Widget> Children
        {
            get
            {
                List<Widget> children = new List<Widget>();
                Widget widget = this.child as Widget;
                if (widget != null)
                    children.Add(widget);

                return children;
            }
        }

        /// <summary>
        /// True when the mouse is over one of this viewer's scroll bars.
        /// </summary>
        public bool ContainsScrollBar(MouseEventArgs e)
        {
            DependencyObject source = e.OriginalSource as DependencyObject;
            while (source != null && source != this)
            {
                if (source is System.Windows.Controls.Primitives.ScrollBar)
                    return true;

                source = source is Visual ? VisualTreeHelper.GetParent(source) : LogicalTreeHelper.GetParent(source);
            }

            return false;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            if (this.DefaultWidth.HasValue && this.DefaultWidth.Value > 0)
                constraint.Width = Math.Min(constraint.Width, this.DefaultWidth.Value);

            if (this.DefaultHeight.HasValue && this.DefaultHeight.Value > 0)
                constraint.Height = Math.Min(constraint.Height, this.DefaultHeight.Value);

            return base.MeasureOverride(constraint);
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            if (this.SmallChange > 0 && (this.ScrollableHeight > 0 || this.ScrollableWidth > 0))
            {
                double delta = e.Delta > 0 ? -this.SmallChange : this.SmallChange;
                if (this.ScrollableHeight > 0 && this.vert != false)
                    ScrollToVerticalOffset(this.VerticalOffset + delta);
                else
                    ScrollToHorizontalOffset(this.HorizontalOffset + delta);

                e.Handled = true;
                return;
            }

            base.OnMouseWheel(e);
        }

        public void Dispose()
        {
            if (this.disposed)
                return;

            this.child = null;
            this.Content = null;
            this.disposed = true;
        }
    }
}
