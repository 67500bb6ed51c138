/*
 * Draws a scrollable grid of symbol strings from an ISymbolItems source straight in OnRender, with
 * no child elements, and implements IScrollInfo so an owning ScrollViewer drives its offsets.
 * MeasureOverride derives the column count and the extent from the item count and item size.
 * OnRender, HitTest, GetItemRect and the keyboard and scroll helpers then map between an item
 * index and a row/column using ColCountForViewport, InternalMargin and the current offset. Mouse
 * presses are sorted by a timer set to the system double-click time: a first press selects and
 * captures, a second press raises ItemMouseDoubleClick, and a press still held when the timer
 * fires starts a drag if IsEnableDrop is set. During a drag a DropAdorner line marks the insertion
 * point, a second timer auto-scrolls near the top or bottom edge, and release raises Droped.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// SymbolImplのシンボル一覧描画エリア。
    /// </summary>
    public class SymbolPanelImpl : Control, IScrollInfo, IDisposable
    {
        #region Dependency Properties

        /// <summary>
        /// Defaults to None; the value Submenu makes a left press only select the hit item, with no
        /// capture, double-click timer or drag.
        /// </summary>
        public static readonly DependencyProperty ContainerTypeProperty =
            DependencyProperty.Register("ContainerType", typeof(ContainerType),
            typeof(SymbolPanelImpl), new PropertyMetadata(ContainerType.None, null));

        public ContainerType ContainerType
        {
            // Read by the mouse handlers on every press, release and timer tick, so changing it
            // mid-gesture changes how the rest of that gesture is handled.
            get { return (ContainerType)GetValue(ContainerTypeProperty); }
            set { SetValue(ContainerTypeProperty, value); }
        }

        #endregion

        /// <summary>
        /// SymbolImplオブジェクト。
        /// </summary>
        public SymbolImpl SymbolImpl { get; set; }

        /// <summary>
        /// Talretec.Foundation.Interface.ISymbolItems。
        /// </summary>
        private ISymbolItems items;
        /// <summary>
        /// Talretec.Foundation.Interface.ISymbolItems。
        /// </summary>
        public ISymbolItems Items
        {
            // Every read goes through this property or the items field; nothing here checks for
            // null except MeasureOverride, OnRender, CalcRowCountForExtent, OnGotFocus and
            // AutomationSelectionChanged.
            get
            {
                return items;
            }
            set
            {
                // A new source changes Items.Count, and with it the row count and extent, so
                // layout must be measured again before the grid is redrawn.
                items = value;
                this.InvalidateMeasure();
                this.InvalidateVisual();
            }
        }

        /// <summary>
        /// 選択したインデックス。
        /// </summary>
        private int selectedIndex;
        /// <summary>
        /// 選択したインデックス。
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return selectedIndex;
            }
            // No range check is made; -1 means no selection, and the key, mouse and scroll
            // handlers compute the values they pass.
            set
            {
                // The event arguments carry the old and new index as ints, not items, and are
                // raised even when the value does not change.
                List<int> removedItems = new List<int>();
                removedItems.Add(selectedIndex);
                List<int> addedItems = new List<int>();
                addedItems.Add(value);

                SelectionChangedEventArgs arg = new SelectionChangedEventArgs(
                    Selector.SelectionChangedEvent, removedItems, addedItems);

                // Stored before the automation update and the event so both read the new index
                // through SelectedIndex.
                selectedIndex = value;
                this.InvalidateVisual();

                // AutomationSelectionChanged looks up the item at SelectedIndex, so it has to
                // follow the assignment above.
                AutomationSelectionChanged();
                if (SelectionChanged != null)
                {
                    SelectionChanged(this, arg);
                }
            }
        }

        /// <summary>
        /// IsHoriz。
        /// </summary>
        public static readonly DependencyProperty IsHorizProperty =
            DependencyProperty.Register("IsHoriz", typeof(bool), typeof(SymbolPanelImpl),
            new PropertyMetadata(false));
        /// <summary>
        /// 水平方向で表示するか。
        /// </summary>
        public bool IsHoriz
        {
            // In horizontal mode Left and Right do not wrap and are marked handled, Page Up and
            // Page Down leave the selection alone, and keeping the selection in view is left to
            // SymbolImpl.ScrollToItem.
            get
            {
                return (bool)GetValue(IsHorizProperty);
            }
            set
            {
                SetValue(IsHorizProperty, value);
            }
        }

        /// <summary>
        /// 内部マージン。
        /// </summary>
        public double InternalMargin { get; private set; }

        /// <summary>
        /// GridPen
        /// </summary>
        public static readonly DependencyProperty GridPenProperty =
            DependencyProperty.Register("GridPen", typeof(Pen), typeof(SymbolPanelImpl),
            new PropertyMetadata(null));
        /// <summary>
        /// グリッド線Pen。
        /// </summary>
        public Pen GridPen
        {
            // Used for cell borders only while IsGrid is true; otherwise cells are drawn without a
            // pen.
            get
            {
                return (Pen)GetValue(GridPenProperty);
            }
            set
            {
                SetValue(GridPenProperty, value);
            }
        }

        /// <summary>
        /// 罫線を描画するか。
        /// </summary>
        public bool IsGrid { get; set; }

        /// <summary>
        /// FontBrush
        /// </summary>
        public static readonly DependencyProperty FontBrushProperty =
            DependencyProperty.Register("FontBrush", typeof(Brush), typeof(SymbolPanelImpl),
            new PropertyMetadata(null));
        /// <summary>
        /// 文字描画Brush。
        /// </summary>
        public Brush FontBrush
        {
            get
            {
                return (Brush)GetValue(FontBrushProperty);
            }
            set
            {
                SetValue(FontBrushProperty, value);
            }
        }

        /// <summary>
        /// SelectedFontBrush
        /// </summary>
        public static readonly DependencyProperty SelectedFontBrushProperty =
            DependencyProperty.Register("SelectedFontBrush", typeof(Brush),
            typeof(SymbolPanelImpl), new PropertyMetadata(null));
        /// <summary>
        /// 選択時文字描画Brush。
        /// </summary>
        public Brush SelectedFontBrush
        {
            get
            {
                return (Brush)GetValue(SelectedFontBrushProperty);
            }
            set
            {
                SetValue(SelectedFontBrushProperty, value);
            }
        }

        /// <summary>
        /// SelectedBrush
        /// </summary>
        public static readonly DependencyProperty SelectedBrushProperty =
            DependencyProperty.Register("SelectedBrush", typeof(Brush), typeof(SymbolPanelImpl),
            new PropertyMetadata(null));
        /// <summary>
        /// 選択時Brush。
        /// </summary>
        public Brush SelectedBrush
        {
            get
            {
                return (Brush)GetValue(SelectedBrushProperty);
            }
            set
            {
                SetValue(SelectedBrushProperty, value);
            }
        }

        /// <summary>
        /// MouseOverBrush
        /// </summary>
        public static readonly DependencyProperty MouseOverBrushProperty =
            DependencyProperty.Register("MouseOverBrush", typeof(Brush), typeof(SymbolPanelImpl),
            new PropertyMetadata(null));
        /// <summary>
        /// MouseOver時の背景Brush。
        /// </summary>
        public Brush MouseOverBrush
        {
            get
            {
                return (Brush)GetValue(MouseOverBrushProperty);
            }
            set
            {
                SetValue(MouseOverBrushProperty, value);
            }
        }

        /// <summary>
        /// MouseOver時のアイテム色変更を行うかどうか。
        /// </summary>
        public bool IsEnableMouseOver { get; set; }

        /// <summary>
        /// 一行に何個表示するか固定。
        /// </summary>
        public bool IsFixColCount { get; set; }

        /// <summary>
        /// ドラッグ可能かどうか。
        /// </summary>
        public bool IsEnableDrop { get; set; }

        /// <summary>
        /// ページ送り。
        /// </summary>
        public bool IsPageUpOrDown { get; set; }
        /// <summary>
        /// 項目の幅。
        /// </summary>
        public double ItemWidth { get; set; }
        /// <summary>
        /// 項目の高さ。
        /// </summary>
        public double ItemHeight { get; set; }
        /// <summary>
        /// 行数。
        /// </summary>
        public int RowCount { get; set; }
        /// <summary>
        /// 列数。
        /// </summary>
        public int ColCount { get; set; }
        /// <summary>
        /// Number of columns actually laid out; MeasureOverride sets it to at least 1, and every
        /// index-to-row/column conversion divides by it.
        /// </summary>
        public int ColCountForViewport { get; set; }
        /// <summary>
        /// COSMOSのフォントを使用するためのfontFamily。
        /// </summary>
        public FontFamily ItemFontFamily { get; set; }

        /// <summary>
        /// MouseOverしているIndex。
        /// </summary>
        private int MouseOverIndex { get; set; }

        /// <summary>
        /// Automationの現在コンテンツ取得用。
        /// </summary>
        private string oldSymbol = string.Empty;

        /// <summary>
        /// Automationの現在コンテンツ取得用。
        /// </summary>
        public string OldSymbol
        {
            get
            {
                return oldSymbol;
            }
        }

        /// <summary>
        /// Automationの現在コンテンツ名前取得用。
        /// </summary>
        public string SymbolCaption { get; set; }
        /// <summary>
        /// Automationの一覧の個数取得用。
        /// </summary>
        private string symbolIndex = string.Empty;

        /// <summary>
        /// Automationの一覧の個数取得用。
        /// </summary>
        public string SymbolIndex
        {
            get
            {
                return symbolIndex;
            }
        }
        /// <summary>
        /// スクロールタイマー。
        /// </summary>
        private DispatcherTimer scrollTimer;
        /// <summary>
        /// ドラッグ用インデックス。
        /// </summary>
        private int dragSourceIndex;
        /// <summary>
        /// ドラッグ用インデックス。
        /// </summary>
        private int dragTargetIndex;
        /// <summary>
        /// True until the first drag move stores the current cursor in oldCursor; left button up
        /// restores that cursor and sets this back to true.
        /// </summary>
        private bool isDragFirst = true;
        /// <summary>
        /// ドラッグ開始したか。
        /// </summary>
        private bool dragStarted;
        /// <summary>
        /// ドラッグできないindex。
        /// </summary>
        public List<int> unableDragIndexes;
        /// <summary>
        /// マウスカーソル。
        /// </summary>
        private Cursor oldCursor;
        /// <summary>
        /// ドラッグ中かのフラグ。
        /// </summary>
        private bool isDoubleClickDrag;
        /// <summary>
        /// Auto-scroll interval while the pointer is less than one item height beyond the top or
        /// bottom edge.
        /// </summary>
        private static readonly TimeSpan slow = new TimeSpan(0, 0, 0, 0, 200);
        /// <summary>
        /// Zero interval used when the pointer is further out, so the scroll timer ticks as often
        /// as the dispatcher allows.
        /// </summary>
        private static readonly TimeSpan fast = new TimeSpan(0, 0, 0, 0, 0);

        /// <summary>
        /// Created on the first DrawDrag and then reused; HideDrag removes it from the adorner
        /// layer and DrawDrag adds it again.
        /// </summary>
        private DropAdorner dropAdorner;
        // ダブルクリック判定用追加 2008/03/13
        private DispatcherTimer panelDoubleClickTimer;
        /// <summary>
        /// Scroll position in device-independent units; GetitemRect and GetItemRect subtract it,
        /// HitTest and HitTestDropIndex add it back.
        /// </summary>
        private Point offset = new Point(0, 0);
        /// <summary>
        /// Visible area, set in MeasureOverride from the constraint or from the fixed column count.
        /// </summary>
        private Size viewport = new Size(0, 0);
        /// <summary>
        /// Whole content size including Margin and InternalMargin on both sides, set in
        /// MeasureOverride and used to clamp the offsets.
        /// </summary>
        private Size extent = new Size(0, 0);
        /// <summary>
        /// Cleared on each left press and set on release; the double-click timer tick reads it to
        /// tell a plain click from a press still held.
        /// </summary>
        private bool isLeftButtonUp;
        /// <summary>
        /// Presses counted since the last reset; only its parity matters, for presses that WPF
        /// reports with an even ClickCount.
        /// </summary>
        private int buttonDownCount;
        /// <summary>
        /// Cached so OnCreateAutomationPeer returns the same peer on every call.
        /// </summary>
        private AutomationPeer automationPeer;

        /// <summary>
        /// A public delegate field rather than an event; only the SelectedIndex setter invokes it.
        /// </summary>
        public System.Windows.Controls.SelectionChangedEventHandler SelectionChanged;
        /// <summary>
        /// Raised by OnItemDoubleClick only when the second press lands on an item.
        /// </summary>
        public event MouseButtonEventHandler ItemMouseDoubleClick;
        /// <summary>
        /// Item MouseRightButtonUp event 20151128 Added.
        /// </summary>
        public event MouseButtonEventHandler ItemMouseRightBtnClick;

        /// <summary>
        /// Dropイベント。
        /// </summary>
        public EventHandler<DropEventArgs> Droped;
        /// <summary>
        /// Drogが始まったら。
        /// </summary>
        public EventHandler<DropEventArgs> DragStarting;

        /// <summary>
        /// Points the default style key at this type so a theme style keyed to SymbolPanelImpl is
        /// applied.
        /// </summary>
        static SymbolPanelImpl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(SymbolPanelImpl),
                new FrameworkPropertyMetadata(typeof(SymbolPanelImpl)));
        }

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public SymbolPanelImpl()
        {
            ContainerType = ContainerType.None;
            // Goes through the setter, so SelectionChanged and the automation update run here;
            // Items is still null at this point, so the automation texts are not touched.
            SelectedIndex = -1;

            scrollTimer = new DispatcherTimer();
            // Starts at the slow interval; OnMouseMove switches between slow and fast as the
            // pointer moves away from the edge.
            scrollTimer.Interval = slow;
            scrollTimer.Tick += scrollTimer_Tick;

            // Two units of padding on each side of the grid, counted in the extent and in every
            // cell position.
            InternalMargin = 2;
            MouseOverIndex = -1;
            panelDoubleClickTimer = new System.Windows.Threading.DispatcherTimer();
            // Uses the Windows Forms SystemInformation.DoubleClickTime in milliseconds, so a press
            // held longer than the system double-click time is treated as the start of a drag.
            panelDoubleClickTimer.Interval = TimeSpan.FromMilliseconds(
                System.Windows.Forms.SystemInformation.DoubleClickTime);
            panelDoubleClickTimer.Tick += new EventHandler(panelDoubleClickTimer_Tick);
        }


        #region Dispose implementation

        /// <summary>
        /// Guards Dispose so a second call does nothing.
        /// </summary>
        private bool disposed = false;
        /// <summary>
        /// Dispose function.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Only the managed path exists; the parameter is always true from the public Dispose.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            // Releases references, stops both timers and drops mouse capture so a panel disposed
            // mid-drag stops receiving input.
            if (disposing)
            {
                #region Manage resources
                // unLink event handler.
                UnregisterEvent();

                // UnregisterEvent has already run above while scrollOwner and both timers were
                // still set; clearing those references first would leave their handlers attached.
                items = null;
                // Setting the dependency properties to null stores a local null value, so styled
                // brushes and the pen no longer apply.
                GridPen = null;
                FontBrush = null;
                SelectedFontBrush = null;
                SelectedBrush = null;
                MouseOverBrush = null;
                ItemFontFamily = null;

                // Setting ScrollOwner to null only clears the field, since the setter subscribes
                // for non-null values alone.
                if (ScrollOwner != null)
                {
                    ScrollOwner = null;
                }

                if (scrollTimer != null)
                {
                    // Stopped before the reference is dropped so no further ticks call
                    // ScrollAndSelect.
                    scrollTimer.Stop();
                    scrollTimer = null;
                }
                if (unableDragIndexes != null)
                {
                    unableDragIndexes.Clear();
                    unableDragIndexes = null;
                }
                oldCursor = null;

                dropAdorner = null;
                if (panelDoubleClickTimer != null)
                {
                    panelDoubleClickTimer.Stop();
                    panelDoubleClickTimer = null;
                }
                buttonDownCount = 0;
                IsPageUpOrDown = false;
                scrollOwner = null;
                oldSymbol = null;
                SymbolCaption = null;
                symbolIndex = null;

                if (this.SymbolImpl != null)
                {
                    this.SymbolImpl = null;
                }

                // Releases a capture taken by a press whose drag or click had not finished.
                this.ReleaseMouseCapture();

                automationPeer = null;
                #endregion
            }

            disposed = true;
        }

        // unlink event handler
        private void UnregisterEvent()
        {
            // Each timer and the owner's ScrollChanged are detached only when their reference is
            // still present.
            if (scrollTimer != null)
            {
                scrollTimer.Tick -= scrollTimer_Tick;
            }

            if (panelDoubleClickTimer != null)
            {
                panelDoubleClickTimer.Tick -= panelDoubleClickTimer_Tick;
            }

            if (scrollOwner != null)
            {
                scrollOwner.ScrollChanged -= scrollOwner_ScrollChanged;
            }

            SelectionChanged.Dispose();
            Droped.Dispose();
            DragStarting.Dispose();
            ItemMouseDoubleClick.Dispose();
            ItemMouseRightBtnClick.Dispose();
        }
        #endregion

        #region IScrollInfo

        private ScrollViewer scrollOwner;
        /// <summary>
        /// Each non-null assignment adds another ScrollChanged handler; assigning null only clears
        /// the field. MeasureOverride falls back to base measuring until an owner is set.
        /// </summary>
        public ScrollViewer ScrollOwner { get { return scrollOwner; } set { scrollOwner = value; if (scrollOwner != null) { scrollOwner.ScrollChanged += new ScrollChangedEventHandler(scrollOwner_ScrollChanged); } } }

        public bool CanHorizontallyScroll { get; set; }
        public bool CanVerticallyScroll { get; set; }
        /// <summary>
        /// Offsets, viewport and extent are read straight from the fields maintained by
        /// MeasureOverride and the offset setters.
        /// </summary>
        public double HorizontalOffset { get { return offset.X; } }
        public double VerticalOffset { get { return offset.Y; } }
        public double ViewportHeight { get { return viewport.Height; } }
        public double ViewportWidth { get { return viewport.Width; } }
        public double ExtentHeight { get { return extent.Height; } }
        public double ExtentWidth { get { return extent.Width; } }
        #endregion

        #region Scroll Method

        /// <summary>
        /// Moves by one item height; SetVerticalOffset clamps the result to the scrollable range.
        /// </summary>
        public void LineDown()
        {
            SetVerticalOffset(VerticalOffset + ItemHeight);
        }
        /// <summary>
        /// Moves by one item width; SetHorizontalOffset clamps the result.
        /// </summary>
        public void LineLeft()
        {
            SetHorizontalOffset(HorizontalOffset - ItemWidth);
        }
        public void LineRight()
        {
            SetHorizontalOffset(HorizontalOffset + ItemWidth);
        }
        public void LineUp()
        {
            SetVerticalOffset(VerticalOffset - ItemHeight);
        }
        /// <summary>
        /// Returns an empty Rect and does not scroll; keeping the selection visible is done by
        /// ScrollCurrentSelect instead.
        /// </summary>
        public System.Windows.Rect MakeVisible(System.Windows.Media.Visual visual, System.Windows.Rect rectangle)
        {
            return new System.Windows.Rect();
        }
        /// <summary>
        /// Each wheel notch moves exactly one row through LineDown or LineUp.
        /// </summary>
        public void MouseWheelDown()
        {
            LineDown();
        }
        public void MouseWheelUp()
        {
            LineUp();
        }

        public void MouseWheelLeft()
        {
            LineLeft();
        }
        public void MouseWheelRight()
        {
            LineRight();
        }
        /// <summary>
        /// Pages by 80 percent of the viewport height, so part of the previous page stays visible;
        /// a 300-unit viewport moves 240 units.
        /// </summary>
        public void PageDown()
        {
            SetVerticalOffset(VerticalOffset + viewport.Height * 0.8);
        }
        public void PageUp()
        {
            SetVerticalOffset(VerticalOffset - viewport.Height * 0.8);
        }

        public void PageLeft()
        {
            SetHorizontalOffset(HorizontalOffset - viewport.Height * 0.8);
        }

        public void PageRight()
        {
            SetHorizontalOffset(HorizontalOffset + viewport.Height * 0.8);
        }
        /// <summary>
        /// Clamps before storing: NaN, a negative value or content no wider than the viewport give
        /// 0, and a value past the end gives extent minus viewport. With extent 500 and viewport
        /// 200, a request of 400 becomes 300.
        /// </summary>
        public void SetHorizontalOffset(double offset)
        {
            if (double.IsNaN(offset) || offset < 0 || extent.Width <= viewport.Width)
            {
                offset = 0;
            }
            else if (extent.Width <= offset + viewport.Width)
            {
                offset = extent.Width - viewport.Width;
            }

            // Only a real change notifies the ScrollViewer and redraws, so repeated calls with the
            // same value cause no extra layout passes.
            if (this.offset.X != offset)
            {
                this.offset.X = offset;
                if (ScrollOwner != null)
                {
                    // Makes the ScrollViewer read the offsets again so its scrollbar matches.
                    ScrollOwner.InvalidateScrollInfo();
                }

                this.InvalidateVisual();
            }
        }
        /// <summary>
        /// Same clamping as the horizontal case: with extent height 400 and viewport 150, a request
        /// of 300 becomes 250, and -5 or NaN becomes 0.
        /// </summary>
        public void SetVerticalOffset(double offset)
        {
            if (double.IsNaN(offset) || offset < 0 || extent.Height <= viewport.Height)
            {
                offset = 0;
            }
            else if (extent.Height <= offset + viewport.Height)
            {
                offset = extent.Height - viewport.Height;
            }

            if (this.offset.Y != offset)
            {
                this.offset.Y = offset;
                if (ScrollOwner != null)
                {
                    ScrollOwner.InvalidateScrollInfo();
                }

                this.InvalidateVisual();
            }
        }
        #endregion

        #region UI Automation

        /// <summary>
        /// Created on the first request and cached in automationPeer.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (automationPeer == null)
            {
                automationPeer = new SymbolPanelImplAutomationPeer(this);
            }
            return automationPeer;
        }

        #endregion
        /// <summary>
        /// Derives the column count, the viewport and the extent; the desired size returned is the
        /// whole content, not the viewport.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            // Without a ScrollViewer or an item source there is nothing to lay out, so base
            // measuring is used.
            if (ScrollOwner == null) { return base.MeasureOverride(constraint); }
            if (Items == null) { return base.MeasureOverride(constraint); }

            // A fixed layout with no columns would divide by zero below, so it falls back to one
            // column.
            if (IsFixColCount && ColCount <= 0)
            {
                ColCount = 1;
            }

            // A hidden horizontal bar with a disabled vertical bar is treated as a single strip:
            // the viewport is one item tall and every item goes into one row.
            if (ScrollOwner.HorizontalScrollBarVisibility == ScrollBarVisibility.Hidden
                && ScrollOwner.VerticalScrollBarVisibility == ScrollBarVisibility.Disabled)
            {
                viewport.Width = constraint.Width;
                viewport.Height = ItemHeight;

                ColCountForViewport = Items.Count;
            }
            else
            {
                // With a fixed column count the viewport is sized to the content: 10 items in 4
                // columns of height 30 give ceil(2.5) = 3 rows, a height of 90.
                viewport.Width = IsFixColCount ? ColCount * ItemWidth : constraint.Width;
                viewport.Height = IsFixColCount ? Math.Ceiling(Items.Count / (double)ColCount) * ItemHeight : constraint.Height;

                // Otherwise the columns are as many whole cells as fit inside the width less
                // Margin and InternalMargin: width 200, no Margin, item width 32 gives (200 - 4) /
                // 32 = 6.125, truncated to 6.
                ColCountForViewport = IsFixColCount ? ColCount : (int)((viewport.Width - Margin.Left - Margin.Right - InternalMargin * 2) / ItemWidth);
            }

            // Keeps at least one column, for example when the width is smaller than one item or
            // the strip has no items, so later divisions stay valid.
            if (ColCountForViewport < 1)
            {
                ColCountForViewport = Math.Max(1, ColCountForViewport);
            }

            int rowCountForExtent = CalcRowCountForExtent();

            // With 6 columns of width 32 and no Margin the extent width is 6 * 32 + 4 = 196.
            extent.Width = ColCountForViewport * ItemWidth + Margin.Left + Margin.Right + InternalMargin * 2;
            extent.Height = rowCountForExtent * ItemHeight + Margin.Top + Margin.Bottom + InternalMargin * 2;

            // When the content has shrunk below the current offset, passing the extent lets the
            // setter clamp the offset to extent minus viewport.
            if (extent.Width < offset.X)
            {
                SetHorizontalOffset(extent.Width);
            }
            if (extent.Height < offset.Y)
            {
                SetVerticalOffset(extent.Height);
            }

            // Called every measure pass so the ScrollViewer picks up the new extent and viewport
            // even when the offsets stayed the same.
            ScrollOwner.InvalidateScrollInfo();

            return extent;
        }

        /// <summary>
        /// Draws only the rows that GetRowIndexRange reports as visible, cell by cell, with
        /// background, optional grid line and centered text.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            // シンボル描画にAntiAliasは必要なし。 2008/06/20
            RenderOptions.SetEdgeMode(this, EdgeMode.Aliased);
            // A transparent fill over the whole control makes empty areas hit-testable, so mouse
            // events still arrive between and after the cells.
            drawingContext.DrawRectangle(Brushes.Transparent, null,
                new Rect(0, 0, this.ActualWidth, this.ActualHeight));

            if (Items == null) { return; }
            // An empty source leaves only the transparent fill, which keeps the panel clickable.
            if (Items.Count <= 0) { return; }

            KeyValuePair<int, int> rowIndexRange = GetRowIndexRange();
            Rect itemRect;
            Point textPoint = new Point();
            int itemIndex = 0;
            for (int rowIndex = rowIndexRange.Key; rowIndex <= rowIndexRange.Value; rowIndex++)
            {
                for (int colIndex = 0; colIndex < ColCountForViewport; colIndex++)
                {

                    // Row-major index: with 6 columns, row 2, column 3 is item 15.
                    itemIndex = rowIndex * ColCountForViewport + colIndex;
                    // Later cells only have higher indexes, so the first cell past the last item
                    // ends the whole render rather than just the row.
                    if (Items.Count - 1 < itemIndex)
                    {
                        return;
                    }
                    // The cell rectangle is already shifted by the scroll offset.
                    itemRect = GetitemRect(rowIndex, colIndex);

                    Brush backgroundBrush = this.Background;

                    // Each cell is first filled with the panel Background and then again with the
                    // state brush below, so a state brush with transparency shows over the
                    // background.
                    drawingContext.DrawRectangle(backgroundBrush, (IsGrid == true) ? GridPen : null, itemRect);

                    // SelectedBrush is compared by reference with the shared Brushes.Transparent;
                    // only in that case does hovering over the selected item show MouseOverBrush
                    // instead.
                    if (selectedIndex == itemIndex)
                    {
                        if (IsEnableMouseOver && MouseOverIndex == itemIndex && SelectedBrush == Brushes.Transparent)
                        {
                            backgroundBrush = MouseOverBrush;
                        }
                        else
                        {
                            backgroundBrush = SelectedBrush;
                        }
                    }
                    else if (IsEnableMouseOver && MouseOverIndex == itemIndex)
                    {
                        backgroundBrush = MouseOverBrush;
                    }

                    drawingContext.DrawRectangle(backgroundBrush, (IsGrid == true) ? GridPen : null, itemRect);

                    // The font name comes from the source, which receives ItemFontFamily when one
                    // is set.
                    string fontName = null;
                    if (ItemFontFamily != null)
                    {
                        fontName = items.GetFontName(itemIndex, ItemFontFamily);
                    }
                    else
                    {
                        fontName = items.GetFontName(itemIndex);
                    }
                    Typeface typeface = null;
                    // When the source has no FontFamily for the name, the typeface is built from
                    // the name string itself.
                    FontFamily ff = Items.GetFontFamily(fontName);
                    if (ff == null)
                    {
                        typeface = new Typeface(fontName);
                    }
                    else
                    {
                        typeface = new Typeface(ff, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
                    }

                    // A per-item colour overrides FontBrush; a selected item is always drawn with
                    // SelectedFontBrush instead.
                    Brush itemFontBrush = Items.GetFontColor(itemIndex);
                    if (itemFontBrush == null)
                    {
                        itemFontBrush = FontBrush;
                    }

                    // Uses the panel FontSize and the pixels-per-DIP value from CoordinateUtil;
                    // the culture and flow direction come from the source.
                    FormattedText formattedText = new FormattedText(Items.GetString(itemIndex),
                        Items.GetCultureInfo(), Items.GetDirection(itemIndex), typeface,
                        FontSize, (selectedIndex == itemIndex) ? SelectedFontBrush : itemFontBrush,
                        CoordinateUtil.PixelsPerDip);

                    // InformationやCustom系のシンボルでは描画サイズをitemSizeで規制しているわけではない。
                    // そのため枠に収まらず文字が描画される可能性がある。
                    // その場合、 fomattedText.Width > itemWidth となるのを抑制するためitemImageRectLeftを補正する。 2011/06/09
                    if (ItemWidth < formattedText.Width)
                    {
                        // Text wider than the cell is aligned to the cell's left edge; for
                        // right-to-left text the origin is moved right by the text width so that
                        // it also starts at the left edge.
                        if (formattedText.FlowDirection == System.Windows.FlowDirection.RightToLeft)
                        {
                            textPoint.X = itemRect.Left + formattedText.Width;
                        }
                        else
                        {
                            textPoint.X = itemRect.Left;
                        }
                    }
                    else
                    {
                        // Centered case: origin is the cell center minus half the text width; left
                        // 2, item width 32, text width 10 gives 2 + 16 - 5 = 13.
                        textPoint.X = itemRect.Left + ItemWidth / 2;

                        double width = formattedText.Width;
                        double xMin = 0;
                        // A zero layout width falls back to the drawn geometry's bounds, and their
                        // X offset is subtracted below so the visible ink is centered.
                        if (width == 0)
                        {
                            System.Windows.Rect formattedTextRect = formattedText.BuildGeometry(new Point(0, 0)).Bounds;
                            width = formattedTextRect.Width;
                            xMin = formattedTextRect.X;
                        }

                        if (formattedText.FlowDirection == System.Windows.FlowDirection.RightToLeft)
                        {
                            textPoint.X += width / 2;
                        }
                        else
                        {
                            textPoint.X -= width / 2;
                        }

                        if (xMin != 0)
                        {
                            textPoint.X -= xMin;
                        }

                        // The direct glyph path below only applies to single-character items.
                        string data = Items.GetString(itemIndex);
                        // ソフトハイフン(00AD)ではFormattedText.Widthが0になり、ジオメトリ範囲のXは無限大になる。
                        if (data.Length == 1)
                        {
                            int intValue = (int)data[0];

                            // The code point is formatted as four hex digits and compared to 00AD;
                            // the special path only runs when the geometry bounds gave an infinite
                            // X.
                            if (intValue.ToString("X4") == "00AD" && (double.IsPositiveInfinity(xMin)))
                            {
                                // Without a glyph typeface the cell keeps its background but gets
                                // no text.
                                if (!typeface.TryGetGlyphTypeface(out GlyphTypeface glyphTypeface))
                                {
                                    continue;
                                }

                                // The glyph is drawn at a fixed em size of 20, independent of the
                                // panel FontSize.
                                double emSize = 20;
                                ushort[] glyphIndices = new ushort[data.Length];
                                double[] advanceWidths = new double[data.Length];
                                double totalWidth = 0;
                                for (int index = 0; index < data.Length; index++)
                                {
                                    ushort glyphIndex = glyphTypeface.CharacterToGlyphMap[(int)data[index]];
                                    glyphIndices[index] = glyphIndex;
                                    // Advance widths are fractions of an em, so multiplying by
                                    // emSize gives the width in device-independent units.
                                    double advanceWidth = glyphTypeface.AdvanceWidths[glyphIndex] * emSize;
                                    advanceWidths[index] = advanceWidth;
                                    totalWidth += advanceWidth;
                                }

                                // The baseline sits at the cell's vertical middle, minus half the
                                // text height, plus one em size, and the run is centered
                                // horizontally like normal text.
                                Point glyphRunPoint = new Point(itemRect.Left + ItemWidth / 2, itemRect.Top + ItemHeight / 2 - formattedText.Height / 2 + emSize);
                                if (formattedText.FlowDirection == System.Windows.FlowDirection.RightToLeft)
                                {
                                    glyphRunPoint.X += totalWidth / 2;
                                }
                                else
                                {
                                    glyphRunPoint.X -= totalWidth / 2;
                                }

                                var glyphRun = new GlyphRun(
                                    glyphTypeface,
                                    bidiLevel: 0,
                                    isSideways: false,
                                    renderingEmSize: emSize,
                                    pixelsPerDip: (float)CoordinateUtil.PixelsPerDip,
                                    glyphIndices: glyphIndices,
                                    baselineOrigin: glyphRunPoint,
                                    advanceWidths: advanceWidths,
                                    glyphOffsets: null,
                                    characters: null,
                                    deviceFontName: null,
                                    clusterMap: null,
                                    caretStops: null,
                                    language: null);

                                drawingContext.DrawGlyphRun((selectedIndex == itemIndex) ? SelectedFontBrush : itemFontBrush, glyphRun);
                                // The glyph run replaces DrawText for this cell, so the text step
                                // below is skipped.
                                continue;
                            }
                        }
                    }

                    // Vertically centers the text box in the cell.
                    textPoint.Y = itemRect.Top + ItemHeight / 2 - formattedText.Height / 2;
                    drawingContext.DrawText(formattedText, textPoint);
                }
            }
        }

        /// <summary>
        /// Arrow, page, Home and End keys move the selection; any selecting key then calls
        /// ScrollCurrentSelect to bring the new item into view.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);

            if (e.OriginalSource == null && e.OriginalSource != this) { return; }

            if (ColCountForViewport < 0) { return; }

            int tempSelectedIndex = 0;

            bool isSelecting = false;

            switch (e.Key)
            {
                case Key.Left:
                    // Left steps back one item; in vertical mode index 0 wraps to the last item.
                    // The key is marked handled only in horizontal mode, so in vertical mode it
                    // keeps routing.
                    if (1 <= SelectedIndex)
                    {
                        SelectedIndex--;
                    }
                    else if (IsHoriz == false && SelectedIndex == 0)
                    {
                        SelectedIndex = items.Count - 1;
                    }

                    if (IsHoriz)
                    {
                        e.Handled = true;
                    }
                    isSelecting = true;
                    break;
                // Right steps forward one item; in vertical mode the last item wraps to 0.
                case Key.Right:
                    if (SelectedIndex < items.Count - 1)
                    {
                        SelectedIndex++;
                    }
                    else if (IsHoriz == false && SelectedIndex == items.Count - 1)
                    {
                        SelectedIndex = 0;
                    }
                    if (IsHoriz)
                    {
                        e.Handled = true;
                    }
                    isSelecting = true;
                    break;
                // Up moves one row only when the item is not in the first row: with 6 columns
                // index 8 becomes 2, while index 3 stays where it is.
                case Key.Up:
                    if (ColCountForViewport <= SelectedIndex)
                    {
                        SelectedIndex -= ColCountForViewport;
                        isSelecting = true;
                    }
                    break;
                // Down moves one row, or jumps to the last item when no item sits directly below:
                // with 6 columns and 10 items, index 5 becomes 9.
                case Key.Down:
                    if (SelectedIndex + ColCountForViewport < items.Count)
                    {
                        SelectedIndex += ColCountForViewport;
                        isSelecting = true;
                    }
                    else if (0 < items.Count)
                    {
                        SelectedIndex = items.Count - 1;
                        isSelecting = true;
                    }
                    break;
                // Page Up moves back RowCount - 1 rows, with RowCount set from outside. Past the
                // start it goes to the same column in the first row: with 6 columns and RowCount
                // 4, index 10 becomes 4. From 4 it sets IsPageUpOrDown instead.
                case Key.Prior:
                    if (IsHoriz == false)
                    {
                        tempSelectedIndex = SelectedIndex;
                        tempSelectedIndex -= (RowCount - 1) * ColCountForViewport;
                        if (tempSelectedIndex < 0)
                        {
                            if (SelectedIndex != SelectedIndex % ColCountForViewport)
                            {
                                SelectedIndex %= ColCountForViewport;
                            }
                            else
                            {
                                IsPageUpOrDown = true;
                            }
                        }
                        else
                        {
                            SelectedIndex = tempSelectedIndex;
                        }
                    }
                    isSelecting = true;
                    break;
                // Page Down moves forward RowCount - 1 rows; past the end it picks the same column
                // in the last row, or the last item when that row is shorter. With 20 items, 6
                // columns and RowCount 4, index 6 goes to 18 and index 2 goes to 19.
                case Key.Next:
                    if (IsHoriz == false)
                    {
                        tempSelectedIndex = SelectedIndex;
                        tempSelectedIndex += (RowCount - 1) * ColCountForViewport;
                        if (tempSelectedIndex < items.Count)
                        {
                            SelectedIndex = tempSelectedIndex;
                        }
                        else
                        {
                            int remainingRemainderIndex = SelectedIndex % ColCountForViewport;
                            int remainingItemCount = items.Count - (ColCountForViewport * (CalcRowCountForExtent() - 1));
                            if (remainingRemainderIndex < remainingItemCount)
                            {
                                if (SelectedIndex != ColCountForViewport * (CalcRowCountForExtent() - 1) + remainingRemainderIndex)
                                {
                                    SelectedIndex = ColCountForViewport * (CalcRowCountForExtent() - 1) + remainingRemainderIndex;
                                }
                                else
                                {
                                    // Already on that last-row cell, so the selection stays and
                                    // IsPageUpOrDown is set instead.
                                    IsPageUpOrDown = true;
                                }
                            }
                            else
                            {
                                SelectedIndex = items.Count - 1;
                            }
                        }
                    }
                    isSelecting = true;
                    break;
                case Key.Home:
                    SelectedIndex = 0;
                    isSelecting = true;
                    break;
                case Key.End:
                    // With no items this gives -1, meaning no selection.
                    SelectedIndex = items.Count - 1;
                    isSelecting = true;
                    break;
            }

            // Page keys set isSelecting even in horizontal mode, where they leave the selection
            // unchanged.
            if (isSelecting)
            {
                ScrollCurrentSelect();
            }
        }

        /// <summary>
        /// Scrolls only when the selected row is at or beyond the visible rows' edges, then redraws
        /// so the selection highlight updates.
        /// </summary>
        private void ScrollCurrentSelect()
        {
            if (IsHoriz)
            {
                if (this.SymbolImpl != null)
                {
                    this.SymbolImpl.ScrollToItem(SelectedIndex);
                }
            }
            else
            {
                // The comparison includes the first visible row, which may be only partly shown,
                // so it is scrolled fully into view at the top. Rows strictly between the first
                // and last visible rows cause no scroll.
                if ((selectedIndex / ColCountForViewport) <= GetRowIndexRange().Key)
                {
                    ScrollTop(selectedIndex / ColCountForViewport);
                }
                else if (GetRowIndexRange().Value <= (selectedIndex / ColCountForViewport))
                {
                    // A row at or below the last visible row is scrolled so its bottom meets the
                    // viewport's bottom.
                    ScrollBottom(selectedIndex / ColCountForViewport);
                }
            }

            this.InvalidateVisual();
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            // Takes keyboard focus on click so the key handlers receive input afterwards.
            if (!this.IsKeyboardFocusWithin)
            {
                this.Focus();
            }

            MouseLeftButtonDownProc(e);
        }

        /// <summary>
        /// これはスクロールバーをクリックした瞬間に、SymbolPanelImplにCaptureを無効にするために作成
        /// した。スクロールバーメソッド見てもSymbolPanelImplになんかしたかが見えないので、呼ぶタイミング
        /// が間違っていることもありうる。
        /// </summary>
        public void MouseLeftButtonDownProc(MouseButtonEventArgs e)
        {
            // Public so other code can run the same press handling; in Submenu mode a press only
            // selects the hit item and returns.
            if (ContainerType == ContainerType.Submenu)
            {
                // 一度クリックしたら、全てのシンボルを表示したタイミングでスクロールバーをクリックして数個選択しシンボル切り出し編集を回避するため
                Point point = e.GetPosition(this);
                int index = HitTest(point);
                if (index != -1)
                {
                    SelectedIndex = index;
                }
                return;
            }

            // Every non-submenu press resets the release flag and counts toward buttonDownCount.
            isLeftButtonUp = false;
            buttonDownCount++;
            // WPF reports odd ClickCounts (1, 3, ...) for a first press and even ones for the
            // second press of a double click.
            if (e.ClickCount % 2 == 1)
            {
                Point point = e.GetPosition(this);
                int index = HitTest(point);
                bool isFreshClick = false;
                // A press on empty space or on an item other than the selected one always starts a
                // new click, even while the timer runs.
                if (index == -1 || index != SelectedIndex)
                {
                    isFreshClick = true;
                }
                // 奇数回分はダブルクリック判定。
                if (panelDoubleClickTimer.IsEnabled && !isFreshClick)
                {
                    // The timer is still running and the same item was pressed again, so this
                    // odd-count press is treated as the second half of a double click.
                    OnItemDoubleClick(this, e);
                }
                else
                {
                    // ドラッグのためにCaptureする。タイマー呼び出し1回が偶数回とみなされ誤判定するため
                    // DragStart()時ではなく判定時。
                    Mouse.Capture(this);
                    // A press on empty space keeps the current selection and clears the drag
                    // source.
                    if (index != -1)
                    {
                        SelectedIndex = index;
                    }
                    else
                    {
                        dragSourceIndex = -1;
                    }

                    // The press arguments are kept in Tag so the tick can read the position of
                    // this press rather than the current pointer.
                    panelDoubleClickTimer.Start();
                    panelDoubleClickTimer.Tag = e;
                }
            }
            else
            {
                // 偶数回目はダブルクリック判定。
                if (buttonDownCount % 2 == 0)
                {
                    // An even ClickCount counts as a double click only when the presses since the
                    // last reset are even; if the timer tick reset the count in between, this
                    // press counts as 1 and is ignored.
                    OnItemDoubleClick(this, e);
                }
            }
        }

        protected override void OnMouseRightButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseRightButtonUp(e);

            if (!this.IsKeyboardFocusWithin)
            {
                this.Focus();
            }

            // Focus is taken first, as for the left button, before the shared right-button
            // handling.
            MouseRightButtonUpProc(e);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);

            // While the left button is held, the hover highlight is kept so a drag that leaves the
            // panel does not clear it.
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                if (IsEnableMouseOver)
                {
                    MouseOverIndex = -1;
                    this.InvalidateVisual();
                }
            }
        }

        /// <summary>
        /// MouseRightButtonUpの処理
        /// </summary>
        public void MouseRightButtonUpProc(MouseButtonEventArgs e)
        {
            // A right release cancels a pending left click or drag decision.
            if (panelDoubleClickTimer.IsEnabled)
            {
                panelDoubleClickTimer.Stop();
                buttonDownCount = 0;
            }

            this.ReleaseMouseCapture();

            // Copied to a local before the null check so the invocation uses the same delegate
            // that was checked.
            MouseButtonEventHandler handler = ItemMouseRightBtnClick;
            if (handler != null)
            {
                Point point = e.GetPosition(this);
                int index = HitTest(point);
                // Off-item right clicks raise nothing and keep the selection; otherwise the item
                // is selected before the handler runs so it sees the new index.
                if (index == -1) { return; } // なるべくしないようにしたい
                SelectedIndex = index;
                handler(this, e);
            }
        }

        /// <summary>
        /// Runs once per left press, since it stops itself, and decides between a completed click
        /// and a press still held.
        /// </summary>
        private void panelDoubleClickTimer_Tick(object sender, EventArgs e)
        {
            panelDoubleClickTimer.Stop();
            // Resetting the count here means a later even-ClickCount press is no longer treated as
            // a double click.
            buttonDownCount = 0;

            // Submenuのときは前面でシンボルを切り替える。そのため、予期せぬ切り替えが起こるのを防ぐためDragを行わない。
            if (ContainerType == ContainerType.Submenu)
            {
                return;
            }
            // Released within the interval, so this was a plain click; capture is released here
            // because the button-up handler left it while the timer ran.
            if (isLeftButtonUp)
            {
                this.ReleaseMouseCapture();
                // クリックだった場合は終了。
                return;
            }
            // Uses the position of the original press stored in Tag, not the current pointer
            // position.
            Point point = ((MouseButtonEventArgs)panelDoubleClickTimer.Tag).GetPosition(this);
            if (HitTest(point) == -1)
            {
                dragSourceIndex = -1;
            }
            // DragStart receives SelectedIndex and returns at once when that is -1.
            if (IsEnableDrop)
            {
                // panelDoubleClickTimer.Interval後もButtonがマウス下にある。
                // そのため、選択している指定index, そこからのドラッグを続けている可能性を想定する。
                DragStart(SelectedIndex, point);
            }
        }

        /// <summary>
        /// Maintains automation texts and the hover highlight when no button is held; with the left
        /// button held it drives edge auto-scroll, drag-selection and drag feedback.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            Point point = e.GetPosition(this);
            int index = HitTest(point);

            // Automation bookkeeping runs only while a UI Automation client listens and the
            // pointer is over an item, and raises the focus event only when the hovered string
            // differs from the last one.
            if (AutomationPeer.ListenerExists(AutomationEvents.AutomationFocusChanged) && 0 <= index)
            {
                string symbolString = Items.GetString(index);
                string symbolCaptionString = items.GetCaption(index);
                if (!oldSymbol.Equals(symbolString))
                {
                    AutomationPeer peer = UIElementAutomationPeer.CreatePeerForElement(this);
                    if (peer != null)
                    {
                        peer.RaiseAutomationEvent(AutomationEvents.AutomationFocusChanged);
                    }

                    oldSymbol = symbolString;
                    SymbolCaption = symbolCaptionString;
                    // Position and count separated by a space: the third of ten items gives "3
                    // 10".
                    symbolIndex = (index + 1).ToString() + " " + Items.Count.ToString();
                }
            }

            if (e.LeftButton != MouseButtonState.Pressed)
            {
                if (IsEnableMouseOver)
                {
                    if (index != MouseOverIndex)
                    {
                        MouseOverIndex = index;
                        this.InvalidateVisual();
                    }
                }
                // Off the items with no button held, any capture left from a press is released.
                if (index < 0) { this.ReleaseMouseCapture(); }
            }
            else
            {
                // Above the top edge (within InternalMargin or beyond) the scroll timer runs: less
                // than one item height out uses the slow interval, further out the fast one. With
                // ItemHeight 30, y = -10 is slow and y = -40 is fast.
                if (point.Y <= InternalMargin)
                {
                    if (-point.Y < ItemHeight)
                    {
                        if (scrollTimer.Interval != slow)
                        {
                            scrollTimer.Interval = slow;
                        }
                        scrollTimer.Start();
                    }
                    else
                    {
                        if (scrollTimer.Interval != fast)
                        {
                            scrollTimer.Interval = fast;
                        }
                        scrollTimer.Start();
                    }
                }
                else if (viewport.Height - InternalMargin <= point.Y)
                {
                    // The bottom edge is measured against the viewport height in the same way:
                    // within one item height below it is slow, further is fast.
                    if (point.Y < viewport.Height + ItemHeight)
                    {
                        if (scrollTimer.Interval != slow)
                        {
                            scrollTimer.Interval = slow;
                        }
                        scrollTimer.Start();
                    }
                    else
                    {
                        if (scrollTimer.Interval != fast)
                        {
                            scrollTimer.Interval = fast;
                        }
                        scrollTimer.Start();
                    }
                }
                else
                {
                    // Back inside the viewport auto-scroll stops, and outside drop mode the
                    // selection follows the pointer.
                    scrollTimer.Stop();
                    int hitTestIndex = HitTest(point);
                    if (hitTestIndex != -1 && IsEnableDrop == false)
                    {
                        SelectedIndex = hitTestIndex;
                    }
                }

                if (IsEnableDrop)
                {
                    // The first drag move remembers the cursor so button-up can restore it.
                    if (isDragFirst)
                    {
                        oldCursor = Cursor;
                        isDragFirst = false;
                    }

                    // After a double click, moving with the button still held only shows the arrow
                    // and clears dragStarted, so no drop happens.
                    if (isDoubleClickDrag)
                    {
                        Cursor = Cursors.Arrow;
                        isDragFirst = false;
                        dragStarted = false;
                    }
                    else
                    {
                        // Updates the drop target and cursor; the drop line is drawn only once
                        // DragStart has run.
                        Drag(point);
                    }
                }
            }
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);

            // Submenuのときはドラッグを無効にしているので、MouseDown,MouseUpには仕事はない。
            if (ContainerType == ContainerType.Submenu)
            {
                return;
            }

            // Read by the timer tick to tell a click from a press still held.
            isLeftButtonUp = true;

            // If the timer already fired, the press was a hold and capture is released now; if it
            // is still running, capture is kept and the tick releases it.
            if (!panelDoubleClickTimer.IsEnabled)
            {
                // panelDoubleClickTimer.IntervalないにButtonがMouse下になくてもdragは開始する仕様。
                buttonDownCount = 0;
                this.ReleaseMouseCapture();
            }

            scrollTimer.Stop();
            if (IsEnableDrop)
            {
                // Droped is raised whenever a drag was started, with dragTargetIndex as last
                // computed; that insertion index can equal Items.Count, meaning after the last
                // item.
                if (dragStarted)
                {
                    Drop();
                    if (Droped != null)
                    {
                        Droped(this, new DropEventArgs(dragSourceIndex, dragTargetIndex));
                    }
                    dragSourceIndex = -1;
                }
                // Restores the cursor saved on the first drag move and rearms that save for the
                // next drag.
                if (isDragFirst == false)
                {
                    Cursor = oldCursor;
                    oldCursor = null;
                    isDragFirst = true;
                }

                // Ends the after-double-click mode, so the next press can drag again.
                isDoubleClickDrag = false;
            }
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);

            // Frozen brushes cannot be changed, so focus dimming only applies to unfrozen ones;
            // the same brush instance is changed wherever it is shared.
            if (SelectedBrush != null && !SelectedBrush.IsFrozen)
            {
                SelectedBrush.Opacity = 1.0;
            }

            // Focus arriving on the panel itself with no selection selects the first item and
            // scrolls it into view.
            if (Items != null && SelectedIndex == -1 &&
                0 < Items.Count && e.OriginalSource == this)
            {
                SelectedIndex = 0;

                if (this.SymbolImpl != null)
                {
                    this.SymbolImpl.ScrollToItem(SelectedIndex);
                }
            }
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);

            if (SelectedBrush != null && !SelectedBrush.IsFrozen)
            {
                // Dims the selection to 70 percent opacity while the panel does not have focus.
                SelectedBrush.Opacity = 0.7;
            }
        }

        private void OnItemDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Stops the timer so its tick does not start a drag, and sets isDoubleClickDrag so
            // moves with the button still held do nothing.
            panelDoubleClickTimer.Stop();
            buttonDownCount = 0; // 念のため。
            isDoubleClickDrag = true;
            this.ReleaseMouseCapture();

            MouseButtonEventHandler handler = ItemMouseDoubleClick;
            if (handler != null)
            {
                Point point = e.GetPosition(this);
                int index = HitTest(point);
                // The handler runs only when the second press is on an item; the selection is not
                // changed here.
                if (index == -1) { return; } // なるべくしないようにしたい
                handler(this, e);
            }
        }

        /// <summary>
        /// Only clamps offset.Y when the reported offset is out of range; in-range values are
        /// stored through SetVerticalOffset.
        /// </summary>
        private void scrollOwner_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (e.VerticalOffset < 0 || extent.Height <= viewport.Height)
            {
                offset.Y = 0;
            }
            else if (extent.Height <= e.VerticalOffset + viewport.Height)
            {
                offset.Y = extent.Height - viewport.Height;
            }

            // A change in viewport or extent size needs a new measure, which recomputes the
            // columns and may clamp the offset.
            if (e.ViewportWidthChange != 0 || e.ViewportHeightChange != 0 || e.ExtentWidthChange != 0 || e.ExtentHeightChange != 0)
            {
                this.InvalidateMeasure();
                this.InvalidateVisual();
            }
        }

        private void scrollTimer_Tick(object sender, EventArgs e)
        {
            // Each tick scrolls one row further while the pointer stays beyond the edge.
            ScrollAndSelect();
        }

        /// <summary>
        /// Cell rectangle in control coordinates: row 1, column 2 with 32 by 30 cells, margin 2 and
        /// vertical offset 10 gives left 66, top 22.
        /// </summary>
        private Rect GetitemRect(int rowIndex, int colIndex)
        {
            return new Rect(InternalMargin + colIndex * ItemWidth - offset.X, InternalMargin + rowIndex * ItemHeight - offset.Y, ItemWidth, ItemHeight);
        }

        /// <summary>
        /// 振り分けいらずな座標を返す。
        /// </summary>
        public Rect GetItemRect(int index)
        {
            int rowIndex = 0;
            int colIndex = 0;
            // An out-of-range index maps to item 0's cell, and before the first measure, with no
            // columns, row and column both stay 0.
            if (index < 0 || items.Count <= index) { index = 0; }

            if (0 < ColCountForViewport)
            {
                rowIndex = index / ColCountForViewport;
                colIndex = index % ColCountForViewport;
            }
            return new Rect(InternalMargin + colIndex * ItemWidth - offset.X, InternalMargin + rowIndex * ItemHeight - offset.Y, ItemWidth, ItemHeight);
        }

        /// <summary>
        /// Returns the first and last row that overlap the viewport; the first may be only partly
        /// visible.
        /// </summary>
        private KeyValuePair<int, int> GetRowIndexRange()
        {
            if (ItemHeight == 0)
            {
                // A zero item height would divide by zero, so the range collapses to row 0.
                return new KeyValuePair<int, int>(0, 0);
            }
            int rowCountForExtent = CalcRowCountForExtent();

            // With offset 50, margin 2, item height 30 and viewport height 100: first row (48 /
            // 30) = 1, last row ceil(148 / 30) - 1 = 4, limited by the actual row count.
            return new KeyValuePair<int, int>(
                (int)((offset.Y - InternalMargin) / ItemHeight),
                Math.Min(rowCountForExtent - 1, (int)Math.Ceiling((offset.Y + viewport.Height - InternalMargin) / ItemHeight) - 1)
            );
        }

        /// <summary>
        /// 指定した座標にあるアイテムのIndexを返す。なければ-1。
        /// </summary>
        /// <param name="point">座標。</param>
        /// <returns>アイテムのIndex。</returns>
        public int HitTest(Point point)
        {
            // Converts to content coordinates; a point in the left or top padding hits nothing.
            point.X += offset.X;
            point.Y += offset.Y;

            if (point.X < InternalMargin || point.Y < InternalMargin) { return -1; }
            point.X -= InternalMargin;
            point.Y -= InternalMargin;
            int colIndex = (int)Math.Floor(point.X / ItemWidth);
            int rowIndex = (int)Math.Floor(point.Y / ItemHeight);

            // Points past the last column or row, or in the empty tail of a short last row, return
            // -1. With 6 columns of 32 and no offset, x 70 and y 40 give column 2, row 1, index 8.
            if (ColCountForViewport - 1 < colIndex) { return -1; }
            if ((CalcRowCountForExtent() - 1) < rowIndex) { return -1; }
            int index = rowIndex * ColCountForViewport + colIndex;

            if (Items.Count - 1 < index) { return -1; }
            return index;
        }

        /// <summary>
        /// Rows needed for all items, at least 1: 13 items in 6 columns give 3 rows, and an empty
        /// or missing source gives 1.
        /// </summary>
        private int CalcRowCountForExtent()
        {
            if (Items == null) { return 1; }

            int rowCountForExtent = (int)Math.Ceiling((double)Items.Count / ColCountForViewport);
            return Math.Max(1, rowCountForExtent);
        }

        /// <summary>
        /// The column follows the pointer, clamped to the grid; the row is the first row outside
        /// the current view on the side the pointer has left.
        /// </summary>
        private void ScrollAndSelect()
        {
            Point cursorPoint = Mouse.GetPosition(this);

            int columnIndex = (int)Math.Floor((cursorPoint.X - InternalMargin) / ItemWidth);
            columnIndex = Math.Max(0, columnIndex);
            columnIndex = Math.Min(ColCountForViewport - 1, columnIndex);

            // The pointer must be at least one unit past the padding before scrolling starts.
            if (cursorPoint.Y < InternalMargin - 1)
            {
                // One row above the first visible row is scrolled to the top, clamped to row 0.
                int rowIndex = (int)Math.Floor(offset.Y / ItemHeight);
                rowIndex--;
                rowIndex = Math.Max(0, rowIndex);
                rowIndex = Math.Min(CalcRowCountForExtent() - 1, rowIndex);
                ScrollTop(rowIndex);
                if (!IsEnableDrop)
                {
                    int index = rowIndex * ColCountForViewport + columnIndex;
                    // Outside drop mode the selection follows the scroll, clamped to the last item
                    // for a short final row.
                    index = Math.Min(index, Items.Count - 1);
                    SelectedIndex = index;
                }
            }
            else if (viewport.Height - InternalMargin + 1 < cursorPoint.Y)
            {
                // The last fully covered row plus one is scrolled to the bottom, clamped to the
                // last row.
                int rowIndex = (int)Math.Floor((offset.Y + viewport.Height - InternalMargin) / ItemHeight) - 1;
                rowIndex++;
                rowIndex = Math.Max(0, rowIndex);
                rowIndex = Math.Min(CalcRowCountForExtent() - 1, rowIndex);
                ScrollBottom(rowIndex);
                if (!IsEnableDrop)
                {
                    int index = rowIndex * ColCountForViewport + columnIndex;
                    index = Math.Min(index, Items.Count - 1);
                    SelectedIndex = index;
                }
            }
        }

        /// <summary>
        /// rowIndex番目を上側に表示する。
        /// </summary>
        /// <param name="rowIndex"></param>
        public void ScrollTop(int rowIndex)
        {
            // The row is clamped to the existing rows; the offset row * ItemHeight goes through
            // the ScrollViewer, which passes it on to SetVerticalOffset for clamping.
            rowIndex = Math.Max(0, rowIndex);
            rowIndex = Math.Min(CalcRowCountForExtent() - 1, rowIndex);
            ScrollOwner.ScrollToVerticalOffset(rowIndex * ItemHeight);
        }

        /// <summary>
        /// rowIndex番目を下側に表示する。
        /// </summary>
        /// <param name="rowIndex"></param>
        public void ScrollBottom(int rowIndex)
        {
            // The offset puts the bottom of the row at the viewport's bottom: row 5, height 30,
            // margin 2, viewport 100 gives 2 + 180 - 100 = 82.
            rowIndex = Math.Max(0, rowIndex);
            rowIndex = Math.Min(CalcRowCountForExtent() - 1, rowIndex);
            ScrollOwner.ScrollToVerticalOffset((InternalMargin + rowIndex * ItemHeight + ItemHeight) - viewport.Height);
        }

        /// <summary>
        /// ドラッグ開始。
        /// </summary>
        public void DragStart(int index, Point point)
        {
            // No selected item means nothing to drag; DragStarting is raised with null arguments.
            if (index == -1) { return; }
            if (DragStarting != null)
            {
                DragStarting(this, null);
            }

            dragSourceIndex = index;
            dragTargetIndex = GetDropTargetIndex(point);

            // dragStarted = trueのタイミングは保持したいので、Drawの前。
            dragStarted = true;

            // The adorner is removed before drawing so it is never in the layer twice.
            HideDrag();
            DrawDrag(point);
        }

        /// <summary>
        /// ドラッグ。
        /// </summary>
        private void Drag(Point point)
        {
            // Before DragStart has run (during the double-click interval) it only updates the
            // cursor, using the selection as the source.
            dragTargetIndex = GetDropTargetIndex(point);

            if (IsUnabledDragIndex(dragTargetIndex, dragStarted ? dragSourceIndex : selectedIndex))
            {
                Cursor = Cursors.No;
            }
            else
            {
                Cursor = Cursors.SizeAll;
            }

            if (dragStarted)
            {
                HideDrag();
                DrawDrag(point);
            }
        }

        /// <summary>
        /// ドラッグできない状態か。
        /// </summary>
        private bool IsUnabledDragIndex(int targetIndex, int sourceIndex)
        {
            // The target is an insertion index, so the source index and source + 1 leave the order
            // unchanged: dragging item 4 to 4 or 5 is refused. Any index in unableDragIndexes
            // blocks both as target and as source.
            if (targetIndex < 0) { return true; }

            if (targetIndex == sourceIndex || targetIndex == sourceIndex + 1) { return true; }

            if (unableDragIndexes == null) { return false; }

            foreach (int index in unableDragIndexes)
            {
                if (index == targetIndex || index == sourceIndex) { return true; }
            }

            return false;
        }

        /// <summary>
        /// ドロップ。
        /// </summary>
        private void Drop()
        {
            // Removes the drop line and ends the drag; OnMouseLeftButtonUp raises Droped right
            // after.
            HideDrag();
            dragStarted = false;
        }

        /// <summary>
        /// 指定したポイントから、ヒットテストする。
        /// </summary>
        private int HitTestDropIndex(Point point)
        {
            // Like HitTest, but a point outside the grid is clamped to the nearest cell instead of
            // giving -1; a cell in the empty tail of the last row can give an index at or past
            // Items.Count.
            point.X += offset.X;
            point.Y += offset.Y;

            point.X -= InternalMargin;
            point.Y -= InternalMargin;

            int colIndex = (int)Math.Floor(point.X / ItemWidth);
            int rowIndex = (int)Math.Floor(point.Y / ItemHeight);

            // 飛び抜けるものは調整
            if (ColCountForViewport - 1 < colIndex)
            {
                colIndex = ColCountForViewport - 1;
            }
            else if (point.X < 0)
            {
                colIndex = 0;
            }

            int rowCount = CalcRowCountForExtent();
            if (rowCount - 1 < rowIndex)
            {
                rowIndex = rowCount - 1;
            }
            else if (point.Y < 0)
            {
                rowIndex = 0;
            }

            return rowIndex * ColCountForViewport + colIndex;
        }

        /// <summary>
        /// 指定したPointのDropターゲットIndexを取得する。
        /// </summary>
        private int GetDropTargetIndex(Point point)
        {
            // A cell past the items means append at Items.Count; otherwise the left half of a cell
            // inserts before it and the right half after it, so cell 7 gives 7 or 8.
            int dropIndex = HitTestDropIndex(point);
            if (items.Count <= dropIndex)
            {
                return items.Count;
            }
            Rect rect = GetItemRect(dropIndex);
            if (point.X < (rect.Left + rect.Width / 2))
            {
                return dropIndex;
            }
            return dropIndex + 1;
        }

        /// <summary>
        /// ドロップ位置を描画する。
        /// </summary>
        private void DrawDrag(Point point)
        {
            // Draws a vertical line on the left or right edge of the cell under the pointer, or on
            // the right edge of the last item when the pointer is past the items.
            int dropIndex = HitTestDropIndex(point);
            Point startPoint;
            Point lastPoint;
            if (items.Count <= dropIndex)
            {
                Rect rect = GetItemRect(items.Count - 1);
                startPoint = rect.TopRight;
                lastPoint = rect.BottomRight;
            }
            else
            {
                Rect rect = GetItemRect(dropIndex);
                if (point.X < (rect.Left + rect.Width / 2))
                {
                    startPoint = rect.TopLeft;
                    lastPoint = rect.BottomLeft;
                }
                else
                {
                    startPoint = rect.TopRight;
                    lastPoint = rect.BottomRight;
                }
            }

            // Draw.
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(this);
            // Start and Last are plain properties, so it is the removal in HideDrag and this Add
            // that get the adorner rendered with the new points.
            if (dropAdorner == null)
            {
                dropAdorner = new DropAdorner(this, startPoint, lastPoint);
            }
            else
            {
                dropAdorner.Start = startPoint;
                dropAdorner.Last = lastPoint;
            }
            layer.Add(dropAdorner);
        }

        /// <remarks>
        /// DrawからDragFirstが呼ばれ、nullなDropAdorner.Removeが呼ばれるため
        /// 一見無駄なようだが、nullチェック必要。
        /// </remarks>
        private void HideDrag()
        {
            // Before the first DrawDrag there is no adorner, so nothing is removed.
            if (dropAdorner != null)
            {
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(this);
                layer.Remove(dropAdorner);
            }
        }
        /// <summary>
        /// Refreshes the texts that automation reads for the selected item and raises a
        /// focus-changed event, only while an automation client listens.
        /// </summary>
        public void AutomationSelectionChanged()
        {
            if (AutomationPeer.ListenerExists(AutomationEvents.AutomationFocusChanged))
            {
                AutomationPeer peer = UIElementAutomationPeer.CreatePeerForElement(this);
                if (peer != null)
                {
                    peer.RaiseAutomationEvent(AutomationEvents.AutomationFocusChanged);
                }

                if (Items != null)
                {
                    oldSymbol = Items.GetString(SelectedIndex);
                    SymbolCaption = items.GetCaption(SelectedIndex);

                    symbolIndex = (SelectedIndex + 1).ToString() + " " + Items.Count.ToString();
                }
            }
        }

        /// <summary>
        /// Draws a 3-unit black line from Start to Last in the panel's coordinates to mark the drop
        /// position.
        /// </summary>
        private class DropAdorner : Adorner
        {
            public Point Start { get; set; }
            public Point Last { get; set; }

            public DropAdorner(UIElement adornedElement, Point start, Point last)
                : base(adornedElement)
            {
                Start = start;
                Last = last;
            }

            protected override void OnRender(DrawingContext drawingContext)
            {
                base.OnRender(drawingContext);
                drawingContext.DrawLine(new Pen(new SolidColorBrush(Colors.Black), 3), Start, Last);
            }
        }
    }
}
