using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Talretec.Controls.Widgets;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Native part of the Tab widget. Besides the pages it shows common panels that stay in
    /// place whatever page is selected. A mouse press on a tab header first raises CheckValid so
    /// the owner can keep the current page (for example while an entry on it is invalid).
    /// </summary>
    public sealed class TabImpl : TabControl, IDisposable
    {
        /// <summary>
        /// A panel shown on one side of the pages whatever page is selected.
        /// </summary>
        public sealed class CommonPanel
        {
            public CommonPanel(FrameworkElement element, CommonPanelPosition position)
            {
                this.Element = element;
                this.Position = position;
            }

            public FrameworkElement Element { get; private set; }

            public CommonPanelPosition Position { get; private set; }
        }

        public static readonly DependencyProperty ContainerTypeProperty =
            DependencyProperty.Register("ContainerType", typeof(ContainerType), typeof(TabImpl), new PropertyMetadata(ContainerType.None));

        public static readonly DependencyProperty HeaderStyleProperty =
            DependencyProperty.Register("HeaderStyle", typeof(TabHeaderStyle), typeof(TabImpl), new PropertyMetadata(TabHeaderStyle.Default));

        public static readonly DependencyProperty WorkspaceBorderVisibilityProperty =
            DependencyProperty.Register("WorkspaceBorderVisibility", typeof(Visibility), typeof(TabImpl), new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// The common panels, in the order they were added.
        /// </summary>
        public List<CommonPanel> commonPanels = new List<CommonPanel>();

        private bool disposed;

        static TabImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TabImpl), new FrameworkPropertyMetadata(typeof(TabImpl)));
        }

        /// <summary>
        /// Raised before a tab header takes the mouse press; setting Handled keeps the page.
        /// </summary>
        public event RoutedEventHandler CheckValid;

        /// <summary>
        /// Raised for keys pressed on a tab header.
        /// </summary>
        public event KeyEventHandler ItemKeyDown;

        public ContainerType ContainerType
        {
            get { return (ContainerType)GetValue(ContainerTypeProperty); }
            set { SetValue(ContainerTypeProperty, value); }
        }

        public TabHeaderStyle HeaderStyle
        {
            get { return (TabHeaderStyle)GetValue(HeaderStyleProperty); }
            set { SetValue(HeaderStyleProperty, value); }
        }

        public Visibility WorkspaceBorderVisibility
        {
            get { return (Visibility)GetValue(WorkspaceBorderVisibilityProperty); }
            set { SetValue(WorkspaceBorderVisibilityProperty, value); }
        }

        /// <summary>
        /// The page about to be shown, set before SelectedIndex so page loading already knows it.
        /// </summary>
        public int DelayIndex { get; set; }

        /// <summary>
        /// Measures every page, not only the selected one, so the tab takes the size of its
        /// largest page.
        /// </summary>
        public bool IsMeasureVisible { get; set; }

        /// <summary>
        /// Pages other than the selected one are measured only when first shown.
        /// </summary>
        public bool IsDelayMeasure { get; set; }

        /// <summary>
        /// Raises CheckValid; true when a handler kept the current page.
        /// </summary>
        public bool OnCheckValid(RoutedEventArgs e)
        {
            RoutedEventHandler handler = this.CheckValid;
            if (handler != null)
                handler(this, e);

            return e.Handled;
        }

        /// <summary>
        /// Ctrl+Tab and Ctrl+PageDown go to the next page, with Shift or PageUp to the previous
        /// one, wrapping around and skipping disabled pages. True when the page changed.
        /// </summary>
        public bool ProcessShortCut(Key key)
        {
            if ((Keyboard.Modifiers & ModifierKeys.Control) == 0 || this.Items.Count < 2)
                return false;

            int direction;
            if (key == Key.Tab)
                direction = (Keyboard.Modifiers & ModifierKeys.Shift) != 0 ? -1 : 1;
            else if (key == Key.PageDown)
                direction = 1;
            else if (key == Key.PageUp)
                direction = -1;
            else
                return false;

            int count = this.Items.Count;
            int index = this.SelectedIndex;
            for (int i = 0; i < count; i++)
            {
                index = (index + direction + count) % count;
                UIElement item = this.Items[index] as UIElement;
                if (item == null || (item.IsEnabled && item.Visibility == Visibility.Visible))
                {
                    this.DelayIndex = index;
                    this.SelectedIndex = index;
                    return true;
                }
            }

            return false;
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            if (Util.FindParent<System.Windows.Controls.TabItem>(e.OriginalSource as DependencyObject) != null || e.OriginalSource is System.Windows.Controls.TabItem)
            {
                RoutedEventArgs args = new RoutedEventArgs(UIElement.PreviewMouseLeftButtonDownEvent);
                if (OnCheckValid(args))
                {
                    e.Handled = true;
                    return;
                }
            }

            base.OnPreviewMouseLeftButtonDown(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.OriginalSource is System.Windows.Controls.TabItem && this.ItemKeyDown != null)
            {
                this.ItemKeyDown(this, e);
                if (e.Handled)
                    return;
            }

            base.OnKeyDown(e);
        }

        public void Dispose()
        {
            if (this.disposed)
                return;

            this.commonPanels.Clear();
            this.Items.Clear();
            this.CheckValid = null;
            this.ItemKeyDown = null;
            this.disposed = true;
        }
    }
}
