using Talretec.Controls.Native;
using Talretec.Foundation.Interface;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using Input = System.Windows.Input;

namespace Talretec.Controls.Views
{
    /// <summary>
    /// Represents a document tab view.
    /// </summary>
    public class DocumentTab : View
    {
        #region 1. Member

        /// <summary>
        /// Created lazily by GetImpl, which also wires every handler below exactly once. Reading
        /// any property that goes through GetImpl (the constructor's SelectedIndex setter, for one)
        /// creates it.
        /// </summary>
        DocumentTabImpl impl = null;
        List<DocumentTabItem> tabItems;

        /// <summary>
        /// Instantiates a new DocumentTab
        /// </summary>
        /// <param name="engine">The Engine instance.</param>
        public DocumentTab(Engine engine) : base(engine)
        {
            // define default property
            this.SelectedIndex = 0;
            this.EnableTabItemClose = true;
        }

        /// <summary>
        /// Set only after base.Dispose has run. Callbacks queued earlier check it so they do
        /// nothing once the tab is torn down.
        /// </summary>
        bool disposed = false;

        #endregion 1. Member

        #region 2. Method

        /// <summary>
        /// Releases any unmanaged and managed resources.
        /// </summary>
        /// <param name="disposing">State of whether to release managed resource.</param>
        protected override void Dispose(bool disposing)
        {
            // A second Dispose call returns here, so items and impl are never disposed twice.
            if (disposed)
            {
                return;
            }

            // call UnregisterEvent
            if (disposing)
            {
                // Handlers are detached before impl is disposed, so impl cannot call back into
                // this tab while it is being torn down.
                this.UnregisterEvent();
                // An empty list is left as it is; only a non-empty list is cleared and dropped.
                if (tabItems != null && 0 < tabItems.Count)
                {
                    foreach (DocumentTabItem item in tabItems)
                        item.Dispose();
                    tabItems.Clear();
                    tabItems = null;
                }

                if (impl != null)
                {
                    impl.Dispose();
                    impl = null;
                }
            }

            // The base class is disposed even when disposing is false, but then only its own
            // cleanup runs here.
            base.Dispose(disposing);

            // mark disposed true
            this.disposed = true;
        }

