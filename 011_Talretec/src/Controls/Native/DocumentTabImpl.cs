/*
 * Provides a WPF tab control for document tabs with a scrollable tab strip and its navigation
 * buttons, a go-to list of all tabs, two horizontal and two vertical scrollbars, and row and
 * column splitters that divide the selected tab's content into up to four panes. OnApplyTemplate
 * looks up the named template parts, wires their events and then re-applies the visibility
 * settings stored before the template existed. Most part handlers re-raise a public event, so
 * outside code does the actual scrolling, menu and page work. Split positions are stored on each
 * tab item and copied to and from the template's row and column definitions by SyncSplitInfo when
 * the selection changes or a splitter drag ends. Dragging a tab installs a low-level mouse hook,
 * disables drops on the other frames, tracks an insertion index in OnDragOver and moves the item
 * in OnDrop, and EndDrag restores the saved drop state afterwards.
 */
namespace Talretec.Controls.Native
{
    #region using
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Automation.Peers;
    using System.Windows.Data;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;
    using Talretec.Controls.Widgets;
    using Talretec.Util;
    using Timer = System.Timers.Timer;
    using Point = System.Windows.Point;
    using Button = System.Windows.Controls.Button;
    using Talretec.Controls.Views;
    using Border = System.Windows.Controls.Border;
    using GridSplitter = System.Windows.Controls.GridSplitter;
    #endregion

    #region TabCtlNative
    /// <summary>
    /// Impl
    /// </summary>
    [TemplatePart(Name = "PART_Add", Type = typeof(Button))]
    [TemplatePart(Name = "PART_Goto", Type = typeof(DocumentTabButtonImpl))]

    // tab area
    [TemplatePart(Name = "PART_First", Type = typeof(DocumentTabButtonImpl))]
    [TemplatePart(Name = "PART_Left", Type = typeof(DocumentTabButtonImpl))]
    [TemplatePart(Name = "PART_Right", Type = typeof(DocumentTabButtonImpl))]
    [TemplatePart(Name = "PART_Last", Type = typeof(DocumentTabButtonImpl))]

    // top page
    [TemplatePart(Name = "PART_Menu1", Type = typeof(DocumentTabButtonImpl))]
    [TemplatePart(Name = "PART_Up1", Type = typeof(DocumentTabButtonImpl))]
    [TemplatePart(Name = "PART_Down1", Type = typeof(DocumentTabButtonImpl))]

    // bottom page
    [TemplatePart(Name = "PART_Menu2", Type = typeof(DocumentTabButtonImpl))]
    [TemplatePart(Name = "PART_Up2", Type = typeof(DocumentTabButtonImpl))]
    [TemplatePart(Name = "PART_Down2", Type = typeof(DocumentTabButtonImpl))]

    // scrollbar
    [TemplatePart(Name = "PART_HorizScrollBar1", Type = typeof(ScrollBarImpl))]
    [TemplatePart(Name = "PART_HorizScrollBar2", Type = typeof(ScrollBarImpl))]
    [TemplatePart(Name = "PART_VertScrollBar1", Type = typeof(ScrollBarImpl))]
    [TemplatePart(Name = "PART_VertScrollBar2", Type = typeof(ScrollBarImpl))]

    [TemplatePart(Name = "PART_TabScroll", Type = typeof(ScrollViewer))]
    public sealed class DocumentTabImpl : TabControl, IDisposable, IEventLocker, Views.INativeHostedView
    {
        /// <summary>
        /// Reference size for the split fractions, for clamping the preview lines and for the width
        /// left over to the tab strip in UpdateTabScrollWidth.
        /// </summary>
        private Grid partContentGrid = null;
        /// <summary>
        /// Holds the tab navigation buttons; its width is subtracted from the tab strip width, and
        /// it is collapsed together with the strip when the tab area is hidden.
        /// </summary>
        private Border partNaviButtonBorder = null;
        private Button partAdd = null;
        /// <summary>
        /// Not the PART_Goto element itself: a widget button created in OnApplyTemplate whose
        /// native element is added as an item of the PART_Goto menu, and whose submenu lists every
        /// tab.
        /// </summary>
        private Talretec.Controls.Widgets.Button partGoto = null;
        private DocumentTabButtonImpl partFirst = null;
        private DocumentTabButtonImpl partLeft = null;
        private DocumentTabButtonImpl partRight = null;
        private DocumentTabButtonImpl partLast = null;
        private DocumentTabButtonImpl partMenu1 = null;
        private DocumentTabButtonImpl partPageUp1 = null;
        private DocumentTabButtonImpl partPageDown1 = null;
        private DocumentTabButtonImpl partMenu2 = null;
        private DocumentTabButtonImpl partPageUp2 = null;
        private DocumentTabButtonImpl partPageDown2 = null;
        /// <summary>
        /// Collapsed or shown as a whole by ShowVertScrollBar, which hides both vertical scrollbars
        /// at once.
        /// </summary>
        private Grid partVertScrollBarArea = null;
        /// <summary>
        /// The first horizontal scrollbar belongs to the left pane column and the second to the
        /// right one; GetHorizScrollBar(1) returns the second, and any other index returns the
        /// first.
        /// </summary>
        private ScrollBarImpl partHorizScrollBar1 = null;
        private ScrollBarImpl partHorizScrollBar2 = null;
        /// <summary>
        /// The first vertical scrollbar belongs to the top pane row and the second to the bottom
        /// one, matching GetVertScrollBar.
        /// </summary>
        private ScrollBarImpl partVertScrollBar1 = null;
        private ScrollBarImpl partVertScrollBar2 = null;
        /// <summary>
        /// Hosts the tab headers; its HorizontalOffset drives the enabled state of the navigation
        /// buttons and all tab-by-tab scrolling.
        /// </summary>
        private ScrollViewer partTabScroll = null;
        /// <summary>
        /// Element the drag feedback adorner is attached to.
        /// </summary>
        private StackPanel partTabHolderOutPanel = null;
        /// <summary>
        /// Height of the tab panel row: set to Auto when the tab area or the horizontal scrollbar
        /// is shown, and to 0 pixels when both are hidden.
        /// </summary>
        private RowDefinition partTabPanel_RowDef = null;
        /// <summary>
        /// Star heights of the top and bottom pane rows; they mirror the selected item's
        /// TopRowGridLength and BottomRowGridLength through SyncSplitInfo.
        /// </summary>
        private RowDefinition partVertScrollBar1_RowDef = null;
        private RowDefinition partVertScrollBar2_RowDef = null;
        /// <summary>
        /// Star widths of the left and right pane columns; they mirror the selected item's
        /// LeftColumnGridLength and RightColumnGridLength through SyncSplitInfo.
        /// </summary>
        private ColumnDefinition partHorizScrollBar1_ColDef = null;
        private ColumnDefinition partHorizScrollBar2_ColDef = null;
        /// <summary>
        /// The tab area and the scrollbar area share the bottom strip; their last non-zero widths
        /// are cached in tabAreaWidth and tabAreaScrollBarWidth so hiding and showing one of them
        /// restores the earlier proportion.
        /// </summary>
        private ColumnDefinition partTabArea_ColDef = null;
        private ColumnDefinition partTabAreaScrollBar_ColDef = null;
        /// <summary>
        /// Row and column splitters of the template; both share Splitter_Dragging for the preview
        /// line and have their own DragCompleted and double-click handlers.
        /// </summary>
        private GridSplitter partRowSplitter = null;
        private GridSplitter partColumnSplitter = null;
        private GridSplitter partTabAreaSplitter = null;
        /// <summary>
        /// Lines shown while a splitter is dragged; they are moved only through their render
        /// transforms, so dragging never changes layout until the drag completes.
        /// </summary>
        private Border partRowSplitPreviewLine = null;
		private Border partColumnSplitPreviewLine = null;
        /// <summary>
        /// Created at construction and assigned as RenderTransform in OnApplyTemplate. The row line
        /// moves down from the top in Y, and the column line moves left from the right edge in
        /// negative X.
        /// </summary>
        private TranslateTransform rowSplitPreviewLineTT = new TranslateTransform();
        private TranslateTransform colSplitPreviewLineTT = new TranslateTransform();


        /// <summary>
        /// Registered with a default of true.
        /// </summary>
        public static readonly DependencyProperty EnableTopBottomDocMenuProperty =
            DependencyProperty.Register("EnableTopBottomDocMenu", typeof(bool), typeof(DocumentTabImpl), new PropertyMetadata(true));

        public static readonly DependencyProperty EnablePageScrollProperty =
            DependencyProperty.Register("EnablePageScroll", typeof(bool), typeof(DocumentTabImpl), new PropertyMetadata(true));

        
        /// <summary>
        /// Supplies images, strings, paths, shortcuts and the frame site used throughout; set to
        /// null on dispose.
        /// </summary>
        private Engine Engine { get; set; }

        /// <summary>
        /// Null when nothing is selected or when the selected item is not a DocumentTabItemImpl;
        /// SplitRow, SplitColumn and EnableNativeViews read it without a null check, so they need a
        /// selected tab item.
        /// </summary>
        private DocumentTabItemImpl CurrentTabItem
        {
            get
            {
                if (this.SelectedItem is DocumentTabItemImpl)
                {
                    return this.SelectedItem as DocumentTabItemImpl;
                }
                return null;
            }
        }

        public bool EnableTopBottomDocMenu
        {
            get { return (bool)GetValue(EnableTopBottomDocMenuProperty); }
            set { SetValue(EnableTopBottomDocMenuProperty, (bool)value); }
        }

        public bool EnablePageScroll
        {
            get { return (bool)GetValue(EnablePageScrollProperty); }
            set { SetValue(EnablePageScrollProperty, (bool)value); }
        }

        /// <summary>
        /// Null means the value has never been set: the getter then reports true, and
        /// OnApplyTemplate re-applies the value only when one was set.
        /// </summary>
        private bool? enableTabArea = null;

        /// <summary>
        /// Before the template is applied, ShowTabArea returns early because the column definitions
        /// are still null; OnApplyTemplate applies the stored value later. Because the getter never
        /// returns null, comparisons such as EnableTabArea == true act like a plain bool check.
        /// </summary>
        public bool? EnableTabArea
        {
            get
            {
                if (enableTabArea.HasValue)
                    return enableTabArea;
                return true;
            }
            set
            {
                enableTabArea = value;
                if (enableTabArea.HasValue)
                    ShowTabArea(enableTabArea.Value);
            }
        }

        /// <summary>
        /// The setter stores the value and applies it at once; OnApplyTemplate applies it again, so
        /// a value set before the template exists still takes effect.
        /// </summary>
        private bool visibleHorizScrollBar = true;
        public bool VisibleHorizScrollBar
        {
            get
            {
                return visibleHorizScrollBar;
            }
            set
            {
                visibleHorizScrollBar = value;
                ShowHorizScrollBar(value);
            }
        }

        /// <summary>
        /// Same pattern as VisibleHorizScrollBar: stored, applied at once if the template exists,
        /// and applied again by OnApplyTemplate.
        /// </summary>
        private bool visibleVertScrollBar = true;
        public bool VisibleVertScrollBar
        {
            get
            {
                return visibleVertScrollBar;
            }
            set
            {
                visibleVertScrollBar = value;
                ShowVertScrollBar(value);
            }
        }

        /// <summary>
        /// Created on first use; opened beside a vertical scrollbar's track while the left button
        /// is down on that scrollbar, and closed on release.
        /// </summary>
        private ToolTip scrollToolTip;
        public ToolTip ScrollToolTip
        {
            get
            {
                if (scrollToolTip == null)
                    scrollToolTip = new ToolTip();
                return scrollToolTip;
            }
        }

        /// <summary>
        /// Before the template is applied, the popup is kept in partMenu1Popup and handed to the
        /// button by OnApplyTemplate; afterwards reads and writes go straight to the button's
        /// Popup.
        /// </summary>
        private Talretec.Controls.Views.ContextMenu partMenu1Popup = null;
        public Talretec.Controls.Views.ContextMenu PartMenu1
        {
            get
            {
                if (partMenu1 != null)
                    return partMenu1.Popup;
                return partMenu1Popup;
            }
            set
            {
                if (partMenu1 != null)
                    partMenu1.Popup = value;
                else
                    partMenu1Popup = value;
            }
        }

