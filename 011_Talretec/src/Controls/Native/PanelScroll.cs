/*
 * Keeps a row of bar content in a horizontal scroll viewer and scrolls it in fixed steps with two
 * template buttons. OnApplyTemplate finds the template parts and hooks the viewer's ScrollChanged
 * and the buttons' Click events, unhooking the previous parts first. After that, every scroll
 * recomputes CanScrollLeft and CanScrollRight from the viewer's offset, viewport and extent.
 * Layout code sizes the bar with GetButtonWidth, GetExtentWidth and GetMargin, which need the
 * applied template, so Init stores the engine and forces the template at once. Dispose unhooks the
 * parts and drops every reference, after which the width getters return 0.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Horizontal scroller of a tool bar or menu bar: a scroll viewer ("PART_ScrollViewer") with
    /// left and right buttons ("PART_LeftButton", "PART_RightButton") shown while the content is
    /// wider than the bar, and a drop-down button ("PART_DownButton") that holds the items moved
    /// out of a narrow tool bar.
    /// </summary>
    [TemplatePart(Name = "PART_ScrollViewer", Type = typeof(ScrollViewer))]
    [TemplatePart(Name = "PART_LeftButton", Type = typeof(ButtonBase))]
    [TemplatePart(Name = "PART_RightButton", Type = typeof(ButtonBase))]
    [TemplatePart(Name = "PART_DownButton", Type = typeof(ButtonImpl))]
    public sealed class PanelScroll : ContentControl, IDisposable
    {
        /// <summary>
        /// Distance one click of a scroll button moves the content.
        /// </summary>
        private const double ScrollStep = 40;

        /// <summary>
        /// Nothing in this class reads it, and it has no change callback.
        /// </summary>
        public static readonly DependencyProperty IsDownButtonProperty =
            DependencyProperty.Register("IsDownButton", typeof(bool), typeof(PanelScroll), new PropertyMetadata(false));

        /// <summary>
        /// Only ScrollViewer_ScrollChanged sets it, so it stays false until the viewer first raises
        /// ScrollChanged.
        /// </summary>
        public static readonly DependencyProperty CanScrollLeftProperty =
            DependencyProperty.Register("CanScrollLeft", typeof(bool), typeof(PanelScroll), new PropertyMetadata(false));

        public static readonly DependencyProperty CanScrollRightProperty =
            DependencyProperty.Register("CanScrollRight", typeof(bool), typeof(PanelScroll), new PropertyMetadata(false));

        /// <summary>
        /// The template parts are null until OnApplyTemplate runs, when the template lacks them,
        /// and after Dispose.
        /// </summary>
        private ScrollViewer scrollViewer;
        private ButtonBase leftButton;
        private ButtonBase rightButton;
        private bool disposed;

        static PanelScroll()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PanelScroll), new FrameworkPropertyMetadata(typeof(PanelScroll)));
        }

        public Engine Engine { get; private set; }

        /// <summary>
        /// The overflow button of a tool bar.
        /// </summary>
        public ButtonImpl DownButtonImpl { get; private set; }

        /// <summary>
        /// Shows the overflow button.
        /// </summary>
        public bool IsDownButton
        {
            get { return (bool)GetValue(IsDownButtonProperty); }
            set { SetValue(IsDownButtonProperty, value); }
        }

        public bool CanScrollLeft
        {
            get { return (bool)GetValue(CanScrollLeftProperty); }
            private set { SetValue(CanScrollLeftProperty, value); }
        }

        public bool CanScrollRight
        {
            get { return (bool)GetValue(CanScrollRightProperty); }
            private set { SetValue(CanScrollRightProperty, value); }
        }

        public void Init(Engine engine)
        {
            this.Engine = engine;
            // Builds the template now so the parts and their handlers exist before the first
            // layout pass; without them the width getters give 0.
            ApplyTemplate();
        }

        public override void OnApplyTemplate()
        {
            // Unhooks the parts of a previous template before the fields are overwritten, so old
            // parts stop driving this control.
            UnregisterEvent();
            base.OnApplyTemplate();

            // A missing part, or one of another type, leaves its field null, and the handlers
            // below are hooked only for parts that exist.
            this.scrollViewer = GetTemplateChild("PART_ScrollViewer") as ScrollViewer;
            this.leftButton = GetTemplateChild("PART_LeftButton") as ButtonBase;
            this.rightButton = GetTemplateChild("PART_RightButton") as ButtonBase;
            this.DownButtonImpl = GetTemplateChild("PART_DownButton") as ButtonImpl;

            if (this.scrollViewer != null)
                this.scrollViewer.ScrollChanged += ScrollViewer_ScrollChanged;
            if (this.leftButton != null)
                this.leftButton.Click += LeftButton_Click;
            if (this.rightButton != null)
                this.rightButton.Click += RightButton_Click;
        }

        /// <summary>
        /// Width of a button, 0 while it is not shown.
        /// </summary>
        public double GetButtonWidth(ScrollButtonType type)
        {
            FrameworkElement button = null;
            switch (type)
            {
                case ScrollButtonType.Left:
                    button = this.leftButton;
                    break;
                case ScrollButtonType.Right:
                    button = this.rightButton;
                    break;
                case ScrollButtonType.Down:
                    button = this.DownButtonImpl;
                    break;
            }

            // A Hidden or Collapsed button takes no room, and an unknown type finds no button;
            // both give 0.
            if (button == null || button.Visibility != Visibility.Visible)
                return 0;

            // ActualWidth stays 0 until layout has run, so the declared Width is used before then.
            return button.ActualWidth > 0 ? button.ActualWidth : button.Width;
        }

        /// <summary>
        /// Width of the whole content, scrolled or not.
        /// </summary>
        public double GetExtentWidth()
        {
            // ExtentWidth is the full width of the content, including the part scrolled out of
            // view; it is 0 before the template exists.
            return this.scrollViewer != null ? this.scrollViewer.ExtentWidth : 0;
        }

        /// <summary>
        /// Space the bar's own padding and the shown scroll buttons take.
        /// </summary>
        public double GetMargin()
        {
            // Example: Padding 4 on each side, a shown left button 16 wide and a collapsed right
            // button give 4 + 4 + 16 + 0 = 24.
            return this.Padding.Left + this.Padding.Right + GetButtonWidth(ScrollButtonType.Left) + GetButtonWidth(ScrollButtonType.Right);
        }

        /// <summary>
        /// Scrolls so that the index-th item of the content is in view.
        /// </summary>
        public void MoveChild(int index)
        {
            // Only ItemsControl content can be walked; other content, or an index outside
            // 0..Count-1, does nothing.
            ItemsControl items = this.Content as ItemsControl;
            if (items == null || index < 0 || index >= items.Items.Count)
                return;

            // The generator returns null for an item without a generated container, and an item
            // that is itself an element is then used directly.
            FrameworkElement container = items.ItemContainerGenerator.ContainerFromIndex(index) as FrameworkElement;
            if (container == null)
                container = items.Items[index] as FrameworkElement;

            if (container != null)
                container.BringIntoView();
        }

        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Example: with extent 500 and viewport 300, offset 0 gives left false and right true;
            // offset 200 gives 200 + 300 = 500, which is not below 500, so right becomes false.
            this.CanScrollLeft = this.scrollViewer.HorizontalOffset > 0;
            this.CanScrollRight = this.scrollViewer.HorizontalOffset + this.scrollViewer.ViewportWidth < this.scrollViewer.ExtentWidth;
        }

        private void LeftButton_Click(object sender, RoutedEventArgs e)
        {
            // Clamped at 0, so from offset 30 a step of 40 lands on 0, not -10.
            this.scrollViewer.ScrollToHorizontalOffset(Math.Max(0, this.scrollViewer.HorizontalOffset - ScrollStep));
        }

        private void RightButton_Click(object sender, RoutedEventArgs e)
        {
            // ScrollableWidth is extent minus viewport: with 500 and 300 it is 200, so offset 180
            // moves to 200, not 220.
            this.scrollViewer.ScrollToHorizontalOffset(Math.Min(this.scrollViewer.ScrollableWidth, this.scrollViewer.HorizontalOffset + ScrollStep));
        }

        /// <summary>
        /// Removing a handler that is not attached has no effect, so this may run before any
        /// template or a second time.
        /// </summary>
        private void UnregisterEvent()
        {
            if (this.scrollViewer != null)
                this.scrollViewer.ScrollChanged -= ScrollViewer_ScrollChanged;
            if (this.leftButton != null)
                this.leftButton.Click -= LeftButton_Click;
            if (this.rightButton != null)
                this.rightButton.Click -= RightButton_Click;
        }

        public void Dispose()
        {
            // A second call does nothing.
            if (this.disposed)
                return;

            UnregisterEvent();
            this.scrollViewer = null;
            this.leftButton = null;
            this.rightButton = null;
            this.DownButtonImpl = null;
            // Dropping Content releases the bar's items from this control.
            this.Content = null;
            this.Engine = null;
            this.disposed = true;
        }
    }
}