        /// <summary>
        /// release event registration
        /// </summary>
        private void UnregisterEvent()
        {
            // If impl was never created, nothing was subscribed, so only the public events below
            // are released.
            if (impl != null)
            {
                // Each removal must match its subscription in GetImpl. A handler added there
                // without a removal here keeps this tab reachable from impl.
                impl.SelectionChanged -= new SelectionChangedEventHandler(impl_SelectionChanged);
                impl.RequestFocusedView -= new EventHandler(impl_RequestFocusedView);
                impl.Adding -= new RoutedEventHandler(impl_Adding);
                impl.VertScrollbar1Scrolling -= new EventHandler<ScrollEventArgs>(impl_VertScrollbar1Scrolling);
                impl.VertScrollbar2Scrolling -= new EventHandler<ScrollEventArgs>(impl_VertScrollbar2Scrolling);
                impl.HorzScrollbar1NextButtonDown -= new EventHandler(impl_HorzScrollbar1NextButtonDown);
                impl.HorzScrollbar2NextButtonDown -= new EventHandler(impl_HorzScrollbar2NextButtonDown);
                impl.VertScrollbar1NextButtonDown -= new EventHandler(impl_VertScrollbar1NextButtonDown);
                impl.VertScrollbar2NextButtonDown -= new EventHandler(impl_VertScrollbar2NextButtonDown);
                impl.VertScrollbar1MouseLeftButtonDown -= new EventHandler<MouseButtonEventArgs>(impl_VertScrollbar1MouseLeftButtonDown);
                impl.VertScrollbar2MouseLeftButtonDown -= new EventHandler<MouseButtonEventArgs>(impl_VertScrollbar2MouseLeftButtonDown);
                impl.HorzScrollbar1Scrolling -= new EventHandler<ScrollEventArgs>(impl_HorzScrollbar1Scrolling);
                impl.HorzScrollbar2Scrolling -= new EventHandler<ScrollEventArgs>(impl_HorzScrollbar2Scrolling);
                impl.DocumentMenu -= new ItemEventHandler<int>(impl_DocumentMenu);
                impl.TabDoubleClicked -= new ItemEventHandler<int>(impl_TabDoubleClicked);
                impl.TopDocMenu -= new RoutedEventHandler(impl_TopDocMenu);
                impl.TopDocPageUp -= new RoutedEventHandler(impl_TopDocPageUp);
                impl.TopDocPageDown -= new RoutedEventHandler(impl_TopDocPageDown);
                impl.BottomDocMenu -= new RoutedEventHandler(impl_BottomDocMenu);
                impl.BottomDocPageUp -= new RoutedEventHandler(impl_BottomDocPageUp);
                impl.BottomDocPageDown -= new RoutedEventHandler(impl_BottomDocPageDown);
                impl.TabOrderChanged -= new RoutedEventHandler(impl_TabOrderChanged);
                impl.RowSpliterDragCompleted -= new EventHandler(impl_RowSpliterDragCompleted);
                impl.ColSpliterDragCompleted -= new EventHandler(impl_ColSpliterDragCompleted);
                impl.Loaded -= new RoutedEventHandler(impl_Loaded);
            }
            // Releases the subscribers of this tab's own public events, so host handlers are not
            // kept alive through this object.
            Talretec.Controls.Native.ExtensionMethods.Dispose(this.SelectionChanged);
            Talretec.Controls.Native.ExtensionMethods.Dispose(this.Adding);
            Talretec.Controls.Native.ExtensionMethods.Dispose(this.HorzScrollbar1Scrolling);
            Talretec.Controls.Native.ExtensionMethods.Dispose(this.HorzScrollbar2Scrolling);
            Talretec.Controls.Native.ExtensionMethods.Dispose(this.VertScrollbar1Scrolling);
            Talretec.Controls.Native.ExtensionMethods.Dispose(this.VertScrollbar2Scrolling);
            Talretec.Controls.Native.ExtensionMethods.Dispose(this.HorzScrollbar1NextButtonDown);
            Talretec.Controls.Native.ExtensionMethods.Dispose(this.HorzScrollbar2NextButtonDown);
            Talretec.Controls.Native.ExtensionMethods.Dispose(this.VertScrollbar1NextButtonDown);
            Talretec.Controls.Native.ExtensionMethods.Dispose(this.VertScrollbar2NextButtonDown);
            Talretec.Controls.Native.ExtensionMethods.Dispose(this.VertScrollbar1MouseLeftButtonDown);
            Talretec.Controls.Native.ExtensionMethods.Dispose(this.VertScrollbar2MouseLeftButtonDown);
            Talretec.Controls.Native.ExtensionMethods.Dispose(this.DocumentMenu);
            Talretec.Controls.Native.ExtensionMethods.Dispose(this.TabDoubleClicked);
            Talretec.Controls.Native.ExtensionMethods.Dispose(this.TopDocMenu);
            Talretec.Controls.Native.ExtensionMethods.Dispose(this.TopDocPageUp);
            Talretec.Controls.Native.ExtensionMethods.Dispose(this.TopDocPageDown);
            Talretec.Controls.Native.ExtensionMethods.Dispose(this.BottomDocMenu);
            Talretec.Controls.Native.ExtensionMethods.Dispose(this.BottomDocPageUp);
            Talretec.Controls.Native.ExtensionMethods.Dispose(this.BottomDocPageDown);
            Talretec.Controls.Native.ExtensionMethods.Dispose(this.Loaded);
        }
        #endregion 2. Method

        #region 3. Implements

