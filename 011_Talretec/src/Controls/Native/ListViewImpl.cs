/*
 * Extends the WPF ListView with columns built from a collection of header descriptions, click and
 * double-click routed events, pin and share icon handling and dialog-aware measuring. Assigning
 * Header calls CreateColumnCollection, which builds one GridViewColumn per entry with a cell
 * template from GetCellTemplate. It publishes the visible set as ColumnCollection and keeps the
 * full set in orgColumns, so HideColumn and IsHiddenColumn can remove and restore columns by their
 * original index. OnApplyTemplate and the scroll viewer's Loaded handler find the template parts
 * and relay their events as this control's own events. PreviewMouseDown records the hit element
 * and a double-click flag, which PreviewMouseLeftButtonUp then turns into item or header events.
 * Dispose detaches the handlers and releases rows, headers, images and parts.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Talretec.Controls.Manager;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using ListView = System.Windows.Controls.ListView;
using ContextMenu = System.Windows.Controls.ContextMenu;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// 개요    : ListView 확장컨트롤
    /// </summary>
    public sealed class ListViewImpl : ListView, IDisposable, IEventLocker, IMeasureSupportable, IAutomationPeerImpl
    {
        #region Property & Event & field

        /// <summary>
        /// Read by the mouse-release handler, which acts on pin and share icon clicks only while
        /// this is set, and by ClickedFixItem and ClickedUnFixItem, which call its RecentManager.
        /// Dispose clears it.
        /// </summary>
        public Engine Engine { get; set; }

        /// <summary>
        /// Template part named PART_NoItemText, looked up in OnApplyTemplate; it stays null when
        /// the template has no TextBlock under that name.
        /// </summary>
        TextBlock noItemText;
        /// <summary>
        /// Element found by ItemHitTest on the last preview mouse-down. The release handler raises
        /// ItemDbClicked only when the release lands on this same element, so a double-click that
        /// ends over a different row does not report a double-click.
        /// </summary>
        FrameworkElement preViewClickedItem;
        /// <summary>
        /// Vertical scroll bar part, found only after the scroll viewer has loaded. Its previous
        /// and next button clicks are relayed as PrevButtonClicked and NextButtonClicked.
        /// </summary>
        ScrollBarImpl vertScrollBar;
        /// <summary>
        /// PART_ScrollViewer from the control template. UpdateColumnsWidth also uses its
        /// ActualWidth as the total width that auto-width columns share, and that method stops
        /// early while this is still null.
        /// </summary>
        ScrollImpl partScrollViewer;
        /// <summary>
        /// Grid part inside the scroll viewer. For Launcher containers, its bring-into-view
        /// requests are swallowed before they reach the scroll viewer.
        /// </summary>
        Grid partGrid;

        /// <summary>
        /// Snapshot of every column CreateColumnCollection built, in header order. ColumnCollection
        /// holds only the visible subset, and HideColumn and IsHiddenColumn index into this array
        /// so an index keeps meaning the same column while others are hidden. Example: with columns
        /// A, B, C, hiding index 1 leaves ColumnCollection as A, C, but orgColumns[1] is still B.
        /// </summary>
        GridViewColumn[] orgColumns;

        /// <summary>
        /// Header row presenter, null until the scroll viewer has loaded. The HeaderContextMenu
        /// setter tests this null state to decide whether the menu can be handed over yet.
        /// </summary>
        GridViewHeaderRowPresenter listViewHeader;
        public GridViewHeaderRowPresenter ListViewHeaderSite => listViewHeader;

        private bool disposed;

        /// <summary>
        /// Holds a header context menu only while the header presenter has not been found. Once the
        /// menu is handed to the presenter, this field is set back to null.
        /// </summary>
        private ContextMenu headerContextMenu;
        /// <summary>
        /// The setter defers. Before the header presenter exists, the menu is parked in the field.
        /// Afterwards it goes straight to the presenter's ColumnHeaderContextMenu.
        /// partScrollViewer_Loaded reassigns the parked value to itself to push it through, which
        /// is why the getter is private.
        /// </summary>
        public ContextMenu HeaderContextMenu
        {
            private get => headerContextMenu;
            set
            {
                if (this.ListViewHeaderSite == null)
                    headerContextMenu = value;
                else
                {
                    this.ListViewHeaderSite.ColumnHeaderContextMenu = value;
                    headerContextMenu = null;
                }
            }
        }

        public string Caption { get; set; }

        #region DependencyProperty

        /// <summary>
        /// Defaults to None. Launcher changes three behaviours: MeasureOverride skips the dialog
        /// sizing rules, bring-into-view requests from the inner grid are suppressed, and
        /// UpdateColumnsWidth only resizes auto-width columns in this mode.
        /// </summary>
        public static readonly DependencyProperty ContainerTypeProperty =
            DependencyProperty.Register("ContainerType", typeof(ContainerType), typeof(ListViewImpl),
                                                     new PropertyMetadata(ContainerType.None));

        public ContainerType ContainerType
        {
            get => (ContainerType)GetValue(ContainerTypeProperty);
            set => SetValue(ContainerTypeProperty, value);
        }

        /// <summary>
        /// The visible columns. CreateColumnCollection replaces this collection wholesale, while
        /// HideColumn removes and inserts entries in place.
        /// </summary>
        public static readonly DependencyProperty ColumnCollectionProperty =
            DependencyProperty.Register("ColumnCollection", typeof(GridViewColumnCollection), typeof(ListViewImpl),
                                                            new PropertyMetadata(null));

        public GridViewColumnCollection ColumnCollection
        {
            get => (GridViewColumnCollection)GetValue(ColumnCollectionProperty);
            set => SetValue(ColumnCollectionProperty, value);
        }

        /// <summary>
        /// When the control is disposed, each IDisposable cell value of every row is disposed
        /// first, then the table itself is disposed.
        /// </summary>
        public static readonly DependencyProperty DataTableProperty =
            DependencyProperty.Register("DataTable", typeof(DataTable), typeof(ListViewImpl), new PropertyMetadata(null));

        public DataTable DataTable
        {
            get => (DataTable)GetValue(DataTableProperty);
            set => SetValue(DataTableProperty, value);
        }

        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(ObservableCollection<ListViewHeaderData>), typeof(ListViewImpl), new PropertyMetadata(null));

        /// <summary>
        /// Only this CLR setter builds the columns and subscribes to changes. A binding or a direct
        /// SetValue on HeaderProperty bypasses the wrapper, as WPF property setters always do, so
        /// no columns are built that way. Assigning null stores null but leaves the existing
        /// columns as they are.
        /// </summary>
        public ObservableCollection<ListViewHeaderData> Header
        {
            get => (ObservableCollection<ListViewHeaderData>)GetValue(HeaderProperty);
            set
            {
                SetValue(HeaderProperty, value);
                if (value != null)
                {
                    // Columns are built right away from the new collection. Later edits to the
                    // collection arrive through Header_CollectionChanged.
                    CreateColumnCollection(value);
                    this.Header.CollectionChanged += Header_CollectionChanged;
                }
            }
        }

        /// <summary>
        /// Any change to the header collection, whether add, remove, replace or reset, rebuilds all
        /// columns from scratch. As a result, previously hidden columns reappear and widths go back
        /// to each entry's DefaultWidth.
        /// </summary>
        private void Header_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            => CreateColumnCollection((ObservableCollection<ListViewHeaderData>)sender);

        public static readonly DependencyProperty NoListTextProperty =
            DependencyProperty.Register("NoListText", typeof(string), typeof(ListViewImpl),
                                                         new PropertyMetadata(null));

        public string NoListText
        {
            get => (string)GetValue(NoListTextProperty);
            set => SetValue(NoListTextProperty, value);
        }

        public static readonly DependencyProperty NoListImageProperty =
            DependencyProperty.Register("NoListImage", typeof(Image), typeof(ListViewImpl),
                                                         new PropertyMetadata(null));

        /// <summary>
        /// The Image type here offers Dispose and RefCount. The setter keeps a reference count:
        /// Dispose is called on the outgoing image and the incoming image's RefCount is raised.
        /// Assigning the instance already held does nothing, and assigning null, as Dispose(bool)
        /// does, only releases the current image.
        /// </summary>
        public Image NoListImage
        {
            get { return (Image)GetValue(NoListImageProperty); }
            set
            {
                if (this.NoListImage != value)
                {
                    if (this.NoListImage != null)
                        this.NoListImage.Dispose();

                    this.SetValue(NoListImageProperty, value);
                    if (value != null)
                        value.RefCount++;
                }

            }
        }

        public static readonly DependencyProperty HeaderVisibilityProperty =
            DependencyProperty.Register("HeaderVisibility", typeof(Visibility), typeof(ListViewImpl), new PropertyMetadata(Visibility.Visible));

        public Visibility HeaderVisibility
        {
            get => (Visibility)GetValue(HeaderVisibilityProperty);
            set => SetValue(HeaderVisibilityProperty, value);
        }

        public static readonly DependencyProperty GripperVisibilityProperty =
            DependencyProperty.Register("GripperVisibility", typeof(Visibility), typeof(ListViewImpl), new PropertyMetadata(Visibility.Visible));

        public Visibility GripperVisibility
        {
            get => (Visibility)GetValue(GripperVisibilityProperty);
            set => SetValue(GripperVisibilityProperty, value);
        }

        public static readonly DependencyProperty IsHighLightedProperty =
            DependencyProperty.Register("IsHighLighted", typeof(bool), typeof(ListViewImpl),
                                                                            new PropertyMetadata(true));

        public bool IsHighLighted
        {
            get => (bool)GetValue(IsHighLightedProperty);
            set => SetValue(IsHighLightedProperty, value);
        }

        public static readonly DependencyProperty ItemHeightProperty =
            DependencyProperty.Register("ItemHeight", typeof(double), typeof(ListViewImpl), new PropertyMetadata(Double.NaN));

        public double ItemHeight
        {
            get => (double)GetValue(ItemHeightProperty);
            set => SetValue(ItemHeightProperty, value);
        }

        public static readonly DependencyProperty VerticalScrollBarVisibilityProperty =
            DependencyProperty.Register("VerticalScrollBarVisibility", typeof(ScrollBarVisibility), typeof(ListViewImpl), new PropertyMetadata(ScrollBarVisibility.Auto));

        public ScrollBarVisibility VerticalScrollBarVisibility
        {
            get => (ScrollBarVisibility)GetValue(VerticalScrollBarVisibilityProperty);
            set => SetValue(VerticalScrollBarVisibilityProperty, value);
        }

        public static readonly DependencyProperty IsKeyboardFocusInItemProperty =
            DependencyProperty.Register("IsKeyboardFocusInItem", typeof(bool), typeof(ListViewImpl),
                                                            new PropertyMetadata(false));

        public bool IsKeyboardFocusInItem
        {
            get { return (bool)GetValue(IsKeyboardFocusInItemProperty); }
            set { SetValue(IsKeyboardFocusInItemProperty, value); }
        }

        #endregion


        /// <summary>
        /// The same object as partScrollViewer, typed as ScrollViewer and taken from the Loaded
        /// sender. Its ScrollChanged is filtered and forwarded.
        /// </summary>
        ScrollViewer scrollViewer;
        /// <summary>
        /// Cached so that OnCreateAutomationPeer hands out one peer per control; Dispose disposes
        /// it.
        /// </summary>
        WrapperSelectorAutomationPeer automationPeer;

        #region RoutedEvent

        /// <summary>
        /// Raised by the left-button-up handler, with the clicked ListViewItem as source, not by
        /// the WPF double-click itself. The double-click class handler only sets the doubleClick
        /// flag that the release handler consumes.
        /// </summary>
        public static readonly RoutedEvent ItemDbClickEvent =
        EventManager.RegisterRoutedEvent("ItemDbClicked", RoutingStrategy.Bubble,
                                   typeof(RoutedEventHandler), typeof(ListViewImpl));

        public event RoutedEventHandler ItemDbClicked
        {
            add { AddHandler(ItemDbClickEvent, value); }
            remove { RemoveHandler(ItemDbClickEvent, value); }
        }

        /// <summary>
        /// Raised on a left-button release over a ListViewItem while no double-click is pending.
        /// For a normal double-click, the first release raises ItemClicked and the second raises
        /// ItemDbClicked.
        /// </summary>
        public static readonly RoutedEvent ItemClickEvent =
        EventManager.RegisterRoutedEvent("ItemClicked", RoutingStrategy.Bubble,
                                    typeof(RoutedEventHandler), typeof(ListViewImpl));

        public event RoutedEventHandler ItemClicked
        {
            add { AddHandler(ItemClickEvent, value); }
            remove { RemoveHandler(ItemClickEvent, value); }
        }

        /// <summary>
        /// Raised on the release that follows a left press with ClickCount above 1 on a column
        /// header, as detected in ListViewImpl_PreviewMouseDown.
        /// </summary>
        public static readonly RoutedEvent HeaderDbClickEvent =
        EventManager.RegisterRoutedEvent("HeaderDbClicked", RoutingStrategy.Bubble,
                                   typeof(RoutedEventHandler), typeof(ListViewImpl));

        public event RoutedEventHandler HeaderDbClicked
        {
            add { AddHandler(HeaderDbClickEvent, value); }
            remove { RemoveHandler(HeaderDbClickEvent, value); }
        }

        /// <summary>
        /// Raised on a single release over a column header that has a Column. A header without a
        /// Column, such as the padding header GridView adds after the last column, raises nothing.
        /// </summary>
        public static readonly RoutedEvent HeaderClickEvent =
        EventManager.RegisterRoutedEvent("HeaderClicked", RoutingStrategy.Bubble,
                                    typeof(RoutedEventHandler), typeof(ListViewImpl));

        public event RoutedEventHandler HeaderClicked
        {
            add { AddHandler(HeaderClickEvent, value); }
            remove { RemoveHandler(HeaderClickEvent, value); }
        }
        #endregion

        /// <summary>
        /// Set just before HeaderClicked is raised so handlers can read it. It is null when the
        /// column's Header object is not a string.
        /// </summary>
        public string ClickedHeaderColumnText { get; private set; }

        /// <summary>
        /// Raised with this control as sender when the vertical scroll bar's next button is
        /// clicked; PrevButtonClicked is the counterpart for the previous button.
        /// </summary>
        public event EventHandler NextButtonClicked;
        public event EventHandler PrevButtonClicked;
        /// <summary>
        /// Raised after ClickedFixItem has toggled an item's IsFixed; UnFixedClicked is the same
        /// for ClickedUnFixItem.
        /// </summary>
        public event EventHandler FixedClicked;
        public event EventHandler UnFixedClicked;
        /// <summary>
        /// Raised when a PART_Shared icon is released over. The args are a RecentFileDataEventArgs
        /// wrapping the row's data, passed through the EventArgs parameter.
        /// </summary>
        public event EventHandler SharedClicked;
        /// <summary>
        /// Forwards only scroll changes whose OriginalSource is the list's own scroll viewer, with
        /// this control as sender and the original args.
        /// </summary>
        public event ScrollChangedEventHandler ScrollChanged; // scrollView에서 필요
        /// <summary>
        /// Invoked with the ListViewItem as sender and the original mouse args, so handlers can
        /// read the position or mark the event handled.
        /// </summary>
        public event MouseButtonEventHandler ItemRightButtonClick; // Item에서 필요
        #endregion

        #region IDispose 검사

        /// <summary>
        /// The default style key lets a theme style keyed by this type apply. Contained arrow-key
        /// navigation stops at the first and last item instead of leaving the list, and Once tab
        /// navigation makes Tab enter and leave the list as one stop. Item containers are
        /// generated, so double-click and right-button-up are caught with class handlers. These
        /// class handlers fire for every ListViewItem of any ListView, and each one filters for a
        /// ListViewImpl owner.
        /// </summary>
        static ListViewImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(ListViewImpl), new FrameworkPropertyMetadata(typeof(ListViewImpl)));

            KeyboardNavigation.DirectionalNavigationProperty.OverrideMetadata(
                typeof(ListViewImpl), new FrameworkPropertyMetadata(KeyboardNavigationMode.Contained));

            KeyboardNavigation.TabNavigationProperty.OverrideMetadata(
                typeof(ListViewImpl), new FrameworkPropertyMetadata(KeyboardNavigationMode.Once));

            EventManager.RegisterClassHandler
                (typeof(ListViewItem), Control.MouseDoubleClickEvent, new MouseButtonEventHandler(ListBoxItem_MouseDoubleClick));

            EventManager.RegisterClassHandler
                           (typeof(ListViewItem), UIElement.MouseRightButtonUpEvent, new MouseButtonEventHandler(ListBoxItem_MouseRightButtonUp));
        }

        public ListViewImpl()
        {
            // These minimums are also the exact size MeasureOverride uses in DialogMin mode.
            this.MinWidth = 100;
            this.MinHeight = 100;
            this.ItemContainerGenerator.StatusChanged += ItemContainerGenerator_StatusChanged;

            this.KeyDown += ListViewImpl_KeyDown;

            if (DataTable != null)
                DataTable.RowChanged += DataTable_RowChanged;
            // Size and load changes recompute the auto-width columns. UpdateColumnsWidth ignores
            // them unless the container is a Launcher.
            this.SizeChanged += ListView_SizeChanged;
            this.Loaded += ListView_Loaded;
        }

        public ListViewImpl(Engine engine) : this()
        {
            this.Engine = engine;
        }


        /// <summary>
        /// Marks the S key as handled when it comes from an item, so handlers further along the
        /// bubble route do not receive it.
        /// </summary>
        private void ListViewImpl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.OriginalSource is ListBoxItem && e.Key == Key.S)
            {
                e.Handled = true;
            }
        }

        private void DataTable_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            if (e.Action == DataRowAction.Change)
            {
                e.ToString();
            }
            else if (e.Action == DataRowAction.Delete)
            {
                e.ToString();
            }
        }

        /// <summary>
        /// When containers are regenerated while the list itself, not an item, holds keyboard
        /// focus, focus moves to the selected item's container so arrow keys continue from the
        /// selection. If that container is not realized, ContainerFromIndex returns null and focus
        /// stays where it is.
        /// </summary>
        private void ItemContainerGenerator_StatusChanged(object sender, EventArgs e)
        {
            if (this.IsKeyboardFocused && ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
            {
                int selectedIndex = this.SelectedIndex;
                if (selectedIndex >= 0)
                {
                    var item = ItemContainerGenerator.ContainerFromIndex(selectedIndex) as ListViewItem;
                    if (item != null)
                    {
                        item.Focus();
                    }
                }
            }
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Reset:
                    e.ToString();
                    return;
                case NotifyCollectionChangedAction.Remove:
                    e.ToString();
                    break;
            }
        }

        /// <summary>
        /// When focus lands on the list itself, it is passed on to an item. The selected item is
        /// scrolled into view first so its container is likely realized, then focused. Otherwise
        /// the first item's container is focused, if it exists. Focusing an item raises another
        /// GotKeyboardFocus whose NewFocus is a ListViewItem, so this branch does not run again.
        /// </summary>
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            
            if (e.NewFocus is ListView)
            {
                if (this.SelectedItem != null)
                {
                    ScrollToSelectedItem();
                    var selectedItem = (ListViewItem)ItemContainerGenerator.ContainerFromItem(SelectedItem);
                    if (selectedItem != null)
                    {
                        selectedItem.Focus();
                        return;
                    }
                }
                var firstItem = (ListViewItem)ItemContainerGenerator.ContainerFromIndex(0);
                if (firstItem != null)
                {
                    firstItem.Focus();
                }
            }
        }


        #region Dispose설정

        /// <summary>
        /// The disposed flag turns every call after the first into a no-op.
        /// </summary>
        public void Dispose() => Dispose(true);

        private void Dispose(bool disposing)
        {
            if (disposed) return;

            if (disposing)
            {
                // This must run before the fields below are cleared, because it reads Header,
                // DataTable, the scroll parts and partGrid to detach from them. It also detaches
                // Header_CollectionChanged, so the Header.Clear() further down cannot trigger a
                // column rebuild.
                UnregisterEvent();

                this.Engine = null;
                noItemText = null;
                preViewClickedItem = null;
                orgColumns = null;
                headerContextMenu = null;

                if (ColumnCollection != null)
                {
                    // The visible columns are emptied before the collection reference is dropped.
                    ColumnCollection.Clear();
                    ColumnCollection = null;
                }

                if (DataTable != null)
                {
                    // Each row's disposable cell values are released through DisposeRow before the
                    // table itself is disposed.
                    for (int i = 0; i < DataTable.Rows.Count; i++)
                    {
                        DisposeRow(i);
                    }
                    DataTable.Dispose();
                    DataTable = null;
                }

                if (Header != null)
                {
                    foreach (var item in Header)
                        item.Dispose();
                    Header.Clear();
                    // Goes through the CLR setter; because the value is null, no columns are
                    // rebuilt and nothing is subscribed.
                    Header = null;
                }

                NoListText = null;
                // Goes through the NoListImage setter, which calls Dispose on the image currently
                // held.
                NoListImage = null;

                DefaultWidth = null;
                DefaultHeight = null;
                ClickedHeaderColumnText = null;
                listViewHeader = null;

                // The template parts are disposed here and their references dropped, together with
                // the cached automation peer.
                if (vertScrollBar != null)
                {
                    vertScrollBar.Dispose();
                    vertScrollBar = null;
                }                

                if (partScrollViewer != null)
                {
                    partScrollViewer.Dispose();
                    partScrollViewer = null;
                }

                if (automationPeer != null)
                {
                    automationPeer.Dispose();
                    automationPeer = null;
                }

                scrollViewer = null;
            }
            disposed = true;
        }

        /// <summary>
        /// Disposes every cell value of the row at index that implements IDisposable. The row
        /// itself stays in the table. DataTable must be set and index must be within Rows, or the
        /// indexer throws.
        /// </summary>
        public void DisposeRow(int index)
        {
            foreach (var item in DataTable.Rows[index].ItemArray)
            {
                if (item is IDisposable)
                {
                    (item as IDisposable).Dispose();
                }
            }
        }

        /// <summary>
        /// Mirrors the subscriptions made in the constructor, OnApplyTemplate and
        /// partScrollViewer_Loaded. The null checks cover a template that was never applied or a
        /// scroll viewer that never loaded.
        /// </summary>
        private void UnregisterEvent()
        {
            if (Header != null)
                this.Header.CollectionChanged -= Header_CollectionChanged;    
            
            if(this.ItemContainerGenerator != null)
                this.ItemContainerGenerator.StatusChanged -= ItemContainerGenerator_StatusChanged;

            if (vertScrollBar != null)
            {
                vertScrollBar.PrevButtonClicked -= vertScrollBar_PrevButtonClicked;
                vertScrollBar.NextButtonClicked -= vertScrollBar_NextButtonClicked;
            }
            if (DataTable != null)
            {
                this.DataTable.RowChanged -= DataTable_RowChanged;
            }
            if (partScrollViewer != null)
            {
                partScrollViewer.Loaded -= partScrollViewer_Loaded;
            }
            if (scrollViewer != null)
                scrollViewer.ScrollChanged -= scrollViewer_ScrollChanged;

            if (partGrid != null)
                partGrid.RequestBringIntoView -= PartGrid_RequestBringIntoView;

            this.PreviewMouseLeftButtonUp -= ListViewImpl_PreviewMouseLeftButtonUp;
            this.PreviewMouseDown -= ListViewImpl_PreviewMouseDown;
            this.SizeChanged -= ListView_SizeChanged;
            this.Loaded -= ListView_Loaded;

            NextButtonClicked.Dispose();
            PrevButtonClicked.Dispose();
            FixedClicked.Dispose();
            UnFixedClicked.Dispose();
            SharedClicked.Dispose();
            ScrollChanged.Dispose();
        }

        #endregion
        #endregion




        #region Implement ContextMenu

        public bool IsEventLock { get; set; } = false;

        #endregion

        #region AutoMating Behavior

        /// <summary>
        /// Returns the same cached ListViewImplAutomationPeer each time WPF asks, creating it on
        /// the first request.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (automationPeer == null)
                automationPeer = new ListViewImplAutomationPeer(this);

            return automationPeer;
        }

        public string Mnemonic { get; set; }
        #endregion

        #region Support Measure For Dialog

        /// <summary>
        /// Set by the hosting dialog; selects the branch MeasureOverride takes.
        /// </summary>
        private MeasureMode measureMode;
        public MeasureMode MeasureMode
        {
            get => measureMode;
            set
            {
                measureMode = value;
            }
        }

        /// <summary>
        /// Readable only inside this class. MeasureOverride uses it as a floor for both the
        /// available width and the desired width in DialogDefault mode; null falls back to the
        /// constraint. DefaultHeight works the same way on the vertical axis.
        /// </summary>
        public double? DefaultWidth { private get; set; }

        public double? DefaultHeight { private get; set; }

        /// <summary>
        /// Fixed answers for IMeasureSupportable: a default width is supported and the control
        /// reports itself as not resizable.
        /// </summary>
        public bool IsSupportDefaultWidth => true;

        public bool IsResizeable => false;

        /// <summary>
        /// Parts are found by name with Util.FindChild. The header presenter, scroll bar and grid
        /// inside the scroll viewer are looked up later, in partScrollViewer_Loaded, once that
        /// scroll viewer has loaded.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            partScrollViewer = Util.FindChild(this, "PART_ScrollViewer") as ScrollImpl;
            noItemText = Util.FindChild(this, "PART_NoItemText") as TextBlock;

            partScrollViewer.Loaded += partScrollViewer_Loaded;

            // The mouse handlers attach to this control and use preview (tunnelling) events, so
            // they see presses and releases before the items do.
            this.PreviewMouseLeftButtonUp += ListViewImpl_PreviewMouseLeftButtonUp;
            this.PreviewMouseDown += ListViewImpl_PreviewMouseDown;
        }

        /// <summary>
        /// Launcher containers and any MeasureMode other than the two dialog modes use the standard
        /// ListView measure. DialogMin measures against MinWidth × MinHeight (100 × 100 by
        /// default), whatever space is offered.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            if (this.ContainerType == ContainerType.Launcher)
                return base.MeasureOverride(constraint);

            if (MeasureMode == MeasureMode.DialogMin)
                return base.MeasureOverride(new Size(this.MinWidth, this.MinHeight));
            else if (MeasureMode == MeasureMode.DialogDefault)
            {
                // A missing default falls back to the constraint, which may be infinite; in that
                // case the measure below runs with infinity on that axis.
                double defaultWidth = DefaultWidth.HasValue
                                          ? DefaultWidth.Value
                                          : constraint.Width;
                double defaultHeight = DefaultHeight.HasValue
                                           ? DefaultHeight.Value
                                           : constraint.Height;

                // Available size per axis: an explicit Width or Height wins; otherwise an infinite
                // constraint uses the default; otherwise the larger of the default and the
                // constraint. Example: with DefaultWidth 300, a constraint of 500 measures at 500,
                // and an infinite constraint measures at 300.
                Size measureResult = base.MeasureOverride(
                    new Size(!double.IsNaN(this.Width) ? this.Width : double.IsInfinity(constraint.Width) ? defaultWidth : Math.Max(defaultWidth, constraint.Width),
                             !double.IsNaN(this.Height) ? this.Height : double.IsInfinity(constraint.Height) ? defaultHeight : Math.Max(defaultHeight, constraint.Height)));

                // Desired size per axis: an explicit size wins; otherwise the measured size,
                // raised to at least the default when one is set. Example: with DefaultWidth 300,
                // a measured 250 reports 300 and a measured 480 reports 480.
                Size desiredSize =
                    new Size(!double.IsNaN(this.Width) ? this.Width : DefaultWidth.HasValue ? Math.Max(DefaultWidth.Value, measureResult.Width) : measureResult.Width,
                             !double.IsNaN(this.Height) ? this.Height : DefaultHeight.HasValue ? Math.Max(DefaultHeight.Value, measureResult.Height) : measureResult.Height);

                return desiredSize;
            }

            return base.MeasureOverride(constraint);
        }

        #endregion

        #region Event Handler
        /// <summary>
        /// Runs when the template's scroll viewer has loaded and its own parts exist. It caches the
        /// header presenter, scroll bar and grid, turns off column dragging, delivers any parked
        /// header menu, and wires the relays.
        /// </summary>
        private void partScrollViewer_Loaded(object sender, RoutedEventArgs e)
        {
            scrollViewer = sender as ScrollViewer;
            var headerPresenter = Util.FindChild(scrollViewer, "PART_PresenterHeader");

            vertScrollBar = Util.FindChild(scrollViewer, "PART_VerticalScrollBar") as ScrollBarImpl;
            partGrid = Util.FindChild(scrollViewer, "part_Grid") as Grid;
            listViewHeader = headerPresenter as GridViewHeaderRowPresenter;
            listViewHeader.AllowsColumnReorder = false;
            // Assigning the parked menu to itself routes it through the setter, which now sees the
            // presenter, hands the menu over and clears the field.
            if (listViewHeader != null && HeaderContextMenu != null)
                HeaderContextMenu = HeaderContextMenu;
            vertScrollBar.PrevButtonClicked += vertScrollBar_PrevButtonClicked;
            vertScrollBar.NextButtonClicked += vertScrollBar_NextButtonClicked;
            scrollViewer.ScrollChanged += scrollViewer_ScrollChanged;
            partGrid.RequestBringIntoView += PartGrid_RequestBringIntoView;
        }

        /// <summary>
        /// RequestBringIntoView bubbles up to the scroll viewer, which scrolls in response. Marking
        /// it handled at the grid keeps Launcher lists from scrolling when an element inside them
        /// takes focus or is selected.
        /// </summary>
        private void PartGrid_RequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {

            if (this.ContainerType == ContainerType.Launcher)
                e.Handled = true;
        }

        private void scrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // ScrollChanged bubbles, so changes from scroll viewers nested in cells also arrive
            // here. Only the list's own scroll viewer is forwarded.
            if (e.OriginalSource == partScrollViewer)
            {
                if (ScrollChanged != null)
                    ScrollChanged(this, e);
            }
        }

        //스크롤바 다음을 눌렀을 때
        private void vertScrollBar_NextButtonClicked(object sender, EventArgs e)
        {
            // Relays with this control as sender and empty args, so subscribers never see the
            // scroll bar object.
            if (NextButtonClicked != null)
                NextButtonClicked(this, EventArgs.Empty);
        }

        private void vertScrollBar_PrevButtonClicked(object sender, EventArgs e)
        {
            if (PrevButtonClicked != null)
                PrevButtonClicked(this, EventArgs.Empty);
        }
        #endregion


        #region ListViewItem Function
        /// <summary>
        /// A class handler that runs for every ListViewItem, so it first finds the owning
        /// ItemsControl and ignores items of other lists. In Single selection mode the flag is set
        /// only when the item is already selected, which the first click of a double-click normally
        /// does. The flag is consumed on the next left-button release.
        /// </summary>
        private static void ListBoxItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ListViewItem item = sender as ListViewItem;
            ListViewImpl parentListBox = ItemsControl.ItemsControlFromItemContainer(item) as ListViewImpl;

            if (parentListBox == null)
                return;

            if (item.IsSelected || parentListBox.SelectionMode != SelectionMode.Single)
            {
                parentListBox.doubleClick = true;
            }
        }

        /// <summary>
        /// Finds the owning ListViewImpl and forwards the event to it with the item as sender;
        /// items of other lists are ignored.
        /// </summary>
        private static void ListBoxItem_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            ListViewItem item = sender as ListViewItem;
            ListViewImpl parentListBox = ItemsControl.ItemsControlFromItemContainer(item) as ListViewImpl;

            if (parentListBox == null)
                return;

            if (parentListBox.ItemRightButtonClick != null)
                parentListBox.ItemRightButtonClick(item, e);

        }
        #endregion

        #region GridProperty
        /// <summary>
        /// Public flag set by the item double-click class handler and by header double-presses in
        /// PreviewMouseDown. It is cleared only when ItemDbClicked or HeaderDbClicked is raised.
        /// </summary>
        public bool doubleClick = false;
        private void ListViewImpl_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Recorded here so the release handler can check that press and release hit the same
            // element.
            FrameworkElement result = ItemHitTest(sender, e);
            preViewClickedItem = result;

            // Header double-clicks are detected from ClickCount, because the item double-click
            // class handler only covers ListViewItem.
            if (result is GridViewColumnHeader && e.ChangedButton == MouseButton.Left && e.ClickCount > 1)
                doubleClick = true;

            // A press on empty space, with no item, header, gripper or icon hit, focuses the list
            // when focus is not already inside it. OnGotKeyboardFocus then passes focus on to the
            // selected or first item.
            if (result == null && !IsKeyboardFocusWithin)
                this.Focus();
        }

        /// <summary>
        /// 설명: MouseUP 체크
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void ListViewImpl_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs args)
        {
            // The release position is hit-tested again. A Thumb, such as a column resize gripper,
            // matches none of the branches below, so dragging it raises no click event.
            FrameworkElement result = ItemHitTest(sender, args);

            if (result != null && result is ListViewItem)
            {
                if (doubleClick)
                {                    
                    // The double-click event needs press and release on the same row. In either
                    // case, the recorded element is dropped once a double-click has been handled.
                    if (preViewClickedItem == result)
                    {
                        RoutedEventArgs newEventArgs = new RoutedEventArgs(ListViewImpl.ItemDbClickEvent, result);
                        RaiseEvent(newEventArgs);
                        doubleClick = false;
                    }
                    preViewClickedItem = null;
                }
                else
                {
                    RoutedEventArgs newEventArgs = new RoutedEventArgs(ListViewImpl.ItemClickEvent, result);
                    RaiseEvent(newEventArgs);
                }
            }
            else if (result != null && result is GridViewColumnHeader)
            {
                // Header double-clicks do not compare against the pressed element, unlike item
                // double-clicks.
                if (doubleClick)
                {
                    RoutedEventArgs newEventArgs = new RoutedEventArgs(ListViewImpl.HeaderDbClickEvent, result);
                    RaiseEvent(newEventArgs);
                    doubleClick = false;
                }
                else
                {
                    if ((result as GridViewColumnHeader).Column != null)
                    {
                        ClickedHeaderColumnText = (result as GridViewColumnHeader).Column.Header as string;
                        RoutedEventArgs newEventArgs = new RoutedEventArgs(ListViewImpl.HeaderClickEvent, result);
                        RaiseEvent(newEventArgs);
                    }
                }
            }
            else if (result != null && result is System.Windows.Controls.Image)
            {
                // The icon's row is found from the release's original source. The row's content
                // must be a RecentFileData and Engine must be set. PART_Fixed toggles the pin
                // state through ClickedFixItem, and PART_Shared raises SharedClicked.
                DependencyObject scope = args.OriginalSource as DependencyObject;

                if (scope != null)
                {
                    ListBoxItem listBoxItem = ContainerFromElement(scope) as ListBoxItem;
                    if (listBoxItem == null || listBoxItem.Content == null)
                        return;

                    var resultData = listBoxItem.Content as RecentFileData;

                    if (resultData != null && this.Engine != null)
                    {
                        if (result.Name == "PART_Fixed")
                            ClickedFixItem(resultData);
                        else if (result.Name == "PART_Shared")
                        {
                            RecentFileDataEventArgs newEventArgs = new RecentFileDataEventArgs(resultData);

                            if (SharedClicked != null)
                                SharedClicked(this, newEventArgs);
                        }

                        // Marking the preview event handled keeps ordinary handlers of the
                        // matching up event from processing an icon click.
                        args.Handled = true;
                    }
                }



            }
        }

        /// <summary>
        /// Walks up from the deepest element under the pointer through its visual parents and
        /// returns the first match: a PART_Fixed or PART_Shared image, a ListViewItem, a
        /// GridViewColumnHeader or a Thumb. Because the walk goes upward, the innermost match wins.
        /// An icon inside a row is returned rather than the row, and a header's gripper Thumb
        /// rather than the header. Other images are passed over. It returns null when nothing is
        /// hit or nothing matches. sender must be a ListView.
        /// </summary>
        private static FrameworkElement ItemHitTest(object sender, MouseButtonEventArgs e)
        {
            ListView view = sender as ListView;
            Point mouseDownPosition = e.GetPosition(view);

            UIElement pressedUie = view.InputHitTest(mouseDownPosition) as UIElement;

            while (pressedUie != null)
            {
                if (pressedUie is System.Windows.Controls.Image)
                {
                    System.Windows.Controls.Image image = pressedUie as System.Windows.Controls.Image;
                    if (image != null)
                    {
                        if (image.Name == "PART_Fixed")
                        {
                            return image;
                        }
                        if (image.Name == "PART_Shared")
                        {
                            return image;
                        }
                    }
                }

                if (pressedUie is ListViewItem)
                {
                    return pressedUie as ListViewItem;
                }

                if (pressedUie is GridViewColumnHeader)
                {
                    return pressedUie as GridViewColumnHeader;
                }

                if (pressedUie is System.Windows.Controls.Primitives.Thumb)
                {
                    return pressedUie as System.Windows.Controls.Primitives.Thumb;
                }

                pressedUie = VisualTreeHelper.GetParent(pressedUie) as UIElement;
            }
            return null;
        }

        /// <summary>
        /// Creates one column per header entry, in order, with the entry itself as the column's
        /// Header. The new collection replaces ColumnCollection, orgColumns is re-snapshotted, and
        /// Launcher widths are recomputed. An empty header collection gives an empty column set,
        /// and UpdateColumnsWidth then returns early.
        /// </summary>
        public void CreateColumnCollection(ObservableCollection<ListViewHeaderData> header)
        {
            var columnCollection = new GridViewColumnCollection();

            foreach (var colData in header)
            {

                var column = new GridViewColumn();           

                column.Header = colData;
                // A NaN DefaultWidth gives an auto-sized GridView column. In Launcher containers,
                // UpdateColumnsWidth later replaces it with the leftover width.
                column.Width = colData.DefaultWidth;
                column.CellTemplate = ListViewImpl.GetCellTemplate(colData.BindingName, colData.ListViewItemStyle, colData.DefaultWidth, colData.TextAlign, colData.UseBindingName);

                columnCollection.Add(column);
            }

            this.ColumnCollection = columnCollection;

            orgColumns = new GridViewColumn[columnCollection.Count];
            columnCollection.CopyTo(orgColumns, 0);

            UpdateColumnsWidth(this);
        }

        /// <summary>
        /// index is the original column index, not a position in ColumnCollection. Indexes out of
        /// range are ignored, and the last visible column can never be hidden. Hiding removes the
        /// column from ColumnCollection. Showing reinserts it just after the nearest earlier
        /// original column that is still visible, or at 0 when none is, so the original order is
        /// kept.
        /// </summary>
        public void HideColumn(int index, bool isHidden)
        {
            if (orgColumns.Count() - 1 < index || index < 0)
                return;
            if (isHidden && ColumnCollection.Count == 1)
                return;

            GridViewColumn target = orgColumns[index];

            if (target == null)
                return;

            int pos;
            if (isHidden)
            {
                pos = ColumnCollection.IndexOf(target);
                if (pos == -1)
                    return;

                ColumnCollection.RemoveAt(pos);
            }
            else
            {
                // Both null (no such column) and false (already visible) stop here.
                if (IsHiddenColumn(index) != true)
                    return;

                // Example: orgColumns A, B, C, D with only A and D visible. Showing C (index 2)
                // skips B, which gives -1, and finds A at 0, so pos becomes 1 and the result is A,
                // C, D. If no earlier column is visible, pos ends at -1 and is clamped to 0.
                pos = 0;
                for (int i = index - 1; 0 <= i; i--)
                {
                    GridViewColumn col = orgColumns[i];

                    if (col == null)
                        continue;

                    pos = ColumnCollection.IndexOf(col);
                    if (pos != -1)
                    {
                        pos++;
                        break;
                    }
                }

                if (pos < 0)
                    pos = 0;

                ColumnCollection.Insert(pos, target);
            }
        }

        /// <summary>
        /// Tri-state result: null for an index out of range or an empty slot, true when the
        /// original column is missing from ColumnCollection, false when it is shown.
        /// </summary>
        public bool? IsHiddenColumn(int index)
        {
            if (orgColumns.Count() - 1 < index || index < 0)
                return null;

            GridViewColumn target = orgColumns[index];

            if (target == null)
                return null;

            return !ColumnCollection.Contains(target);
        }

        /// <summary>
        /// Builds a cell DataTemplate in code for one column style. bindingName is a path relative
        /// to the row item. Most styles bind sub-properties under it: for example, "Name" gives
        /// "Name.Image" and "Name.Caption". Only TextOnly and IconTextDesc use textAlign. A style
        /// that matches no branch yields a template with no visual tree.
        /// </summary>
        static DataTemplate GetCellTemplate(string bindingName, ListViewItemStyle cellStyle, double defaultWidth, TextAlignment textAlign, bool useBindingName = false)
        {
            DataTemplate dataTemp = new DataTemplate();
            if (cellStyle == ListViewItemStyle.IconText_Depth)
            {
                // IconText_Depth: a vertical StackPanel holding the image, scaled Uniform, above a
                // wrapping caption, with 10-pixel side margins.
                FrameworkElementFactory stackFactory = new FrameworkElementFactory(typeof(StackPanel));
                FrameworkElementFactory imageFactory = new FrameworkElementFactory(typeof(ImageImpl));
                imageFactory.SetBinding(ImageImpl.ImageProperty, new Binding(bindingName + ".Image"));
                imageFactory.SetBinding(ImageImpl.WidthProperty, new Binding(bindingName + ".Image.Width"));
                imageFactory.SetBinding(ImageImpl.HeightProperty, new Binding(bindingName + ".Image.Height"));
                imageFactory.SetValue(ImageImpl.SnapsToDevicePixelsProperty, true);
                imageFactory.SetValue(ImageImpl.StretchProperty, Stretch.Uniform);
                stackFactory.AppendChild(imageFactory);

                FrameworkElementFactory textFactory = new FrameworkElementFactory(typeof(TextBlock));
                textFactory.SetBinding(TextBlock.TextProperty, new Binding(bindingName + ".Caption"));
                textFactory.SetValue(ImageImpl.VerticalAlignmentProperty, VerticalAlignment.Center);
                textFactory.SetValue(TextBlock.TextWrappingProperty, TextWrapping.Wrap);
                stackFactory.AppendChild(textFactory);

                stackFactory.SetValue(StackPanel.MarginProperty, new Thickness(10.0, 0.0, 10.0, 0.0));
                dataTemp.VisualTree = stackFactory;
            }
            else if (cellStyle == ListViewItemStyle.IconText)
            {
                // IconText: a grid whose first column is Auto-sized for the image at its natural
                // size and whose star column holds the caption, trimmed with an ellipsis.
                FrameworkElementFactory gridFactory = new FrameworkElementFactory(typeof(Grid));
                FrameworkElementFactory columnDefinition1 = new FrameworkElementFactory(typeof(ColumnDefinition));
                columnDefinition1.SetValue(ColumnDefinition.WidthProperty, new GridLength(1, GridUnitType.Auto));
                FrameworkElementFactory columnDefinition2 = new FrameworkElementFactory(typeof(ColumnDefinition));
                columnDefinition2.SetValue(ColumnDefinition.WidthProperty, new GridLength(3, GridUnitType.Star));

                gridFactory.AppendChild(columnDefinition1);
                gridFactory.AppendChild(columnDefinition2);

                FrameworkElementFactory imageFactory = new FrameworkElementFactory(typeof(ImageImpl));
                imageFactory.SetBinding(ImageImpl.ImageProperty, new Binding(bindingName + ".Image"));
                imageFactory.SetBinding(ImageImpl.WidthProperty, new Binding(bindingName + ".Image.Width"));
                imageFactory.SetBinding(ImageImpl.HeightProperty, new Binding(bindingName + ".Image.Height"));
                imageFactory.SetValue(ImageImpl.SnapsToDevicePixelsProperty, true);
                imageFactory.SetValue(ImageImpl.StretchProperty, Stretch.None);

                gridFactory.AppendChild(imageFactory);

                FrameworkElementFactory textFactory = new FrameworkElementFactory(typeof(TextBlock));
                textFactory.SetBinding(TextBlock.TextProperty, new Binding(bindingName + ".Caption"));
                textFactory.SetValue(TextBlock.VerticalAlignmentProperty, VerticalAlignment.Center);
                textFactory.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.CharacterEllipsis);
                textFactory.SetValue(TextBlock.MarginProperty, new Thickness(2, 0, 0, 0));
                textFactory.SetValue(Grid.ColumnProperty, 1);

                gridFactory.AppendChild(textFactory);

                gridFactory.SetValue(Grid.MarginProperty, new Thickness(2, 0, 2, 0));

                dataTemp.VisualTree = gridFactory;
            }
            else if (cellStyle == ListViewItemStyle.CheckableIconText)
            {
                // CheckableIconText: a horizontal row of a checkbox, an image and a caption.
                // ToggleButton.IsChecked binds two-way by default, so toggling the box writes back
                // to the row's IsChecked sub-property.
                FrameworkElementFactory stackFactory = new FrameworkElementFactory(typeof(StackPanel));
                stackFactory.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);

                FrameworkElementFactory checkboxImplFactory = new FrameworkElementFactory(typeof(CheckBoxImpl));
                checkboxImplFactory.SetBinding(CheckBoxImpl.IsCheckedProperty, new Binding(bindingName + ".IsChecked"));
                checkboxImplFactory.SetValue(CheckBoxImpl.VerticalAlignmentProperty, VerticalAlignment.Center);
                checkboxImplFactory.SetValue(CheckBoxImpl.MarginProperty, new Thickness(0, 0, 3, 0));
                checkboxImplFactory.SetValue(CheckBoxImpl.HorizontalAlignmentProperty, HorizontalAlignment.Stretch);

                stackFactory.AppendChild(checkboxImplFactory);

                FrameworkElementFactory imageFactory = new FrameworkElementFactory(typeof(ImageImpl));
                imageFactory.SetBinding(ImageImpl.ImageProperty, new Binding(bindingName + ".Image"));
                imageFactory.SetBinding(ImageImpl.WidthProperty, new Binding(bindingName + ".Image.Width"));
                imageFactory.SetBinding(ImageImpl.HeightProperty, new Binding(bindingName + ".Image.Height"));
                imageFactory.SetValue(ImageImpl.SnapsToDevicePixelsProperty, true);
                imageFactory.SetValue(ImageImpl.StretchProperty, Stretch.None);

                stackFactory.AppendChild(imageFactory);

                FrameworkElementFactory textFactory = new FrameworkElementFactory(typeof(TextBlock));
                textFactory.SetBinding(TextBlock.TextProperty, new Binding(bindingName + ".Caption"));
                textFactory.SetValue(TextBlock.VerticalAlignmentProperty, VerticalAlignment.Center);
                textFactory.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.CharacterEllipsis);
                textFactory.SetValue(TextBlock.MarginProperty, new Thickness(2, 0, 0, 0));

                stackFactory.AppendChild(textFactory);

                stackFactory.SetValue(Grid.MarginProperty, new Thickness(2, 0, 2, 0));

                dataTemp.VisualTree = stackFactory;
            }
            else if (cellStyle == ListViewItemStyle.IconOnly)
            {
                // IconOnly: the element is named PART_Image so the trigger's Setter can target it.
                // With useBindingName, the bound value itself is the image. Otherwise the Image
                // sub-property is used, and Stretch switches from None to Uniform while
                // Image.ApplyDPI is true.
                FrameworkElementFactory imageFactory = new FrameworkElementFactory(typeof(ImageImpl), "PART_Image");

                if (useBindingName)
                {
                    imageFactory.SetBinding(ImageImpl.ImageProperty, new Binding(bindingName));
                }
                else
                {
                    imageFactory.SetBinding(ImageImpl.ImageProperty, new Binding(bindingName + ".Image"));
                    DataTrigger trigger = new DataTrigger()
                    {
                        Binding = new Binding(bindingName + ".Image.ApplyDPI"),
                        Value = true
                    };

                    Setter setter = new Setter()
                    {
                        Property = System.Windows.Controls.Image.StretchProperty,
                        Value = Stretch.Uniform,
                        TargetName = "PART_Image"
                    };

                    trigger.Setters.Add(setter);
                    dataTemp.Triggers.Add(trigger);
                }
                imageFactory.SetValue(ImageImpl.StretchProperty, Stretch.None);

                dataTemp.VisualTree = imageFactory;
            }
            else if (cellStyle == ListViewItemStyle.TextOnly)
            {
                // TextOnly: the bound value shown as trimmed, aligned text.
                FrameworkElementFactory textFactory = new FrameworkElementFactory(typeof(TextBlock));
                textFactory.SetBinding(TextBlock.TextProperty, new Binding(bindingName));
                textFactory.SetValue(TextBlock.VerticalAlignmentProperty, VerticalAlignment.Center);
                textFactory.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.CharacterEllipsis);
                textFactory.SetValue(TextBlock.MarginProperty, new Thickness(2, 0, 2, 0));
                textFactory.SetValue(TextBlock.HorizontalAlignmentProperty, HorizontalAlignment.Stretch);
                textFactory.SetValue(TextBlock.TextAlignmentProperty, textAlign);

                Setter toolTipSetter = new Setter();

                toolTipSetter.Property = FrameworkElement.ToolTipProperty;
                ToolTip toolTip = new ToolTip();


                // The tooltip binds to its own PlacementTarget, the cell's TextBlock. Its
                // visibility comes from GridTrimmedTextBlockVisibilityConverter applied to that
                // TextBlock, and its content is that TextBlock's Text.
                Binding visibilityBinding = new Binding()
                {
                    RelativeSource = new RelativeSource(RelativeSourceMode.Self),
                    Path = new PropertyPath("PlacementTarget"),
                    Converter = new GridTrimmedTextBlockVisibilityConverter()
                };

                toolTip.SetBinding(System.Windows.Controls.ToolTip.VisibilityProperty, visibilityBinding);
                Binding textBinding = new Binding()
                {
                    RelativeSource = new RelativeSource(RelativeSourceMode.Self),
                    Path = new PropertyPath("PlacementTarget.Text")
                };

                toolTip.SetBinding(System.Windows.Controls.ToolTip.ContentProperty, textBinding);
                toolTipSetter.Value = toolTip;

                Setter textEmptySetter = new Setter();
                textEmptySetter.Property = TextBlock.VisibilityProperty;
                textEmptySetter.Value = Visibility.Collapsed;

                // The trigger collapses the cell's TextBlock while its Text equals the empty
                // string.
                Trigger emptyTextTrigger = new Trigger();
                emptyTextTrigger.Property = TextBlock.TextProperty;
                emptyTextTrigger.Value = "";
                emptyTextTrigger.Setters.Add(textEmptySetter);

                Style textBlockStyle = new Style();
                textBlockStyle.Triggers.Add(emptyTextTrigger);
                textBlockStyle.Setters.Add(toolTipSetter);

                textFactory.SetValue(TextBlock.StyleProperty, textBlockStyle);

                dataTemp.VisualTree = textFactory;
            }
            else if (cellStyle == ListViewItemStyle.Content)
            {
                // Content: a ContentPresenter showing the bound value itself, so WPF's usual
                // content rules decide how it renders. The View style below does the same with the
                // value's Impl sub-property.
                FrameworkElementFactory conFactory = new FrameworkElementFactory(typeof(ContentPresenter));
                conFactory.SetBinding(ContentPresenter.ContentProperty, new Binding(bindingName));
                conFactory.SetValue(ContentPresenter.VerticalAlignmentProperty, VerticalAlignment.Center);
                conFactory.SetValue(ContentPresenter.MarginProperty, new Thickness(0, 0, 0, 0));
                conFactory.SetValue(ContentPresenter.HorizontalAlignmentProperty, HorizontalAlignment.Stretch);

                dataTemp.VisualTree = conFactory;
            }
            else if (cellStyle == ListViewItemStyle.View)
            {
                FrameworkElementFactory conFactory = new FrameworkElementFactory(typeof(ContentPresenter));
                conFactory.SetBinding(ContentPresenter.ContentProperty, new Binding(bindingName + ".Impl"));
                conFactory.SetValue(ContentPresenter.VerticalAlignmentProperty, VerticalAlignment.Center);
                conFactory.SetValue(ContentPresenter.MarginProperty, new Thickness(2, 0, 2, 0));
                conFactory.SetValue(ContentPresenter.HorizontalAlignmentProperty, HorizontalAlignment.Stretch);

                dataTemp.VisualTree = conFactory;
            }
            else if (cellStyle == ListViewItemStyle.IconTextDesc)
            {
                // IconTextDesc: a vertical stack with a first row holding a 16 × 16 image and a
                // caption, and a second line holding the Tag text.
                FrameworkElementFactory stackFactory = new FrameworkElementFactory(typeof(StackPanel));
                stackFactory.SetValue(ToolTipProperty, new Binding(bindingName + ".ToolTip"));
                stackFactory.SetValue(StackPanel.OrientationProperty, Orientation.Vertical);
                FrameworkElementFactory stack2Factory = new FrameworkElementFactory(typeof(StackPanel));
                stack2Factory.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);

                FrameworkElementFactory imageFactory = new FrameworkElementFactory(typeof(ImageImpl));
                imageFactory.SetBinding(ImageImpl.ImageProperty, new Binding(bindingName + ".Image"));
                imageFactory.SetValue(ImageImpl.WidthProperty, 16.0);
                imageFactory.SetValue(ImageImpl.HeightProperty, 16.0);
                imageFactory.SetValue(ImageImpl.SnapsToDevicePixelsProperty, true);

                stack2Factory.AppendChild(imageFactory);

                FrameworkElementFactory textFactory = new FrameworkElementFactory(typeof(TextBlock));
                textFactory.SetBinding(TextBlock.TextProperty, new Binding(bindingName + ".Caption"));
                textFactory.SetValue(TextBlock.VerticalAlignmentProperty, VerticalAlignment.Center);
                textFactory.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.CharacterEllipsis);
                textFactory.SetValue(TextBlock.MarginProperty, new Thickness(2, 0, 0, 0));

                stack2Factory.AppendChild(textFactory);
                stack2Factory.SetValue(StackPanel.MarginProperty, new Thickness(2, 0, 2, 0));

                stackFactory.AppendChild(stack2Factory);

                FrameworkElementFactory textFactory2 = new FrameworkElementFactory(typeof(TextBlock));
                textFactory2.SetBinding(TextBlock.TextProperty, new Binding(bindingName + ".Tag"));
                // Tag is bound as well as Text so the style trigger below can test TagProperty and
                // collapse the description line when the value is null.
                textFactory2.SetBinding(TextBlock.TagProperty, new Binding(bindingName + ".Tag"));
                textFactory2.SetValue(TextBlock.VerticalAlignmentProperty, VerticalAlignment.Center);
                textFactory2.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.CharacterEllipsis);
                textFactory2.SetValue(TextBlock.MarginProperty, new Thickness(0, 6, 0, 6));
                textFactory2.SetValue(TextBlock.HorizontalAlignmentProperty, HorizontalAlignment.Stretch);
                textFactory2.SetValue(TextBlock.TextAlignmentProperty, textAlign);

                Setter tagEmptySetter = new Setter();
                tagEmptySetter.Property = TextBlock.VisibilityProperty;
                tagEmptySetter.Value = Visibility.Collapsed;

                Trigger emptyTextTrigger = new Trigger();
                emptyTextTrigger.Property = TextBlock.TagProperty;
                emptyTextTrigger.Value = null;
                emptyTextTrigger.Setters.Add(tagEmptySetter);

                Style style2 = new Style();
                style2.Triggers.Add(emptyTextTrigger);
                textFactory2.SetValue(TextBlock.StyleProperty, style2);

                stackFactory.AppendChild(textFactory2);
                dataTemp.VisualTree = stackFactory;
            }
            else if (cellStyle == ListViewItemStyle.FileData)
            {
                // FileData ignores bindingName and binds FileName and PathName on the row item
                // directly. The text brushes are application resources looked up by key, and the
                // tooltip shows the path.
                FrameworkElementFactory stackFactory = new FrameworkElementFactory(typeof(StackPanel));
                stackFactory.SetValue(Grid.ColumnProperty, 0);
                stackFactory.SetValue(StackPanel.HorizontalAlignmentProperty, HorizontalAlignment.Stretch);
                stackFactory.SetValue(StackPanel.VerticalAlignmentProperty, VerticalAlignment.Center);

                FrameworkElementFactory fileNameFactory = new FrameworkElementFactory(typeof(TextBlock));
                fileNameFactory.SetBinding(TextBlock.TextProperty, new Binding("FileName"));
                fileNameFactory.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.CharacterEllipsis);
                fileNameFactory.SetValue(TextBlock.ForegroundProperty, Application.Current.TryFindResource("_Launcher.FileListView.Item.Text.FileName") as SolidColorBrush);
                fileNameFactory.SetValue(TextBlock.FontSizeProperty, 15.0);
                fileNameFactory.SetValue(TextBlock.MarginProperty, new Thickness(0.0, 0.0, 22.0, 2.0));
                stackFactory.AppendChild(fileNameFactory);

                FrameworkElementFactory filePathFactory = new FrameworkElementFactory(typeof(TextBlock));
                filePathFactory.SetBinding(TextBlock.TextProperty, new Binding("PathName"));
                filePathFactory.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.CharacterEllipsis);
                filePathFactory.SetValue(TextBlock.ForegroundProperty, Application.Current.TryFindResource("_Launcher.FileListView.Item.Text.FilePath") as SolidColorBrush);
                filePathFactory.SetValue(TextBlock.FontSizeProperty, 12.0);
                filePathFactory.SetValue(TextBlock.MarginProperty, new Thickness(0.0, 0.0, 22.0, 0.0));
                stackFactory.AppendChild(filePathFactory);

                stackFactory.SetValue(StackPanel.MarginProperty, new Thickness(10.0, 0.0, 10.0, 0.0));

                stackFactory.SetValue(StackPanel.ToolTipProperty, new Binding("PathName"));

                dataTemp.VisualTree = stackFactory;
            }
            else if (cellStyle == ListViewItemStyle.FixedIcon)
            {
                // FixedIcon: the name PART_Fixed is what ItemHitTest and the release handler look
                // for, so clicking this icon toggles the pin through ClickedFixItem. The pin-off
                // image is the default source, and a data trigger swaps in the pin-on image while
                // the bindingName value is true.
                FrameworkElementFactory imageFactory = new FrameworkElementFactory(typeof(ImageImpl), "PART_Fixed");
                imageFactory.SetValue(System.Windows.Controls.Image.VerticalAlignmentProperty, VerticalAlignment.Center);
                imageFactory.SetValue(ImageImpl.NameProperty, "PART_Fixed");

                imageFactory.SetValue(ImageImpl.IsOverlayProperty, true);
                imageFactory.SetBinding(ImageImpl.OverlayImageProperty, new Binding("OverlayImage"));

                imageFactory.SetValue(System.Windows.Controls.Image.SourceProperty, Application.Current.TryFindResource("Launcher_RecentList_Pinoff") as DrawingImage);

                DataTrigger trigger = new DataTrigger()
                {
                    Binding = new Binding(bindingName),
                    Value = true
                };

                Setter setter = new Setter()
                {
                    Property = System.Windows.Controls.Image.SourceProperty,
                    Value = Application.Current.TryFindResource("Launcher_RecentList_Pinon") as DrawingImage,
                    TargetName = "PART_Fixed"
                };

                trigger.Setters.Add(setter);
                dataTemp.Triggers.Add(trigger);

                imageFactory.SetValue(ImageImpl.StretchProperty, Stretch.None);

                dataTemp.VisualTree = imageFactory;
            }
            else if (cellStyle == ListViewItemStyle.SharedIcon)
            {
                // SharedIcon: a plain WPF Image named PART_Shared. Hidden keeps its layout space
                // until the pointer is over the containing ListViewItem. bindingName is used as
                // literal tooltip text here, not as a binding path. Clicks on it raise
                // SharedClicked from the release handler.
                FrameworkElementFactory imageFactory = new FrameworkElementFactory(typeof(System.Windows.Controls.Image), "PART_Shared");

                imageFactory.SetValue(System.Windows.Controls.Image.VerticalAlignmentProperty, VerticalAlignment.Center);
                imageFactory.SetValue(ImageImpl.NameProperty, "PART_Shared");
                imageFactory.SetValue(ImageImpl.VisibilityProperty, Visibility.Hidden);
                imageFactory.SetValue(System.Windows.Controls.Image.SourceProperty, Application.Current.TryFindResource("Launcher_RecentList_Share") as DrawingImage);
                imageFactory.SetValue(System.Windows.Controls.Image.ToolTipProperty, bindingName);
                imageFactory.SetValue(ImageImpl.StretchProperty, Stretch.None);

                Setter setter = new Setter()
                {
                    TargetName = "PART_Shared",
                    Property = System.Windows.Controls.Image.VisibilityProperty,
                    Value = Visibility.Visible
                };

                Binding mouseOverBinding = new Binding()
                {
                    Path = new PropertyPath("IsMouseOver"),
                    RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(ListViewItem), 1)
                };

                DataTrigger dataTrigger = new DataTrigger()
                {
                    Binding = mouseOverBinding,
                    Value = true
                };
                dataTrigger.Setters.Add(setter);

                dataTemp.Triggers.Add(dataTrigger);

                dataTemp.VisualTree = imageFactory;
            }

            return dataTemp;
        }

        /// <summary>
        /// Same focus logic as OnGotKeyboardFocus, for callers outside focus events: the selected
        /// item is scrolled into view and focused, with the first realized item as the fallback.
        /// </summary>
        public void SetItemFocus()
        {
            if (this.SelectedItem != null)
            {
                ScrollToSelectedItem();
                var selectedItem = (ListViewItem)ItemContainerGenerator.ContainerFromItem(SelectedItem);
                if (selectedItem != null)
                {
                    selectedItem.Focus();
                    return;
                }
            }
            var firstItem = (ListViewItem)ItemContainerGenerator.ContainerFromIndex(0);
            if (firstItem != null)
            {
                firstItem.Focus();
            }
        }

        /// <summary>
        /// In Single mode with a selection, the selected item is scrolled to. Otherwise the last
        /// entry of SelectedItems is used, and nothing happens when that is empty.
        /// </summary>
        public void ScrollToSelectedItem()
        {
            if (SelectionMode == SelectionMode.Single && SelectedItem != null)
                this.ScrollIntoView(SelectedItem);
            else if (SelectedItems != null && SelectedItems.Count > 0)
                this.ScrollIntoView(SelectedItems[SelectedItems.Count - 1]);
        }
        /// <summary>
        /// Finds the first GridViewHeaderRowPresenter in the visual tree and returns its child at
        /// index when that child is a header. index counts the presenter's visual children, not
        /// orgColumns. An index outside the child range makes VisualTreeHelper.GetChild throw.
        /// </summary>
        public GridViewColumnHeader GetColumnHeader(int index)
        {
            var headerPresenter = GetDescendantByType(this, typeof(GridViewHeaderRowPresenter)) as GridViewHeaderRowPresenter;

            if (headerPresenter.Columns == null)
                return null;

            return VisualTreeHelper.GetChild(headerPresenter, index) as GridViewColumnHeader;
        }

        /// <summary>
        /// Depth-first, pre-order search that matches the exact runtime type only, so subclasses of
        /// type are not found. ApplyTemplate is called on each FrameworkElement visited so template
        /// children exist even before layout. The first match found is returned.
        /// </summary>
        public Visual GetDescendantByType(Visual element, Type type)
        {
            if (element == null)
                return null;
            if (element.GetType() == type)
                return element;

            Visual foundElement = null;
            if (element is FrameworkElement)
                (element as FrameworkElement).ApplyTemplate();


            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                Visual visual = VisualTreeHelper.GetChild(element, i) as Visual;
                foundElement = GetDescendantByType(visual, type);
                if (foundElement != null)
                    break;
            }

            return foundElement;
        }

        /// <summary>
        /// Flips IsFixed rather than setting it, then hands the item to Engine.RecentManager and
        /// raises FixedClicked. Engine must be set; the release handler checks this before calling.
        /// ClickedUnFixItem flips the same way but raises UnFixedClicked.
        /// </summary>
        public void ClickedFixItem(RecentFileData result)
        {
            result.IsFixed = !result.IsFixed;
            Engine.RecentManager.ModifyRecentFileFixedIcon(result);

            if (FixedClicked != null)
                FixedClicked(this, EventArgs.Empty);
        }

        public void ClickedUnFixItem(RecentFileData result)
        {
            result.IsFixed = !result.IsFixed;
            Engine.RecentManager.ModifyRecentFileFixedIcon(result);
            if (UnFixedClicked != null)
                UnFixedClicked(this, EventArgs.Empty);
        }

        private void ListView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateColumnsWidth(sender as ListView);
        }

        private void ListView_Loaded(object sender, RoutedEventArgs e)
        {
            UpdateColumnsWidth(sender as ListView);
        }

        /// <summary>
        /// Launcher-only sizing of auto-width columns, those whose header DefaultWidth is NaN. It
        /// needs ColumnCollection, Header and at least one visible column.
        /// </summary>
        private void UpdateColumnsWidth(ListView listView)
        {
            if (this.ContainerType != ContainerType.Launcher)
                return;

            if (ColumnCollection == null || Header == null || ColumnCollection.Count < 1)
                return;

            var unknownIndexes = new List<int>();
            // Starts with 30 reserved before adding the widths of the fixed-width columns.
            double residualWidth = 30;
            for (int i = 0; i < Header.Count(); i++)
            {
                // A header with a NaN default width marks an auto-width column, sized from what
                // the other columns leave. The Header index is used as the original column index,
                // and columns hidden from the visible collection are skipped.
                if (!ColumnCollection.Contains(orgColumns[i]))
                    continue;

                if (double.IsNaN(Header[i].DefaultWidth))
                {
                    unknownIndexes.Add(i);
                    continue;
                }

                // The column's current ActualWidth is used, so fixed columns the user has resized
                // are counted at their present width.
                residualWidth += orgColumns[i].ActualWidth;
            }

            // Auto columns are collected above, but only resized once the scroll viewer part
            // exists.
            if (partScrollViewer == null)
                return;

            foreach (var unknownIndex in unknownIndexes)
            {
                // Each auto column receives the whole remainder, floored at 0. Example: with a
                // 600-wide scroll viewer and visible fixed columns of 120 and 50, residualWidth is
                // 200 and each auto column becomes 400 wide.
                orgColumns[unknownIndex].Width = partScrollViewer.ActualWidth - residualWidth < 0 ? 0 : partScrollViewer.ActualWidth - residualWidth;
            }
        }
        #endregion
    }

}