        /// <summary>
        /// Same hand-over as PartMenu1, for the bottom menu button.
        /// </summary>
        private Talretec.Controls.Views.ContextMenu partMenu2Popup = null;
        public Talretec.Controls.Views.ContextMenu PartMenu2
        {
            get
            {
                if (partMenu2 != null)
                    return partMenu2.Popup;
                return partMenu2Popup;
            }
            set
            {
                if (partMenu2 != null)
                    partMenu2.Popup = value;
                else
                    partMenu2Popup = value;
            }
        }

        /// <summary>
        /// Written into TabDragData when a drag starts; OnDragOver and OnDrop accept a tab only
        /// when the data's SourceFrameId equals this value, so tabs are reordered only within the
        /// same frame.
        /// </summary>
        public string OwnerFrameId { get; set; }

        /// <summary>
        /// Set at the end of OnApplyTemplate; the selection handler syncs split info only after
        /// that, because the row and column definitions are null before.
        /// </summary>
        private bool IsApplyTemplated = false;

        static DocumentTabImpl()
        {
            // Makes the control take its default style, and with it the PART_ template, from the
            // style keyed by this type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DocumentTabImpl), new FrameworkPropertyMetadata(typeof(DocumentTabImpl)));
        }

        #region constructor
        /// <summary>
        /// The drag scrolling timer and the SelectionChanged handler are set up here, before the
        /// template exists, so both work as soon as items are added.
        /// </summary>
        public DocumentTabImpl(Engine engine)
        {
            this.Engine = engine;

            // With a 300 ms interval and an Elapsed handler that only stops it, the timer stays
            // Enabled for 300 ms after each Start; OnDragOver uses this to auto-scroll by at most
            // one tab per 300 ms. Elapsed runs on a thread-pool thread.
            dragScrollingTimer = new Timer(300);
            dragScrollingTimer.Elapsed += new System.Timers.ElapsedEventHandler(dragScrollingTimer_Elapsed);

            this.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(DocumentTabImpl_SelectionChanged);
        }
        #endregion constructor

        #region destructor
        /// <summary>
        /// Passes false, so the finalizer performs none of the cleanup and only sets the disposed
        /// flag.
        /// </summary>
        ~DocumentTabImpl()
        {
            Dispose(false);
        }
        #endregion ~

        private bool disposed = false;
        /// <summary>
        /// Runs the full cleanup and suppresses the finalizer, whose Dispose(false) would do
        /// nothing more.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// A second call returns at the disposed check. Handlers are detached first, because
        /// UnregisterEvent needs the part fields that are nulled later in this method.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                UnregisterEvent();

                this.Engine = null;
                partContentGrid = null;
                partNaviButtonBorder = null;
                partAdd = null;
                partVertScrollBarArea = null;
                partTabScroll = null;
                partTabHolderOutPanel = null;
                partTabPanel_RowDef = null;
                partVertScrollBar1_RowDef = null;
                partVertScrollBar2_RowDef = null;
                partHorizScrollBar1_ColDef = null;
                partHorizScrollBar2_ColDef = null;
                partTabArea_ColDef = null;
                partTabAreaScrollBar_ColDef = null;
                partRowSplitter = null;
                partColumnSplitter = null;
                partTabAreaSplitter = null;
                partRowSplitPreviewLine = null;
                partColumnSplitPreviewLine = null;
                rowSplitPreviewLineTT = null;
                colSplitPreviewLineTT = null;
                partMenu1Popup = null;
                partMenu2Popup = null;
                OwnerFrameId = null;

                // The cursor was loaded from a file on first use and holds a native handle, so it
                // is disposed rather than only dropped.
                if (moveDocCursor != null)
                {
                    moveDocCursor.Dispose();
                    moveDocCursor = null;
                }

                if (dragScrollingTimer != null)
                {
                    dragScrollingTimer.Dispose();
                    dragScrollingTimer = null;
                }

                frameAllowDropBackup = null;

                // Clears the VerticalOffset binding to a scrollbar's repeat button that
                // IsOpenScrollToolTip sets, so the tooltip no longer refers to the scrollbar.
                if (scrollToolTip != null)
                {
                    BindingOperations.ClearAllBindings(scrollToolTip);
                    scrollToolTip = null;
                }

                if (dragFeedbackAdorner != null)
                {
                    dragFeedbackAdorner.Dispose();
                    dragFeedbackAdorner = null;
                }

                // The widget buttons and scrollbars are disposed one by one, after their handlers
                // were detached in UnregisterEvent.
                if (partGoto != null)
                {
                    partGoto.Dispose();
                    partGoto = null;
                }

                if (partFirst != null)
                {
                    partFirst.Dispose();
                    partFirst = null;
                }

                if (partLeft != null)
                {
                    partLeft.Dispose();
                    partLeft = null;
                }

                if (partRight != null)
                {
                    partRight.Dispose();
                    partRight = null;
                }

                if (partLast != null)
                {
                    partLast.Dispose();
                    partLast = null;
                }

                if (partMenu1 != null)
                {
                    partMenu1.Dispose();
                    partMenu1 = null;
                }

                if (partPageUp1 != null)
                {
                    partPageUp1.Dispose();
                    partPageUp1 = null;
                }

                if (partPageDown1 != null)
                {
                    partPageDown1.Dispose();
                    partPageDown1 = null;
                }

                if (partMenu2 != null)
                {
                    partMenu2.Dispose();
                    partMenu2 = null;
                }

                if (partPageUp2 != null)
                {
                    partPageUp2.Dispose();
                    partPageUp2 = null;
                }

                if (partPageDown2 != null)
                {
                    partPageDown2.Dispose();
                    partPageDown2 = null;
                }

                if (partVertScrollBar1 != null)
                {
                    partVertScrollBar1.Dispose();
                    partVertScrollBar1 = null;
                }

                if (partVertScrollBar2 != null)
                {
                    partVertScrollBar2.Dispose();
                    partVertScrollBar2 = null;
                }

                if (partHorizScrollBar1 != null)
                {
                    partHorizScrollBar1.Dispose();
                    partHorizScrollBar1 = null;
                }

                if (partHorizScrollBar2 != null)
                {
                    partHorizScrollBar2.Dispose();
                    partHorizScrollBar2 = null;
                }

                // A drag can end without a left-button-up reaching MouseHookProc or a drop
                // reaching OnDrop; this removes a hook left installed in that case.
                if (mouseHookId != IntPtr.Zero)
                {
                    SetUnHook();
                }
            }

