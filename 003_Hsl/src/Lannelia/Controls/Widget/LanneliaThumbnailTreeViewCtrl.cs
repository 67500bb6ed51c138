/*
 * A WPF TreeView that shows page thumbnails as a two-level list: master items live in
 * ThumbnailItems, and each master owns a Layouts list of child items. Methods address items by one
 * flat index, where each master counts once and is followed by its layouts. Mouse and keyboard
 * handlers, hooked up when the template is applied, switch m_MouseMoveStyle between Default and
 * Drag: a press arms an item, movement past the system drag distance starts a drag, preview moves
 * track a drop target drawn as a caret adorner, and the left button release raises a move or copy
 * event. Each layout pass recomputes the zoom factor from measured item sizes and retries any
 * pending scroll request held in m_ScrollPosIndex.
 */
using Hsl.Controls.ViewModel;
using Hsl.Controls.Widget;
using Hsl.Controls.Util;
using Lannelia.Controls.ViewModel;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;

namespace Lannelia.Controls.Widget
{
    /// <summary>
    /// 타일뷰 콘트롤 클래스
    /// </summary>
    public class LanneliaThumbnailTreeViewCtrl : TreeView, IDisposable, IHslThumbnailEventHandler
    {
        #region UI element

        /// <summary>
        /// Taken from the "PART_ScrollViewer" template part in OnApplyTemplate. It stays null if
        /// the template has no such part, and several methods return early while it is null.
        /// </summary>
        private LanneliaAnimationScrollViewer m_ScrollViewer;
        /// <summary>
        /// The "PART_RootPanel" template part. Its top margin is added to every position computed
        /// from cached sizes, and it is handed to each caret adorner.
        /// </summary>
        private FrameworkElement m_RootPartPanel;
        /// <summary>
        /// The layer and the single caret adorner currently shown. RemoveCaretAdorner detaches the
        /// adorner from the layer it was added to, so both fields must stay set until that call has
        /// run.
        /// </summary>
        private AdornerLayer m_CaretAdornerLayer;
        private LanneliaThumbnailCaretAdorner m_CaretAdorner;

        #endregion

        /// <summary>
        /// Holds view containers rather than data items, because ClearSelectedItems iterates it as
        /// LanneliaThumbnailTreeViewItem. Within this class it is only read and cleared.
        /// </summary>
        private SelectedItemsCollection m_SelectedItems = new SelectedItemsCollection();

        public SelectedItemsCollection SelectedItems
        {
            get { return m_SelectedItems; }
        }

        #region Properties

        /// <summary>
        /// The master-level collection. OnApplyTemplate assigns it as ItemsSource, and the setter
        /// does not, so a collection set after the template is applied is not shown until the
        /// template is applied again.
        /// </summary>
        public HslThumbnailTreeViewCtrlItems ThumbnailItems
        {
            get;
            set;
        }

        /// <summary>
        /// While true, the event raisers in this class suppress their events. The one exception is
        /// the preview-animation event in OnClickAnimationIcon. The item mutation methods raise
        /// this flag around each collection change.
        /// </summary>
        public bool IsEventLock
        {
            get;
            set;
        }

        /// <summary>
        /// The host callback for tooltips, cursors, layout and thumbnail update notices, and loaded
        /// layout items. Every use in this class checks it for null first.
        /// </summary>
        public IHslThumbnailTreeViewCtrlSite ViewSite
        {
            get;
            set;
        }

        /// <summary>
        /// The current insertion cursor. UpdateAdorner draws the caret from it.
        /// RemoveCaretAdorner(true) resets it to the invalid value (-1, -1, false), and so does a
        /// drag that leaves the view.
        /// </summary>
        public HslThumbnailInsertData InsertData
        {
            get;
            set;
        }

        /// <summary>
        /// BaseSize is set through SetBaseSize. Zoom is written by UpdateZoom as the usable width
        /// divided by BaseSize.Width.
        /// </summary>
        public HslThumbnailViewZoomModel ZoomModel
        {
            get;
            private set;
        }

        /// <summary>
        /// Set when a press cancels a drag in progress, so that the right button release that
        /// follows does not open the context menu. Every MouseDown that reaches this control clears
        /// it.
        /// </summary>
        public bool IsCancelDrag
        {
            get;
            set;
        }

        #endregion

        #region Event

        public event RoutedEventHandler ViewLoadedEvent;
        public event RoutedEventHandler SetFocusEvent;
        /// <summary>
        /// Raised on every item press, and again on a plain release over an item that was already
        /// selected or armed for dragging.
        /// </summary>
        public event LanneliaThumbnailViewCtrlEvent.AddSelectPageHandler ExecuteAddSelectPage;
        public event LanneliaThumbnailViewCtrlEvent.ContextMenuHandler ExecuteContextMenu;
        public event KeyEventHandler ExecuteKeyEvent;
        public event LanneliaThumbnailViewCtrlEvent.InsertCursorHandler ExecuteInsertCursor;
        public event LanneliaThumbnailViewCtrlEvent.ActionHandler ExecuteAction;
        public event LanneliaThumbnailViewCtrlEvent.PreviewAnimationHandler ExecutePreviewAnimation;
        /// <summary>
        /// Both move events carry the same argument type. The drop in MouseLeftButtonUp picks one
        /// of them from m_DragCopyState, which follows the Ctrl key while the drag lasts.
        /// </summary>
        public event LanneliaThumbnailViewCtrlEvent.MoveItemHandler ExecuteMoveItem;
        public event LanneliaThumbnailViewCtrlEvent.MoveItemHandler ExecuteCopyMoveItem;

        #endregion

        /// <summary>
        /// The band in pixels at the top and bottom of the control where a drag auto-scrolls. The
        /// next field is the scroll step applied per timer tick or wheel notch. For example, with
        /// ActualHeight 600, a pointer at Y &lt; 20 scrolls up by 50 and a pointer at Y &gt; 580
        /// scrolls down by 50.
        /// </summary>
        private readonly double m_DragScrollTolerance = 20;		// 스크롤
        private readonly double m_DragScrollOffset = 50;		// 스크롤
        /// <summary>
        /// A pending flat index to bring into view, with -1 meaning none. LayoutUpdated retries it
        /// until ResetScrollPos reports that it is done.
        /// </summary>
        private int m_ScrollPosIndex = -1;
        /// <summary>
        /// The InfoPane width replaces the margin's number width only when it is wider than this
        /// value. The constructor overwrites the initial 12 with a value from the skin.
        /// </summary>
        private double ItemNumberMinWidth = 12;

        /// <summary>
        /// Measured render sizes of the first generated master's content border and of its first
        /// generated child. They stay Size.Empty until UpdateZoom finds a generated container. All
        /// index-to-position arithmetic rests on them, so every master is treated as one size and
        /// every layout as another.
        /// </summary>
        private Size m_MasterItemSize = Size.Empty;
        private Size m_LayoutItemSize = Size.Empty;

