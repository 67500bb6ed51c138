/*
 * Hosts up to four document views in one tab, in a 3×3 grid whose middle row and middle column
 * hold a horizontal and a vertical GridSplitter, with a third splitter where they cross. The
 * constructor builds the grid, the splitters and a hidden overlay image. OnApplyTemplate later
 * wires the close button, the button grid and the caption text from the control template. SetView,
 * GetView and RemoveView keep the views dictionary and the grid's children in step, while
 * ShowRowSplitter and ShowColumnSplitter turn splits on and off through splitter visibility, which
 * IsRowSplitted and IsColumnSplitted read back. During a row or column drag, EnableNativeViews
 * swaps the live views for a captured image and restores them when the drag ends, and most user
 * actions are raised as events for the owner to act on.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
namespace Talretec.Controls.Native
{
    using Image = System.Windows.Controls.Image;
    /// <summary>
    /// HELIXAPP DOC TabItem;
    /// </summary>
    [TemplatePart(Name = "PART_Close", Type = typeof(FrameworkElement))]
    public  class DocumentTabItemImpl : TabItem, IDisposable
    {
        #region Dependency Properties

        /// <summary>
        /// Backing store for Caption, which ToString returns and Dispose resets to null; the
        /// default is null.
        /// </summary>
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register(
            "Caption",
            typeof(string),
            typeof(DocumentTabItemImpl),
            new PropertyMetadata(null
            ));

        /// <summary>
        /// Defaults to true; within this class the value is only stored and read through the
        /// EnableTabClose wrapper.
        /// </summary>
        public static readonly DependencyProperty EnableTabCloseProperty = DependencyProperty.Register(
            "EnableTabClose",
            typeof(bool),
            typeof(DocumentTabItemImpl),
            new PropertyMetadata(true)
            );

        #endregion Dependency Properties

        // host image
        private Image overlayImage;

        /// <summary>
        /// Root layout: the rows are top (0*), splitter (Auto) and bottom (1*), and the columns are
        /// left (1*), splitter (Auto) and right (0*), so at first only the bottom-left cell has any
        /// space.
        /// </summary>
        private System.Windows.Controls.Grid mainGrid;
        private GridSplitter rowSplitter;
        private GridSplitter columnSplitter;
        private GridSplitter crossSplitter;
        /// <summary>
        /// These four definitions are what the split state works through: the GridLength properties
        /// expose them, and ShowRowSplitter and ShowColumnSplitter reset the top row and right
        /// column to 0* when a split is removed.
        /// </summary>
        private RowDefinition topRowDefinition;
        private RowDefinition bottomRowDefinition;
        private ColumnDefinition leftColumnDefinition;
        private ColumnDefinition rightColumnDefinition;
        /// <summary>
        /// Caption text element looked up by name in OnApplyTemplate; while it is null,
        /// CaptionColor only stores the brush.
        /// </summary>
        private TextBlock tabItemContent;
        /// <summary>
        /// Explicit caption brush; when it is null, the skin's selected or unselected default brush
        /// is used instead.
        /// </summary>
        private SolidColorBrush captionColor;
        private SolidColorBrush selectedTabDefaultCaptionColor;
        private SolidColorBrush unselectedTabDefaultCaptionColor;
        /// <summary>
        /// Template part PART_ButtonGrid, whose MouseDown is forwarded as MouseButtonDown and whose
        /// tooltip is closed when the close button is clicked.
        /// </summary>
        private System.Windows.Controls.Grid partButtonGrid;
        private System.Windows.Controls.Button partClose;
        public const double SplittingSnapSize = 20;

        static DocumentTabItemImpl()
        {
            // Points the default style key at this type, so the theme style for
            // DocumentTabItemImpl, not the plain TabItem style, supplies the template with
            // PART_Close and the other named parts.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DocumentTabItemImpl), new FrameworkPropertyMetadata(typeof(DocumentTabItemImpl)));
        }
        #region Events

        #region events of DocumentTabItemImpl
        /// <summary>
        /// 点击关闭按钮时发生的事件；
        /// </summary>
        public event RoutedEventHandler Closing;

        /// <summary>
        /// ShowRowSplitter raises this with true and ShowColumnSplitter with false, so the argument
        /// tells which axis changed, not whether it is now split. As a public delegate field rather
        /// than an event, it can also be assigned or invoked from outside.
        /// </summary>
        public ItemEventHandler<bool> SplitStateChanged;

        #endregion

        #region events of virtual split of multi docviews 

        // 拆分区，第一行，分割条，拖拽完成动作；
        public event RoutedEventHandler RowSplitterDragCompleted;

        // 第一列(左)，分割条，拖拽完成动作；
        public event RoutedEventHandler ColSplitterDragCompleted;

        #endregion

        #region events of MouseButtonDown of Some control

        /// <summary>
        /// Raised with the row splitter as sender; when it has subscribers, the double-click is
        /// marked handled.
        /// </summary>
        public event EventHandler<MouseButtonEventArgs> RowSplitterDoubleClick;

        public event EventHandler<MouseButtonEventArgs> ColumnSplitterDoubleClick;

        /// <summary>
        /// Unlike the row and column double-click events, this one passes the tab item as sender
        /// and leaves the click unhandled.
        /// </summary>
        public event EventHandler CrossSplitterDoubleClicked;

        /// <summary>
        /// Forwarded on each drag step of the cross splitter; unlike the row and column splitters,
        /// this drag does not call EnableNativeViews.
        /// </summary>
        public event DragDeltaEventHandler CrossSplitterDragDelta;

        public event DragCompletedEventHandler CrossSplitterDragCompleted;

        /// <summary>
        /// Raised when the template's button grid gets a mouse button press, with this tab item as
        /// sender.
        /// </summary>
        public event MouseButtonEventHandler MouseButtonDown;

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Requires Engine.SkinManager.Dic to hold the splitter size as a boxed double, since the
        /// unboxing cast fails otherwise; a brush entry of another type gives a null brush through
        /// the as cast.
        /// </summary>
        public DocumentTabItemImpl(Engine engine)
        {
            Engine = engine;
            splitterSize = (double)Engine.SkinManager.Dic["_DocumentTab.gridSplitter.Size"];
            mainGrid = new Grid();
            // The top row starts at 0*, so the bottom row takes the whole height until a row split
            // is shown and callers set TopRowGridLength.
            topRowDefinition = new RowDefinition() { Height = new GridLength(0, GridUnitType.Star) };
            bottomRowDefinition = new RowDefinition() { Height = new GridLength(1.0, GridUnitType.Star) };
            mainGrid.RowDefinitions.Add(topRowDefinition);
            // Auto-height middle row holding the row splitter; Hidden splitters, unlike Collapsed
            // ones, still take layout space, so this row stays splitterSize tall even when nothing
            // is split.
            mainGrid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            mainGrid.RowDefinitions.Add(bottomRowDefinition);

            leftColumnDefinition = new ColumnDefinition() { Width = new GridLength(1.0, GridUnitType.Star) };
            // The right column starts at 0*, which leaves the left column the full width until a
            // column split is shown.
            rightColumnDefinition = new ColumnDefinition() { Width = new GridLength(0, GridUnitType.Star) };
            mainGrid.ColumnDefinitions.Add(leftColumnDefinition);
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
            mainGrid.ColumnDefinitions.Add(rightColumnDefinition);

            rowSplitter = new GridSplitter();
            rowSplitter.Height = splitterSize;
            rowSplitter.ResizeDirection = GridResizeDirection.Rows;
            // PreviousAndNext makes the splitter resize the top and bottom rows around it, not its
            // own Auto row.
            rowSplitter.ResizeBehavior = GridResizeBehavior.PreviousAndNext;
            rowSplitter.BorderThickness = new Thickness(0, 1, 0, 1);
            rowSplitter.BorderBrush = Engine.SkinManager.Dic["_DocumentTab.gridSplitter.Border.Default"] as SolidColorBrush;
            rowSplitter.Background = Engine.SkinManager.Dic["_DocumentTab.gridSplitter.Background.Default"] as SolidColorBrush;
            rowSplitter.HorizontalAlignment = HorizontalAlignment.Stretch;
            // With ShowsPreview, a preview is drawn while dragging and the new sizes are applied
            // only when the drag ends, which is why owners learn the new split from DragCompleted.
            rowSplitter.ShowsPreview = true;
            rowSplitter.Visibility = Visibility.Hidden;
            rowSplitter.MouseDoubleClick += rowSplitter_MouseDoubleClick;
            // Row and column drags share Splitter_DragDelta, which swaps the views for a snapshot
            // at the first delta.
            rowSplitter.DragDelta += Splitter_DragDelta;
            rowSplitter.DragCompleted += RowSplitter_DragCompleted;
            rowSplitter.SnapsToDevicePixels = true;               // To improve graphical display...
            rowSplitter.Focusable = false;

            // Row 1 spanning all three columns puts this splitter across the full width, between
            // the top and bottom rows.
            Grid.SetRow(rowSplitter, 1);
            Grid.SetColumn(rowSplitter, 0);
            Grid.SetColumnSpan(rowSplitter, 3);

            columnSplitter = new GridSplitter();
            columnSplitter.Width = splitterSize;
            columnSplitter.ResizeDirection = GridResizeDirection.Columns;
            columnSplitter.ResizeBehavior = GridResizeBehavior.PreviousAndNext;
            columnSplitter.BorderThickness = new Thickness(1, 0, 1, 0);
            columnSplitter.BorderBrush = Engine.SkinManager.Dic["_DocumentTab.gridSplitter.Border.Default"] as SolidColorBrush;
            columnSplitter.Background = Engine.SkinManager.Dic["_DocumentTab.gridSplitter.Background.Default"] as SolidColorBrush;
            columnSplitter.VerticalAlignment = VerticalAlignment.Stretch;
            columnSplitter.ShowsPreview = true;
            columnSplitter.Visibility = Visibility.Hidden;
            columnSplitter.MouseDoubleClick += columnSplitter_MouseDoubleClick;
            columnSplitter.DragDelta += Splitter_DragDelta;
            columnSplitter.DragCompleted += ColSplitter_DragCompleted;
            columnSplitter.SnapsToDevicePixels = true;               //改进了GraphicalDisplay中的图形显示...
            columnSplitter.Focusable = false;
            Grid.SetRow(columnSplitter, 0);
            // Column 1 spanning all three rows runs this splitter the full height, between the
            // left and right columns.
            Grid.SetColumn(columnSplitter, 1);
            Grid.SetRowSpan(columnSplitter, 3);

            // Square handle where the two splitters meet; it is shown only while both splits are
            // active (see ShowRowSplitter and ShowColumnSplitter).
            crossSplitter = new GridSplitter();
            crossSplitter.Width = splitterSize;
            crossSplitter.Height = splitterSize;
            crossSplitter.Cursor = Cursors.SizeAll;
            crossSplitter.ShowsPreview = true;
            // Transparent, so the two crossing splitters beneath it stay visible.
            crossSplitter.Background = Brushes.Transparent;
            crossSplitter.PreviewStyle = null;
            crossSplitter.Visibility = Visibility.Hidden;
            crossSplitter.ResizeBehavior = GridResizeBehavior.PreviousAndNext;
            crossSplitter.MouseDoubleClick += crossSplitter_MouseDoubleClick;
            // Cross-splitter drags are only forwarded to subscribers; they do not go through
            // Splitter_DragDelta, so the native views stay visible during this drag.
            crossSplitter.DragDelta += crossSplitter_DragDelta;
            crossSplitter.DragCompleted += crossSplitter_DragCompleted;
            crossSplitter.SnapsToDevicePixels = true;               //To improve graphical display...
            crossSplitter.Focusable = false;

            // Cell (1,1) is where the Auto row and the Auto column intersect.
            Grid.SetRow(crossSplitter, 1);
            Grid.SetColumn(crossSplitter, 1);

            mainGrid.Children.Add(rowSplitter);
            mainGrid.Children.Add(columnSplitter);
            mainGrid.Children.Add(crossSplitter);

            // Wrapping the grid in an AdornerDecorator gives the splitters an adorner layer inside
            // the tab for their drag previews.
            var panelAdorner = new AdornerDecorator();
            panelAdorner.Child = mainGrid;
            Content = panelAdorner;

            // host image
            overlayImage = new Image();
            // Spanning all cells lets the snapshot cover the whole grid; hit testing is off, so
            // mouse input passes through it to the splitters.
            Grid.SetRowSpan(overlayImage, 3);
            Grid.SetColumnSpan(overlayImage, 3);
            overlayImage.Visibility = Visibility.Collapsed;
            overlayImage.IsHitTestVisible = false;
            // Added after the splitters, so it draws above them; views added later by SetView draw
            // above it, which is why EnableNativeViews collapses them while the image is shown.
            mainGrid.Children.Add(overlayImage);
        }

        #endregion

        #region Properties

        #region Engine Property
        /// <summary>
        /// Skin source for the splitter size, brushes and caption colours; Dispose clears it.
        /// </summary>
        private Engine Engine { get; set; }
        #endregion Engine Property
        private double splitterSize;
        public string Guid { get; set; }

        /// <summary>
        /// Direct access to the top row height. With the bottom row at 1*, setting this to 1* gives
        /// an even split, and ShowRowSplitter(false) sets it back to 0*.
        /// </summary>
        public GridLength TopRowGridLength
        {
            get { return topRowDefinition.Height; }
            set { topRowDefinition.Height = value; }
        }

        public GridLength BottomRowGridLength
        {
            get { return bottomRowDefinition.Height; }
            set { bottomRowDefinition.Height = value; }
        }

        public GridLength LeftColumnGridLength
        {
            get { return leftColumnDefinition.Width; }
            set { leftColumnDefinition.Width = value; }
        }

        /// <summary>
        /// Direct access to the right column width; ShowColumnSplitter(false) sets it back to 0*,
        /// giving the left column the full width.
        /// </summary>
        public GridLength RightColumnGridLength
        {
            get { return rightColumnDefinition.Width; }
            set { rightColumnDefinition.Width = value; }
        }

        /// <summary>
        /// True only while the row splitter exists and is Visible; after Dispose clears the field,
        /// it reads false.
        /// </summary>
        public bool IsRowSplitted
        {
            get
            {
                if (rowSplitter == null) return false;
                if (rowSplitter.Visibility != Visibility.Visible) return false;
                return true;
            }
        }

        public bool IsColumnSplitted
        {
            get
            {
                if (columnSplitter == null) return false;
                if (columnSplitter.Visibility != Visibility.Visible) return false;
                return true;
            }
        }

        private double currentRowSplitValue = 0;
        /// <summary>
        /// Stores whatever the caller sets, but reads 0 whenever the row is not split or Dispose
        /// has cleared the definitions; nothing in this class updates it from drags.
        /// </summary>
        public double CurrentRowSplitValue
        {
            get
            {
                if (topRowDefinition == null || bottomRowDefinition == null) return 0;
                if (!IsRowSplitted) return 0;
                return this.currentRowSplitValue;
            }
            set
            {
                this.currentRowSplitValue = value;
            }
        }


        private double currentColumnSplitValue = 0;
        /// <summary>
        /// Same rule as CurrentRowSplitValue, for the column split: the stored value is reported
        /// only while IsColumnSplitted is true.
        /// </summary>
        public double CurrentColumnSplitValue
        {
            get
            {
                if (leftColumnDefinition == null || rightColumnDefinition == null) return 0;
                if (!IsColumnSplitted) return 0;
                return this.currentColumnSplitValue;
            }
            set
            {
                this.currentColumnSplitValue = value;
            }
        }

        /// <summary>
        /// Lets callers tell whether a cross-splitter drag is in progress, for example while
        /// handling CrossSplitterDragDelta; it reads false after Dispose.
        /// </summary>
        public bool CrossSplitterIsDragging
        {
            get
            {
                if (crossSplitter == null) return false;
                return crossSplitter.IsDragging;
            }
        }
        #endregion

        #region Public Properties

        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        /// <summary>
        /// The getter is private, so outside code can only assign. The setter keeps the brush even
        /// before the template is applied, and OnApplyTemplate applies it again.
        /// </summary>
        public SolidColorBrush CaptionColor
        {
            private get { return captionColor; }
            set
            {
                captionColor = value;
                if (tabItemContent != null)
                {
                    // A non-null brush wins. Null falls back to the skin's checked or default text
                    // brush, depending on IsSelected; for example, null on a selected tab shows
                    // _DocumentTabItem.Text.Checked.
                    if (value != null)
                    {
                        tabItemContent.Foreground = value;
                    }
                    else if (value == null && IsSelected)
                    {
                        tabItemContent.Foreground = selectedTabDefaultCaptionColor;
                    }
                    else
                    {
                        tabItemContent.Foreground = unselectedTabDefaultCaptionColor;
                    }
                }
            }
        }

        public bool EnableTabClose
        {
            get { return (bool)GetValue(EnableTabCloseProperty); }
            set { SetValue(EnableTabCloseProperty, value); }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Makes Dispose idempotent: a second call returns at once.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing">是否同时回收托管资源</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            // Only the managed path does any work. Events are detached first, while the splitter
            // and part fields they use are still set, and only then are the fields cleared.
            if (disposing)
            {
                this.UnregisterEvent();
                this.Engine = null;
                // Clearing the dictionary does not remove the views from mainGrid's children; it
                // only drops this object's references to them.
                if (views != null)
                {
                    views.Clear();
                    views = null;
                }
                mainGrid = null;
                partButtonGrid = null;
                rowSplitter = null;
                columnSplitter = null;
                crossSplitter = null;
                topRowDefinition = null;
                bottomRowDefinition = null;
                leftColumnDefinition = null;
                rightColumnDefinition = null;
                tabItemContent = null;
                captionColor = null;
                selectedTabDefaultCaptionColor = null;
                unselectedTabDefaultCaptionColor = null;
                // Caption is a dependency property, so this goes through SetValue, and ToString
                // returns null afterwards.
                Caption = null;
                overlayImage = null;
            }
            disposed = true;
        }

        /// <summary>
        /// 反注册事件
        /// </summary>
        private void UnregisterEvent()
        {
            // Each handler is detached with the same method group that was attached. Every field
            // is null-checked because OnApplyTemplate may never have run.
            if (rowSplitter != null)
            {
                rowSplitter.MouseDoubleClick -= rowSplitter_MouseDoubleClick;
                rowSplitter.DragDelta -= Splitter_DragDelta;
                rowSplitter.DragCompleted -= RowSplitter_DragCompleted;
            }
            if (columnSplitter != null)
            {
                columnSplitter.MouseDoubleClick -= columnSplitter_MouseDoubleClick;
                columnSplitter.DragDelta -= Splitter_DragDelta;
                columnSplitter.DragCompleted -= ColSplitter_DragCompleted;
            }
            if (crossSplitter != null)
            {
                crossSplitter.MouseDoubleClick -= crossSplitter_MouseDoubleClick;
                crossSplitter.DragDelta -= crossSplitter_DragDelta;
                crossSplitter.DragCompleted -= crossSplitter_DragCompleted;
            }
            if (partButtonGrid != null)
            {
                partButtonGrid.MouseDown -= partButtonGrid_MouseDown;
            }
            if (partClose != null)
            {
                partClose.Click -= partClose_Click;
            }
            Closing.Dispose();
            RowSplitterDragCompleted.Dispose();
            ColSplitterDragCompleted.Dispose();
            SplitStateChanged.Dispose();
            RowSplitterDoubleClick.Dispose();
            ColumnSplitterDoubleClick.Dispose();
            CrossSplitterDoubleClicked.Dispose();
            CrossSplitterDragDelta.Dispose();
            CrossSplitterDragCompleted.Dispose();
            MouseButtonDown.Dispose();
        }
        #endregion IDisposable Members

        #region Methods
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Named parts are looked up in the applied template; PART_ButtonGrid and
            // TabItemContent are optional and checked for null.
            partButtonGrid = this.Template.FindName("PART_ButtonGrid", this) as Grid;
            if (partButtonGrid != null)
            {
                partButtonGrid.MouseDown += partButtonGrid_MouseDown;
            }
            // The direct cast and the immediate Click subscription require the template to contain
            // a Button named PART_Close.
            this.partClose = (Button)this.Template.FindName("PART_Close", this);
            this.partClose.Click += this.partClose_Click;
            tabItemContent = this.Template.FindName("TabItemContent", this) as TextBlock;
            // Assigning through the property pushes a brush that was set before the template
            // existed onto the newly found TextBlock.
            if (captionColor != null)
            {
                this.CaptionColor = captionColor;
            }
            // The default brushes load after that call, so only later null assignments to
            // CaptionColor use them.
            selectedTabDefaultCaptionColor = this.Engine.SkinManager.Dic["_DocumentTabItem.Text.Checked"] as SolidColorBrush;
            unselectedTabDefaultCaptionColor = this.Engine.SkinManager.Dic["_DocumentTabItem.Text.Default"] as SolidColorBrush;
        }

        private void partButtonGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (MouseButtonDown != null)
            {
                MouseButtonDown(this, e);
            }
        }

        /// <summary>
        /// Returns Caption, so anything that shows the item as text displays its caption, or null
        /// when none is set.
        /// </summary>
        public override string ToString()
        {
            return Caption;
        }

        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);
        }

        #endregion

        #region Event Handlers

        /// <summary>拖动SplitDocument时</summary>
        private void Splitter_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // Called on each drag step; after the first, EnableNativeViews finds its flag already
            // cleared and does nothing.
            EnableNativeViews(false);
        }
        /// <summary>纵向分割时</summary>
        private void RowSplitter_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            // Views are restored even for a canceled drag, but the owner is told only when the
            // drag completed normally.
            EnableNativeViews(true);
            if (!e.Canceled && this.RowSplitterDragCompleted != null)
            {
                this.RowSplitterDragCompleted(this, e);
            }
        }

        /// <summary>
        /// 横向分割时
        /// </summary>
        private void ColSplitter_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            EnableNativeViews(true);
            if (!e.Canceled && this.ColSplitterDragCompleted != null)
            {
                this.ColSplitterDragCompleted(this, e);
            }
        }

        private void rowSplitter_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (RowSplitterDoubleClick != null)
            {
                this.RowSplitterDoubleClick(sender, e);
                // Marked handled only when someone listened, so an unobserved double-click keeps
                // routing upward.
                e.Handled = true;
            }
        }

        private void columnSplitter_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (this.ColumnSplitterDoubleClick != null)
            {
                this.ColumnSplitterDoubleClick(sender, e);
                e.Handled = true;
            }
        }

        private void crossSplitter_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (CrossSplitterDoubleClicked != null)
                CrossSplitterDoubleClicked(this, e);
        }

        private void crossSplitter_DragDelta(object sender, DragDeltaEventArgs e)
        {
            if (CrossSplitterDragDelta != null)
                CrossSplitterDragDelta(this, e);
        }

        private void crossSplitter_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            if (CrossSplitterDragCompleted != null)
                CrossSplitterDragCompleted(this, e);
        }

        private void partClose_Click(object sender, RoutedEventArgs e)
        {
            // DocumentTab ToolTip 关闭，否则鼠标悬浮 上面时窗口不刷新
            if(partButtonGrid != null && partButtonGrid.ToolTip != null)
                (ToolTipService.GetToolTip(partButtonGrid) as ToolTip).IsOpen = false;
            if (this.Closing != null)
            {
                // Closing only notifies; removing the tab or disposing this item is left to
                // subscribers.
                this.Closing(this, e);
            }
        }
        #endregion

        #region about Style
        /// <summary>
        /// Builds an open outline for a tab header sized to the caption. d adds 42 to the text
        /// width, and the path runs down the left edge, curves out to y=25, crosses the bottom,
        /// curves back up and ends at the top right. For example, an ActualWidth of 60 gives d =
        /// 102 and a right edge at x = 114.
        /// </summary>
        public static PathGeometry GetTabPath(TextBlock cp)
        {
            var pathFigure = new PathFigure();
            pathFigure.IsClosed = false;
            pathFigure.StartPoint = new Point(0, 0);
            PathSegmentCollection pathSegmentCollection = new PathSegmentCollection(5);
            double d = cp.ActualWidth + 10 + 32;
            pathSegmentCollection.Add(new LineSegment(new Point(0, 0), true/* 此处线是否可见*/));
            pathSegmentCollection.Add(new LineSegment(new Point(0, 23), true));
            pathSegmentCollection.Add(new BezierSegment(new Point(0, 23), new Point(1, 24), new Point(2, 25), true));
            // The false argument leaves the bottom edge unstroked, so only the sides and corner
            // curves are drawn.
            pathSegmentCollection.Add(new LineSegment(new Point(d, 25), false));
            pathSegmentCollection.Add(new BezierSegment(new Point(d + 10, 25), new Point(d + 10 + 1, 24), new Point(d + 10 + 2, 23), true));
            pathSegmentCollection.Add(new LineSegment(new Point(d + 10 + 2, 0), true));
            pathFigure.Segments = pathSegmentCollection;

            return new PathGeometry(new PathFigureCollection() { pathFigure });
        }
        #endregion about Style

        #region Native ControlHost of Panel.

        /// <summary>
        /// 设置Control到Panel里.
        /// </summary>
        public void SetView(DocumentTabItem.ViewPos viewPos, FrameworkElement view)
        {
            // Grid cells 0 and 2 are the content rows and columns, and 1 is kept for the
            // splitters; for example, RightBottom maps to row 2, column 2.
            var row = -1;
            var column = -1;
            if (viewPos == DocumentTabItem.ViewPos.LeftTop)
            {
                row = 0; column = 0;
            }
            else if (viewPos == DocumentTabItem.ViewPos.RightTop)
            {
                row = 0; column = 2;
            }
            else if (viewPos == DocumentTabItem.ViewPos.LeftBottom)
            {
                row = 2; column = 0;
            }
            else if (viewPos == DocumentTabItem.ViewPos.RightBottom)
            {
                row = 2; column = 2;
            }

            Grid.SetRow(view, row);
            Grid.SetColumn(view, column);

            // A WPF element can have only one parent, so the view is first detached from whatever
            // panel, content control or decorator held it; other parent types are left alone.
            var oldParent = VisualTreeHelper.GetParent(view);
            if (oldParent is Panel)
            {
                (oldParent as Panel).Children.Remove(view);
            }
            else if (oldParent is ContentControl)
            {
                (oldParent as ContentControl).Content = null;
            }
            else if (oldParent is Decorator)
            {
                (oldParent as Decorator).Child = null;
            }

            this.mainGrid.Children.Add(view);
            // Dictionary.Add throws for a position that already holds a view, so replace a view by
            // calling RemoveView first.
            this.views.Add(viewPos, view);
        }

        /// <summary>
        /// 获取对应Pos的View.
        /// </summary>
        public FrameworkElement GetView(DocumentTabItem.ViewPos viewPos)
        {
            // Returns null when no view is set at the position.
            FrameworkElement view = null;
            this.views.TryGetValue(viewPos, out view);
            return view;
        }

        /// <summary>
        /// 移除对应Pos的View.
        /// </summary>
        public void RemoveView(DocumentTabItem.ViewPos viewPos)
        {
            // An empty position is a no-op; otherwise the view leaves both the grid and the
            // dictionary.
            if (!this.views.ContainsKey(viewPos))
            {
                return;
            }
            this.mainGrid.Children.Remove(this.views[viewPos]);
            this.views.Remove(viewPos);
        }

        /// <summary>
        /// 获得该Pos下View的视口Size.
        /// </summary>
        public Size GetViewSize(DocumentTabItem.ViewPos viewPos)
        {
            // Returns Size.Empty after Dispose has cleared the definitions, or for a position not
            // listed below.
            if (this.leftColumnDefinition == null || this.rightColumnDefinition == null
                || this.topRowDefinition == null || this.bottomRowDefinition == null)
            {
                return Size.Empty;
            }
            ColumnDefinition column = null;
            RowDefinition row = null;
            if (viewPos == DocumentTabItem.ViewPos.LeftTop)
            {
                column = this.leftColumnDefinition;
                row = this.topRowDefinition;
            }
            else if (viewPos == DocumentTabItem.ViewPos.LeftBottom)
            {
                column = this.leftColumnDefinition;
                row = this.bottomRowDefinition;
            }
            else if (viewPos == DocumentTabItem.ViewPos.RightTop)
            {
                column = this.rightColumnDefinition;
                row = this.topRowDefinition;
            }
            else if (viewPos == DocumentTabItem.ViewPos.RightBottom)
            {
                column = this.rightColumnDefinition;
                row = this.bottomRowDefinition;
            }
            else
            {
                return Size.Empty;
            }

            // A length whose Value is exactly 1, such as the initial 1* left column or bottom row,
            // reports the rendered ActualWidth or ActualHeight; any other Value is returned as
            // stored. For example, a 0* right column gives a width of 0, and a 250-pixel column
            // gives 250 without reading layout.
            return new Size(
                        column.Width.Value == 1d ? column.ActualWidth : column.Width.Value
                    , row.Height.Value == 1d ? row.ActualHeight : row.Height.Value);
        }

        /// <summary>
        /// 有些Control不支持UserControl_MouseDown等鼠标事件，如WindowsFormsHost...
        /// </summary>
        /// <remarks>
        ///  1. 在分割windows时，如果wfh也是相应的issue，参见：
        ///     http://social.msdn.microsoft.com/Forums/zh-CN/csharpgeneral/thread/0120dc48-3a12-44be-8987-9c3ec8ab33bf
        /// </remarks>
        public void EnableNativeViews(bool enable)
        {
            // The flag makes repeated calls with the same argument no-ops, so the first DragDelta
            // of a drag does the work and the rest return at once.
            if (!enable && this.isEnableNativeViews)
            {
                foreach (FrameworkElement ele in this.views.Values)
                    ele.Visibility = Visibility.Collapsed;

                // The snapshot is taken after the views are collapsed, and it stays visible in
                // their place until EnableNativeViews(true) runs.
                this.overlayImage.Source = Util.CaptureMainGrid(this.mainGrid);
                this.overlayImage.Visibility = Visibility.Visible;
                this.isEnableNativeViews = false;
            }
            else if (enable && !this.isEnableNativeViews)
            {
                // Hides the snapshot first, then shows every stored view again.
                this.overlayImage.Visibility = Visibility.Collapsed;
                foreach (FrameworkElement ele in this.views.Values)
                    ele.Visibility = Visibility.Visible;
                this.isEnableNativeViews = true;
            }
        }
        /// <summary>
        /// Keyed by position, so there is at most one view per quadrant; this is the set that
        /// EnableNativeViews hides and shows.
        /// </summary>
        private Dictionary<DocumentTabItem.ViewPos, FrameworkElement> views = new Dictionary<DocumentTabItem.ViewPos, FrameworkElement>();
        /// <summary>
        /// True while the live views are shown; false while overlayImage stands in for them.
        /// </summary>
        private bool isEnableNativeViews = true;

        #endregion Native ControlHost of Panel.

        #region virtual split of multi docviews

        public void ShowRowSplitter(bool isShow)
        {
            // A no-op when already in the requested state, so SplitStateChanged fires only on a
            // real change.
            if (this.IsRowSplitted == isShow)
                return;
            if (rowSplitter != null)
            {
                if (isShow)
                {
                    // The cross splitter appears only if the column split is already active, so
                    // that both splitters are visible.
                    rowSplitter.Visibility = Visibility.Visible;
                    if (this.IsColumnSplitted)
                    {
                        this.crossSplitter.Visibility = Visibility.Visible;
                    }
                }
                else
                {
                    // Removing the row split also hides the cross splitter and sets the top row to
                    // 0*, giving the bottom row the full height; the bottom row's own height is
                    // left unchanged.
                    rowSplitter.Visibility = Visibility.Hidden;
                    crossSplitter.Visibility = Visibility.Hidden;
                    topRowDefinition.Height = new GridLength(0, GridUnitType.Star);
                }
                if (this.SplitStateChanged != null)
                {
                    // The true argument marks this as the row split; ShowColumnSplitter passes
                    // false.
                    this.SplitStateChanged(this, true);
                }
            }
        }

        public void ShowColumnSplitter(bool isShow)
        {
            // A no-op when already in the requested state, so SplitStateChanged fires only on a
            // real change.
            if (this.IsColumnSplitted == isShow)
                return;
            if (columnSplitter != null)
            {
                if (isShow)
                {
                    columnSplitter.Visibility = Visibility.Visible;
                    if (this.IsRowSplitted)
                    {
                        this.crossSplitter.Visibility = Visibility.Visible;
                    }
                }
                else
                {
                    // Removing the column split hides the cross splitter and sets the right column
                    // to 0*, so the left column takes the freed width.
                    columnSplitter.Visibility = Visibility.Hidden;
                    crossSplitter.Visibility = Visibility.Hidden;
                    rightColumnDefinition.Width = new GridLength(0, GridUnitType.Star);
                }
                if (this.SplitStateChanged != null)
                {
                    this.SplitStateChanged(this, false);
                }
            }
        }
        #endregion virtual split of multi docviews
    }
}
