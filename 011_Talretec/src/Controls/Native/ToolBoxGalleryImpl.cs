/*
 * Wraps a ListImpl in a templated gallery that has up and down repeat buttons and an expander. The
 * list is created lazily through ListImpl and placed into the template's ListPanel when the
 * template is applied. Its scroll viewer is only looked up on Loaded, so scrolling, bringing the
 * selection into view and enabling buttons do nothing before then. Repeat clicks move the view by
 * one item height by animating VerticalOffset, whose change callback drives the scroll viewer.
 * Each scroll change then re-checks which repeat buttons are enabled.
 */
namespace Talretec.Controls.Native{
    using System;
    using System.Text;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media.Animation;

    [TemplatePart(Name = "PART_RepeatUp", Type = typeof(RepeatButton))]
    [TemplatePart(Name = "PART_RepeatDown", Type = typeof(RepeatButton))]
    [TemplatePart(Name = "PART_Expander", Type = typeof(ContentControl))]
    public sealed class ToolBoxGalleryImpl : ContentControl, IDisposable, Widgets.IEventLocker
    {
        private RepeatButton repeatUp;
        private RepeatButton repeatDown;
        private ContentControl partExpander;
        /// <summary>
        /// Defaults to true; EnableExpanderButton rewrites it on Loaded from the drop-down contents
        /// and the item count.
        /// </summary>
        public static readonly DependencyProperty IsExpanderEnabledProperty = DependencyProperty.Register("IsExpanderEnabled", typeof(bool), typeof(ToolBoxGalleryImpl), new PropertyMetadata(true));
        private ScrollViewer scrollViewer;
        private ListImpl listImpl;
        private bool disposed;

        #region

        /// <summary>
        /// Engine
        /// </summary>
        private Engine Engine
        {
            get;
            set;
        }

        /// <summary>
        /// RepeatUp
        /// </summary>
        public RepeatButton RepeatUp
        {
            get
            {
                return repeatUp;
            }
        }

        /// <summary>
        /// RepeatDown
        /// </summary>
        public RepeatButton RepeatDown
        {
            get
            {
                return repeatDown;
            }
        }

        /// <summary>
        /// Expander
        /// </summary>
        public ButtonMenuImpl DownButtonImpl
        {
            get;
            set;
        }

        /// <summary>
        /// IsExpanderEnabled
        /// </summary>
        public bool IsExpanderEnabled
        {
            get
            {
                return (bool)GetValue(IsExpanderEnabledProperty);
            }
            set
            {
                SetValue(IsExpanderEnabledProperty, value);
            }
        }

        #endregion

        /// <summary>
        /// Lazily builds the list with the engine given to the constructor and the current
        /// ItemSize. OnApplyTemplate and Loaded read the field, not this property, so this getter
        /// or the setter must run before the template is applied.
        /// </summary>
        internal ListImpl ListImpl
        {
            get
            {
                if (listImpl == null)
                {
                    listImpl = new ListImpl(Engine);
                    listImpl.MeasureMode = Widgets.MeasureMode.DialogDefault;
                    listImpl.ItemsAlign = ItemsAlignType.Fill;
                    listImpl.IsDelayRender = true;
                    listImpl.ItemSize = ItemSize;
                }

                return listImpl;
            }
            set
            {
                listImpl = value;
            }
        }

        /// <summary>
        /// Forwards each new value, including every frame of the Scroll animation, to the scroll
        /// viewer. Values set before Loaded has found the viewer are dropped.
        /// </summary>
        private static void OnVerticalOffsetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ToolBoxGalleryImpl tbg = d as ToolBoxGalleryImpl;
            if (tbg == null)
            {
                return;
            }
            if (tbg.scrollViewer == null)
            {
                return;
            }
            tbg.scrollViewer.ScrollToVerticalOffset((double)e.NewValue);
        }

        public static readonly DependencyProperty VerticalOffsetProperty =
            DependencyProperty.Register("VerticalOffset", typeof(double), typeof(ToolBoxGalleryImpl), new UIPropertyMetadata((Double)0.0, OnVerticalOffsetChanged));

        /// <summary>
        /// Serves as the animation target for Scroll. Setting it scrolls the viewer, but reading it
        /// does not report the viewer's offset after wheel, keyboard or non-animated scrolls.
        /// </summary>
        public double VerticalOffset
        {
            get
            {
                return (double)GetValue(VerticalOffsetProperty);
            }
            set
            {
                SetValue(VerticalOffsetProperty, value);
            }
        }

        private Size? itemSize;
        public Size? ItemSize
        {
            get
            {
                return itemSize;
            }
            set
            {
                // The size is pushed into a list that already exists here; a list created later
                // picks it up in the ListImpl getter.
                itemSize = value;
                if (listImpl != null)
                {
                    listImpl.ItemSize = ItemSize;
                }
            }
        }