            // Set on both paths, so even after the finalizer's call a later Dispose does nothing.
            disposed = true;
        }

        #region Event Dispose
        /// <summary>
        /// Each removal builds a new delegate for the same method and instance; delegate equality
        /// compares target and method, so this detaches the handler added in OnApplyTemplate or the
        /// constructor.
        /// </summary>
        private void UnregisterEvent()
        {
            this.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(DocumentTabImpl_SelectionChanged);

            if (dragScrollingTimer != null) 
                dragScrollingTimer.Elapsed -= new System.Timers.ElapsedEventHandler(dragScrollingTimer_Elapsed);

            // Each part is checked for null because the template may not have been applied, or may
            // lack the part, when Dispose runs.
            if (partTabScroll != null)
                partTabScroll.ScrollChanged -= new System.Windows.Controls.ScrollChangedEventHandler(partTabScroll_ScrollChanged);

            if (partHorizScrollBar1 != null)
            {
                partHorizScrollBar1.NextButtonClicked -= new System.EventHandler(partHorizScrollBar1_NextButtonClicked);
                partHorizScrollBar1.Scroll -= new System.Windows.Controls.Primitives.ScrollEventHandler(partHorizScrollBar1_Scroll);
                partHorizScrollBar1.SizeChanged -= new System.Windows.SizeChangedEventHandler(partHorizScrollBar1_SizeChanged);
            }

            if (partHorizScrollBar2 != null)
            {
                partHorizScrollBar2.NextButtonClicked -= new System.EventHandler(partHorizScrollBar2_NextButtonClicked);
                partHorizScrollBar2.Scroll -= new System.Windows.Controls.Primitives.ScrollEventHandler(partHorizScrollBar2_Scroll);
                partHorizScrollBar2.SizeChanged -= new System.Windows.SizeChangedEventHandler(partHorizScrollBar2_SizeChanged);
            }

            if (partVertScrollBar1 != null)
            {
                partVertScrollBar1.NextButtonClicked -= new System.EventHandler(partVertScrollBar1_NextButtonClicked);
                partVertScrollBar1.Scroll -= new System.Windows.Controls.Primitives.ScrollEventHandler(partVertScrollBar1_Scroll);
                partVertScrollBar1.PreviewMouseLeftButtonDown -= new System.Windows.Input.MouseButtonEventHandler(partVertScrollBar1_PreviewMouseLeftButtonDown);
                partVertScrollBar1.PreviewMouseLeftButtonUp -= new System.Windows.Input.MouseButtonEventHandler(partVertScrollBar1_PreviewMouseLeftButtonUp);
            }

            if (partVertScrollBar2 != null)
            {
                partVertScrollBar2.NextButtonClicked -= new System.EventHandler(partVertScrollBar2_NextButtonClicked);
                partVertScrollBar2.Scroll -= new System.Windows.Controls.Primitives.ScrollEventHandler(partVertScrollBar2_Scroll);
                partVertScrollBar2.PreviewMouseLeftButtonDown -= new System.Windows.Input.MouseButtonEventHandler(partVertScrollBar2_PreviewMouseLeftButtonDown);
                partVertScrollBar2.PreviewMouseLeftButtonUp -= new System.Windows.Input.MouseButtonEventHandler(partVertScrollBar2_PreviewMouseLeftButtonUp);
            }

            if (partRowSplitter != null)
            {
                partRowSplitter.DragDelta -= new System.Windows.Controls.Primitives.DragDeltaEventHandler(Splitter_Dragging);
                partRowSplitter.DragCompleted -= new System.Windows.Controls.Primitives.DragCompletedEventHandler(RowSplitter_DragCompleted);
                partRowSplitter.MouseDoubleClick -= new System.Windows.Input.MouseButtonEventHandler(partRowSplitter_MouseDoubleClick);
            }

            if (partColumnSplitter != null)
            {
                partColumnSplitter.DragDelta -= new System.Windows.Controls.Primitives.DragDeltaEventHandler(Splitter_Dragging);
                partColumnSplitter.DragCompleted -= new System.Windows.Controls.Primitives.DragCompletedEventHandler(ColSplitter_DragCompleted);
                partColumnSplitter.MouseDoubleClick -= new System.Windows.Input.MouseButtonEventHandler(partColumnSplitter_MouseDoubleClick);
            }

            if (partGoto != null)
            {
                partGoto.SubmenuOpened -= new System.Windows.RoutedEventHandler(partGoto_SubmenuOpened);
                partGoto.SubmenuClosed -= new System.Windows.RoutedEventHandler(partGoto_SubmenuClosed);
            }

            if (partAdd != null)
            {
                partAdd.Click -= new System.Windows.RoutedEventHandler(partAdd_Click);
            }

            if (partFirst != null)
            {
                partFirst.Click -= new System.Windows.RoutedEventHandler(partFirst_Click);
            }

            if (partLeft != null)
            {
                partLeft.Click -= new System.Windows.RoutedEventHandler(partLeft_Click);
            }

            if (partRight != null)
            {
                partRight.Click -= new System.Windows.RoutedEventHandler(partRight_Click);
            }

            if (partLast != null)
            {
                partLast.Click -= new System.Windows.RoutedEventHandler(partLast_Click);
            }

            // The bottom menu button is detached from PreviewMouseLeftButtonDown rather than
            // Click, matching how OnApplyTemplate wires it.
            if (partMenu1 != null)
            {
                partMenu1.Click -= new System.Windows.RoutedEventHandler(partMenu1_Click);
            }

            if (partPageUp1 != null)
            {
                partPageUp1.Click -= new System.Windows.RoutedEventHandler(partPageUp1_Click);
            }

            if (partPageDown1 != null)
            {
                partPageDown1.Click -= new System.Windows.RoutedEventHandler(partPageDown1_Click);
            }

            if (partMenu2 != null)
            {
                partMenu2.PreviewMouseLeftButtonDown -= new System.Windows.Input.MouseButtonEventHandler(partMenu2_PreviewMouseLeftButtonDown);
            }

            if (partPageUp2 != null)
            {
                partPageUp2.Click -= new System.Windows.RoutedEventHandler(partPageUp2_Click);
            }

            if (partPageDown2 != null)
            {
                partPageDown2.Click -= new System.Windows.RoutedEventHandler(partPageDown2_Click);
            }

            ExtensionMethods.Dispose(Adding);
			ExtensionMethods.Dispose(TabOrderChanged);
			ExtensionMethods.Dispose(HorzScrollbar1NextButtonDown);
			ExtensionMethods.Dispose(HorzScrollbar2NextButtonDown);
			ExtensionMethods.Dispose(VertScrollbar1NextButtonDown);
			ExtensionMethods.Dispose(VertScrollbar2NextButtonDown);
			ExtensionMethods.Dispose(HorzScrollbar1Scrolling);
			ExtensionMethods.Dispose(HorzScrollbar2Scrolling);
			ExtensionMethods.Dispose(VertScrollbar1Scrolling);
			ExtensionMethods.Dispose(VertScrollbar2Scrolling);
			ExtensionMethods.Dispose(VertScrollbar1MouseLeftButtonDown);
			ExtensionMethods.Dispose(VertScrollbar2MouseLeftButtonDown);
            ExtensionMethods.Dispose(DocumentMenu);
			ExtensionMethods.Dispose(TabDoubleClicked);
			ExtensionMethods.Dispose(TopDocMenu);
			ExtensionMethods.Dispose(TopDocPageUp);
			ExtensionMethods.Dispose(TopDocPageDown);
			ExtensionMethods.Dispose(BottomDocMenu);
			ExtensionMethods.Dispose(BottomDocPageUp);
			ExtensionMethods.Dispose(BottomDocPageDown);
			ExtensionMethods.Dispose(RequestFocusedView);
			ExtensionMethods.Dispose(RowSpliterDragCompleted);
			ExtensionMethods.Dispose(ColSpliterDragCompleted);
        }
        #endregion Event Dispose

        /// <summary>
        /// Set by OnDrop around the remove and insert of the moved item; while true,
        /// DocumentTabImpl_SelectionChanged marks the selection event handled.
        /// </summary>
        public bool IsEventLock { get; set; }

        #region events

        #region OnApplyTemplate

        /// <summary>
        /// Finds and wires the template parts, builds the go-to menu, sets tooltips, and then
        /// applies the stored tab area and scrollbar visibility. The order matters because the
        /// visibility methods and SyncSplitInfo need the part fields filled in first.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // FindName returns null for a missing part and the casts throw for a part of another
            // type. PART_Menu1, PART_Menu2, the scrollbars, the splitters, the preview lines,
            // PART_Add and the tab navigation buttons are used below without a null check, so the
            // template must supply them.
            partContentGrid = (Grid)this.Template.FindName("PART_ContentGrid", this);
            partNaviButtonBorder = (Border)this.Template.FindName("PART_NaviButtonBorder", this);

            partTabScroll = (ScrollViewer)this.Template.FindName("PART_TabScroll", this);

            if (partTabScroll != null)
                partTabScroll.ScrollChanged += new ScrollChangedEventHandler(partTabScroll_ScrollChanged);

            // The adorner is created only when an adorner layer exists above the tab panel; the
            // drag code then uses it to show where a dropped tab will go.
            partTabHolderOutPanel = this.Template.FindName("PART_TabHolderOutPanel", this) as StackPanel;
            if (partTabHolderOutPanel != null)
            {
                AdornerLayer al = AdornerLayer.GetAdornerLayer(partTabHolderOutPanel);
                if (al != null)
                {
                    dragFeedbackAdorner = new TabDragFeedbackAdorner(Engine, partTabHolderOutPanel);
                    al.Add(dragFeedbackAdorner);
                }
            }

            partAdd = (Button)this.Template.FindName("PART_Add", this);

            // PART_Goto is looked up as a ButtonMenuImpl; the widget button is created, its
            // submenu events are wired, and its native element is added as a menu item before the
            // submenu is filled from the current items.
            var gotoOuter = (ButtonMenuImpl)this.Template.FindName("PART_Goto", this);
            if (gotoOuter != null)
            {
                partGoto = Talretec.Controls.Widgets.Button.Create(Engine);
                partGoto.ContainerType = ContainerType.DocumentTab;
                partGoto.Image = Engine.ImageManager.GetImage("sheet_all_h");
                partGoto.SubmenuOpened += new RoutedEventHandler(partGoto_SubmenuOpened);
                partGoto.SubmenuClosed += new RoutedEventHandler(partGoto_SubmenuClosed);
                var b = partGoto.GetNativeImpl();
                gotoOuter.Items.Add(b);
                // Builds the list once from the current tabs; partGoto_SubmenuOpened rebuilds it
                // each time the menu opens, so later tab changes are picked up.
                MakeGotoSubMenu();
            }

            partFirst = (DocumentTabButtonImpl)this.Template.FindName("PART_First", this);
            partLeft = (DocumentTabButtonImpl)this.Template.FindName("PART_Left", this);
            partRight = (DocumentTabButtonImpl)this.Template.FindName("PART_Right", this);
            partLast = (DocumentTabButtonImpl)this.Template.FindName("PART_Last", this);

            partMenu1 = (DocumentTabButtonImpl)this.Template.FindName("PART_Menu1", this);
            // Hands over a popup that was assigned through PartMenu1 before the template existed.
            partMenu1.Popup = partMenu1Popup;
            partPageUp1 = (DocumentTabButtonImpl)this.Template.FindName("PART_PageUp1", this);
            partPageDown1 = (DocumentTabButtonImpl)this.Template.FindName("PART_PageDown1", this);

            partMenu2 = (DocumentTabButtonImpl)this.Template.FindName("PART_Menu2", this);
            partMenu2.Popup = partMenu2Popup;
            partPageUp2 = (DocumentTabButtonImpl)this.Template.FindName("PART_PageUp2", this);
            partPageDown2 = (DocumentTabButtonImpl)this.Template.FindName("PART_PageDown2", this);

            partVertScrollBarArea = (Grid)this.Template.FindName("PART_VertScrollBarArea", this);
            partHorizScrollBar1 = (ScrollBarImpl)this.Template.FindName("PART_HorizScrollBar1", this);
            if (partHorizScrollBar1 != null)
            {
                partHorizScrollBar1.NextButtonClicked += new EventHandler(partHorizScrollBar1_NextButtonClicked);
            }

            partHorizScrollBar2 = (ScrollBarImpl)this.Template.FindName("PART_HorizScrollBar2", this);
            if (partHorizScrollBar2 != null)
            {
                partHorizScrollBar2.NextButtonClicked += new EventHandler(partHorizScrollBar2_NextButtonClicked);
            }

            partVertScrollBar1 = (ScrollBarImpl)this.Template.FindName("PART_VertScrollBar1", this);
            if (partVertScrollBar1 != null)
            {
                partVertScrollBar1.NextButtonClicked += new EventHandler(partVertScrollBar1_NextButtonClicked);
            }

            partVertScrollBar2 = (ScrollBarImpl)this.Template.FindName("PART_VertScrollBar2", this);
            if (partVertScrollBar2 != null)
            {
                partVertScrollBar2.NextButtonClicked += new EventHandler(partVertScrollBar2_NextButtonClicked);
            }

            partRowSplitter = (GridSplitter)this.Template.FindName("PART_RowSplitter", this);
            partColumnSplitter = (GridSplitter)this.Template.FindName("PART_ColumnSplitter", this);
            partTabAreaSplitter = (GridSplitter)this.Template.FindName("PART_TabAreaSplitter", this);
            partTabPanel_RowDef = (RowDefinition)this.Template.FindName("PART_TabPanel_RowDef", this);
            partVertScrollBar1_RowDef = (RowDefinition)this.Template.FindName("PART_VertScrollBar1_RowDef", this);
            partVertScrollBar2_RowDef = (RowDefinition)this.Template.FindName("PART_VertScrollBar2_RowDef", this);
            partHorizScrollBar1_ColDef = (ColumnDefinition)this.Template.FindName("PART_HorizScrollBar1_ColDef", this);
            partHorizScrollBar2_ColDef = (ColumnDefinition)this.Template.FindName("PART_HorizScrollBar2_ColDef", this);
            partTabArea_ColDef = (ColumnDefinition)this.Template.FindName("PART_TabArea_ColDef", this);
            partTabAreaScrollBar_ColDef = (ColumnDefinition)this.Template.FindName("PART_TabArea_ScrollBar_ColDef", this);
            partRowSplitPreviewLine = (Border)this.Template.FindName("PART_RowSplitPreviewLine", this);
            partColumnSplitPreviewLine = (Border)this.Template.FindName("PART_ColumnSplitPreviewLine", this);

            // Attaches the translate transforms that ShowPreviewLine moves during splitter drags.
            partRowSplitPreviewLine.RenderTransform = rowSplitPreviewLineTT;
            partColumnSplitPreviewLine.RenderTransform = colSplitPreviewLineTT;

            partHorizScrollBar1.Scroll += new ScrollEventHandler(partHorizScrollBar1_Scroll);
            partHorizScrollBar2.Scroll += new ScrollEventHandler(partHorizScrollBar2_Scroll);
            partVertScrollBar1.Scroll += new ScrollEventHandler(partVertScrollBar1_Scroll);
            partVertScrollBar2.Scroll += new ScrollEventHandler(partVertScrollBar2_Scroll);

            partVertScrollBar1.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(partVertScrollBar1_PreviewMouseLeftButtonDown);
            partVertScrollBar1.PreviewMouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(partVertScrollBar1_PreviewMouseLeftButtonUp);

            partVertScrollBar2.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(partVertScrollBar2_PreviewMouseLeftButtonDown);
            partVertScrollBar2.PreviewMouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(partVertScrollBar2_PreviewMouseLeftButtonUp);

            partHorizScrollBar1.SizeChanged += new SizeChangedEventHandler(partHorizScrollBar1_SizeChanged);
            partHorizScrollBar2.SizeChanged += new SizeChangedEventHandler(partHorizScrollBar2_SizeChanged);

            partRowSplitter.DragDelta += new DragDeltaEventHandler(Splitter_Dragging);
            partRowSplitter.DragCompleted += new DragCompletedEventHandler(RowSplitter_DragCompleted);
            // Tooltip texts come from the string manager by resource key.
            partRowSplitter.ToolTip = Engine.StringManager.GetString("IDS_HorizonSplitter");
            partRowSplitter.MouseDoubleClick += new MouseButtonEventHandler(partRowSplitter_MouseDoubleClick);

            partColumnSplitter.DragDelta += new DragDeltaEventHandler(Splitter_Dragging);
            partColumnSplitter.DragCompleted += new DragCompletedEventHandler(ColSplitter_DragCompleted);
            partColumnSplitter.ToolTip = Engine.StringManager.GetString("IDS_VerticalSplitter");
            partColumnSplitter.MouseDoubleClick += new MouseButtonEventHandler(partColumnSplitter_MouseDoubleClick);

            partAdd.Click += new RoutedEventHandler(partAdd_Click);
            
            // SetToolTip returns without effect unless PART_Add, the go-to button and all four tab
            // navigation buttons are present.
            SetToolTip();

            partFirst.Click += new RoutedEventHandler(partFirst_Click);
            partLeft.Click += new RoutedEventHandler(partLeft_Click);
            partRight.Click += new RoutedEventHandler(partRight_Click);
            partLast.Click += new RoutedEventHandler(partLast_Click);

            partMenu1.Click += new RoutedEventHandler(partMenu1_Click);
            partPageUp1.Click += new RoutedEventHandler(partPageUp1_Click);
            partPageDown1.Click += new RoutedEventHandler(partPageDown1_Click);

            partMenu2.ToolTip = Engine.StringManager.GetString("IDS_SelectViewIcon");
            // The bottom menu raises BottomDocMenu on mouse press through
            // PreviewMouseLeftButtonDown, not on Click as the top menu does.
            partMenu2.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(partMenu2_PreviewMouseLeftButtonDown);
            partPageUp2.Click += new RoutedEventHandler(partPageUp2_Click);
            partPageDown2.Click += new RoutedEventHandler(partPageDown2_Click);

            // Re-applies settings made before the template existed; ShowTabAreaAndHorizScrollBar
            // still returns early until a tab item is selected.
            if (enableTabArea.HasValue)
                ShowTabArea(enableTabArea.Value);

            ShowHorizScrollBar(VisibleHorizScrollBar);
            ShowVertScrollBar(VisibleVertScrollBar);

            // From here on the selection handler may push split info into the template's row and
            // column definitions.
            IsApplyTemplated = true;
        }
        #endregion OnApplyTemplate

        /// <summary>
        /// Decides which keys reach the base TabControl. Ctrl+Tab and Ctrl+Shift+Tab pass through;
        /// Home, End and plain Tab are swallowed; any other key passes through. For example Home
        /// sets disableKeyDown to true, so base.OnKeyDown is skipped, while Ctrl+Tab matches the
        /// second branch first and is passed on.
        /// </summary>
        protected override void OnKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            var key = e.GetRealKey();

            bool disableKeyDown = false;

            if (KeyUtil.IsCtrlPressed && KeyUtil.IsShiftPressed && key == Key.Tab)
            {
                disableKeyDown = false;
            }
            else if (KeyUtil.IsCtrlPressed && key == Key.Tab)
            {
                disableKeyDown = false;
            }
            else if (key == Key.Home || key == Key.End || key == Key.Tab)
            {
                disableKeyDown = true;
            }

            // When EnableTabArea is false no key reaches the base class at all, including
            // Ctrl+Tab; the event is not marked handled here in any case.
            if (!disableKeyDown && EnableTabArea == true)
                base.OnKeyDown(e);
        }

        /// <summary>
        /// The base call raises SelectionChanged, so DocumentTabImpl_SelectionChanged runs and
        /// syncs the split layout before the strip scrolls the new tab into view.
        /// </summary>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            ScrollToSelectedTab();
        }

        /// <summary>
        /// Moves the splitter event subscriptions from the deselected items to the newly selected
        /// item, so splitter actions in the selected tab's content reach this control, and then
        /// copies that item's split layout into the template. Every removed item is cast to
        /// DocumentTabItemImpl in the loop.
        /// </summary>
        private void DocumentTabImpl_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (e.RemovedItems != null && e.RemovedItems.Count > 0)
            {
                foreach (DocumentTabItemImpl removedItem in e.RemovedItems)
                {
                    removedItem.RowSplitterDragCompleted -= CurrentTabItem_RowSplitterDragCompleted;
                    removedItem.ColSplitterDragCompleted -= CurrentTabItem_ColSplitterDragCompleted;
                    removedItem.RowSplitterDoubleClick -= CurrentTabItem_RowSplitterDoubleClick;
                    removedItem.ColumnSplitterDoubleClick -= CurrentTabItem_ColumnSplitterDoubleClick;
                    removedItem.CrossSplitterDragDelta -= CurrentTabItem_CrossSplitterDragDelta;
                    removedItem.CrossSplitterDragCompleted -= CurrentTabItem_CrossSplitterDragCompleted;
                    removedItem.CrossSplitterDoubleClicked -= CurrentTabItem_CrossSplitterDoubleClicked;
                }
            }

            if (CurrentTabItem != null)
            {
                CurrentTabItem.RowSplitterDragCompleted += new RoutedEventHandler(CurrentTabItem_RowSplitterDragCompleted);
                CurrentTabItem.ColSplitterDragCompleted += new RoutedEventHandler(CurrentTabItem_ColSplitterDragCompleted);
                CurrentTabItem.RowSplitterDoubleClick += new EventHandler<MouseButtonEventArgs>(CurrentTabItem_RowSplitterDoubleClick);
                CurrentTabItem.ColumnSplitterDoubleClick += new EventHandler<MouseButtonEventArgs>(CurrentTabItem_ColumnSplitterDoubleClick);
                CurrentTabItem.CrossSplitterDragDelta += new System.Windows.Controls.Primitives.DragDeltaEventHandler(CurrentTabItem_CrossSplitterDragDelta);
                CurrentTabItem.CrossSplitterDragCompleted += new System.Windows.Controls.Primitives.DragCompletedEventHandler(CurrentTabItem_CrossSplitterDragCompleted);
                CurrentTabItem.CrossSplitterDoubleClicked += new EventHandler(CurrentTabItem_CrossSplitterDoubleClicked);
                // Before the template is applied the row and column definitions are null, so the
                // split layout is synced later on.
                if (IsApplyTemplated)
                    SyncSplitInfo(false);
            }

            // During OnDrop's remove and insert, marking the event handled keeps the temporary
            // selection changes from being routed further up.
            if (IsEventLock)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Removes both splits: SplitRow(0) gives the whole height to the bottom row, and
        /// SplitColumn(1.0) gives the whole width to the left column.
        /// </summary>
        private void CurrentTabItem_CrossSplitterDoubleClicked(object sender, EventArgs e)
        {
            SplitRow(0);
            SplitColumn(1.0);
        }

        /// <summary>
        /// The cross splitter moves both preview lines at once; ShowPreviewLine checks
        /// CrossSplitterIsDragging to update both.
        /// </summary>
        private void CurrentTabItem_CrossSplitterDragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            ShowPreviewLine(true, e.HorizontalChange, e.VerticalChange);
        }

        /// <summary>
        /// Turns the preview line positions into split fractions. With content 600 high and a row
        /// line at Y 150, SplitRow gets 0.25. The column line X is negative from the right edge, so
        /// with width 800 and X -200 SplitColumn gets (800-200)/800 = 0.75 for the left pane.
        /// </summary>
        private void CurrentTabItem_CrossSplitterDragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            // Only hides the lines; the transforms keep their last positions, which are read
            // below.
            ShowPreviewLine(false);

            // A line within 20 units of either edge removes that split instead of leaving a sliver
            // of a pane.
            if (rowSplitPreviewLineTT.Y < 20 || rowSplitPreviewLineTT.Y + 20 > partContentGrid.ActualHeight)
            {
                SplitRow(0);
            }
            else
            {
                SplitRow(rowSplitPreviewLineTT.Y / partContentGrid.ActualHeight);
            }

            // SplitColumn(0) first gives the left column zero width, and SyncSplitInfo then turns
            // that into the unsplit 1* and 0* layout.
            if (Math.Abs(colSplitPreviewLineTT.X) < 20 || (Math.Abs(colSplitPreviewLineTT.X) + 20) > partContentGrid.ActualWidth)
            {
                SplitColumn(0);
            }
            else
            {
                SplitColumn((partContentGrid.ActualWidth - Math.Abs(colSplitPreviewLineTT.X)) / partContentGrid.ActualWidth);
            }
            SyncSplitInfo(false);
        }

        /// <summary>
        /// A double click on the item's row splitter removes the row split; with offset 0 the
        /// bottom row takes the whole height.
        /// </summary>
        private void CurrentTabItem_RowSplitterDoubleClick(object sender, MouseButtonEventArgs e)
        {
            SplitRow(0);
        }

        /// <summary>
        /// Offset 1.0 gives all width to the left column, removing the column split.
        /// </summary>
        private void CurrentTabItem_ColumnSplitterDoubleClick(object sender, MouseButtonEventArgs e)
        {
            SplitColumn(1.0);
        }

        /// <summary>
        /// The item has changed its own split lengths; passing false copies them into the template
        /// and back, so both stay in step.
        /// </summary>
        private void CurrentTabItem_RowSplitterDragCompleted(object sender, RoutedEventArgs e)
        {
            SyncSplitInfo(false);
        }

        private void CurrentTabItem_ColSplitterDragCompleted(object sender, RoutedEventArgs e)
        {
            SyncSplitInfo(false);
        }

        /// <summary>
        /// Shared by both template splitters; ShowPreviewLine uses each splitter's IsDragging to
        /// find out which line to move.
        /// </summary>
        private void Splitter_Dragging(object sender, DragDeltaEventArgs e)
        {
            ShowPreviewLine(true, e.HorizontalChange, e.VerticalChange);
        }

        /// <summary>
        /// On a completed drag, the template's row heights as left by the splitter are copied into
        /// the tab item, and rows under 20 are folded back into an unsplit layout. The preview line
        /// is hidden and RowSpliterDragCompleted is raised even for a cancelled drag.
        /// </summary>
        private void RowSplitter_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            if (!e.Canceled)
            {
                SyncSplitInfo(true);
            }
            ShowPreviewLine(false);

            // calling Delegate
            if (RowSpliterDragCompleted != null)
            {
                RowSpliterDragCompleted(this, e);
            }
        }

        /// <summary>
        /// Same as RowSplitter_DragCompleted, for the column splitter and ColSpliterDragCompleted.
        /// </summary>
        private void ColSplitter_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            if (!e.Canceled)
            {
                SyncSplitInfo(true);
            }
            ShowPreviewLine(false);

            // calling Delegate
            if (ColSpliterDragCompleted != null)
            {
                ColSpliterDragCompleted(this, e);
            }
        }

        /// <summary>
        /// The scrollbar events are re-raised with this control as sender, so subscribers can tell
        /// the scrollbars apart only by the event they subscribed to.
        /// </summary>
        private void partVertScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            if (VertScrollbar1Scrolling != null)
            {
                VertScrollbar1Scrolling(this, e);
            }
        }

        private void partVertScrollBar2_Scroll(object sender, ScrollEventArgs e)
        {
            if (VertScrollbar2Scrolling != null)
            {
                VertScrollbar2Scrolling(this, e);
            }
        }

        private void partVertScrollBar1_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            IsOpenScrollToolTip(sender as ScrollBarImpl, false);
        }

        /// <summary>
        /// The public event is raised before the tooltip opens, so a subscriber can update the
        /// tooltip content for this press.
        /// </summary>
        private void partVertScrollBar1_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (this.VertScrollbar1MouseLeftButtonDown != null)
                this.VertScrollbar1MouseLeftButtonDown(this, e);

            IsOpenScrollToolTip(sender as ScrollBarImpl, true, e.GetPosition(sender as ScrollBarImpl).Y);
        }

        private void partVertScrollBar2_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            IsOpenScrollToolTip(sender as ScrollBarImpl, false);
        }

        private void partVertScrollBar2_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (this.VertScrollbar2MouseLeftButtonDown != null)
                this.VertScrollbar2MouseLeftButtonDown(this, e);

            IsOpenScrollToolTip(sender as ScrollBarImpl, true, e.GetPosition(sender as ScrollBarImpl).Y);
        }

        /// <summary>
        /// Places the tooltip to the left of the track and binds its VerticalOffset to the decrease
        /// repeat button's ActualHeight, which equals the distance from the track top to the thumb.
        /// When the thumb sits 120 units down, the tooltip is offset by 120 and follows the thumb
        /// while it is dragged.
        /// </summary>
        private void IsOpenScrollToolTip(ScrollBarImpl scroll, bool isOpen, double position = 0)
        {
            if (isOpen)
            {
                ScrollToolTip.PlacementTarget = scroll.Track;
                ScrollToolTip.Placement = PlacementMode.Left;

                var binding = new Binding();
                binding.Source = scroll.Track.DecreaseRepeatButton;
                binding.Path = new PropertyPath("ActualHeight");
                binding.Mode = BindingMode.OneWay;
                // The binding is set again on every press, so it follows whichever of the two
                // scrollbars was pressed last.
                ScrollToolTip.SetBinding(ToolTipService.VerticalOffsetProperty, binding);
                ScrollToolTip.IsOpen = true;
            }
            else
            {
                ScrollToolTip.IsOpen = false;
            }
        }

        private void partHorizScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            if (HorzScrollbar1Scrolling != null)
            {
                HorzScrollbar1Scrolling(this, e);
            }
        }

        private void partHorizScrollBar2_Scroll(object sender, ScrollEventArgs e)
        {
            if (HorzScrollbar2Scrolling != null)
            {
                HorzScrollbar2Scrolling(this, e);
            }
        }

        /// <summary>
        /// Subscribers to Adding create the new tab; the strip is then scrolled to its right end.
        /// </summary>
        private void partAdd_Click(object sender, RoutedEventArgs e)
        {
            OnAdding();
            if (partTabScroll != null)
                partTabScroll.ScrollToRightEnd();
        }

        /// <summary>
        /// Enables the navigation buttons according to the strip position. At offset 0, First and
        /// Left are disabled; with ScrollableWidth 300 and offset 300, Last and Right are disabled;
        /// when all tabs fit, ScrollableWidth and offset are both 0 and all four are disabled.
        /// </summary>
        private void partTabScroll_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (partTabScroll == null || partFirst == null || partLeft == null || partRight == null || partLast == null)
                return;

            if (partTabScroll.HorizontalOffset == 0)
            {
                partFirst.IsEnabled = false;
                partLeft.IsEnabled = false;
            }
            else
            {
                partFirst.IsEnabled = true;
                partLeft.IsEnabled = true;
            }

            if (partTabScroll.ScrollableWidth <= partTabScroll.HorizontalOffset)
            {
                partLast.IsEnabled = false;
                partRight.IsEnabled = false;
            }
            else
            {
                partLast.IsEnabled = true;
                partRight.IsEnabled = true;
            }
        }

        private void partFirst_Click(object sender, RoutedEventArgs e)
        {
            if (partTabScroll != null)
                partTabScroll.ScrollToLeftEnd();
        }

        /// <summary>
        /// Scrolls by whole tabs through ScrollToPrevTab rather than by a fixed pixel step.
        /// </summary>
        private void partLeft_Click(object sender, RoutedEventArgs e)
        {
            ScrollToPrevTab();
        }

        private void partRight_Click(object sender, RoutedEventArgs e)
        {
            ScrollToNextTab();
        }

        private void partLast_Click(object sender, RoutedEventArgs e)
        {
            if (partTabScroll != null)
                partTabScroll.ScrollToRightEnd();
        }

        /// <summary>
        /// The menu and page button handlers pass the clicked button on as sender, unlike the
        /// scrollbar handlers, which pass this control.
        /// </summary>
        private void partMenu1_Click(object sender, RoutedEventArgs e)
        {
            if (TopDocMenu != null)
                TopDocMenu(sender, e);
        }

        private void partPageUp1_Click(object sender, RoutedEventArgs e)
        {
            if (TopDocPageUp != null)
                TopDocPageUp(sender, e);
        }

        private void partPageDown1_Click(object sender, RoutedEventArgs e)
        {
            if (TopDocPageDown != null)
                TopDocPageDown(sender, e);
        }

        private void partMenu2_Click(object sender, RoutedEventArgs e)
        {
            if (BottomDocMenu != null)
                BottomDocMenu(sender, e);
        }

        /// <summary>
        /// Raised on the mouse press of the bottom menu button; the RoutedEventArgs parameter of
        /// BottomDocMenu receives the mouse event arguments.
        /// </summary>
        private void partMenu2_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (BottomDocMenu != null)
                BottomDocMenu(sender, e);
        }

        private void partPageUp2_Click(object sender, RoutedEventArgs e)
        {
            if (BottomDocPageUp != null)
                BottomDocPageUp(sender, e);
        }
        private void partPageDown2_Click(object sender, RoutedEventArgs e)
        {
            if (BottomDocPageDown != null)
                BottomDocPageDown(sender, e);
        }

        /// <summary>
        /// Raises Adding with null event arguments, so handlers must not read them.
        /// </summary>
        private void OnAdding()
        {
            if (Adding != null)
                Adding(this, null);
        }

        public event RoutedEventHandler Adding;
        /// <summary>
        /// Raised by OnDrop after a tab has been moved, with the drop's DragEventArgs.
        /// </summary>
        public event RoutedEventHandler TabOrderChanged;

        /// <summary>
        /// Raised with this control as sender when the matching scrollbar reports
        /// NextButtonClicked.
        /// </summary>
        public event EventHandler HorzScrollbar1NextButtonDown;
        public event EventHandler HorzScrollbar2NextButtonDown;
        public event EventHandler VertScrollbar1NextButtonDown;
        public event EventHandler VertScrollbar2NextButtonDown;
        public event EventHandler<ScrollEventArgs> HorzScrollbar1Scrolling;
        public event EventHandler<ScrollEventArgs> HorzScrollbar2Scrolling;
        public event EventHandler<ScrollEventArgs> VertScrollbar1Scrolling;
        public event EventHandler<ScrollEventArgs> VertScrollbar2Scrolling;
        public event EventHandler<System.Windows.Input.MouseButtonEventArgs> VertScrollbar1MouseLeftButtonDown;
        public event EventHandler<System.Windows.Input.MouseButtonEventArgs> VertScrollbar2MouseLeftButtonDown;

        /// <summary>
        /// DocumentMenu gets the index of the right-clicked tab; TabDoubleClicked gets the
        /// SelectedIndex at the time of the double click.
        /// </summary>
        public event ItemEventHandler<int> DocumentMenu;
        public event ItemEventHandler<int> TabDoubleClicked;
        public event RoutedEventHandler TopDocMenu;
        public event RoutedEventHandler TopDocPageUp;
        public event RoutedEventHandler TopDocPageDown;
        public event RoutedEventHandler BottomDocMenu;
        public event RoutedEventHandler BottomDocPageUp;
        public event RoutedEventHandler BottomDocPageDown;
        /// <summary>
        /// Raised with SelectedItem as sender after the go-to menu closes, after the mouse hook
        /// sees a left-button-up, and after a drop that moved a tab while the hook was still
        /// installed.
        /// </summary>
        public event EventHandler RequestFocusedView;

        /// <summary>
        /// Raised after every drag of a template splitter, whether cancelled or not.
        /// </summary>
        public event EventHandler RowSpliterDragCompleted;
        public event EventHandler ColSpliterDragCompleted;
        #endregion events
        #region internal functions
        /// <summary>
        /// Only Add actions wire the mouse handlers. Every new item must be a DocumentTabItemImpl
        /// or the cast throws. Items that are moved by a drop are removed and re-added, so their
        /// handlers are unwired on removal and wired again once.
        /// </summary>
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);

            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                if (e.NewItems != null)
                {
                    foreach (DocumentTabItemImpl item in e.NewItems)
                    {
                        item.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(tabItemImpl_PreviewMouseLeftButtonDown);
                        item.PreviewMouseMove += new MouseEventHandler(tabItemImpl_PreviewMouseMove);
                        item.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(tabItemImpl_PreviewMouseLeftButtonUp);
                        // MouseButtonDown is an event of the tab item; its handler covers
                        // double-clicks and the right-click menu.
                        item.MouseButtonDown += new MouseButtonEventHandler(tabItemImpl_MouseButtonDown);
                    }
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems != null)
            {
                foreach (DocumentTabItemImpl item in e.OldItems)
                {
                    item.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(tabItemImpl_PreviewMouseLeftButtonDown);
                    item.PreviewMouseMove -= new MouseEventHandler(tabItemImpl_PreviewMouseMove);
                    item.PreviewMouseLeftButtonUp -= new MouseButtonEventHandler(tabItemImpl_PreviewMouseLeftButtonUp);
                    item.MouseButtonDown -= new MouseButtonEventHandler(tabItemImpl_MouseButtonDown);
                }
            }
        }

        /// <summary>
        /// Ignores senders that are no longer in Items, where IndexOf returns -1.
        /// </summary>
        private void tabItemImpl_MouseButtonDown(object sender, MouseButtonEventArgs e)
        {
            DocumentTabItemImpl src = sender as DocumentTabItemImpl;

            int index = this.Items.IndexOf(src);
            if (index < 0 || index > this.Items.Count - 1) return;

            // Only a left double-click with no modifier keys counts; it is marked handled, so the
            // right-button branch below is not reached.
            if (e.LeftButton == MouseButtonState.Pressed && e.ClickCount == 2 && Keyboard.Modifiers == ModifierKeys.None)
            {
                if (TabDoubleClicked != null)
                    TabDoubleClicked(sender, this.SelectedIndex);
                e.Handled = true;
                return;
            }

            if (e.RightButton == MouseButtonState.Pressed)
            {
                // The right-clicked tab is selected before DocumentMenu runs, so the menu acts on
                // the selected tab.
                this.SelectedIndex = index;
                if (DocumentMenu != null)
                {
                    DocumentMenu(sender, index);
                }
            }
        }

        #region drag & drop

        /// <summary>
        /// Stopping here marks the end of the 300 ms throttle window that OnDragOver checks through
        /// DragScrollingTimer.Enabled.
        /// </summary>
        private void dragScrollingTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            dragScrollingTimer.Stop();
        }

        private void partHorizScrollBar1_NextButtonClicked(object sender, EventArgs e)
        {
            if (HorzScrollbar1NextButtonDown != null)
                HorzScrollbar1NextButtonDown(this, EventArgs.Empty);
        }

        private void partVertScrollBar2_NextButtonClicked(object sender, EventArgs e)
        {
            if (VertScrollbar2NextButtonDown != null)
                VertScrollbar2NextButtonDown(this, EventArgs.Empty);
        }

        private void partVertScrollBar1_NextButtonClicked(object sender, EventArgs e)
        {
            if (VertScrollbar1NextButtonDown != null)
                VertScrollbar1NextButtonDown(this, EventArgs.Empty);
        }

        private void partHorizScrollBar2_NextButtonClicked(object sender, EventArgs e)
        {
            if (HorzScrollbar2NextButtonDown != null)
                HorzScrollbar2NextButtonDown(this, EventArgs.Empty);
        }

        /// <summary>
        /// The horizontal scrollbars share the bottom strip with the tab strip, so a change in
        /// their size changes the room left for the tabs.
        /// </summary>
        private void partHorizScrollBar2_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateTabScrollWidth();
        }

        private void partHorizScrollBar1_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateTabScrollWidth();
        }

        /// <summary>
        /// Toggles the column split: a split column is merged with SplitColumn(1.0), and an unsplit
        /// one is cut in half with 0.5. Marked handled so the double click goes no further.
        /// </summary>
        private void partColumnSplitter_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (CurrentTabItem == null)
                return;

            if (CurrentTabItem.IsColumnSplitted)
            {
                SplitColumn(1.0);
            }
            else
            {
                SplitColumn(0.5);
            }
            e.Handled = true;
        }

        /// <summary>
        /// Toggles the row split: SplitRow(0) merges, and 0.5 cuts the height in half.
        /// </summary>
        private void partRowSplitter_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (CurrentTabItem == null)
                return;

            if (CurrentTabItem.IsRowSplitted)
            {
                SplitRow(0);
            }
            else
            {
                SplitRow(0.5);
            }
            e.Handled = true;
        }

        /// <summary>
        /// The list is rebuilt on each opening so it matches the current tabs, then the entry of
        /// the selected tab is checked.
        /// </summary>
        private void partGoto_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            MakeGotoSubMenu();
            UpdateGotoSubMenu();
        }

        /// <summary>
        /// Returns focus handling to subscribers once the go-to menu is closed.
        /// </summary>
        private void partGoto_SubmenuClosed(object sender, RoutedEventArgs e)
        {
            if (RequestFocusedView != null)
                RequestFocusedView(SelectedItem, EventArgs.Empty);
        }

        #endregion drag & drop

        #region drop over mouse

        /// <summary>
        /// Win32 hook id for a low-level mouse hook, and the message id of a left-button release.
        /// </summary>
        private const int WH_MOUSE_LL = 14;
        private const int WM_LBUTTONUP = 0x0202;

        /// <summary>
        /// Keeps the hook delegate referenced by this object, since the unmanaged hook calls it
        /// through a function pointer and the garbage collector must not reclaim it while the hook
        /// is installed.
        /// </summary>
        event NativeMethods.HookProc mouseHookProc;
        IntPtr mouseHookId = IntPtr.Zero;

        /// <summary>
        /// Runs for mouse input anywhere while the hook is installed. On the first left-button
        /// release it removes itself and raises RequestFocusedView; every call is passed on with
        /// CallNextHookEx so other hooks still see the input, and negative nCode values are passed
        /// on untouched.
        /// </summary>
        IntPtr MouseHookProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            if (nCode >= 0 && wParam == (IntPtr)WM_LBUTTONUP)
            {
                SetUnHook();
                if (RequestFocusedView != null)
                    RequestFocusedView(SelectedItem, null);
            }
            return NativeMethods.CallNextHookEx(mouseHookId, nCode, wParam, lParam);
        }

        /// <summary>
        /// Creates the delegate once and installs the hook only when none is active, so repeated
        /// drags never stack hooks. Thread id 0 makes the hook global, using the module handle of
        /// the process's main module.
        /// </summary>
        private void SetHook()
        {
            if (mouseHookProc == null)
            {
                mouseHookProc = new NativeMethods.HookProc(MouseHookProc);
            }

            using (System.Diagnostics.Process curProcess = System.Diagnostics.Process.GetCurrentProcess())
            using (System.Diagnostics.ProcessModule curModule = curProcess.MainModule)
            {
                if (mouseHookId == IntPtr.Zero)
                    mouseHookId = NativeMethods.SetWindowsHookEx(WH_MOUSE_LL, mouseHookProc, NativeMethods.GetModuleHandle(curModule.ModuleName), 0);
            }
        }

        /// <summary>
        /// Does nothing when no hook is installed, so it can be called from MouseHookProc, OnDrop
        /// and Dispose in any order.
        /// </summary>
        private void SetUnHook()
        {
            if (mouseHookId != IntPtr.Zero)
            {
                NativeMethods.UnhookWindowsHookEx(mouseHookId);
                mouseHookId = IntPtr.Zero;
            }
        }
        #endregion drop over mouse

        #region DragOver
        private System.Windows.Input.Cursor moveDocCursor = null;
        /// <summary>
        /// Loaded on first use from the skin cursor folder; when the file does not exist the cursor
        /// stays null and loading is tried again on the next access.
        /// </summary>
        private System.Windows.Input.Cursor MoveDocCursor
        {
            get
            {
                if (moveDocCursor == null)
                {
                    string path = Engine.PathManager.SkinCursorPath + "movedoc.cur";
                    if (System.IO.File.Exists(path))
                    {
                        moveDocCursor = new System.Windows.Input.Cursor(path);
                    }
                }
                return moveDocCursor;
            }
        }

        #region Drag Option
        private Timer dragScrollingTimer;
        /// <summary>
        /// Recreates a 300 ms self-stopping timer when the field is null, such as after Dispose.
        /// </summary>
        public Timer DragScrollingTimer
        {
            get
            {
                if (dragScrollingTimer == null)
                {
                    dragScrollingTimer = new Timer(300);
                    dragScrollingTimer.Elapsed += (object sender, System.Timers.ElapsedEventArgs e) =>
                    {
                        dragScrollingTimer.Stop();
                    };
                }
                return dragScrollingTimer;
            }
            set{
                dragScrollingTimer = value;
            }
        }
        /// <summary>
        /// Maps each non-current frame's Id to its AllowDrop value from before the drag. EndDrag
        /// looks every such frame up by Id, so the set of frames must not change between StartDrag
        /// and EndDrag.
        /// </summary>
        private Dictionary<string, bool> frameAllowDropBackup = new Dictionary<string, bool>();
        private TabDragFeedbackAdorner dragFeedbackAdorner = null;
        /// <summary>
        /// Drag payload naming the source frame and the SelectedIndex at drag start; OnDrop moves
        /// the item found at SourceTabIndex.
        /// </summary>
        public class TabDragData
        {
            public string SourceFrameId { get; private set; }
            public int SourceTabIndex { get; private set; }
            public TabDragData(string sourceFrameId, int sourceTabIndex)
            {
                this.SourceFrameId = sourceFrameId;
                this.SourceTabIndex = sourceTabIndex;
            }
        }
        /// <summary>
        /// Insertion position in Items as counted before the dragged tab is removed; -1 means no
        /// target yet, and it is reset by StartDrag and EndDrag.
        /// </summary>
        private int dropTargetIndex = -1;
        #endregion Drag Option

        /// <summary>
        /// Makes this control accept drops, disables the current frame's native views, and turns
        /// off AllowDrop on every other frame after saving it, then shows the feedback adorner.
        /// </summary>
        private void StartDrag()
        {
            this.AllowDrop = true;

            frameAllowDropBackup.Clear();
            foreach (FrameWindow frame in Engine.FrameSite.Frames.Values)
            {
                if (frame == Engine.FrameSite.CurrentFrame)
                    Engine.FrameSite.CurrentFrame.EnableNativeViews(false);
                else
                {
                    frameAllowDropBackup.Add(frame.Id, frame.AllowDrop);
                    frame.AllowDrop = false;
                }
            }
            dragFeedbackAdorner.Enable = true;

            dropTargetIndex = -1;
        }

        /// <summary>
        /// Reverses StartDrag. It can run more than once per drag, from OnDrop, from
        /// OnQueryContinueDrag on Escape, and after DoDragDrop returns; each run just sets the same
        /// values again.
        /// </summary>
        private void EndDrag()
        {
            this.AllowDrop = false;
            foreach (FrameWindow frame in Engine.FrameSite.Frames.Values)
            {
                if (frame == Engine.FrameSite.CurrentFrame)
                    Engine.FrameSite.CurrentFrame.EnableNativeViews(true);
                else
                {
                    frame.AllowDrop = frameAllowDropBackup[frame.Id];
                }
            }
            dragFeedbackAdorner.Enable = false;
            dropTargetIndex = -1;
        }

        /// <summary>
        /// Set on a left press over a tab and cleared on release, after a drag, or on Escape; a
        /// mouse move starts a drag only while it is true.
        /// </summary>
        private bool isMouseDown = false;

        private void tabItemImpl_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            isMouseDown = true;
        }

        /// <summary>
        /// A drag starts only from a tab item, not from a Button inside it, only with the left
        /// button held, and only when there are at least two tabs, since one tab has nowhere to
        /// move.
        /// </summary>
        private void tabItemImpl_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            DocumentTabItemImpl item = e.Source as DocumentTabItemImpl;
            
            if (item == null || (e.OriginalSource != null && e.OriginalSource is Button))
			    return;
			
            if (isMouseDown && System.Windows.Input.Mouse.PrimaryDevice.LeftButton == MouseButtonState.Pressed && this.Items.Count > 1)
            {
                // The hook is installed before DoDragDrop, so the left-button release is seen even
                // when the drop lands outside this control.
                SetHook();
				StartDrag();
				// DoDragDrop runs its own loop and returns only when the drag ends, so the lines
				// after it run once per drag.
				DragDrop.DoDragDrop(item, new TabDragData(OwnerFrameId, this.SelectedIndex), DragDropEffects.All);
				// The drag may end without a drop reaching this control, so the drag state is
				// restored here as well.
				EndDrag();
				// Brings the selected tab back into view after the strip may have auto-scrolled
				// during the drag.
				ScrollToSelectedTab();
				isMouseDown = false;
            }
        }

        private void tabItemImpl_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            isMouseDown = false;
        }

        /// <summary>
        /// Shows the default cursor while no drop is possible and the move cursor otherwise;
        /// marking the event handled keeps the framework from resetting the cursor. With no effect,
        /// no tracked press and the mouse as the last input device, the strip scrolls back to the
        /// selected tab.
        /// </summary>
        protected override void OnGiveFeedback(GiveFeedbackEventArgs e)
        {
            base.OnGiveFeedback(e);

            if (e.Effects == DragDropEffects.None)
            {
                e.UseDefaultCursors = true;
                if (InputManager.Current.MostRecentInputDevice is MouseDevice)
                {
                    if(!isMouseDown)
                        ScrollToSelectedTab();
                }
            }
            else
            {
                System.Windows.Input.Mouse.SetCursor(MoveDocCursor);
            }
            e.Handled = true;
        }

        /// <summary>
        /// Escape cancels the drag and restores the drop state at once; EndDrag runs once more
        /// after DoDragDrop returns.
        /// </summary>
        protected override void OnQueryContinueDrag(QueryContinueDragEventArgs e)
        {
            base.OnQueryContinueDrag(e);

            if (e.EscapePressed)
            {
                e.Action = DragAction.Cancel;
                isMouseDown = false;
                EndDrag();
            }
        }

        /// <summary>
        /// Auto-scrolls while the pointer is level with the tab strip but beyond its left or right
        /// edge; the timer check limits this to one tab per 300 ms.
        /// </summary>
        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            Point mp = e.GetPosition(partTabScroll);

            if (0 <= mp.Y && mp.Y <= partTabHolderOutPanel.ActualHeight)
            {
                if (!DragScrollingTimer.Enabled)
                {
                    if (mp.X < 0)
                    {
                        ScrollToPrevTab();
                        DragScrollingTimer.Start();
                    }
                    else if (mp.X > partTabScroll.ActualWidth)
                    {
                        ScrollToNextTab();
                        DragScrollingTimer.Start();
                    }
                }
            }

            // Only X is tested, so the vertical pointer position does not matter. With three tabs
            // 100 wide and the pointer at 150, tab 1 contains it (local X 50) and the target is
            // index 1. At 350, no tab contains it, the last tab's local X 150 is past its width,
            // next is true and the target is 3, after the last tab.
            FrameworkElement targetItem = null;
            bool next = false;
            foreach (DocumentTabItemImpl item in this.Items)
            {
                mp = e.GetPosition(item);
                if (0 <= mp.X && mp.X <= item.ActualWidth)
                {
                    targetItem = item;
                    break;
                }
                else if (this.Items.IndexOf(item) == this.Items.Count - 1 && item.ActualWidth < mp.X)
                {
                    targetItem = item;
                    next = true;
                }
            }

            var draggingData = e.Data.GetData(typeof(TabDragData)) as TabDragData;
            // Data from another frame, or without TabDragData, hides the feedback and turns
            // AllowDrop off on this control until the next StartDrag.
            if (draggingData != null && OwnerFrameId == draggingData.SourceFrameId)
            {
                if (targetItem != null)
                {
                    dragFeedbackAdorner.Update(targetItem, next);
                    dropTargetIndex = (next) ? (this.Items.IndexOf(targetItem) + 1) : (this.Items.IndexOf(targetItem));
                }
            }
            else
            {
                dragFeedbackAdorner.Enable = false;
                AllowDrop = false;
            }
        }

        /// <summary>
        /// Hides the feedback while the pointer is outside; dropTargetIndex keeps its last value.
        /// </summary>
        protected override void OnDragLeave(DragEventArgs e)
        {
            base.OnDragLeave(e);
            dragFeedbackAdorner.Enable = false;
            dragFeedbackAdorner.InvalidateVisual();
        }

        /// <summary>
        /// Moves the dragged tab to dropTargetIndex. Moving past its own slot shifts the index by
        /// one: with tabs A B C D E, dragging B (1) to target 4 gives 3; after removing B,
        /// inserting at 3 yields A C D B E. Target 5 (after E) becomes 4, which is clamped to
        /// Count-1 and appended, giving A C D E B.
        /// </summary>
        protected override void OnDrop(DragEventArgs e)
        {
            base.OnDrop(e);
            if (dropTargetIndex != -1 && e.Data.GetDataPresent(typeof(TabDragData)))
            {
                TabDragData draggingData = (TabDragData)e.Data.GetData(typeof(TabDragData));
                if (OwnerFrameId == draggingData.SourceFrameId)
                {
                    int currentIndex = draggingData.SourceTabIndex;
                    int targetIndex = dropTargetIndex;

                    if (currentIndex < targetIndex)
                        targetIndex--;
                    if (targetIndex < 0)
                        targetIndex = 0;
                    else if (targetIndex > this.Items.Count - 1)
                        targetIndex = this.Items.Count - 1;

                    // A drop just before or just after the tab's own slot ends with targetIndex
                    // equal to currentIndex, and nothing moves.
                    if (currentIndex != targetIndex && targetIndex != -1)
                    {
                        var item = this.Items.GetItemAt(currentIndex);

                        // The remove and insert change the selection temporarily; the lock makes
                        // the selection handler mark those events handled, and the moved tab is
                        // then selected at its new index.
                        this.IsEventLock = true;
                        if (targetIndex >= this.Items.Count - 1)
                        {
                            this.Items.RemoveAt(currentIndex);
                            this.Items.Add(item);
							this.SelectedIndex = this.Items.Count - 1;
                        }
                        else
                        {
                            this.Items.RemoveAt(currentIndex);
                            this.Items.Insert(targetIndex, item);
							this.SelectedIndex = targetIndex;
                        }
                        this.IsEventLock = false;

                        // A hook still installed means no button-up has been seen yet, so it is
                        // removed here and focus is requested in its place.
                        if (mouseHookId != IntPtr.Zero)
                        {
                            SetUnHook();
                            if (RequestFocusedView != null)
                                RequestFocusedView(SelectedItem, EventArgs.Empty);
                        }

                        if (TabOrderChanged != null)
                            TabOrderChanged(this, e);
                    }
                }
            }
            // Runs for every drop, accepted or not, to restore the other frames' drop state.
            EndDrag();
        }
        #endregion DragOver
        #endregion internal functions

        #region public functions
        /// <summary>
        /// Forwards to the selected tab item; it needs a selected DocumentTabItemImpl.
        /// </summary>
        public void EnableNativeViews(bool enable)
        {
            DocumentTabItemImpl item = CurrentTabItem;
            item.EnableNativeViews(enable);
        }


        public ScrollBarImpl GetHorizScrollBar(int col)
        {
            if (col == 1)
                return partHorizScrollBar2;
            return partHorizScrollBar1;
        }

        public ScrollBarImpl GetVertScrollBar(int row)
        {
            if (row == 1)
                return partVertScrollBar2;
            return partVertScrollBar1;
        }

        /// <summary>
        /// Returns early before the template is applied; otherwise shows or collapses either the
        /// row or the column splitter.
        /// </summary>
        public void EnableSplitter(bool isRow, bool isEnabled)
        {
            if (partRowSplitter == null)
                return;

            if (isRow)
            {
                if (isEnabled)
                    partRowSplitter.Visibility = System.Windows.Visibility.Visible;
                else
                    partRowSplitter.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                if (isEnabled)
                    partColumnSplitter.Visibility = System.Windows.Visibility.Visible;
                else
                    partColumnSplitter.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Offset is the top pane's share of the height. Scaling the star values by ActualHeight
        /// keeps the ratio while making each value equal the pane's size at the current height:
        /// with 400 and 0.25, top becomes 100* and bottom 300*, so SyncSplitInfo's under-20 test
        /// works as a minimum pane size. Needs a selected DocumentTabItemImpl.
        /// </summary>
        public void SplitRow(double offset)
        {
            var tabItem = CurrentTabItem;
            FrameworkElement owner = tabItem.Content as FrameworkElement;
            if (owner == null) return;

            tabItem.TopRowGridLength = new GridLength(offset * owner.ActualHeight, GridUnitType.Star);
            tabItem.BottomRowGridLength = new GridLength((1 - offset) * owner.ActualHeight, GridUnitType.Star);

            tabItem.CurrentRowSplitValue = offset;
            // Passing false copies the new lengths into the template rows and then back, so
            // collapsed panes are normalized and the item's splitter visibility is updated.
            SyncSplitInfo(false);
        }

        /// <summary>
        /// Offset is the left pane's share of the width, scaled like SplitRow; 1.0 gives the right
        /// column 0 and removes the split, 0.5 cuts the width in half.
        /// </summary>
        public void SplitColumn(double offset)
        {
            var tabItem = CurrentTabItem;
            var owner = tabItem.Content as FrameworkElement;
            if (owner == null) return;

            tabItem.LeftColumnGridLength = new GridLength(offset * owner.ActualWidth, GridUnitType.Star);
            tabItem.RightColumnGridLength = new GridLength((1 - offset) * owner.ActualWidth, GridUnitType.Star);

            tabItem.CurrentColumnSplitValue = offset;
            SyncSplitInfo(false);
        }

        /// <summary>
        /// Copies the split layout between the selected item and the template. With true, template
        /// row and column lengths go into the item and splitter visibility is set; with false, the
        /// item's lengths go into the template and the method then calls itself with true, so both
        /// end up with the same normalized values.
        /// </summary>
        private void SyncSplitInfo(bool toTabItem)
        {
            if (CurrentTabItem == null)
                return;

            if (toTabItem)
            {
                bool rowsplit = true;
                // A pane under 20 removes the row split: the unsplit layout gives the whole height
                // to the bottom row (0* and 1*) and hides the item's row splitter.
                if (partVertScrollBar1_RowDef.Height.Value < 20
                    || partVertScrollBar2_RowDef.Height.Value < 20)
                {
                    partVertScrollBar1_RowDef.Height = new GridLength(0, GridUnitType.Star);
                    partVertScrollBar2_RowDef.Height = new GridLength(1, GridUnitType.Star);
                    rowsplit = false;
                }
                CurrentTabItem.TopRowGridLength = partVertScrollBar1_RowDef.Height;
                CurrentTabItem.BottomRowGridLength = partVertScrollBar2_RowDef.Height;
				CurrentTabItem.ShowRowSplitter(rowsplit);

                bool colsplit = true;
                // The unsplit column layout is the reverse of the rows: the whole width goes to
                // the left column (1* and 0*).
                if (partHorizScrollBar1_ColDef.Width.Value < 20
                    || partHorizScrollBar2_ColDef.Width.Value < 20)
                {
                    partHorizScrollBar1_ColDef.Width = new GridLength(1, GridUnitType.Star);
                    partHorizScrollBar2_ColDef.Width = new GridLength(0, GridUnitType.Star);
                    colsplit = false;
                }
                CurrentTabItem.LeftColumnGridLength = partHorizScrollBar1_ColDef.Width;
                CurrentTabItem.RightColumnGridLength = partHorizScrollBar2_ColDef.Width;
				CurrentTabItem.ShowColumnSplitter(colsplit);
            }
            else
            {
                // Only this branch checks the definitions for null; the true branch is reached
                // from here or from template splitter drags, which exist only once the template is
                // applied.
                if (partVertScrollBar1_RowDef != null && partVertScrollBar2_RowDef != null
                    && partHorizScrollBar1_ColDef != null && partHorizScrollBar2_ColDef != null)
                {
                    if (CurrentTabItem.TopRowGridLength.Value < 20 || CurrentTabItem.BottomRowGridLength.Value < 20)
                    {
                        partVertScrollBar1_RowDef.Height = new GridLength(0, GridUnitType.Star);
                        partVertScrollBar2_RowDef.Height = new GridLength(1, GridUnitType.Star);
                    }
                    else
                    {
                        partVertScrollBar1_RowDef.Height = CurrentTabItem.TopRowGridLength;
                        partVertScrollBar2_RowDef.Height = CurrentTabItem.BottomRowGridLength;
                    }

                    if (CurrentTabItem.LeftColumnGridLength.Value < 20 || CurrentTabItem.RightColumnGridLength.Value < 20)
                    {
                        partHorizScrollBar1_ColDef.Width = new GridLength(1, GridUnitType.Star);
                        partHorizScrollBar2_ColDef.Width = new GridLength(0, GridUnitType.Star);
                    }
                    else
                    {
                        partHorizScrollBar1_ColDef.Width = CurrentTabItem.LeftColumnGridLength;
                        partHorizScrollBar2_ColDef.Width = CurrentTabItem.RightColumnGridLength;
                    }

                    SyncSplitInfo(true);
                }
            }
        }

        /// <summary>
        /// While a line is shown, the item's native views are disabled, and they are re-enabled
        /// when the lines are hidden.
        /// </summary>
        private void ShowPreviewLine(bool isShow, double horizontalOffset = 0, double verticalOffset = 0)
        {
            if (CurrentTabItem == null)
                return;

            if (isShow)
            {
                CurrentTabItem.EnableNativeViews(false);

                // The column line sits at the right edge of the content grid and moves left in
                // negative X. With a right column 200 wide and a drag of -50, X is -250; the value
                // is kept between -contentWidth and 0.
                double horizLineTTX = horizontalOffset - partHorizScrollBar2_ColDef.ActualWidth;
                // The row line is measured from the top: with a top row 100 high and a drag of
                // +30, Y is 130, kept between 0 and the content height minus the line's own
                // height.
                double vertLineTTY = partVertScrollBar1_RowDef.ActualHeight + verticalOffset;
                if (horizLineTTX > 0)
                {
                    horizLineTTX = 0;
                }
                else if(horizLineTTX < -partContentGrid.ActualWidth){
                    horizLineTTX = -partContentGrid.ActualWidth;
                }

                if (vertLineTTY < 0)
                {
                    vertLineTTY = 0;
                }
                else if(vertLineTTY > partContentGrid.ActualHeight - partRowSplitPreviewLine.ActualHeight)
                {
                    vertLineTTY = partContentGrid.ActualHeight - partRowSplitPreviewLine.ActualHeight;
                }
                // Only the line of the splitter being dragged moves; the cross splitter moves both
                // lines.
                if (partRowSplitter.IsDragging)
                {
                    rowSplitPreviewLineTT.Y = vertLineTTY;
                    partRowSplitPreviewLine.Visibility = System.Windows.Visibility.Visible;
                }
                else if (partColumnSplitter.IsDragging)
                {
                    colSplitPreviewLineTT.X = horizLineTTX;
                    partColumnSplitPreviewLine.Visibility = System.Windows.Visibility.Visible;
                }
                else if (CurrentTabItem.CrossSplitterIsDragging)
                {
                    rowSplitPreviewLineTT.Y = vertLineTTY;
                    colSplitPreviewLineTT.X = horizLineTTX;
                    partColumnSplitPreviewLine.Visibility = System.Windows.Visibility.Visible;
                    partRowSplitPreviewLine.Visibility = System.Windows.Visibility.Visible;
                }
            }
            else
            {
                partRowSplitPreviewLine.Visibility = System.Windows.Visibility.Collapsed;
                partColumnSplitPreviewLine.Visibility = System.Windows.Visibility.Collapsed;

                CurrentTabItem.EnableNativeViews(true);
            }
        }

        /// <summary>
        /// Adds the first shortcut for NewTab after the text in angle brackets when one exists, and
        /// places every tooltip above its button.
        /// </summary>
        private void SetToolTip()
        {
            if (partAdd == null || partGoto == null || partFirst == null || partLeft == null || partRight == null || partLast == null)
                return;

            if (Engine.FrameSite.GetFirstShortCutString("NewTab") != null)
                partAdd.ToolTip = Engine.StringManager.GetString("IDS_NewTab") + " <" + Engine.FrameSite.GetFirstShortCutString("NewTab") + ">";
            else
                partAdd.ToolTip = Engine.StringManager.GetString("IDS_NewTab");

            partGoto.ToolTip = Engine.StringManager.GetString("IDS_DocumentTabList");
            partFirst.ToolTip = Engine.StringManager.GetString("IDS_FirstTab");
            partLeft.ToolTip = Engine.StringManager.GetString("IDS_PreviousTab");
            partRight.ToolTip = Engine.StringManager.GetString("IDS_NextTab");
            partLast.ToolTip = Engine.StringManager.GetString("IDS_LastTab");

            ToolTipService.SetPlacement(partAdd, PlacementMode.Top);
            ToolTipService.SetPlacement(partGoto.GetNativeImpl(), PlacementMode.Top);
            ToolTipService.SetPlacement(partFirst, PlacementMode.Top);
            ToolTipService.SetPlacement(partLeft, PlacementMode.Top);
            ToolTipService.SetPlacement(partRight, PlacementMode.Top);
            ToolTipService.SetPlacement(partLast, PlacementMode.Top);
        }

        /// <summary>
        /// Replaces the go-to and tab navigation tooltips; the Add tooltip stays as it is. Does
        /// nothing until those parts exist.
        /// </summary>
        public void SetPartToolTip(string gotoTooltip, string firstTooltip, string leftTooltip, string rightTooltip, string lastTooltip)
        {
            if (partGoto == null || partFirst == null || partLeft == null || partRight == null || partLast == null)
                return;

            partGoto.ToolTip = gotoTooltip;
            partFirst.ToolTip = firstTooltip;
            partLeft.ToolTip = leftTooltip;
            partRight.ToolTip = rightTooltip;
            partLast.ToolTip = lastTooltip;
        }

        /// <summary>
        /// Sums the widths of the preceding tabs to get the selected tab's left edge, and scrolls
        /// only when the tab is not fully visible. With tabs 100 wide, index 3 starts at 300; at
        /// offset 0 with a viewport 350 wide its right edge 400 is out of view, so the strip
        /// scrolls to 300.
        /// </summary>
        public void ScrollToSelectedTab()
        {
            if (SelectedIndex == -1) return;

            if(partTabScroll != null && Items != null)
            {
                double tabHorizOffset = 0;
                for (int i = 0; i < SelectedIndex; i++)
                {
                    tabHorizOffset += ((DocumentTabItemImpl)Items[i]).ActualWidth;
                }

                if (partTabScroll.HorizontalOffset > tabHorizOffset || partTabScroll.HorizontalOffset + partTabScroll.ViewportWidth < tabHorizOffset + ((DocumentTabItemImpl)Items[SelectedIndex]).ActualWidth)
                {
                    partTabScroll.ScrollToHorizontalOffset(tabHorizOffset);
                }
            }
        }

        /// <summary>
        /// Returns the tab whose span contains the current scroll offset, or the last tab when the
        /// offset lies at or beyond the last tab's start.
        /// </summary>
        private int GetViewingTabIndex()
        {
            double tabHorizOffset = 0;
            double tabHorizOffset2 = 0;
            double viewingOffset = partTabScroll.HorizontalOffset;
            for (int i = 0; i < Items.Count - 1; i++)
            {
                tabHorizOffset = GetTabHorizontalOffset(i);
                tabHorizOffset2 = GetTabHorizontalOffset(i + 1);

                if (tabHorizOffset <= viewingOffset && viewingOffset < tabHorizOffset2)
                    return i;
            }
            return Items.Count - 1;
        }

        /// <summary>
        /// Left edge of a tab in the strip, with the index clamped into range; with zero or one
        /// item it is 0, and items that are not DocumentTabItemImpl add no width.
        /// </summary>
        private double GetTabHorizontalOffset(int tabIndex)
        {
            if (Items.Count <= 1) return 0;

            if (tabIndex < 0)
                tabIndex = 0;
            else if (tabIndex > Items.Count - 1)
                tabIndex = Items.Count - 1;

            double result = 0;
            DocumentTabItemImpl cur = null;
            for (int i = 0; i < tabIndex; i++)
            {
                cur = Items[i] as DocumentTabItemImpl;
                if (cur != null)
                    result += cur.ActualWidth;
            }
            return result;
        }

        /// <summary>
        /// Goes to the start of the tab before the one at the current offset. With tabs 100 wide
        /// and offset 250, the viewing tab is 2, so the strip scrolls to 100;
        /// GetTabHorizontalOffset clamps -1 to 0 at the first tab.
        /// </summary>
        private void ScrollToPrevTab()
        {
            if (Items.Count < 2) return;

            partTabScroll.ScrollToHorizontalOffset(GetTabHorizontalOffset(GetViewingTabIndex() - 1));
        }

        /// <summary>
        /// Goes to the start of the next tab; at the last tab the index is clamped, so the strip
        /// stays at the last tab's start.
        /// </summary>
        private void ScrollToNextTab()
        {
            if (Items.Count < 2) return;

            partTabScroll.ScrollToHorizontalOffset(GetTabHorizontalOffset(GetViewingTabIndex() + 1));
        }

        public void ScrollToLeftEnd()
        {
            if (partTabScroll == null) return;
            partTabScroll.ScrollToLeftEnd();
        }

        public void ScrollToRightEnd()
        {
            if (partTabScroll == null) return;
            partTabScroll.ScrollToRightEnd();
        }

        /// <summary>
        /// The tab strip gets what is left of the content width after the navigation buttons, the
        /// tab area splitter, both horizontal scrollbars and the column splitter: 1000 - 120 - 5 -
        /// 400 - 5 - 0 leaves 470. Negative results are skipped, and the offset is restored after
        /// the resize.
        /// </summary>
        private void UpdateTabScrollWidth()
        {
            if (partTabScroll == null || partContentGrid == null || partNaviButtonBorder == null || partTabAreaSplitter == null || partHorizScrollBar1 == null || partColumnSplitter == null || partHorizScrollBar2 == null)
                return;

            double width = partContentGrid.ActualWidth - partNaviButtonBorder.ActualWidth - partTabAreaSplitter.ActualWidth - partHorizScrollBar1.ActualWidth - partColumnSplitter.ActualWidth - partHorizScrollBar2.ActualWidth;
            if (width >= 0)
            {
                double prevOffset = partTabScroll.HorizontalOffset;
                partTabScroll.Width = width;
                partTabScroll.ScrollToHorizontalOffset(prevOffset);
            }
        }

        /// <summary>
        /// Relies on MakeGotoSubMenu using each item's index as the entry Id, so the entry equal to
        /// SelectedIndex gets the check mark.
        /// </summary>
        private void UpdateGotoSubMenu()
        {
            if (partGoto == null || partGoto.Children == null)
                return;

            foreach (Talretec.Controls.Widgets.Button submenuItem in partGoto.Children)
            {
                if (submenuItem.Id == this.SelectedIndex.ToString())
                {
                    submenuItem.IsChecked = true;
                }
                else
                {
                    submenuItem.IsChecked = false;
                }
            }
        }

        /// <summary>
        /// Rebuilds the list from scratch. Each entry's Id is its index in Items, which the
        /// Commanding handler parses back to select the tab; items that are not DocumentTabItemImpl
        /// get no entry but still count, so the Ids stay aligned with Items.
        /// </summary>
        private void MakeGotoSubMenu()
        {
            if (partGoto == null)
                return;

            partGoto.Clear();

            for (int i = 0; i < this.Items.Count; i++)
            {
                DocumentTabItemImpl tabItem = this.Items[i] as DocumentTabItemImpl;
                if (tabItem != null)
                {
                    var subMenuItem = Talretec.Controls.Widgets.Button.Create(Engine);
                    subMenuItem.Caption = tabItem.Caption;
                    subMenuItem.Parent = partGoto;
                    subMenuItem.Id = i.ToString();
                    subMenuItem.ContainerType = ContainerType.Submenu;
                    subMenuItem.Commanding += (s, args) =>
                    {
                        var sender = s as Talretec.Controls.Widgets.Button;
                        if (sender == null)
                            return;
                        this.SelectedIndex = Int32.Parse(sender.Id);
                    };
                    ((MenuItemBase)partGoto).Add(subMenuItem, null);
                }
            }

            // From 15 tabs up, the submenu is given a limited height with scrolling.
            if (Items.Count >= 15)
                partGoto.SubmenuResizeType = ResizeType.HeightWithScroll;
            else
                partGoto.SubmenuResizeType = ResizeType.None;

            partGoto.IsClearedForMeasure = true;
        }

        /// <summary>
        /// Keeps the current scrollbar visibility and changes only the tab area.
        /// </summary>
        private void ShowTabArea(bool isShow)
        {
            this.ShowTabAreaAndHorizScrollBar(isShow, VisibleHorizScrollBar);
        }

        /// <summary>
        /// Keeps the current tab area setting and changes only the horizontal scrollbar.
        /// </summary>
        private void ShowHorizScrollBar(bool isShow)
        {
            this.ShowTabAreaAndHorizScrollBar((true == EnableTabArea), isShow);
        }

        /// <summary>
        /// Last widths seen while both columns were visible; they are reused as star values when a
        /// hidden column is shown again, so the earlier split between tab area and scrollbar
        /// returns.
        /// </summary>
        private double tabAreaWidth = 0.0;
        private double tabAreaScrollBarWidth = 0.0;
        private double tabPanelHeight = 0.0;
        /// <summary>
        /// Returns early until the template parts exist and a tab item is selected. With both parts
        /// hidden, only the tab panel row is set to 0 pixels and the column widths are left alone.
        /// </summary>
        private void ShowTabAreaAndHorizScrollBar(bool tabAreaVisible, bool scrollBarVisible)
        {
            if (partTabArea_ColDef == null || partTabAreaScrollBar_ColDef == null || partHorizScrollBar1_ColDef == null || partHorizScrollBar2_ColDef == null || partTabPanel_RowDef == null || CurrentTabItem == null)
                return;

            if (partTabArea_ColDef.ActualWidth > 0 && partTabAreaScrollBar_ColDef.ActualWidth > 0)
            {
                tabAreaWidth = partTabArea_ColDef.ActualWidth;
                tabAreaScrollBarWidth = partTabAreaScrollBar_ColDef.ActualWidth;
            }

            // With no cached widths yet, both columns start at 1* each, an even split.
            if (tabAreaWidth == 0.0 && tabAreaScrollBarWidth == 0.0)
            {
                tabAreaWidth = 1.0;
                tabAreaScrollBarWidth = 1.0;
            }

            if (partTabPanel_RowDef.ActualHeight > 0)
            {
                tabPanelHeight = partTabPanel_RowDef.ActualHeight;
            }

            if (tabAreaVisible || scrollBarVisible)
            {
                if (tabAreaVisible)
                {
                    partTabArea_ColDef.Width = new GridLength(tabAreaWidth, GridUnitType.Star);
                    partNaviButtonBorder.Visibility = System.Windows.Visibility.Visible;
                    partTabScroll.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    partTabArea_ColDef.Width = new GridLength(0.0, GridUnitType.Star);
                    partNaviButtonBorder.Visibility = System.Windows.Visibility.Collapsed;
                    partTabScroll.Visibility = System.Windows.Visibility.Collapsed;
                }

                // Showing the scrollbar restores the pane columns from the selected item; hiding
                // it gives the right pane column and the second horizontal scrollbar zero width,
                // so the content shows as one column.
                if (scrollBarVisible)
                {
                    partTabAreaScrollBar_ColDef.Width = new GridLength(tabAreaScrollBarWidth, GridUnitType.Star);
                    partHorizScrollBar1_ColDef.Width = new GridLength(CurrentTabItem.LeftColumnGridLength.Value, GridUnitType.Star);
                    partHorizScrollBar2_ColDef.Width = new GridLength(CurrentTabItem.RightColumnGridLength.Value, GridUnitType.Star);
                    partHorizScrollBar2.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    partTabAreaScrollBar_ColDef.Width = new GridLength(0.0, GridUnitType.Star);
                    partHorizScrollBar2_ColDef.Width = new GridLength(0.0, GridUnitType.Star);
                    partHorizScrollBar2.Visibility = System.Windows.Visibility.Hidden;
                }

                // The splitter between tab area and scrollbar is shown only when there is
                // something on both of its sides.
                if (partTabAreaSplitter != null)
                {
                    if (tabAreaVisible && scrollBarVisible)
                    {
                        partTabAreaSplitter.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        partTabAreaSplitter.Visibility = System.Windows.Visibility.Collapsed;
                    }
                }

                // The column splitter follows the horizontal scrollbar, since with the scrollbar
                // hidden the right pane has no width.
                EnableSplitter(false, scrollBarVisible);
                partTabPanel_RowDef.Height = new GridLength(1, GridUnitType.Auto);
            }
            else
            {
                partTabPanel_RowDef.Height = new GridLength(0, GridUnitType.Pixel);
            }
        }

        /// <summary>
        /// Shows or collapses both vertical scrollbars together; does nothing before the template
        /// is applied.
        /// </summary>
        private void ShowVertScrollBar(bool isShow)
        {
            if (partVertScrollBarArea != null)
            {
                if (isShow)
                    partVertScrollBarArea.Visibility = System.Windows.Visibility.Visible;
                else
                    partVertScrollBarArea.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
        #endregion public functions

    }

    #endregion TabCtlNative
}