        /// <summary>
        /// Searches only the direct tab items by Id. The descendant flag is not used here. A null
        /// or empty id always gives null.
        /// </summary>
        public override ITalretecView Find(string id, bool descendant = false)
        {
            if (string.IsNullOrEmpty(id)) { return null; }
            if (tabItems != null)
            {
                foreach (DocumentTabItem item in tabItems)
                {
                    if (item.Id == id)
                        return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Passes the refresh flag to every item in the current list order. With no items it does
        /// nothing.
        /// </summary>
        public override void Update(int flag = UIRefresh.Default)
        {
            if (this.tabItems != null)
            {
                foreach (DocumentTabItem item in this.tabItems)
                {
                    item.Update(flag);
                }
            }
        }

        /// <summary>
        /// Represents a native view of the HView.
        /// </summary>
        public override System.Windows.FrameworkElement GetNativeImpl() { return this.GetImpl(); }

        #endregion 3. Implements

        #region 4. Event Handler

        #region 4.1 Impl

        /// <summary>
        /// Nothing is raised when no one listens, or when the selected index is -1 or past the end
        /// of the list.
        /// </summary>
        private void impl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.SelectionChanged != null)
            {
                DocumentTabItem selItem = this.SelectedIndex != -1 && this.SelectedIndex < this.tabItems.Count ? this.GetAt(this.SelectedIndex) : null;
                if (selItem != null)
                {
                    this.SelectionChanged(this, new TabSelectionChangedEventArgs(selItem));

                    // Focus moves to the selected item only when the selection changed while the
                    // Tab key is held down.
                    if (Input.Keyboard.IsKeyDown(Key.Tab) == true)
                    {
                        this.SetFocusedView();
                    }
                }
            }
        }

        /// <summary>
        /// Occurs when selected item request focus to the focused view.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void impl_RequestFocusedView(object sender, EventArgs e)
        {
            // SetFocusedView queues the focus change instead of running it at once.
            this.SetFocusedView();
        }

        /// <summary>
        /// A finished splitter drag is passed only to the selected item. With no selection it is
        /// ignored.
        /// </summary>
        void impl_RowSpliterDragCompleted(object sender, EventArgs e)
        {
            if (this.SelectedItem != null)
            {
                this.SelectedItem.OccurRowSplitterDragCompletedEvent();
            }
        }

        void impl_ColSpliterDragCompleted(object sender, EventArgs e)
        {
            if (this.SelectedItem != null)
            {
                this.SelectedItem.OccurColSplitterDragCompletedEvent();
            }
        }

        /// <summary>
        /// Unlike the other forwarders, this keeps the impl as sender instead of putting this tab
        /// in its place.
        /// </summary>
        void impl_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.Loaded != null)
            {
                this.Loaded(sender, e);
            }
        }

        /// <summary>
        /// Handles the OrderChanged event of the tabs.
        /// Occurs when tab order changed by drag-and-drop tab items.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void impl_TabOrderChanged(object sender, RoutedEventArgs e)
        {
            // The list is reordered to match the new visual order first, so that Update(-1) walks
            // the items in that order.
            this.UpdateTabItemOrder();
            this.Update(-1);
        }

        /// <summary>
        /// corners button Event Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void impl_BottomDocPageDown(object sender, RoutedEventArgs e)
        {
            // The corner and page-button handlers below all raise the public event with this tab
            // as sender and pass the original args through unchanged.
            if (this.BottomDocPageDown != null)
            {
                this.BottomDocPageDown(this, e);
            }
        }

        void impl_BottomDocPageUp(object sender, RoutedEventArgs e)
        {
            if (this.BottomDocPageUp != null)
            {
                this.BottomDocPageUp(this, e);
            }
        }

        void impl_BottomDocMenu(object sender, RoutedEventArgs e)
        {

            if (this.BottomDocMenu != null)
            {
                this.BottomDocMenu(this, e);
            }
        }

        void impl_TopDocPageDown(object sender, RoutedEventArgs e)
        {
            if (this.TopDocPageDown != null)
            {
                this.TopDocPageDown(this, e);
            }
        }

        void impl_TopDocPageUp(object sender, RoutedEventArgs e)
        {
            if (this.TopDocPageUp != null)
            {
                this.TopDocPageUp(this, e);
            }
        }

        void impl_TopDocMenu(object sender, RoutedEventArgs e)
        {
            if (this.TopDocMenu != null)
            {
                this.TopDocMenu(this, e);
            }
        }

        void impl_TabDoubleClicked(object sender, ItemEventArgs<int> value)
        {
            if (this.TabDoubleClicked != null)
            {
                this.TabDoubleClicked(this, value);
            }
        }