        /// <summary>
        /// Points the default style key at this type, so the theme style defined for
        /// LanneliaThumbnailTreeViewCtrl is the one applied.
        /// </summary>
        static LanneliaThumbnailTreeViewCtrl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LanneliaThumbnailTreeViewCtrl), new
                FrameworkPropertyMetadata(typeof(LanneliaThumbnailTreeViewCtrl)));
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public LanneliaThumbnailTreeViewCtrl()
        {
            m_ScrollViewer = null;
            m_RootPartPanel = null;
            ThumbnailItems = new HslThumbnailTreeViewCtrlItems();
            IsEventLock = false;
            ViewSite = null;
            ZoomModel = new HslThumbnailViewZoomModel();
            m_Margin = new LanneliaThumbnailMasterItemMargin();
            m_MoveSelectItem = null;

            // The skin entry is unboxed directly to double. The engine site and its skin manager
            // therefore have to exist before this control is constructed, and the entry has to
            // hold a boxed double.
            ItemNumberMinWidth = (double)LanneliaControlEngineSite.Instance
                .Engine.SkinManager.Dic["Thumbnail.NumberMinSize"];

            IsCancelDrag = false;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Binding here, and not in the constructor, matters because AddItem and the other
            // mutators do nothing while ItemsSource is still null.
            ItemsSource = ThumbnailItems;

            LanneliaAnimationScrollViewer scrollViewer = GetTemplateChild("PART_ScrollViewer") as LanneliaAnimationScrollViewer;
            if (scrollViewer != null)
            {
                m_ScrollViewer = scrollViewer;
            }

            m_RootPartPanel = this.GetTemplateChild("PART_RootPanel") as FrameworkElement;

            // Must run after m_ScrollViewer is looked up, because RegisterEvent attaches the
            // scroll viewer handlers only when that field is non-null.
            RegisterEvent();
        }

        /// <summary>
        /// Every container is a LanneliaThumbnailTreeViewItem, which the ContainerFromItem casts
        /// throughout this class rely on.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new LanneliaThumbnailTreeViewItem();
        }

        /// <summary>
        /// Items that already are containers are shown as they are. Everything else, such as the
        /// HslThumbnailTreeItem data objects, gets a container from GetContainerForItemOverride.
        /// </summary>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return (item is LanneliaThumbnailTreeViewItem);
        }

        protected override void OnIsMouseCapturedChanged(DependencyPropertyChangedEventArgs e)
        {
            // Base is not called so that dragging does not stop when mouse capture is lost
        }

        #region IDisposable

        /// <summary>
        /// Makes Dispose idempotent, so a second call returns at once. In this class Dispose(bool)
        /// is only ever called with true.
        /// </summary>
        private bool disposed = false;
        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // Handlers are detached before the fields they read are nulled further down.
                UnregisterEvent();

                // This call needs m_CaretAdornerLayer and m_CaretAdorner to detach the caret, so
                // it comes before those fields are cleared.
                RemoveCaretAdorner(true);
                if (m_AutoScrollTimer != null)
                {
                    m_AutoScrollTimer.Stop();
                    m_AutoScrollTimer = null;
                }

                ZoomModel = null;
                ViewSite = null;

                m_SelectedItems.Clear();
                m_SelectedItems = null;

                if (m_MoveSelectItem != null)
                {
                    m_MoveSelectItem.Dispose();
                    m_MoveSelectItem = null;
                }

                if (ThumbnailItems != null)
                {
                    // Each master item is disposed before the collection is emptied. Layouts are
                    // not visited here.
                    foreach (HslThumbnailTreeItem item in ThumbnailItems)
                    {
                        item.Dispose();
                    }
                    ThumbnailItems.Clear();
                    ThumbnailItems = null;
                }

                m_Margin = null;
                m_CaretAdorner = null;
                m_CaretAdornerLayer = null;
                m_RootPartPanel = null;
                m_ScrollViewer = null;
            }

            disposed = true;
        }

        #endregion 

        #region IHslThumbnailEventHandler

        /// <summary>
        /// Handles a press on an item. Shift wins over Ctrl when both are held. Only a single-click
        /// press arms m_MoveSelectItem for dragging, so a double click never starts a drag. The
        /// armed item is null when the item is not a HslThumbnailTreeItem.
        /// </summary>
        public bool OnMouseButtonDown(HslThumbnailItemBase item, MouseButtonEventArgs e)
        {
            if (item == null)
            {
                return false;
            }

            // 선택 처리
            AddSelectType addSelectType = AddSelectType.None;
            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
            {
                addSelectType = AddSelectType.Shift;
            }
            else if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                addSelectType = AddSelectType.Ctrl;
            }
            else
            {
                addSelectType = AddSelectType.Default;
            }
            OnExecuteAddSelectPage(addSelectType, item.PageGUID);

            if (e.ClickCount == 1 && e.ButtonState == MouseButtonState.Pressed)
            {
                m_MoveSelectItem = item as HslThumbnailTreeItem;
            }

            return true;
        }

        /// <summary>
        /// Acts only while no drag is active and no Shift or Ctrl key is held. If the released item
        /// is already in SelectedItems, or is the item armed by OnMouseButtonDown, a second Default
        /// selection is sent for it and true is returned. Every other case returns false without
        /// raising anything.
        /// </summary>
        public bool OnMouseLeftLButtonUp(HslThumbnailItemBase item)
        {
            if (item == null)
            {
                return false;
            }

            // 선택 처리 - 항목 Selecttion 상태에서 단일 선택 처리
            if (m_MouseMoveStyle == MouseMoveStyle.Default)
            {
                if (!Keyboard.IsKeyDown(Key.LeftShift) && 
                    !Keyboard.IsKeyDown(Key.RightShift) && 
                    !Keyboard.IsKeyDown(Key.LeftCtrl) && 
                    !Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    HslThumbnailTreeItem treeItem = item as HslThumbnailTreeItem;
                    if (treeItem == null)
                    {
                        return false;
                    }

                    // GetViewItem returns null when the container has not been generated. In that
                    // case Contains is false and only the armed-item comparison can succeed.
                    LanneliaThumbnailTreeViewItem viewItem = GetViewItem(treeItem);
                    if (SelectedItems.Contains(viewItem) || m_MoveSelectItem == item)
                    {
                        OnExecuteAddSelectPage(AddSelectType.Default, item.PageGUID);
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Sets the hover flag on the data item. It returns false only for a null item, and
        /// OnMouseLeaveImage mirrors it.
        /// </summary>
        public bool OnMouseEnterImage(HslThumbnailItemBase item)
        {
            if (item == null)
            {
                return false;
            }

            item.IsMouseHover = true;
            return true;
        }

        public bool OnMouseLeaveImage(HslThumbnailItemBase item)
        {
            if (item == null)
            {
                return false;
            }

            item.IsMouseHover = false;
            return true;
        }

        public string GetThumbnailTooltip(string pageGUID)
        {
            // Without a ViewSite, no tooltip text is returned (null).
            if (ViewSite != null)
            {
                return ViewSite.GetTooltip(pageGUID);
            }

            return null;
        }

        /// <summary>
        /// 기점 재생 On Off 이벤트 처리
        /// </summary>
        /// <param name="item">Thumbnail 항목 객체</param>
        /// <returns></returns>
        public bool OnClickAnimationIcon(HslThumbnailItemBase item)
        {
            HslThumbnailTreeItem tItem = item as HslThumbnailTreeItem;
            if (tItem == null)
            {
                return false;
            }

            LanneliaPreviewAnimationEventArgs e = new LanneliaPreviewAnimationEventArgs();
            // PageIndex is the flat index from IndexOf, which counts layouts, and not the position
            // in ThumbnailItems. For masters A (2 layouts) and B, B gets 3.
            e.PageIndex = IndexOf(tItem);
            if (ExecutePreviewAnimation != null)
            {
                ExecutePreviewAnimation(this, e);
            }

            return true;
        }

        #endregion
        #region LanneliaThumbnailTreeViewCtrl Event function

        /// <summary>
        /// ViewLoadedEvent is suppressed while IsEventLock is set, like the other events.
        /// </summary>
        private void LanneliaThumbnailTreeViewCtrl_Loaded(object sender, RoutedEventArgs e)
        {
            if (!IsEventLock)
            {
                if (ViewLoadedEvent != null)
                {
                    ViewLoadedEvent(this, e);
                }
            }
        }

        private void LanneliaThumbnailTreeViewCtrl_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            OnSetFocusEvent(e);
        }

        /// <summary>
        /// Runs after every layout pass. UpdateZoom exits early while nothing it measures has
        /// changed. A pending scroll stays queued while ResetScrollPos returns false, which happens
        /// only during a vertical scroll animation, so it is retried on a later pass.
        /// </summary>
        private void LanneliaThumbnailTreeViewCtrl_LayoutUpdated(object sender, EventArgs e)
        {
            UpdateZoom();

            if (m_ScrollPosIndex != -1)
            {
                if (ResetScrollPos(true))
                {
                    m_ScrollPosIndex = -1;
                }
            }
        }

        private void LanneliaThumbnailTreeViewCtrl_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // A change of the tree's selected item drops the caret and also resets the insert and
            // move data.
            RemoveCaretAdorner(true);
        }

        private void LanneliaThumbnailTreeViewCtrl_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A left press during a drag cancels the drag without dropping anything. Marking the
            // event handled keeps the press from reaching the items below.
            if (m_MouseMoveStyle == MouseMoveStyle.Drag)
            {
                EndDrag();
                IsCancelDrag = true;
                e.Handled = true;
                return;
            }

            // Records the press point that MouseMove measures the drag threshold from.
            m_LButtonDownStartPoint = e.GetPosition(this);
            OnSetFocusEvent(e);
        }

        private void LanneliaThumbnailTreeViewCtrl_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Clearing the start point means no further drag can start, and no drag preview
            // updates, until the next press.
            m_LButtonDownStartPoint = null;
        }

		private void LanneliaThumbnailTreeViewCtrl_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
		{
			// A right press during a drag cancels it. IsCancelDrag then makes the matching right
			// button release skip the context menu, and Handled keeps MouseDown from clearing that
			// flag.
			if (m_MouseMoveStyle == MouseMoveStyle.Drag)
			{
				EndDrag();
				IsCancelDrag = true;
				e.Handled = true;
				return;
			}

			OnSetFocusEvent(e);
		}

		private void LanneliaThumbnailTreeViewCtrl_MouseDown(object sender, MouseButtonEventArgs e)
		{
            IsCancelDrag = false;

            // Runs for any button that reaches this bubbling handler. It works out the insert
            // position in scroll viewer coordinates and raises ExecuteInsertCursor if the position
            // differs from InsertData.
            HslThumbnailInsertData insertData = GetInsertIndex(e.GetPosition(m_ScrollViewer));
            OnMouseDownInsertCursor(insertData);
        }

        private void LanneliaThumbnailTreeViewCtrl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (m_MouseMoveStyle == MouseMoveStyle.Drag)
            {
                if (m_MoveSelectItem != null)
                {
                    Point pt = e.GetPosition(this);
                    // The drop counts only when the pointer, measured from this control's origin,
                    // lies within a rectangle the size of the scroll viewer.
                    Rect rt = new Rect(new Point(0, 0), m_ScrollViewer.RenderSize);
                    if (rt.Contains(pt))
                    {
                        // The drop index comes from the last m_MoveData computed during preview
                        // moves, because this release event carries no target of its own. isMaster
                        // is the inverse of the dragged item's IsLayout.
                        int moveIndex = GetDragInsertIndex(m_MoveData);
                        if (moveIndex >= 0)
                        {
                            if(m_DragCopyState)
                            {
                                OnExecuteCopyMoveItem(moveIndex, !m_MoveSelectItem.IsLayout);
                            }
                            else
                            {
                                OnExecuteMoveItem(moveIndex, !m_MoveSelectItem.IsLayout);
                            }
                        }
                    }

                    // The drag ends whether or not the drop was inside the view, which also
                    // releases mouse capture.
                    EndDrag();
                    e.Handled = true;
                }
            }
        }

        private void LanneliaThumbnailTreeViewCtrl_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
		{
            if (IsCancelDrag)
            {
                IsCancelDrag = false;
                e.Handled = true;
                return;
            }

            // The context menu is requested with SelectItemType.None from this control-level
            // handler.
            OnExecuteContextMenu(SelectItemType.None);
            e.Handled = true;
        }

        private void LanneliaThumbnailTreeViewCtrl_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (m_ScrollViewer == null)
            {
                return;
            }

            // Runs only during a drag and while the press point is still recorded. The cursor is
            // refreshed on every move, so the copy or move cursor follows the Ctrl key even
            // without key events.
            if (m_MouseMoveStyle == MouseMoveStyle.Drag && m_LButtonDownStartPoint.HasValue)
            {
                // Cursor type on CTRL key state
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    SetCursor(1);	// Copy cursor
                }
                else
                {
                    SetCursor(2);	// Cut cursor
                }

                Point pt = e.GetPosition(this);
                Rect rt = new Rect(new Point(0, 0), m_ScrollViewer.RenderSize);
                if (rt.Contains(pt))
                {
                    // Recomputes the drop target from the pointer. GetMoveItem marks the result as
                    // not updated when the drop index is unchanged, which lets UpdateMoveAdorner
                    // skip redrawing the caret.
                    m_MoveData = GetMoveItem(pt);
                    if (m_MoveData.IsValid)
                    {
                        Trace.WriteLine(string.Format("Move Data: {0}, {1}", m_MoveData.ThumbnailIndex, m_MoveData.IsTop)); 
                    }
                    UpdateMoveAdorner();

                    if (m_ScrollViewer != null && sender == this)
                    {
                        // The auto-scroll timer reads this stored position on each tick, because a
                        // tick has no mouse event of its own.
                        m_MousePosition = pt;
                        AutoScrollWithDrag();
                    }
                }
                else
                {
                    // Outside the view only InsertData is invalidated. m_MoveData keeps its last
                    // value, but the release handler ignores drops outside the view.
                    InsertData = new HslThumbnailInsertData(-1, -1, false);
                    SetCursor(3);	// No drop
                }
            }
        }

        private void LanneliaThumbnailTreeViewCtrl_MouseMove(object sender, MouseEventArgs e)
		{
            // Default state
            if (m_MouseMoveStyle == MouseMoveStyle.Default)
            {
                if (e.LeftButton == MouseButtonState.Pressed && m_LButtonDownStartPoint.HasValue)
                {
                    // Drag condition
                    Point pt = e.GetPosition(this);
                    // The drag starts once the pointer has moved further than the system drag
                    // distance on either axis from the press point.
                    if ((Math.Abs(pt.X - m_LButtonDownStartPoint.Value.X) > SystemParameters.MinimumHorizontalDragDistance) ||
                        (Math.Abs(pt.Y - m_LButtonDownStartPoint.Value.Y) > SystemParameters.MinimumVerticalDragDistance))
                    {
                        // A press that started on a Thumb, such as a scroll bar thumb, never turns
                        // into an item drag. A drag also needs an item armed by OnMouseButtonDown.
                        if (e.OriginalSource is Thumb == false && m_MoveSelectItem != null)
                        {
                            BeginDrag(e);
                        }
                    }
                }
            }
        }

        private void LanneliaThumbnailTreeViewCtrl_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // 기본 상태
            if (m_MouseMoveStyle == MouseMoveStyle.Default)
            {
                // Zoom
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    // Ctrl+wheel becomes a zoom command, and a zero delta changes nothing. The
                    // event is marked handled, so the wheel does not also scroll the view.
                    string command = "";
                    if (e.Delta > 0)
                    {
                        command = "ZoomInc";
                    }
                    else if (e.Delta < 0)
                    {
                        command = "ZoomDec";
                    }
                    else
                    {
                        return;
                    }

                    OnSetFocusEvent(e);
                    this.Focus();
                    
                    OnExecuteAction(command);
                    
                    e.Handled = true;
                }
            }
        }

        private void LanneliaThumbnailTreeViewCtrl_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (m_MouseMoveStyle == MouseMoveStyle.Drag)
            {
                if (m_ScrollViewer != null)
                {
                    if (e.Delta > 0)
                    {
                        // During a drag each wheel notch moves the target offset by the fixed
                        // step, whatever the size of the delta.
                        m_ScrollViewer.TargetVerticalOffset = m_ScrollViewer.VerticalOffset - m_DragScrollOffset;
                    }
                    else if (e.Delta < 0)
                    {
                        m_ScrollViewer.TargetVerticalOffset = m_ScrollViewer.VerticalOffset + m_DragScrollOffset;
                    }
                }
            }
        }

        private void LanneliaThumbnailTreeViewCtrl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (m_MouseMoveStyle == MouseMoveStyle.Drag)
            {
                if (e.IsDown)
                {
                    if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
                    {
                        // The flag check makes key auto-repeat set the cursor only once.
                        if (!m_DragCopyState)
                        {
                            m_DragCopyState = true;
							SetCursor(1);   // Copy cursor
						}
                    }
                    else if (e.Key == Key.Escape)
                    {
                        // Escape ends the drag without raising a move or copy event.
                        EndDrag();
                    }
                }
            }
            else
            {
                // Outside a drag, keys go to ExecuteKeyEvent subscribers. When a subscriber marks
                // the key handled, keyboard focus is pulled back to this control.
                OnExecuteKeyEvent(e);

                if (e.Handled)
                {
                    this.Focus();
                }
            }
        }

        private void LanneliaThumbnailTreeViewCtrl_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (m_MouseMoveStyle == MouseMoveStyle.Drag)
            {
                if (e.IsDown == false)
                {
                    if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
                    {
                        // Releasing Ctrl turns a copy drag back into a move drag.
                        if (m_DragCopyState)
                        {
                            m_DragCopyState = false;
                            SetCursor(2);   // Cut cursor
                        }
                    }
                }
            }
        }

        private void ScrollViewer_VisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (ViewSite != null)
            {
                // A change in the scroll viewer's visibility is reported to the host as a layout
                // change.
                ViewSite.NotifyUpdateViewLayout();
            }
        }

        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Events in which nothing actually changed are filtered out, so the host is asked to
            // refresh thumbnails only on real scroll or size changes.
            if (e.VerticalChange != 0 ||
                e.HorizontalChange != 0 ||
                e.ExtentWidthChange != 0 ||
                e.ExtentHeightChange != 0 ||
                e.ViewportWidthChange != 0 ||
                e.ViewportHeightChange != 0)
            {
                if (ViewSite != null)
                {
                    ViewSite.NotifyUpdateThumbnail();
                }
            }
        }

        private void m_ScrollViewer_ComplateAnimate(object sender, EventArgs e)
        {
            // The end of an animated scroll also asks the host to refresh thumbnails.
            if (ViewSite != null)
            {
                ViewSite.NotifyUpdateThumbnail();
            }
        }
        #endregion

        #region ILanneliaThumbnailTreeViewCtrl interface

        public void AddItem(HslThumbnailTreeItem item)
        {
            // Does nothing until OnApplyTemplate has assigned ItemsSource. The same guard appears
            // in every mutator below.
            if (ItemsSource == null)
            {
                return;
            }

            IsEventLock = true;
            if (ThumbnailItems != null)
            {
                ThumbnailItems.Add(item);
            }
            IsEventLock = false;
        }

        public void InsertItem(HslThumbnailTreeItem item, int index)
        {
            if (ItemsSource == null)
            {
                return;
            }

            // index is a master-level position. index == Count appends, and anything outside
            // 0..Count is silently ignored.
            if (index < 0 || index > ThumbnailItems.Count)
            {
                return;
            }

            IsEventLock = true;
            if (ThumbnailItems != null)
            {
                ThumbnailItems.Insert(index, item);
            }
            IsEventLock = false;
        }

        public void MoveItem(HslThumbnailTreeItem item, int index)
        {
            RemoveCaretAdorner(true);

            if (ItemsSource == null)
            {
                return;
            }

            IsEventLock = true;
            if (ThumbnailItems != null)
            {
                // index is a master-level position in ThumbnailItems, not a flat index. If the
                // item is not found nothing moves, but its IsAnimationEffect is still cleared.
                int oldIndex = ThumbnailItems.IndexOf(item);
                if (oldIndex >= 0)
                {
                    ThumbnailItems.Move(oldIndex, index);
                }
            }
            item.IsAnimationEffect = false;
            IsEventLock = false;
        }

        public void SetItem(HslThumbnailTreeItem item, int index)
        {
            RemoveCaretAdorner(true);

            if (ItemsSource == null)
            {
                return;
            }

            IsEventLock = true;
            if (ThumbnailItems != null)
            {
                // Replaces the master at a master-level position. The caret was removed first,
                // because it may be attached to the replaced container.
                ThumbnailItems[index] = item;
            }
            item.IsAnimationEffect = false;
            IsEventLock = false;
        }

        public void RemoveItem(HslThumbnailTreeItem item)
        {
            RemoveCaretAdorner(true);

            if (ItemsSource == null)
            {
                return;
            }

            if (ThumbnailItems == null)
            {
                return;
            }

            IsEventLock = true;
            ThumbnailItems.Remove(item);
            IsEventLock = false;
        }

        public void RemoveItem(string pageID)
        {
            RemoveCaretAdorner(true);

            if (ItemsSource == null)
            {
                return;
            }

            if (ThumbnailItems == null)
            {
                return;
            }

            // Only the first master with a matching PageGUID is removed, and layouts are not
            // searched. The loop stops right after the removal, so it never goes on enumerating a
            // collection it has just changed.
            foreach (HslThumbnailTreeItem item in ThumbnailItems)
            {
                if (item.PageGUID == pageID)
                {
                    IsEventLock = true;
                    ThumbnailItems.Remove(item);
                    IsEventLock = false;
                    break;
                }
            }
        }

        public void Clear(bool isDispose)
        {
            RemoveCaretAdorner(true);

            if (ItemsSource == null)
            {
                return;
            }

            if (ThumbnailItems == null)
            {
                return;
            }

            IsEventLock = true;
            // With true each master is disposed before the clear. With false the items are only
            // detached from the view.
            if (isDispose)
            {
                foreach (HslThumbnailTreeItem item in ThumbnailItems)
                {
                    item.Dispose();
                }
            }
            ThumbnailItems.Clear();
            IsEventLock = false;
        }

        /// <summary>
        /// Returns the number of masters, unlike GetItemCount, which also counts layouts.
        /// </summary>
        public int GetCount()
        {
            if (ItemsSource == null)
            {
                return 0;
            }

            if (ThumbnailItems == null)
            {
                return 0;
            }

            return ThumbnailItems.Count;
        }

        public int IndexOf(HslThumbnailTreeItem item)
        {
            if (ItemsSource == null)
            {
                return -1;
            }

            if (ThumbnailItems == null)
            {
                return -1;
            }
            
            // Returns the flat index: each earlier master adds 1 plus its layout count. For
            // example, with masters A (2 layouts), B (1) and C (0), B gives 1 + 2 = 3, and B's
            // first layout gives 1 + 3 = 4. A layout without a MasterItem returns -1. A master not
            // in ThumbnailItems gives masterIndex -1, so the loop never runs and the result is 0.
            if (item.IsLayout)
            {
                if (item.MasterItem != null)
                {
                    int index = item.MasterItem.IndexOf(item) + 1;
                    int masterIndex = ThumbnailItems.IndexOf(item.MasterItem);

                    for (int i = 0; i < masterIndex; i++)
                    {
                        index += 1;
                        index += ThumbnailItems[i].Layouts.Count;
                    }
                    return index;
                }
            }
            else
            {
                int index = 0;
                int masterIndex = ThumbnailItems.IndexOf(item);
                for (int i = 0; i < masterIndex; i++)
                {
                    index += 1;
                    index += ThumbnailItems[i].Layouts.Count;
                }
                return index;
            }

            return -1;
        }

        public HslThumbnailTreeItem GetItemAt(int index)
        {
            int itemIndex = index;
            int sectionItem = 0;

            foreach (HslThumbnailTreeItem item in ThumbnailItems)
            {
                // Each master's section spans 1 + its layout count. The index is reduced section
                // by section until it lands inside one. Offset 0 inside a section is the master
                // itself, and any other offset asks the master for layout (offset - 1). For
                // example, with A (2) and B (1), index 4 subtracts 3 for A, leaving 1 in B, which
                // gives B.GetItemAt(0). An index past the end returns null.
                sectionItem = item.Layouts.Count + 1;
                if (sectionItem > itemIndex)
                {
                    if (itemIndex == 0)
                    {
                        return item;
                    }
                    else
                    {
                        return item.GetItemAt(itemIndex - 1);
                    }
                }

                itemIndex -= sectionItem;
            }

            return null;
        }

        public HslThumbnailTreeItem GetItemAt(string pageID)
        {
            if (ThumbnailItems == null)
            {
                return null;
            }

            foreach (HslThumbnailTreeItem item in ThumbnailItems)
            {
                // Only masters are compared, so a layout's PageGUID never matches here.
                if (item.PageGUID == pageID)
                {
                    return item;
                }
            }

            return null;
        }

        public int GetItemCount()
        {
            int index = 0;

            foreach (HslThumbnailTreeItem item in ThumbnailItems)
            {
                // Flat total. A (2 layouts), B (1) and C (0) give 3 + 2 + 1 = 6.
                index += item.Layouts.Count + 1;
            }

            return index;
        }

        public Size GetItemSize(int itemIndex)
        {
            int maxIndex = GetItemCount();
            if (itemIndex < 0 || itemIndex >= maxIndex)
            {
                return new Size(0, 0);
            }

            Size size = new Size(0, 0);
            HslThumbnailTreeItem item = GetItemAt(itemIndex);
            if (item != null)
            {
                // Returns the cached size for the item's kind. The result is 0 by 0 for an
                // out-of-range index or before UpdateZoom has measured anything.
                if (item.IsLayout && m_LayoutItemSize != Size.Empty)
                {
                    size.Width = m_LayoutItemSize.Width;
                    size.Height = m_LayoutItemSize.Height;
                }
                else if (m_MasterItemSize != Size.Empty)
                {
                    size.Width = m_MasterItemSize.Width;
                    size.Height = m_MasterItemSize.Height;
                }
            }

            return size;
        }

        public List<HslThumbnailItemBase> GetVisibleItems()
        {
            if (m_ScrollViewer == null)
            {
                return null;
            }

            if (ThumbnailItems == null)
            {
                return null;
            }

            // Masters are stacked vertically, so the visible ones form one run. Once a visible
            // item has been found, the first invisible child or master ends the scan. Masters
            // without a generated container are skipped and do not end the run.
            bool isEnd = false;
            List<HslThumbnailItemBase> retItem = new List<HslThumbnailItemBase>();

            bool isFirst = false;
            foreach (HslThumbnailTreeItem item in ThumbnailItems)
            {
                if (item == null)
                {
                    continue;
                }

                LanneliaThumbnailTreeViewItem viewItem =
                    ItemContainerGenerator.ContainerFromItem(item) as LanneliaThumbnailTreeViewItem;
                if (viewItem != null)
                {
                    if (IsVisibleItem(viewItem))
                    {
                        // A master is listed only when its own content intersects the view. Its
                        // visible children can still be listed when the master's content has
                        // scrolled off the top.
                        if (IsVisibleItem(viewItem.Content))
                        {
                            isFirst = true;
                            retItem.Add(item);
                        }

                        for (int i = 0; i < item.Layouts.Count; i++)
                        {
                            LanneliaThumbnailTreeViewItem childItem = viewItem.GetChildItem(i);
                            if (childItem != null)
                            {
                                if (IsVisibleItem(childItem))
                                {
                                    isFirst = true;
                                    retItem.Add(item.Layouts[i]);
                                }
                                else
                                {
                                    if (isFirst)
                                    {
                                        isEnd = true;
                                        break;
                                    }
                                }
                            }
                        }

                        if (isEnd)
                        {
                            break;
                        }
                    }
                    else
                    {
                        if (isFirst)
                        {
                            break;
                        }
                    }
                }
            }

            return retItem;
        }

        public List<HslThumbnailItemBase> GetVisibleMasterItems(bool isOnlyContent)
        {
            if (m_ScrollViewer == null)
            {
                return null;
            }

            if (ThumbnailItems == null)
            {
                return null;
            }

            List<HslThumbnailItemBase> retItem = new List<HslThumbnailItemBase>();

            bool isFirst = false;
            foreach (HslThumbnailTreeItem masterItem in ThumbnailItems)
            {
                if (masterItem == null)
                {
                    continue;
                }

                LanneliaThumbnailTreeViewItem viewItem =
                    ItemContainerGenerator.ContainerFromItem(masterItem) as LanneliaThumbnailTreeViewItem;
                if (viewItem != null)
                {
                    if (IsVisibleItem(viewItem))
                    {
                        // With isOnlyContent the master's own content must intersect the view.
                        // Without it, any part of the container counts, including its children.
                        if (isOnlyContent)
                        {
                            if (IsVisibleItem(viewItem.Content))
                            {
                                isFirst = true;
                                retItem.Add(masterItem);
                            }
                        }
                        else
                        {
                            isFirst = true;
                            retItem.Add(masterItem);
                        }
                    }
                    else
                    {
                        if (isFirst)
                        {
                            break;
                        }
                    }
                }
            }

            return retItem;
        }

        /// <summary>
        /// Thumbnail 스크롤 포지션 영역 재설정 - Page Index
        /// </summary>
        /// <param name="itemIndex">Thumbnail index</param>
        /// <param name="isForce">강제 포지션 재설정 여부</param>
        /// <param name="isAnimate">Thumbnail 이동 시 Animation 표시 여부</param>
        public void ResetScrollPos(int itemIndex, bool isForce, bool isAnimate)
        {
            // A newer request replaces an older pending one. Without isForce the request waits for
            // the next LayoutUpdated, which always scrolls with animation, so isAnimate only
            // applies to forced calls.
            m_ScrollPosIndex = itemIndex;
            if (isForce)
            {
                if (ResetScrollPos(isAnimate))
                {
                    m_ScrollPosIndex = -1;
                }
            }
        }

        public void OnSetFocusEvent(RoutedEventArgs e)
        {
            if (!IsEventLock)
            {
                if (SetFocusEvent != null)
                {
                    SetFocusEvent(this, e);
                }
            }
        }

        public void OnExecuteContextMenu(SelectItemType type)
        {
            if (!IsEventLock)
            {
                if (ExecuteContextMenu != null)
                {
                    LanneliaContextMenuEventArgs args = new LanneliaContextMenuEventArgs();
                    args.ItemType = type;
                    ExecuteContextMenu(this, args);
                }
            }
        }

        public void OnExecuteKeyEvent(KeyEventArgs e)
        {
            if (!IsEventLock)
            {
                if (ExecuteKeyEvent != null)
                {
                    ExecuteKeyEvent(this, e);
                }
            }
        }

        void OnExecuteInsertCursor(int sectionIndex, int thumbnailIndex, bool isValid)
        {
            if (!IsEventLock)
            {
                if (ExecuteInsertCursor != null)
                {
                    LanneliaInsertCursorEventArgs ags = new LanneliaInsertCursorEventArgs();
                    // Each field is copied from the insert data passed to OnMouseDownInsertCursor.
                    // SectionIndex is -1 for all insert data built in this class.
                    ags.SectionIndex = sectionIndex;
                    ags.ThumbnailIndex = thumbnailIndex;
                    ags.IsValid = isValid;

                    ExecuteInsertCursor(this, ags);
                }
            }
        }

        public void OnExecuteAction(string command)
        {
            if (!IsEventLock)
            {
                if (ExecuteAction != null)
                {
                    LanneliaActionEventArgs ags = new LanneliaActionEventArgs();
                    ags.Command = command;
                    ExecuteAction(this, ags);
                }
            }
        }

        public void OnExecuteMoveItem(int moveIndex, bool isMaster)
        {
            if (!IsEventLock)
            {
                if (ExecuteMoveItem != null)
                {
                    LanneliaMoveItemEventArgs ags = new LanneliaMoveItemEventArgs();
                    // MoveIndex is a flat drop index from GetDragInsertIndex. SectionIndex is
                    // always -1, and OnExecuteCopyMoveItem fills its arguments the same way.
                    ags.MoveIndex = moveIndex;
                    ags.SectionIndex = -1;
                    ags.IsMaster = isMaster;
                    ExecuteMoveItem(this, ags);
                }
            }
        }

        public void OnExecuteCopyMoveItem(int moveIndex, bool isMaster)
        {
            if (!IsEventLock)
            {
                if (ExecuteCopyMoveItem != null)
                {
                    LanneliaMoveItemEventArgs ags = new LanneliaMoveItemEventArgs();
                    ags.MoveIndex = moveIndex;
                    ags.SectionIndex = -1;
                    ags.IsMaster = isMaster;
                    ExecuteCopyMoveItem(this, ags);
                }
            }
        }

        public void SetSelectedItemsIndex(IList<int> indexs)
        {
            // Takes flat indices and only adds to the current selection, without clearing it
            // first. Indices whose containers are not generated are skipped.
            IsEventLock = true;

            foreach (int index in indexs)
            {
                LanneliaThumbnailTreeViewItem viewItem = GetViewItem(index);
                if (viewItem != null)
                {
                    viewItem.IsItemSelected = true;
                }
            }

            IsEventLock = false;
        }

        public void ClearSelectedItems()
        {
            foreach (LanneliaThumbnailTreeViewItem viewItem in SelectedItems)
            {
                // Each container's own IsEventLock is raised while its IsItemSelected is cleared,
                // and the list is emptied afterwards.
                viewItem.IsEventLock = true;
                viewItem.IsItemSelected = false;
                viewItem.IsEventLock = false;
            }
            SelectedItems.Clear();
        }

        public void UpdateAdorner()
        {
            // The caret shows the insert cursor only while no drag is active. During a drag the
            // caret belongs to UpdateMoveAdorner, so it is removed here while its data is kept.
            if (m_MouseMoveStyle != MouseMoveStyle.Default)
            {
                RemoveCaretAdorner(false);
                return;
            }

            if (!InsertData.IsValid)
            {
                RemoveCaretAdorner(true);
                return;
            }

            RemoveCaretAdorner(false);
            if (InsertData.ThumbnailIndex != -1)
            {
                bool isEnd = false;
                int index = InsertData.ThumbnailIndex;

                // An insert position equal to the item count means after the last item. The caret
                // is then attached to the last item with IsEnd set. For example, with 6 items an
                // index of 6 draws on item 5.
                if (GetItemCount() == InsertData.ThumbnailIndex)
                {
                    index -= 1;
                    isEnd = true;
                }

                LanneliaThumbnailTreeViewItem viewItem = GetViewItem(index);
                if (viewItem != null)
                {
                    m_CaretAdornerLayer = AdornerLayer.GetAdornerLayer(viewItem);

                    Point pt = new Point(0, 0);
                    // The caret sits 2 px above the item, and 5 px further left for a layout item.
                    pt.Y = -2;
                    if (!viewItem.IsMaster())
                    {
                        pt.X = -5;
                    }

                    m_CaretAdorner = new LanneliaThumbnailCaretAdorner(viewItem, m_RootPartPanel, this, pt);
                    m_CaretAdorner.IsEnd = isEnd;
                    m_CaretAdornerLayer.Add(m_CaretAdorner);
                }
            }
        }

        public HslThumbnailInsertData GetInsertIndex(HslThumbnailTreeItem item, bool isUp)
        {
            // Returns the flat position before the item, or with isUp false the position right
            // after it. For B at flat index 3, isUp gives 3 and otherwise 4. For a master with
            // layouts, 4 falls between the master and its first layout.
            int index = IndexOf(item);
            if (!isUp)
            {
                index += 1;
            }
            return new HslThumbnailInsertData(-1, index, true);
        }

        public void OnMouseDownInsertCursor(HslThumbnailInsertData insertData)
        {
            bool isEvent = false;
            // The event is raised only when the position differs from InsertData. InsertData
            // itself is not assigned here, only reset to invalid when the caret is removed.
            if (!insertData.Equals(InsertData))
            {
                RemoveCaretAdorner(true);
                isEvent = true;
            }

            if (isEvent)
            {
                OnExecuteInsertCursor(insertData.SectionIndex, 
                                      insertData.ThumbnailIndex, 
                                      insertData.IsValid);
            }
        }

        public Size GetZoomSize(float zoom)
        {
            // Works out the control width that would show items at the given zoom, the inverse of
            // the ratio in UpdateZoom. The height stays ActualHeight, and a control with no size,
            // or a zero base width, yields 0 by 0.
            Size size = new Size(ActualWidth, ActualHeight);
            if (size.Width == 0 && size.Height == 0)
            {
                return new Size(0, 0);
            }

            double baseWidth = ZoomModel.BaseSize.Width * zoom;
            if (baseWidth == 0)
            {
                return new Size(0, 0);
            }

            // For example, a base width of 200 at zoom 1.5 gives 300, plus the item margins and
            // the number column, plus the system scroll bar width when the vertical bar is
            // visible.
            size.Width = baseWidth + (m_Margin.GetItemTotalMarginWidth() + m_Margin.NumberWidth);
            if (m_ScrollViewer != null)
            {
                if (m_ScrollViewer.AniVerticalScrollBar.Visibility == Visibility.Visible)
                {
                    size.Width += SystemParameters.VerticalScrollBarWidth;
                }
            }

            return size;
        }

        public void SetBaseSize(Size baseSize)
        {
            // The host is notified only when the base size actually changes.
            if (ZoomModel.BaseSize != baseSize)
            {
                ZoomModel.SetBaseSize(baseSize);
                if (ViewSite != null)
                {
                    ViewSite.NotifyUpdateViewLayout();
                }
            }
        }

        public void LoadedItem(HslThumbnailTreeItem item)
        {
            if (item == null)
            {
                return;
            }

            // Only layout items are forwarded, together with their position among their master's
            // layouts. Masters, with no MasterItem, are ignored.
            if (item.MasterItem == null)
            {
                return;
            }

            if (ViewSite != null)
            {
                ViewSite.LoadedItem(item, item.MasterItem.IndexOf(item));
            }
        }

        public Point ClientToScreen(Point point)
        {
            return PointToScreen(point);
        }

        #endregion

        #region Internal Function

        // 이벤트 등록
        private void RegisterEvent()
        {
            // Handlers are added with new delegates and removed in UnregisterEvent with new
            // delegates of the same method and target. The removal works because delegate equality
            // compares the target and the method.
            Loaded += new RoutedEventHandler(LanneliaThumbnailTreeViewCtrl_Loaded);
            GotKeyboardFocus += new KeyboardFocusChangedEventHandler(LanneliaThumbnailTreeViewCtrl_GotKeyboardFocus);
            LayoutUpdated += new EventHandler(LanneliaThumbnailTreeViewCtrl_LayoutUpdated);
            SelectedItemChanged += new RoutedPropertyChangedEventHandler<object>(LanneliaThumbnailTreeViewCtrl_SelectedItemChanged);

            PreviewMouseLeftButtonDown += new MouseButtonEventHandler(LanneliaThumbnailTreeViewCtrl_PreviewMouseLeftButtonDown);
            PreviewMouseLeftButtonUp += new MouseButtonEventHandler(LanneliaThumbnailTreeViewCtrl_PreviewMouseLeftButtonUp);
            PreviewMouseRightButtonDown += new MouseButtonEventHandler(LanneliaThumbnailTreeViewCtrl_PreviewMouseRightButtonDown);
            MouseDown += new MouseButtonEventHandler(LanneliaThumbnailTreeViewCtrl_MouseDown);
            MouseLeftButtonUp += new MouseButtonEventHandler(LanneliaThumbnailTreeViewCtrl_MouseLeftButtonUp);
            MouseRightButtonUp += new MouseButtonEventHandler(LanneliaThumbnailTreeViewCtrl_MouseRightButtonUp);
            PreviewMouseMove += new MouseEventHandler(LanneliaThumbnailTreeViewCtrl_PreviewMouseMove);
            MouseMove += new MouseEventHandler(LanneliaThumbnailTreeViewCtrl_MouseMove);
            
            PreviewMouseWheel += new MouseWheelEventHandler(LanneliaThumbnailTreeViewCtrl_PreviewMouseWheel);
            MouseWheel += new MouseWheelEventHandler(LanneliaThumbnailTreeViewCtrl_MouseWheel);
            
            PreviewKeyDown += new KeyEventHandler(LanneliaThumbnailTreeViewCtrl_PreviewKeyDown);
            PreviewKeyUp += new KeyEventHandler(LanneliaThumbnailTreeViewCtrl_PreviewKeyUp);

            // The scroll viewer events are attached only when the template part was found.
            if (m_ScrollViewer != null)
            {
                m_ScrollViewer.VisibleChanged += new DependencyPropertyChangedEventHandler(ScrollViewer_VisibleChanged);
                m_ScrollViewer.ScrollChanged += new ScrollChangedEventHandler(ScrollViewer_ScrollChanged);
                m_ScrollViewer.ComplateAnimate += new EventHandler(m_ScrollViewer_ComplateAnimate);
            }
        }

        // 이벤트 등록 해제
        private void UnregisterEvent()
        {
            Loaded -= new RoutedEventHandler(LanneliaThumbnailTreeViewCtrl_Loaded);
            GotKeyboardFocus -= new KeyboardFocusChangedEventHandler(LanneliaThumbnailTreeViewCtrl_GotKeyboardFocus);
            LayoutUpdated -= new EventHandler(LanneliaThumbnailTreeViewCtrl_LayoutUpdated);
            SelectedItemChanged -= new RoutedPropertyChangedEventHandler<object>(LanneliaThumbnailTreeViewCtrl_SelectedItemChanged);

            PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(LanneliaThumbnailTreeViewCtrl_PreviewMouseLeftButtonDown);
            PreviewMouseLeftButtonUp -= new MouseButtonEventHandler(LanneliaThumbnailTreeViewCtrl_PreviewMouseLeftButtonUp);
            PreviewMouseRightButtonDown -= new MouseButtonEventHandler(LanneliaThumbnailTreeViewCtrl_PreviewMouseRightButtonDown);
			MouseDown -= new MouseButtonEventHandler(LanneliaThumbnailTreeViewCtrl_MouseDown);
			MouseLeftButtonUp -= new MouseButtonEventHandler(LanneliaThumbnailTreeViewCtrl_MouseLeftButtonUp);
            MouseRightButtonUp -= new MouseButtonEventHandler(LanneliaThumbnailTreeViewCtrl_MouseRightButtonUp);
            PreviewMouseMove -= new MouseEventHandler(LanneliaThumbnailTreeViewCtrl_PreviewMouseMove);
            MouseMove -= new MouseEventHandler(LanneliaThumbnailTreeViewCtrl_MouseMove);
            PreviewMouseWheel -= new MouseWheelEventHandler(LanneliaThumbnailTreeViewCtrl_PreviewMouseWheel);
            MouseWheel -= new MouseWheelEventHandler(LanneliaThumbnailTreeViewCtrl_MouseWheel);

            PreviewKeyDown -= new KeyEventHandler(LanneliaThumbnailTreeViewCtrl_PreviewKeyDown);
            PreviewKeyUp -= new KeyEventHandler(LanneliaThumbnailTreeViewCtrl_PreviewKeyUp);

            if (m_ScrollViewer != null)
            {
                m_ScrollViewer.VisibleChanged -= new DependencyPropertyChangedEventHandler(ScrollViewer_VisibleChanged);
                m_ScrollViewer.ScrollChanged -= new ScrollChangedEventHandler(ScrollViewer_ScrollChanged);
                m_ScrollViewer.ComplateAnimate -= new EventHandler(m_ScrollViewer_ComplateAnimate);
            }
        }

        private void UpdateZoom()
        {
            // Skips the work once a zoom exists, both item sizes have been measured and the
            // margin's recorded view size and scroll bar states still match. Until a container has
            // been generated the sizes stay Empty, so the calculation runs again on every layout
            // pass.
            if (ZoomModel.Zoom != 0 &&
                m_MasterItemSize != Size.Empty &&
                m_LayoutItemSize != Size.Empty &&
                m_Margin.IsSame(ActualWidth, ActualHeight, m_ScrollViewer.AniHorizontalScrollBar.Visibility, m_ScrollViewer.AniVerticalScrollBar.Visibility))
			{
				return;
			}

			// Records the current view state so a later IsSame check can detect a change.
			m_Margin.ThumbnailViewWidth = ActualWidth;
			m_Margin.ThumbnailViewHeight = ActualHeight;
			m_Margin.HorizontalScrollBarVisibility = m_ScrollViewer.AniHorizontalScrollBar.Visibility;
			m_Margin.VerticalScrollBarVisibility = m_ScrollViewer.AniVerticalScrollBar.Visibility;

            double numberWidth = m_Margin.NumberWidth;
            if (ThumbnailItems.Count > 0)
            {
                foreach (HslThumbnailTreeItem item in ThumbnailItems)
                {
                    if (item.IsLayout)
                    {
                        continue;
                    }

                    // Only the first master with a generated container is measured, and the loop
                    // stops after it.
                    LanneliaThumbnailTreeViewItem viewItem = ItemContainerGenerator.ContainerFromItem(item) as LanneliaThumbnailTreeViewItem;
                    if (viewItem != null)
                    {
                        // Number Area 크기 계산
                        Grid infoPane = HslSearchControl.GetDescendantByName(viewItem, "InfoPane") as Grid;
                        if (infoPane != null)
                        {
                            // The InfoPane width is used as the number column width only when it
                            // exceeds the skin minimum. Otherwise the margin's current NumberWidth
                            // is kept.
                            if (infoPane.ActualWidth > ItemNumberMinWidth)
                            {
                                numberWidth = infoPane.ActualWidth;
                            }
                        }

                        m_MasterItemSize = viewItem.ContentBorder.RenderSize;
                        for (int j = 0; j < viewItem.GetChildCount(); j++)
                        {
                            LanneliaThumbnailTreeViewItem child = viewItem.GetChildItem(j);
                            if (child != null)
                            {
                                // The first generated child supplies the size for all layout
                                // items.
                                m_LayoutItemSize = child.RenderSize;
                                break;
                            }
                        }
                        break;
                    }
                }
            }

            SetMarginNumberWidth(numberWidth);

            // Zoom 비율 계산
            double width = ActualWidth - (m_Margin.GetItemTotalMarginWidth() + numberWidth);
            if (m_ScrollViewer.AniVerticalScrollBar.Visibility == Visibility.Visible)
            {
                width -= SystemParameters.VerticalScrollBarWidth;
            }

            if (ZoomModel.BaseSize.Width > 0)
            {
                ZoomModel.Zoom = width / ZoomModel.BaseSize.Width;
            }
            else
            {
                // A zero base width sets the zoom to 0, which stops the early exit above from
                // applying on later passes.
                ZoomModel.Zoom = 0d;
            }
        }

        private void OnExecuteAddSelectPage(AddSelectType type, string pageGuid)
        {
            if (!IsEventLock)
            {
                if (ExecuteAddSelectPage != null)
                {
                    LanneliaAddSelectPageEventArgs args = new LanneliaAddSelectPageEventArgs();
                    args.Type = type;
                    args.PageGuid = pageGuid;
                    ExecuteAddSelectPage(this, args);
                }
            }
        }

        // Scroll view 기준 항목 위치 구하기(내부적으로는 Render transform변경 사용)
        private Rect GetItemRect(UIElement item)
        {
            if (item == null)
            {
                return new Rect();
            }

            if (m_ScrollViewer == null)
            {
                return new Rect();
            }

            Rect rt = new Rect();
            try
            {
                // Maps the element's own bounds into scroll viewer coordinates, so the result
                // reflects the current scroll position. When the transform fails, the message is
                // shown and an all-zero rectangle is returned.
                rt = item.TransformToAncestor(m_ScrollViewer).TransformBounds(new Rect(new Point(0, 0), item.RenderSize));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                rt = new Rect();
            }

            return rt;
        }

        // Scroll view 기준 항목 위치 구하기(특히, 가로 배치인 경우 중요함)
        private Rect GetItemRect(int itemIndex)
        {
            // Computes the position arithmetically from the cached sizes instead of the visual
            // tree, so it also works for items whose containers are not generated.
            int maxIndex = GetItemCount();
            if (itemIndex < 0 || itemIndex >= maxIndex)
            {
                return Rect.Empty;
            }

            Rect rect = new Rect(0, 0, 0, 0);

            for (int i = 0; i <= itemIndex; i++)
            {
                HslThumbnailTreeItem item = GetItemAt(i);
                if (item != null)
                {
                    double height = 0;
                    if (item.IsLayout && m_LayoutItemSize != Size.Empty)
                    {
                        rect.Width = m_LayoutItemSize.Width;
                        rect.Height = m_LayoutItemSize.Height;
                        height = m_LayoutItemSize.Height;
                    }
                    else if (m_MasterItemSize != Size.Empty)
                    {
                        rect.Width = m_MasterItemSize.Width;
                        rect.Height = m_MasterItemSize.Height;
                        height = m_MasterItemSize.Height;
                        // The list margin goes before each master except the first. Layout items
                        // get no gap. For example, with master 100, layout 80, margin 10 and a
                        // root top margin of 5, B at flat index 3 (after A with 2 layouts) gets Y
                        // = 100 + 80 + 80 + 10 + 5 = 275.
                        if (i != 0)
                        {
                            rect.Y += m_Margin.ListItemMargin.Top + m_Margin.ListItemMargin.Bottom;
                        }
                    }

                    if (i != itemIndex)
                    {
                        rect.Y += height;
                    }
                }
            }

            rect.Y = rect.Y + m_RootPartPanel.Margin.Top;
            return rect;
        }

        private bool IsVisibleItem(UIElement item)
        {
            if (item == null)
            {
                return false;
            }

            if (m_ScrollViewer == null)
            {
                return false;
            }

            Rect itemRect = GetItemRect(item);

            // An element counts as visible when its rectangle in scroll viewer coordinates meets
            // the viewport, even if only partly.
            Rect rt = new Rect(new Point(0, 0), m_ScrollViewer.RenderSize);
            return rt.IntersectsWith(itemRect);
        }

        private LanneliaThumbnailTreeViewItem GetViewItem(int index)
        {
            HslThumbnailTreeItem item = GetItemAt(index);
            if (item == null)
            {
                return null;
            }

            return GetViewItem(item);
        }

        private LanneliaThumbnailTreeViewItem GetViewItem(HslThumbnailTreeItem item)
        {
            if (item == null)
            {
                return null;
            }

            LanneliaThumbnailTreeViewItem viewItem = null;
            // A layout's container is found through its master's container, since the item
            // container generator of this control only knows about masters. The result is null
            // when either container is missing.
            if (item.IsLayout)
            {
                if (item.MasterItem != null)
                {
                    LanneliaThumbnailTreeViewItem viewMasterItem =
                        ItemContainerGenerator.ContainerFromItem(item.MasterItem)
                        as LanneliaThumbnailTreeViewItem;
                    if (viewMasterItem != null)
                    {
                        viewItem = viewMasterItem.GetChildItem(item);
                    }
                }
            }
            else
            {
                viewItem = ItemContainerGenerator.ContainerFromItem(item) as LanneliaThumbnailTreeViewItem;
            }

            return viewItem;
        }

        private HslThumbnailInsertData GetInsertIndex(Point pt)
        {
            List<HslThumbnailItemBase> item = GetVisibleMasterItems(false);
            if (item == null)
            {
                return new HslThumbnailInsertData(-1, -1, false);
            }

            foreach (HslThumbnailTreeItem masterItem in item)
            {
                if (masterItem != null)
                {
                    LanneliaThumbnailTreeViewItem viewItem = 
                                        ItemContainerGenerator.ContainerFromItem(masterItem) 
                                        as LanneliaThumbnailTreeViewItem;
                    if (viewItem != null)
                    {
                        Rect rt = GetItemRect(viewItem);
                        // The point lies in a master's container. Above its content, the insert
                        // position is before the master. Below its content, in the children area,
                        // it is after the master's last layout. For example, with A holding 2
                        // layouts, a hit under A's content gives 0 + 2 + 1 = 3.
                        if (rt.Contains(pt))
                        {
                            Rect contentRect = GetItemRect(viewItem.Content); ;
                            int index = IndexOf(masterItem);

                            if (contentRect.Top > pt.Y)
                            {
                                return new HslThumbnailInsertData(-1, index, true);
                            }
                            else if (contentRect.Bottom < pt.Y)
                            {
                                index += masterItem.Layouts.Count + 1;
                                return new HslThumbnailInsertData(-1, index, true);
                            }
                            else
                            {
                                // A point on the master's own content matches neither case. Unless
                                // a later check matches, the end position is returned.
                                continue;
                            }
                        }

                        // The empty space above the first master, when the master starts at or
                        // below the viewport top, inserts at 0.
                        if (IndexOf(masterItem) == 0 && rt.Y >= 0)
                        {
                            rt.Height = rt.Y;
                            rt.Y = 0;
                            if (rt.Contains(pt))
                            {
                                return new HslThumbnailInsertData(-1, 0, true);
                            }
                        }
                    }
                }
            }

            // When nothing else matched, the insert position is after the last item.
            return new HslThumbnailInsertData(-1, GetItemCount(), true);
        }

        private void RemoveCaretAdorner(bool isClearData)
        {
            // With isClearData false only the caret is removed and the data is kept for redrawing.
            // With true, InsertData and m_MoveData are also reset to invalid.
            if (m_CaretAdornerLayer != null && m_CaretAdorner != null)
            {
                m_CaretAdornerLayer.Remove(m_CaretAdorner);
                m_CaretAdorner = null;
            }

            if (isClearData)
            {
                InsertData = new HslThumbnailInsertData(-1, -1, false);
                m_MoveData = new HslThumbnailMoveData(-1, false, false, false);
            }
        }

        #region Drag function

        /// <summary>
        /// The left-press point, or null when no press is pending. PreviewMouseMove stops updating
        /// the drop target once it becomes null.
        /// </summary>
        private Point? m_LButtonDownStartPoint;
        private DispatcherTimer m_AutoScrollTimer;
        private Point m_MousePosition;
        /// <summary>
        /// The last computed drop target. GetMoveItem also compares new targets against it to
        /// decide whether the caret needs redrawing.
        /// </summary>
        private HslThumbnailMoveData m_MoveData;

        private HslThumbnailTreeItem m_MoveSelectItem;
        /// <summary>
        /// Default or Drag. Only BeginDrag and EndDrag switch it.
        /// </summary>
        private MouseMoveStyle m_MouseMoveStyle;

        private bool m_DragCopyState = false;

        private void BeginDrag(MouseEventArgs e)
        {
            if (m_MoveSelectItem == null)
            {
                return;
            }
            // Drag mode is set before the move data is computed, because GetDragInsertIndex
            // returns -1 outside Drag mode. RemoveCaretAdorner(true) resets m_MoveData to invalid,
            // so the first target found always differs and gets drawn.
            m_MouseMoveStyle = MouseMoveStyle.Drag;
            RemoveCaretAdorner(true);

            Point pt = e.GetPosition(this);
            m_MoveData = GetMoveItem(pt);

            UpdateMoveAdorner();
            // Capturing the mouse keeps move and release events arriving while the pointer is
            // outside the control. OnIsMouseCapturedChanged leaves the base behavior out while
            // capture changes.
            CaptureMouse();
        }

        private void EndDrag()
        {
            // Undoes everything BeginDrag and the drag handlers set up. It is reached from a drop,
            // from Escape and from a cancelling press.
            ReleaseMouseCapture();
            RemoveCaretAdorner(true);

            if (m_AutoScrollTimer != null)
            {
                if (m_AutoScrollTimer.IsEnabled)
                {
                    m_AutoScrollTimer.Stop();
                }
            }
            m_DragCopyState = false;
            m_LButtonDownStartPoint = null;
            m_MoveSelectItem = null;
            m_MouseMoveStyle = MouseMoveStyle.Default;
        }

        private HslThumbnailMoveData GetMoveItem(Point pt)
        {
            List<HslThumbnailItemBase> item = GetVisibleItems();
            if(item == null)
            {
                return new HslThumbnailMoveData();
            }

            // Visible items are tested in top-to-bottom order, and the first hit wins.
            foreach (HslThumbnailTreeItem tItem in item)
            {
                if (tItem != null)
                {
                    LanneliaThumbnailTreeViewItem viewItem = GetViewItem(tItem);
                    if (viewItem != null)
                    {
                        Rect contentRect = GetItemRect(viewItem.Content);
                        // 라벨 표시 영역을 감안하여 너비를 임의 설정
                        contentRect.X = 0;
                        contentRect.Width = ActualWidth;
                        contentRect.Inflate(0, 10);

                        if (contentRect.Contains(pt))
                        {
                            // Keeps only the top half of the widened area. For example, content at
                            // Y 100 with height 80 becomes Y 90 to 190 after widening, and the top
                            // half is Y 90 to 140.
                            contentRect.Height = contentRect.Height / 2;

                            bool isTop = false;

                            if (contentRect.Contains(pt))
                            {
                                isTop = true;
                            }

                            int index = IndexOf(tItem);
                            // The lower half of a master becomes the top of the next flat index,
                            // which is the slot before its first layout or the next master. A
                            // layout's lower half keeps its own index with isTop false, and
                            // GetDragInsertIndex later adds 1.
                            if (!tItem.IsLayout && !isTop)
                            {
                                index += 1;
                                isTop = true;
                            }

                            HslThumbnailMoveData moveData = new HslThumbnailMoveData(index, isTop, true);
                            // If the resulting drop index equals the current one, the target is
                            // marked as not updated, so UpdateMoveAdorner leaves the existing
                            // caret in place.
                            if (GetDragInsertIndex(m_MoveData) == GetDragInsertIndex(moveData))
                            {
                                moveData.IsUpdate = false;
                            }

                            return moveData;
                        }
                    }
                }
            }

            return new HslThumbnailMoveData();
        }

        private void AutoScrollWithDrag()
        {
            if (m_AutoScrollTimer == null)
            {
                m_AutoScrollTimer = new DispatcherTimer();
                m_AutoScrollTimer.Interval = TimeSpan.FromMilliseconds(50);

                // The timer is created once and reused. Each tick scrolls while the stored pointer
                // stays in a top or bottom band and stops the timer once the pointer is outside
                // both bands.
                m_AutoScrollTimer.Tick += (sender, e) =>
                {
                    if (m_MousePosition.Y < m_DragScrollTolerance)
                    {
                        m_ScrollViewer.TargetVerticalOffset = m_ScrollViewer.VerticalOffset - m_DragScrollOffset;
                    }
                    else if (m_MousePosition.Y > ActualHeight - m_DragScrollTolerance)
                    {
                        m_ScrollViewer.TargetVerticalOffset = m_ScrollViewer.VerticalOffset + m_DragScrollOffset;
                    }
                    else
                    {
                        if (m_AutoScrollTimer.IsEnabled)
                        {
                            m_AutoScrollTimer.Stop();
                        }
                    }
                };
            }

            // Mouse moves only start the timer when the pointer enters a band. Stopping is left to
            // the tick.
            if (m_MousePosition.Y < m_DragScrollTolerance ||
                m_MousePosition.Y > ActualHeight - m_DragScrollTolerance)
            {
                if (m_AutoScrollTimer.IsEnabled == false)
                {
                    m_AutoScrollTimer.Start();
                }
            }
        }

        private void SetCursor(int type)
        {
            // Without a ViewSite the cursor is left unchanged.
            if (ViewSite == null)
            {
                return;
            }

            Mouse.SetCursor(ViewSite.GetCursor(type));
        }

        private void UpdateMoveAdorner()
        {
            if (m_MouseMoveStyle != MouseMoveStyle.Drag)
            {
                RemoveCaretAdorner(false);
                return;
            }

            if (!m_MoveData.IsValid)
            {
                RemoveCaretAdorner(true);
                return;
            }

            // The caret is rebuilt only when the drop target changed, not on every mouse move.
            if (!m_MoveData.IsUpdate)
            {
                return;
            }

            RemoveCaretAdorner(false);
            if (m_MoveData.ThumbnailIndex != -1)
            {
                int index = m_MoveData.ThumbnailIndex;
                // A drop index equal to the item count is drawn on the last item.
                if (GetItemCount() == m_MoveData.ThumbnailIndex)
                {
                    index -= 1;
                }

                LanneliaThumbnailTreeViewItem viewItem = GetViewItem(index);
                if (viewItem != null)
                {
                    m_CaretAdornerLayer = AdornerLayer.GetAdornerLayer(viewItem);

                    Point pt = new Point(0, 0);
                    pt.Y = -2;
                    if (!viewItem.IsMaster())
                    {
                        pt.X = -5;
                    }

                    m_CaretAdorner = new LanneliaThumbnailCaretAdorner(viewItem, m_RootPartPanel, this, pt);
                    // IsEnd marks a caret drawn below the item, which is the case when the target
                    // is not at the item's top.
                    m_CaretAdorner.IsEnd = !m_MoveData.IsTop;
                    m_CaretAdorner.IsLoadAnimation = false;

                    m_CaretAdornerLayer.Add(m_CaretAdorner);
                }
            }
        }

        private int GetDragInsertIndex(HslThumbnailMoveData moveData)
        {
            if (m_MouseMoveStyle != MouseMoveStyle.Drag)
            {
                return -1;
            }

            if (!moveData.IsValid)
            {
                return -1;
            }

            int index = moveData.ThumbnailIndex;
            // IsTop means before ThumbnailIndex, and otherwise the target is the slot after it.
            // For example, a target of (4, false) gives 5.
            if (!moveData.IsTop)
            {
                index += 1;
            }

            return index;
        }
        #endregion
        #region Thubmnail Zoom function

        /// <summary>
        /// Holds the view size and scroll bar states that IsSame compares in UpdateZoom, together
        /// with the number column width.
        /// </summary>
        private LanneliaThumbnailMasterItemMargin m_Margin;

        private void SetMarginNumberWidth(double width)
        {
            // The host is notified only when the width actually changes, so repeated UpdateZoom
            // passes with an unchanged width raise no layout notice.
            if (m_Margin.NumberWidth != width)
            {
                m_Margin.SetNumberWidth(width);
                if (ViewSite != null)
                {
                    ViewSite.NotifyUpdateViewLayout();
                }
            }
        }

        #endregion

        private KeyValuePair<int, int> GetVisibleThumbnailIndex()
        {
            if (m_ScrollViewer == null)
            {
                return new KeyValuePair<int, int>(-1, -1);
            }

            bool isFirst = false;
            bool isEnd = false;
            int topIndex = -1;
            int bottomIndex = -1;

            // Works in content coordinates, with the viewport rectangle shifted by VerticalOffset
            // and item positions built from cached sizes the same way as GetItemRect(int).
            Rect viewRect = new Rect(0, m_ScrollViewer.VerticalOffset, m_ScrollViewer.RenderSize.Width, m_ScrollViewer.RenderSize.Height);
            Rect imageRect = new Rect(0, m_RootPartPanel.Margin.Top, 0, 0);

            int maxIndex = GetItemCount();
            for (int index = 0; index < maxIndex; index++)
            {
                HslThumbnailTreeItem item = GetItemAt(index);
                if (item != null)
                {
                    double height = 0;
                    if (item.IsLayout && m_LayoutItemSize != Size.Empty)
                    {
                        imageRect.Width = m_LayoutItemSize.Width;
                        imageRect.Height = m_LayoutItemSize.Height;
                        height = m_LayoutItemSize.Height;
                    }
                    else if (m_MasterItemSize != Size.Empty)
                    {
                        imageRect.Width = m_MasterItemSize.Width;
                        imageRect.Height = m_MasterItemSize.Height;
                        height = m_MasterItemSize.Height;
                        if (index != 0)
                        {
                            imageRect.Y += m_Margin.ListItemMargin.Top + m_Margin.ListItemMargin.Bottom;
                        }
                    }

                    // Returns the first and last items that lie completely inside the viewport.
                    // For example, with offset 0, height 300, master 100, layout 80, margin 10 and
                    // root margin 5, items 0 to 2 span 5 to 265 and item 3 spans 275 to 375, which
                    // gives (0, 2).
                    if (!isFirst)
                    {
                        if (viewRect.Contains(imageRect))
                        {
                            topIndex = index;
                            isFirst = true;
                        }
                    }
                    else
                    {
                        if (!viewRect.Contains(imageRect))
                        {
                            bottomIndex = index - 1;
                            isEnd = true;
                            break;
                        }
                    }

                    imageRect.Y += height;
                }
            }

            // When no item after the first visible one falls outside, the last item closes the
            // range. When no item fits completely, the first index stays -1.
            if (!isEnd)
            {
                bottomIndex = maxIndex - 1;
            }

            return new KeyValuePair<int, int>(topIndex, bottomIndex);
        }

        private bool ResetScrollPos(bool isAnimate)
        {
            // True means the request is finished and can be dropped, and false means it should be
            // retried. An out-of-range index, or nothing fully visible, counts as finished without
            // scrolling.
            if (GetItemCount() <= m_ScrollPosIndex || m_ScrollPosIndex < 0)
            {
                return true;
            }

            // While a vertical scroll animation runs the request waits, because the offsets it
            // measures are still changing.
            if (m_ScrollViewer.IsAnimateVerticalScroll)
            {
                return false;
            }

            KeyValuePair<int, int> retPos = GetVisibleThumbnailIndex();
            if (retPos.Key == -1 || retPos.Value == -1)
            {
                return true;
            }

            // A target that is already fully visible needs no scroll.
            if (m_ScrollPosIndex >= retPos.Key && m_ScrollPosIndex <= retPos.Value)
            {
                return true;
            }

            m_ScrollViewer.IsAnimate = isAnimate;
            Rect toRect = GetItemRect(m_ScrollPosIndex);
            double offset = 0;

            // A target above the viewport is scrolled to its top, and the first item goes to
            // offset 0 so the root margin shows too.
            if(toRect.Top < m_ScrollViewer.VerticalOffset)
            {
                offset = toRect.Top;
                if (m_ScrollPosIndex == 0)
                {
                    offset = 0;
                }
            }
            else
            {
                // gapHeight is the shift that would put the target's center at the middle of the
                // vertical scroll bar's height. For example, with offset 0, a top of 600, a height
                // of 100 and a bar of 400, it comes to 600 + 50 - 200 = 450.
                double gapHeight = (toRect.Top - m_ScrollViewer.VerticalOffset) + (toRect.Height / 2) -
                                    (m_ScrollViewer.AniVerticalScrollBar.ActualHeight / 2);

                Rect viewRect = new Rect(0, m_ScrollViewer.VerticalOffset, m_ScrollViewer.RenderSize.Width, m_ScrollViewer.RenderSize.Height);

                // 뒤로 이동하고 첫번째가 걸리는 위치(뒤로 이동) - 클수록 스크롤 위치를 최대한 뒤로 이동
                double lastTop = 0;
                // Walks back from the item before the target, keeping the earliest item that still
                // meets the viewport after the shift. Its top becomes the offset, so the scroll
                // stops at an item boundary near the centered position.
                for (int i = m_ScrollPosIndex - 1; i >= 0; i--)
                {
                    Rect itemRect = GetItemRect(i);
                    if (!itemRect.IsEmpty)
                    {
                        Rect reqRect = itemRect;
                        reqRect.Offset(0, -gapHeight);

                        if (!viewRect.IntersectsWith(reqRect))
                        {
                            break;
                        }

                        lastTop = itemRect.Top;
                        if (i == 0)
                        {
                            lastTop = 0;
                        }
                    }
                }
                offset = lastTop;
            }

            // The offset is capped at the scroll bar maximum, so the view never scrolls past the
            // end.
            offset = Math.Min(m_ScrollViewer.AniVerticalScrollBar.Maximum, offset);
            m_ScrollViewer.TargetVerticalOffset = offset;
            return true;
        }
        #endregion
    }
}