        /// <summary>
        /// Points the default style key at this type, so the theme style that supplies the named
        /// template parts is used.
        /// </summary>
        static ToolBoxGalleryImpl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ToolBoxGalleryImpl),
                new FrameworkPropertyMetadata(typeof(ToolBoxGalleryImpl)));
        }

        public ToolBoxGalleryImpl(Engine engine)
        {
            Engine = engine;
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// Runs once, because the disposed flag makes later calls return at once. Events are
        /// detached before the fields they are hooked on are cleared, since UnregisterEvent needs
        /// those references.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                UnregisterEvent();

                Engine = null;
                repeatUp = null;
                repeatDown = null;
                partExpander = null;
                DownButtonImpl = null;
                scrollViewer = null;

                if (listImpl != null)
                {
                    listImpl.Dispose();
                    listImpl = null;
                }

                itemSize = null;
                automationPeer = null;
            }

            disposed = true;
        }

        private void UnregisterEvent()
        {
            if (repeatUp != null)
            {
                repeatUp.MouseEnter -= repeatUp_MouseEnter;
                repeatUp.MouseLeave -= repeatUp_MouseLeave;
                repeatUp.Click -= repeatUp_Click;
            }

            if (repeatDown != null)
            {
                repeatDown.MouseEnter -= repeatDown_MouseEnter;
                repeatDown.MouseLeave -= repeatDown_MouseLeave;
                repeatDown.Click -= repeatDown_Click;
            }

            Loaded -= ToolBoxGalleryImpl_Loaded;
            if (listImpl != null)
            {
                if (listImpl.ScrollViewer != null)
                {
                    listImpl.ScrollViewer.ScrollChanged -= ScrollViewer_ScrollChanged;
                }
                listImpl.MouseDoubleClick -= dataList_MouseDoubleClick;
            }

            // Clearing the event drops every outside DoubleClick subscriber as well as the
            // internal handlers.
            DoubleClick = null;
        }

        public bool IsEventLock { get; set; }

        private AutomationPeer automationPeer;
        /// <summary>
        /// The peer is cached, so repeated calls return the same instance until Dispose clears it.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (automationPeer == null)
            {
                automationPeer = new ToolBoxGalleryImplAutomationPeer(this);
            }
            return automationPeer;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The template must contain a ContentPresenter named ListPanel. The list is hosted
            // there rather than as this control's own content.
            ContentPresenter listPanel = Template.FindName("ListPanel", this) as ContentPresenter;
            listPanel.Content = listImpl;

            repeatUp = Template.FindName("PART_RepeatUp", this) as RepeatButton;
            repeatDown = Template.FindName("PART_RepeatDown", this) as RepeatButton;
            partExpander = Template.FindName("PART_Expander", this) as ContentControl;

            if (partExpander != null)
            {
                partExpander.Content = DownButtonImpl;
            }

            // Parts missing from the template are skipped. Button captions come from the engine's
            // string table.
            if (repeatUp != null)
            {
                repeatUp.Content = Engine.StringManager.GetString("IDS_RepeatUpButton", false);
                repeatUp.MouseEnter += new MouseEventHandler(repeatUp_MouseEnter);
                repeatUp.MouseLeave += new MouseEventHandler(repeatUp_MouseLeave);
                repeatUp.Click += new RoutedEventHandler(repeatUp_Click);
            }

            if (repeatDown != null)
            {
                repeatDown.Content = Engine.StringManager.GetString("IDS_RepeatDownButton", false);
                repeatDown.MouseEnter += new MouseEventHandler(repeatDown_MouseEnter);
                repeatDown.MouseLeave += new MouseEventHandler(repeatDown_MouseLeave);
                repeatDown.Click += new RoutedEventHandler(repeatDown_Click);
            }

            Loaded += ToolBoxGalleryImpl_Loaded;
            listImpl.MouseDoubleClick += dataList_MouseDoubleClick;

            // The repeat buttons stand in for the list's own bar, so it is hidden; the wheel and
            // keyboard still scroll the list.
            listImpl.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
        }

        private void ToolBoxGalleryImpl_Loaded(object sender, RoutedEventArgs e)
        {
            // The viewer is taken from the list's own template and is needed by every scroll and
            // enable method below.
            scrollViewer = listImpl.Template.FindName("PART_ScrollViewer", listImpl) as ScrollViewer;
            listImpl.ScrollViewer.ScrollChanged += ScrollViewer_ScrollChanged;
            // Brings the selection into view before the buttons are evaluated against the
            // resulting offset.
            ScrollToSelectedItem();

            EnableRepeatButton(scrollViewer.VerticalOffset);
            EnableExpanderButton();
        }

        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Any change in content height, viewport height or offset re-evaluates the buttons,
            // since wheel, keyboard and content changes can move the scroll range.
            if (e.ExtentHeightChange != 0d || e.ViewportHeightChange != 0d || e.VerticalChange != 0d)
            {
                EnableRepeatButton(scrollViewer.VerticalOffset);
            }
        }

        /// <summary>
        /// Relays the list's double-click to DoubleClick subscribers, passing on the list's sender
        /// and arguments.
        /// </summary>
        private void dataList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (DoubleClick != null)
            {
                DoubleClick(sender, e);
            }
        }

        public event RoutedEventHandler DoubleClick;

        /// <summary>
        /// Moves up one item height, clamped at 0. Offset 50 with 32-high items goes to 18, and
        /// offset 20 goes to 0. Nothing happens when already at the top.
        /// </summary>
        private void repeatUp_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (scrollViewer != null && 0d < scrollViewer.VerticalOffset)
            {
                double pos = scrollViewer.VerticalOffset - ListImpl.ActualItemSize.Height;
                if (pos < 0)
                {
                    pos = 0d;
                }

                Scroll(pos, true);
            }
        }

        /// <summary>
        /// The entering event is marked handled only while the left button is held; the leaving
        /// event is always marked handled.
        /// </summary>
        private void repeatUp_MouseEnter(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                e.Handled = true;
            }
        }

        private void repeatUp_MouseLeave(object sender, MouseEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Moves down one item height, clamped at the extent height. Offset 100 with 32-high items
        /// targets 132.
        /// </summary>
        private void repeatDown_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (scrollViewer != null && scrollViewer.VerticalOffset < scrollViewer.ExtentHeight)
            {
                double pos = scrollViewer.VerticalOffset + ListImpl.ActualItemSize.Height;
                if (scrollViewer.ExtentHeight < pos)
                {
                    pos = scrollViewer.ExtentHeight;
                }

                Scroll(pos, true);
            }
        }

        private void repeatDown_MouseEnter(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                e.Handled = true;
            }
        }

        private void repeatDown_MouseLeave(object sender, MouseEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Computes the top of the selected row and jumps there without animation only when that
        /// row is not fully inside the viewport, using the list's ActualHeight as the viewport
        /// height. It does nothing without a viewer, a selection or a column count.
        /// </summary>
        public void ScrollToSelectedItem()
        {
            if (scrollViewer == null)
            {
                return;
            }

            if (ListImpl.SelectedItems == null || ListImpl.SelectedItems.Count == 0)
            {
                return;
            }

            if (ListImpl.CurrentColCount == 0)
            {
                return;
            }

            // With three or more selections the offset stays 0, so the view goes to the top unless
            // the first row already fits.
            double offset = 0d;
            // With one selection the row is the selected index divided by the column count,
            // truncated. Index 7 in 3 columns is row 2, so with 40-high items the offset is 80.
            if (ListImpl.SelectedItems.Count == 1)
            {
                offset = (ListImpl.SelectedIndex / ListImpl.CurrentColCount) * ListImpl.ActualItemSize.Height;
            }
            else if (ListImpl.SelectedItems.Count == 2)
            {
                // With two selections, a shared row is used directly. Otherwise the rows are
                // ordered so that row1 is the upper one.
                int row1 = ListImpl.Items.IndexOf(ListImpl.SelectedItems[0]) / ListImpl.CurrentColCount;
                int row2 = ListImpl.Items.IndexOf(ListImpl.SelectedItems[1]) / ListImpl.CurrentColCount;

                if (row1 == row2)
                {
                    offset = row1 * ListImpl.ActualItemSize.Height;
                }
                else
                {
                    if (row2 < row1)
                    {
                        int temp = row1;
                        row1 = row2;
                        row2 = temp;
                    }

                    double row1Off = row1 * ListImpl.ActualItemSize.Height;
                    double row2Off = row2 * ListImpl.ActualItemSize.Height;

                    double bottom1 = row1Off + ListImpl.ActualItemSize.Height;
                    double bottom2 = row2Off + ListImpl.ActualItemSize.Height;

                    // A row that is already fully visible wins, the upper one first. If neither is
                    // visible, the row whose edge is nearer wins, comparing row1's top with the
                    // viewport top and row2's bottom with the viewport bottom.
                    if (scrollViewer.VerticalOffset <= row1Off && bottom1 <= scrollViewer.VerticalOffset + ListImpl.ActualHeight)
                    {
                        offset = row1Off;
                    }
                    else if (scrollViewer.VerticalOffset <= row2Off && bottom2 <= scrollViewer.VerticalOffset + ListImpl.ActualHeight)
                    {
                        offset = row2Off;
                    }
                    else
                    {
                        offset = Math.Abs(row1Off - scrollViewer.VerticalOffset) < Math.Abs(bottom2 - (scrollViewer.VerticalOffset + ListImpl.ActualHeight)) ? row1Off : row2Off;
                    }
                }
            }

            double itemBottom = offset + ListImpl.ActualItemSize.Height;
            if (scrollViewer.VerticalOffset <= offset && itemBottom <= scrollViewer.VerticalOffset + ListImpl.ActualHeight)
            {
                // nothing to do
            }
            else
            {
                Scroll(offset, false);
            }
        }

        /// <summary>
        /// Clamps the target into 0..ExtentHeight, then either jumps there or animates this
        /// control's VerticalOffset, whose change callback scrolls the viewer frame by frame. The
        /// buttons are updated from the target at once, not when the animation ends.
        /// </summary>
        private void Scroll(double pos, bool IsUseAni)
        {
            if (scrollViewer == null)
            {
                return;
            }

            pos = Math.Max(0, pos);
            pos = Math.Min(scrollViewer.ExtentHeight, pos);

            DoubleAnimation da = new DoubleAnimation();
            da.From = scrollViewer.VerticalOffset;
            da.To = pos;

            double interval = Math.Abs(scrollViewer.VerticalOffset - pos);
            if (!IsUseAni)
            {
                scrollViewer.ScrollToVerticalOffset(pos);
            }
            else
            {
                // The duration is 100 ms per viewport height travelled, with a floor of 100 ms.
                // Moving 600 in a 200-high viewport takes 300 ms, moving 40 is raised to 100 ms,
                // and a zero-height viewport uses 100 ms.
                int ms = (scrollViewer.ViewportHeight == 0) ? 100 : (int)(interval / scrollViewer.ViewportHeight * 100);
                int durationMs = ms;
                durationMs = ms;
                durationMs = Math.Max(durationMs, 100);

                da.Duration = new Duration(new TimeSpan(0, 0, 0, 0, durationMs));
                Storyboard story = new Storyboard();

                story.Children.Add(da);

                Storyboard.SetTarget(da, this);
                Storyboard.SetTargetProperty(da, new PropertyPath(VerticalOffsetProperty));
                story.Begin();
            }

            EnableRepeatButton(pos);
        }

        /// <summary>
        /// Up is disabled at offset 0 or less, and down at or past ScrollableHeight. With
        /// ScrollableHeight 300, offset 300 disables down and enables up.
        /// </summary>
        public void EnableRepeatButton(double offset)
        {
            if (scrollViewer == null || repeatDown == null || repeatUp == null)
            {
                return;
            }

            repeatDown.IsEnabled = scrollViewer.ScrollableHeight <= offset ? false : true;
            repeatUp.IsEnabled = offset <= 0d ? false : true;
        }

        /// <summary>
        /// Expects DownButtonImpl to hold a ButtonImpl as its first item, and the list's
        /// ItemsSource, when set, to be a MergedDataSource. Any ButtonImpl among that first item's
        /// children enables the expander outright.
        /// </summary>
        public void EnableExpanderButton()
        {
            foreach (object item in (DownButtonImpl.Items[0] as ButtonImpl).Items)
            {
                if (item is ButtonImpl)
                {
                    IsExpanderEnabled = true;
                    return;
                }
            }

            // Otherwise the expander is enabled only when the total item count exceeds what fits
            // on screen. A missing source counts as 0 items.
            int count = GetVisibleItemCountForList();
            if ((ListImpl.ItemsSource == null ? 0 : (ListImpl.ItemsSource as MergedDataSource).ItemTotalCount) <= count)
            {
                IsExpanderEnabled = false;
            }
            else
            {
                IsExpanderEnabled = true;
            }
        }

        /// <summary>
        /// Columns and rows are each truncated and floored at 1. A 300 by 100 viewport with 100 by
        /// 50 items gives 3 columns and 2 rows, so 6 items; 7 items would then enable the expander.
        /// Returns 0 before the viewer is found.
        /// </summary>
        private int GetVisibleItemCountForList()
        {
            if (scrollViewer != null && listImpl != null)
            {
                int colCount = Math.Max(1, (int)(scrollViewer.ViewportWidth / listImpl.ActualItemSize.Width));
                int rowCount = Math.Max(1, (int)(scrollViewer.ViewportHeight / listImpl.ActualItemSize.Height));
                return rowCount * colCount;
            }
            return 0;
        }
    }
}