        void impl_DocumentMenu(object sender, ItemEventArgs<int> value)
        {
            if (this.DocumentMenu != null)
            {
                this.DocumentMenu(this, value);
            }
        }


        /// <summary>
        /// The scrollbar handlers below follow the same rule: the public event is raised only when
        /// it has subscribers, and sender is always this tab.
        /// </summary>
        void impl_HorzScrollbar2Scrolling(object sender, ScrollEventArgs e)
        {
            if (this.HorzScrollbar2Scrolling != null)
            {
                this.HorzScrollbar2Scrolling(this, e);
            }
        }

        void impl_HorzScrollbar1Scrolling(object sender, ScrollEventArgs e)
        {
            if (this.HorzScrollbar1Scrolling != null)
            {
                this.HorzScrollbar1Scrolling(this, e);
            }
        }

        void impl_VertScrollbar2MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.VertScrollbar2MouseLeftButtonDown != null)
            {
                this.VertScrollbar2MouseLeftButtonDown(this, e);
            }
        }

        void impl_VertScrollbar1MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.VertScrollbar1MouseLeftButtonDown != null)
            {
                this.VertScrollbar1MouseLeftButtonDown(this, e);
            }
        }

        void impl_VertScrollbar2NextButtonDown(object sender, EventArgs e)
        {
            if (this.VertScrollbar2NextButtonDown != null)
            {
                this.VertScrollbar2NextButtonDown(this, e);
            }
        }

        void impl_VertScrollbar1NextButtonDown(object sender, EventArgs e)
        {
            if (this.VertScrollbar1NextButtonDown != null)
            {
                this.VertScrollbar1NextButtonDown(this, e);
            }
        }

        void impl_HorzScrollbar2NextButtonDown(object sender, EventArgs e)
        {
            if (this.HorzScrollbar2NextButtonDown != null)
            {
                this.HorzScrollbar2NextButtonDown(this, e);
            }
        }

        void impl_HorzScrollbar1NextButtonDown(object sender, EventArgs e)
        {
            if (this.HorzScrollbar1NextButtonDown != null)
            {
                this.HorzScrollbar1NextButtonDown(this, e);
            }
        }

        void impl_VertScrollbar2Scrolling(object sender, ScrollEventArgs e)
        {
            if (this.VertScrollbar2Scrolling != null)
            {
                this.VertScrollbar2Scrolling(this, e);
            }
        }

        void impl_VertScrollbar1Scrolling(object sender, ScrollEventArgs e)
        {
            if (this.VertScrollbar1Scrolling != null)
            {
                this.VertScrollbar1Scrolling(this, e);
            }
        }

        void impl_Adding(object sender, RoutedEventArgs e)
        {
            if (this.Adding != null)
            {
                this.Adding(this, e);
            }
        }
        #endregion

        #endregion 4. Event Handler

        #region 5. Custom

        /// <summary>
        /// Get a document tab item by sets the zero-based index value.
        /// </summary>
        /// <param name="index">index of document tab item</param>
        /// <returns>the document tab item that matches the specified index</returns>
        public DocumentTabItem GetAt(int index)
        {
            // Any index outside 0..Count-1, or a list that does not exist yet, gives null instead
            // of throwing. With 3 items, index 3 gives null.
            if (this.tabItems == null || index < 0 || index > this.tabItems.Count - 1) { return null; }
            return this.tabItems[index];
        }

        /// <summary>
        /// Sets the item's Tab and close setting before it goes into the list, so the item sees its
        /// owner from the start.
        /// </summary>
        public void Add(DocumentTabItem item, bool selectNewTab = true)
        {
            if (this.tabItems == null)
            {
                // The list is created on the first Add. Until then TabCount is 0 and GetAt gives
                // null.
                this.tabItems = new List<DocumentTabItem>();
            }

            item.Tab = this;
            item.EnableTabClose = this.EnableTabItemClose;
            this.tabItems.Add(item);

            // The lock is raised around adding the native item and selecting it, and lowered again
            // at the end of the method.
            this.GetImpl().IsEventLock = true;
            // The native item is added right after the list entry, so index i means the same tab
            // in both collections.
            this.GetImpl().Items.Add(item.GetNativeImpl());
            if (selectNewTab)
            {
                // The new tab is last. Adding a third item gives TabCount 3 and selects index 2.
                this.SelectedIndex = this.TabCount - 1;
                this.GetImpl().ScrollToRightEnd();
            }
            this.GetImpl().IsEventLock = false;
        }

        public void Remove(DocumentTabItem item)
        {
            // The native item is taken out before the list entry, and both changes happen while
            // the lock is raised.
            this.GetImpl().IsEventLock = true;
            this.GetImpl().Items.Remove(item.GetNativeImpl());
            this.tabItems.Remove(item);
            this.GetImpl().IsEventLock = false;
        }

        public void Close(int index)
        {
            // An index outside 0..Count-1 is ignored.
            if (0 > index || index >= this.tabItems.Count)
            {
                return;
            }

            this.GetImpl().IsEventLock = true;
            // Closing goes through the item itself, with the impl lock raised.
            this.GetAt(index).Close(new RoutedEventArgs());
            this.GetImpl().IsEventLock = false;
        }

        /// <summary>
        /// Request the focus of selected item.
        /// </summary>
        public void SetFocusedView()
        {
            // Queued at Background priority, so it runs after the pending layout and selection
            // work.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // The tab may be disposed before the queued call runs, so it checks and returns
                // first.
                if (this.disposed)
                {
                    return;
                }

                DocumentTabItem item = this.SelectedItem;
                if (item != null)
                {
                    item.SetFocusedView();
                }
            }), DispatcherPriority.Background);
        }

        /// <summary>
        /// Merge tab rows.
        /// </summary>
        public void MergeRow()
        {
            // Merging is a split at offset 0.
            this.SplitRow(0);
        }

        /// <summary>
        /// Merge tab columns.
        /// </summary>
        public void MergeColumn()
        {
            // Merging is a split at offset 1.
            this.SplitColumn(1);
        }

        public void EnableSplitter(bool isRow, bool isEnabled)
        {
            this.GetImpl().EnableSplitter(isRow, isEnabled);
        }

        public void SplitRow(double offset = 0.5)
        {
            // Offsets outside 0..1 are ignored; both ends are allowed. The default of 0.5 splits
            // in the middle.
            if (offset > 1 || offset < 0) { return; }
            this.GetImpl().SplitRow(offset);
        }

        public void SplitColumn(double offset = 0.5)
        {
            // Offsets outside 0..1 are ignored here too, as in SplitRow.
            if (offset > 1 || offset < 0) { return; }
            this.GetImpl().SplitColumn(offset);
        }

        public ScrollBarImpl GetHorizScrollBar(int col)
        {
            return this.GetImpl().GetHorizScrollBar(col);
        }

        public ScrollBarImpl GetVertScrollBar(int row)
        {
            return this.GetImpl().GetVertScrollBar(row);
        }

        /// <summary>
        /// target visibility chaged
        /// </summary>
        /// <param name="index">target index</param>
        /// <param name="visible">visible(true) or collapse(false)</param>
        void SetVisibility(int index, bool visible)
        {
            // An index outside 0..Count-1 is ignored. false collapses the item instead of hiding
            // it.
            if (0 > index || index >= this.tabItems.Count)
            {
                return;
            }

            this.GetAt(index).Visibility = visible ? AttrType.Visibility.Visible : AttrType.Visibility.Collapsed;
        }

        /// <summary>
        /// Sets the tooltip text of the scrollbar.
        /// </summary>
        /// <param name="text"></param>
        public void SetScrollBarToolTip(string text)
        {
            this.GetImpl().ScrollToolTip.Content = text;
        }

        public void SetPartToolTip(string gotoTooltip, string firstTooltip, string leftTooltip, string rightTooltip, string lastTooltip)
        {
            this.GetImpl().SetPartToolTip(gotoTooltip, firstTooltip, leftTooltip, rightTooltip, lastTooltip);
        }

        public void SelectItem(int index)
        {
            // Unlike the SelectedIndex setter, this does not raise the lock.
            this.GetImpl().SelectedIndex = index;
        }

        public int TabCount
        {
            get
            {
                // Gives 0 until the first Add creates the list.
                return this.tabItems == null ? 0 : this.tabItems.Count;
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates the index of the selected item.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                // The selection is stored only in the impl. This tab keeps no index of its own.
                return this.GetImpl().SelectedIndex;
            }
            set
            {
                // must be select item after matching the TabItem's index and Tab's index
                this.GetImpl().IsEventLock = true;
                // The impl's index is set while the lock is raised.
                this.GetImpl().SelectedIndex = value;
                this.GetImpl().IsEventLock = false;
            }
        }

        /// <summary>
        /// Gets the selected item.
        /// </summary>
        /// <returns>The selected item.</returns>
        public DocumentTabItem SelectedItem
        {
            // Gives null when nothing is selected or the index is out of range.
            get { return this.GetAt(this.SelectedIndex); }
        }
        /// <summary>
        /// Event. Occurs when the selected item was changed.
        /// </summary>
        public EventHandler<TabSelectionChangedEventArgs> SelectionChanged;

        /// <summary>
        /// Gets or sets a value that indicates whether the avaliable document buttons.
        /// </summary>
        /// <returns>True, if avaliable.</returns>
        public bool EnableTopBottomDocMenu
        {
            get { return this.GetImpl().EnableTopBottomDocMenu; }
            set { this.GetImpl().EnableTopBottomDocMenu = value; }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the avaliable page up/down buttons.
        /// </summary>
        /// <returns>True, if avaliable.</returns>
        public bool EnablePageScroll
        {
            get { return this.GetImpl().EnablePageScroll; }
            set { this.GetImpl().EnablePageScroll = value; }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the tab area is visible.
        /// </summary>
        /// <returns>True, if visible.</returns>
        public bool EnableTabArea
        {
            // The comparison with true turns the impl value into a plain bool.
            get { return this.GetImpl().EnableTabArea == true; }
            set { this.GetImpl().EnableTabArea = value; }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the horizontal scrollbar is visible.
        /// </summary>
        /// <returns>True, if visible.</returns>
        public bool VisibleHorizScrollBar
        {
            get { return this.GetImpl().VisibleHorizScrollBar; }
            set { this.GetImpl().VisibleHorizScrollBar = value; }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the vertical scrollbar is visible.
        /// </summary>
        /// <returns>True, if visible.</returns>
        public bool VisibleVertScrollBar
        {
            get { return this.GetImpl().VisibleVertScrollBar; }
            set { this.GetImpl().VisibleVertScrollBar = value; }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the tab item can be closed.
        /// </summary>
        /// <returns>True, if can closed.</returns>
        public bool EnableTabItemClose { get; set; }

        /// <summary>
        /// Gets or sets the context menu to show on occured event of corners menu1.
        /// </summary>
        /// <returns>The context menu.</returns>
        public ContextMenu MenuContextMenu1
        {
            get { return this.GetImpl().PartMenu1; }
            set { this.GetImpl().PartMenu1 = value; }
        }

        /// <summary>
        /// Gets or sets the context menu to show on occured event of corners menu2.
        /// </summary>
        /// <returns>The context menu.</returns>
        public ContextMenu MenuContextMenu2
        {
            get { return this.GetImpl().PartMenu2; }
            set { this.GetImpl().PartMenu2 = value; }
        }

        /// <summary>
        /// Sets a value that indicates whether the flow direction is switched against the frame layout.
        /// </summary>
        public bool SwitchDirection
        {
            set
            {
                if (value)
                {
                    // true gives the reverse of the frame layout: an RTL frame gets LeftToRight
                    // and an LTR frame gets RightToLeft.
                    this.GetImpl().FlowDirection = this.Engine.FrameSite.IsRtlLayout ? FlowDirection.LeftToRight : FlowDirection.RightToLeft;
                }
                else
                {
                    // false follows the frame layout direction.
                    this.GetImpl().FlowDirection = this.Engine.FrameSite.IsRtlLayout ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
                }
            }
        }

        /// <summary>
        /// Event handler. Raised when add document tab item
        /// </summary>
        public event RoutedEventHandler Adding;

        /// <summary>
        /// Event handler. Raised when ScrollBar Event of first column scrolled.
        /// </summary>
        public event EventHandler<ScrollEventArgs> HorzScrollbar1Scrolling;

        /// <summary>
        /// Event handler. Raised when ScrollBar Event of second column scrolled.
        /// </summary>
        public event EventHandler<ScrollEventArgs> HorzScrollbar2Scrolling;

        /// <summary>
        /// Event handler. Raised when ScrollBar Event of first row scrolled.
        /// </summary>
        public event EventHandler<ScrollEventArgs> VertScrollbar1Scrolling;

        /// <summary>
        /// Event handler. Raised when ScrollBar Event of second row scrolled.
        /// </summary>
        public event EventHandler<ScrollEventArgs> VertScrollbar2Scrolling;

        /// <summary>
        /// Event handler. Raised when the next button of the first column ScrollBar is pressed.
        /// </summary>
        public event EventHandler HorzScrollbar1NextButtonDown;

        /// <summary>
        /// Event handler. Raised when the next button of the second column ScrollBar is pressed.
        /// </summary>
        public event EventHandler HorzScrollbar2NextButtonDown;

        /// <summary>
        /// Event handler. Raised when the next button of the first row ScrollBar is pressed.
        /// </summary>
        public event EventHandler VertScrollbar1NextButtonDown;

        /// <summary>
        /// Event handler. Raised when the next button of the second row ScrollBar is pressed.
        /// </summary>
        public event EventHandler VertScrollbar2NextButtonDown;

        /// <summary>
        /// Event handler. Raised when vertical ScrollBar Event of first row left button down.
        /// </summary>
        public event EventHandler<MouseButtonEventArgs> VertScrollbar1MouseLeftButtonDown;

        /// <summary>
        /// Event handler. Raised when vertical ScrollBar Event of second row left button down.
        /// </summary>
        public event EventHandler<MouseButtonEventArgs> VertScrollbar2MouseLeftButtonDown;

        /// <summary>
        /// Event handler. Raised when standard menu occurs.
        /// </summary>
        public event ItemEventHandler<int> DocumentMenu;

        /// <summary>
        /// Event handler. Raised when tab item double clicked.
        /// </summary>
        public event ItemEventHandler<int> TabDoubleClicked;

        /// <summary>
        /// Event handler. Raised when Top document menu occurs.
        /// </summary>
        public event RoutedEventHandler TopDocMenu;

        /// <summary>
        /// Event handler. Raised when Top document page up occurs.
        /// </summary>
        public event RoutedEventHandler TopDocPageUp;

        /// <summary>
        /// Event handler. Raised when Top document page down occurs.
        /// </summary>
        public event RoutedEventHandler TopDocPageDown;

        /// <summary>
        /// Event handler. Raised when Bottom document menu occurs.
        /// </summary>
        public event RoutedEventHandler BottomDocMenu;

        /// <summary>
        /// Event handler. Raised when Bottom document page up occurs.
        /// </summary>
        public event RoutedEventHandler BottomDocPageUp;

        /// <summary>
        /// Event handler. Raised when Bottom document page down occurs.
        /// </summary>
        public event RoutedEventHandler BottomDocPageDown;

        /// <summary>
        /// Event handler. Raised when the document tab is loaded.
        /// </summary>
        public event RoutedEventHandler Loaded;


        public bool IsEventLock
        {
            // Read-only here. Only this class raises and lowers the lock on the impl.
            get { return this.GetImpl().IsEventLock; }
        }

        /// <summary>
        /// Update the item's order sorted by the tab impl control.
        /// </summary>
        private void UpdateTabItemOrder()
        {
            if (this.tabItems == null)
            {
                return;
            }

            // Rebuilds the list in the impl's item order by matching Guids. With list [A,B] and
            // impl order [B,A], the result is [B,A].
            List<DocumentTabItem> orderList = new List<DocumentTabItem>(this.tabItems.Count);
            for (int i = 0; i < this.tabItems.Count; i++)
            {
                // The loop runs up to the list count, and the impl's items are read at those same
                // positions.
                DocumentTabItemImpl tabItem = this.GetImpl().Items[i] as DocumentTabItemImpl;
                foreach (DocumentTabItem item in this.tabItems)
                {
                    // A tab whose Guid matches no impl item is left out. Two tabs with the same
                    // Guid are both added at each match.
                    if (item.Guid == tabItem.Guid)
                    {
                        orderList.Add(item);
                    }
                }
            }
            this.tabItems.Clear();
            // The old list is cleared and replaced by the new one, which has the same items in the
            // new order.
            this.tabItems = orderList;
        }

        private DocumentTabImpl GetImpl()
        {
            // Every handler is subscribed once, when the impl is created. UnregisterEvent must
            // remove each one.
            if (this.impl == null)
            {
                this.impl = new DocumentTabImpl(this.Engine);
                this.impl.SelectionChanged += new SelectionChangedEventHandler(this.impl_SelectionChanged);
                this.impl.RequestFocusedView += new EventHandler(impl_RequestFocusedView);
                this.impl.Adding += new RoutedEventHandler(impl_Adding);
                this.impl.VertScrollbar1Scrolling += new EventHandler<ScrollEventArgs>(impl_VertScrollbar1Scrolling);
                this.impl.VertScrollbar2Scrolling += new EventHandler<ScrollEventArgs>(impl_VertScrollbar2Scrolling);
                this.impl.HorzScrollbar1NextButtonDown += new EventHandler(impl_HorzScrollbar1NextButtonDown);
                this.impl.HorzScrollbar2NextButtonDown += new EventHandler(impl_HorzScrollbar2NextButtonDown);
                this.impl.VertScrollbar1NextButtonDown += new EventHandler(impl_VertScrollbar1NextButtonDown);
                this.impl.VertScrollbar2NextButtonDown += new EventHandler(impl_VertScrollbar2NextButtonDown);
                this.impl.VertScrollbar1MouseLeftButtonDown += new EventHandler<MouseButtonEventArgs>(impl_VertScrollbar1MouseLeftButtonDown);
                this.impl.VertScrollbar2MouseLeftButtonDown += new EventHandler<MouseButtonEventArgs>(impl_VertScrollbar2MouseLeftButtonDown);
                this.impl.HorzScrollbar1Scrolling += new EventHandler<ScrollEventArgs>(impl_HorzScrollbar1Scrolling);
                this.impl.HorzScrollbar2Scrolling += new EventHandler<ScrollEventArgs>(impl_HorzScrollbar2Scrolling);
                this.impl.DocumentMenu += new ItemEventHandler<int>(impl_DocumentMenu);
                this.impl.TabDoubleClicked += new ItemEventHandler<int>(impl_TabDoubleClicked);
                this.impl.TopDocMenu += new RoutedEventHandler(impl_TopDocMenu);
                this.impl.TopDocPageUp += new RoutedEventHandler(impl_TopDocPageUp);
                this.impl.TopDocPageDown += new RoutedEventHandler(impl_TopDocPageDown);
                this.impl.BottomDocMenu += new RoutedEventHandler(impl_BottomDocMenu);
                this.impl.BottomDocPageUp += new RoutedEventHandler(impl_BottomDocPageUp);
                this.impl.BottomDocPageDown += new RoutedEventHandler(impl_BottomDocPageDown);
                this.impl.TabOrderChanged += new RoutedEventHandler(impl_TabOrderChanged);
                this.impl.RowSpliterDragCompleted += new EventHandler(impl_RowSpliterDragCompleted);
                this.impl.ColSpliterDragCompleted += new EventHandler(impl_ColSpliterDragCompleted);
                this.impl.Loaded += new RoutedEventHandler(impl_Loaded);
            }
            return this.impl;
        }
        #endregion
    }

    /// <summary>
    /// Handled starts as false. Whoever raises these args reads it afterwards.
    /// </summary>
    public class DRMEventArgs : EventArgs
    {
        public bool Handled { get; set; }

        public DRMEventArgs()
        {
            this.Handled = false;
        }
    }
}
