/*
 * Turns a ListBox of animation timeline rows into an editor list that handles click, Shift and
 * Ctrl selection, drag reordering, keyboard shortcuts and the play button caption. A left press
 * records a start point. OnMouseMove switches m_MouseMoveStyle to Drag once the pointer passes the
 * system drag distance. OnPreviewMouseMove then keeps m_MoveData and a caret adorner on the
 * hovered insertion point. On release, GetDragInsertIndex turns m_MoveData into a target index,
 * and OnExecuteMoveItem sends the sorted selected indexes to the ITimeLineNotify. Every selection
 * change runs SelectedItemEventHandler, which resets the context buttons and group guidelines on
 * every row and updates the play button.
 */
using Lannelia.Controls.Widget;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;


#nullable enable
namespace Hsl.Controls.Widget
{
  public sealed class HslAnimationTimelineListImpl : ListBox, IDisposable, IEventLocker
  {
    /// <summary>
    /// Receives delete, dialog, selection and reorder notifications; it is set through SetNotifier,
    /// and OnExecuteMoveItem calls it without a null check, so it must be set before a drag can
    /// finish.
    /// </summary>
    private ITimeLineNotify? m_Notifier;
    private HslAnimationTimelineRuler? m_Ruler;
    private Talretec.Controls.Widgets.Button? m_PlayButton;
    private LanneliaAnimationScrollViewer? scrollViewer;
    /// <summary>
    /// Set on a single left press and read on the matching release, so the release can tell a
    /// modified click from a plain one.
    /// </summary>
    private bool IsPressedShiftOrCtrl;
    private ExtendToolTip? toolTip;
    /// <summary>
    /// Position of the current left press relative to this control, or null when no press is in
    /// progress; drag detection in OnMouseMove and OnPreviewMouseMove needs it to be non-null.
    /// </summary>
    private Point? m_LButtonDownStartPoint;
    /// <summary>
    /// Default while clicking and Drag while reordering; it only becomes Drag in OnMouseMove and
    /// goes back to Default on the left button release.
    /// </summary>
    private MouseMoveStyle m_MouseMoveStyle;
    private AdornerLayer? m_CaretAdornerLayer;
    private LanneliaThumbnailCaretAdorner? m_CaretAdorner;
    private WrapperSelectorAutomationPeer? automationPeer;
    private bool disposed;

    public ITimeLineCtrlSite updateSite { get; set; }

    public bool IsAnimationPreviewRun { get; set; }

    /// <summary>
    /// Set by each left or right press and cleared when the matching release is handled; a release
    /// with no recorded press is marked handled and ignored.
    /// </summary>
    public bool IsExistMouseDownAction { get; set; }

    /// <summary>
    /// Anchor for Shift range selection; -1 means no anchor, and then the last entry of
    /// SelectedItems is used.
    /// </summary>
    public int LastSelectedItemIndex { get; set; }

    private HslTimeLineInsertData InsertData { get; set; }

    /// <summary>
    /// Starts non-null because GetMoveItem compares each new hit against the current value through
    /// GetDragInsertIndex.
    /// </summary>
    private HslTimeLineMoveData m_MoveData { get; set; } = new HslTimeLineMoveData();

    public MouseMoveStyle CurrentMouseMoveStyle => this.m_MouseMoveStyle;

    /// <summary>
    /// While true, OnExecuteMoveItem does nothing and SelectedItemEventHandler skips
    /// Notify_SelectItem, so selection can be changed from code without sending notifications.
    /// </summary>
    public bool IsEventLock { get; set; }

    static HslAnimationTimelineListImpl()
    {
      // Points the default style key at this type, so the theme style registered for it is used
      // instead of the plain ListBox style.
      FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof (HslAnimationTimelineListImpl), new FrameworkPropertyMetadata(typeof (HslAnimationTimelineListImpl)));
    }

    public HslAnimationTimelineListImpl()
    {
      this.IsAnimationPreviewRun = false;
      this.IsExistMouseDownAction = false;
      // -1 leaves Shift selection with no anchor until a Default or Ctrl click sets one.
      this.LastSelectedItemIndex = -1;
      this.SelectionChanged += new SelectionChangedEventHandler(this.SelectedItemEventHandler);
      this.toolTip = new ExtendToolTip();
      this.toolTip.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
      this.toolTip.MaxHeight = 50.0;
      this.toolTip.MaxWidth = 350.0;
    }

    protected override AutomationPeer OnCreateAutomationPeer()
    {
      // The peer is created once and reused on later calls; Dispose disposes it and clears the
      // field.
      if (this.automationPeer == null)
        this.automationPeer = new LanneliaAnimationTimelineListImplAutomationPeer(this);
      return this.automationPeer;
    }

    public void Dispose() => this.Dispose(true);

    private void Dispose(bool disposing)
    {
      if (this.disposed)
        return;
      if (disposing)
      {
        // The handler is detached before the selection is cleared below, so clearing does not run
        // SelectedItemEventHandler on a list being torn down.
        this.SelectionChanged -= new SelectionChangedEventHandler(this.SelectedItemEventHandler);
        // The adorner is removed while its layer reference still exists; the layer field is
        // cleared only afterwards.
        this.RemoveCaretAdorner(true);
        this.m_Notifier = null;
        this.m_Ruler = null;
        this.m_PlayButton = null;
        this.updateSite = null;
        this.InsertData = null;
        this.m_LButtonDownStartPoint = new Point?();
        this.m_CaretAdornerLayer = null;
        this.m_CaretAdorner = null;
        this.m_MoveData = null;
        if (this.SelectionMode == System.Windows.Controls.SelectionMode.Single)
          this.SelectedItem = null;
        else if (this.SelectedItems != null && this.SelectedItems.Count > 0)
          this.SelectedItems.Clear();
        if (this.Items != null)
        {
          // Each item is cast to LanneliaAnimationTimelineListItem, so the list is expected to
          // hold only that type; each row is disposed before the collection is emptied.
          foreach (LanneliaAnimationTimelineListItem animationTimelineListItem in this.Items)
          {
            if (animationTimelineListItem != null)
              animationTimelineListItem.Dispose();
          }
          this.Items.Clear();
        }
        this.automationPeer?.Dispose();
        this.automationPeer = null;
        this.scrollViewer = null;
        this.toolTip.IsOpen = false;
        this.toolTip?.Dispose();
        this.toolTip = null;
      }
      this.disposed = true;
    }

    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();
      // Extended selection is forced every time a template is applied, whatever the markup sets.
      this.SelectionMode = System.Windows.Controls.SelectionMode.Extended;
      // Stays null if the template has no PART_ScrollViewer of this type; ResetScrollPos then does
      // nothing and returns false.
      this.scrollViewer = this.GetTemplateChild("PART_ScrollViewer") as LanneliaAnimationScrollViewer;
    }

    public void SetRuler(HslAnimationTimelineRuler ruler) => this.m_Ruler = ruler;

    public HslAnimationTimelineRuler GetRuler() => this.m_Ruler;

    public void SetNotifier(ITimeLineNotify notifier) => this.m_Notifier = notifier;

    public ITimeLineNotify GetNotifier() => this.m_Notifier;

    public ExtendToolTip GetToolTip() => this.toolTip;

    public uint GetCurrentContextMenuItemNodeType()
    {
      // Returns the NodeType of the first bar of the first row whose context button is visible; 0
      // when no row shows one.
      foreach (LanneliaAnimationTimelineListItem animationTimelineListItem in this.Items)
      {
        if (animationTimelineListItem.GetTimelineControl() != null)
        {
          HslTimeLineContextButtonImpl timelineContextButton = animationTimelineListItem.GetTimelineContextButton();
          if (timelineContextButton != null && timelineContextButton.Visibility == System.Windows.Visibility.Visible)
            return animationTimelineListItem.TimeLineBarDatas[0].NodeType;
        }
      }
      return 0;
    }

    private Rect GetItemRect(LanneliaAnimationTimelineListItem item)
    {
      // Hidden or null rows give an empty Rect, which callers treat as not intersecting the
      // viewport.
      if (item == null || !item.IsVisible)
        return new Rect();
      Rect itemRect = new Rect();
      try
      {
        // Maps the row's local bounds into this list's coordinates, so Top is negative when the
        // row is scrolled above the viewport.
        itemRect = item.TransformToAncestor(this).TransformBounds(new Rect(new Point(0.0, 0.0), item.RenderSize));
      }
      catch (Exception ex)
      {
        // A failed transform is reported in a message box, and the empty Rect set above is
        // returned.
        System.Windows.MessageBox.Show(ex.Message);
      }
      return itemRect;
    }

    public List<LanneliaAnimationTimelineListItem> GetEffectGroupItems(int listIndex)
    {
      List<LanneliaAnimationTimelineListItem> effectGroupItems = new List<LanneliaAnimationTimelineListItem>();
      foreach (LanneliaAnimationTimelineListItem animationTimelineListItem in this.Items)
      {
        // Groups rows by the ListIndex of their first bar data; with -1, only rows whose ListIndex
        // is -1 match.
        if (animationTimelineListItem.TimeLineBarDatas[0].ListIndex == listIndex)
          effectGroupItems.Add(animationTimelineListItem);
      }
      return effectGroupItems;
    }

    public void SetCursor(int type)
    {
      // Cursor types 4 and 5 are ignored while the left button is down, so they cannot replace the
      // cursor set for a drag.
      if ((type == 4 || type == 5) && Mouse.LeftButton == MouseButtonState.Pressed)
        return;
      if (type == -1)
      {
        // Type -1 restores the arrow and leaves ForceCursor unchanged; any other type is looked up
        // through updateSite and is skipped while no site is set.
        this.Cursor = System.Windows.Input.Cursors.Arrow;
      }
      else
      {
        if (this.updateSite == null)
          return;
        this.Cursor = this.updateSite.GetCursor(type);
        this.ForceCursor = true;
      }
    }

    public void SetPlayButton(Talretec.Controls.Widgets.Button button) => this.m_PlayButton = button;

    public Talretec.Controls.Widgets.Button GetPlayButton() => this.m_PlayButton;

    public void ChangePlayButtonCaption()
    {
      if (this.m_PlayButton == null)
        return;
      string caption;
      // A running preview takes priority. Otherwise the caption depends on how many rows are
      // selected: none, exactly one, or several.
      if (this.IsAnimationPreviewRun)
        caption = LanneliaControlEngineSite.Instance.Engine.StringManager.GetString("IDS_CancelTranslate", false);
      else if (this.SelectedItems.Count == 0)
        caption = LanneliaControlEngineSite.Instance.Engine.StringManager.GetString("IDS_WS_ANIM_PLAY_ALL", false);
      else if (this.SelectedItems.Count == 1)
        caption = LanneliaControlEngineSite.Instance.Engine.StringManager.GetString("IDS_WS_ANIM_PLAY_FROM", false);
      else
        caption = LanneliaControlEngineSite.Instance.Engine.StringManager.GetString("IDS_WS_ANIM_PLAY_SELECT", false);
      this.m_PlayButton.Caption = caption;
      this.m_PlayButton.ToolTip = caption;
    }

    protected override void OnPreviewKeyDown(KeyEventArgs e)
    {
      switch (e.Key)
      {
        case Key.Delete:
          // Delete only closes the tooltip on key down; the delete notification is sent on key up,
          // so a held key sends it once rather than once per repeated key down.
          this.toolTip.IsOpen = false;
          e.Handled = true;
          break;
        case Key.Return:
          if (this.m_Notifier != null)
            this.m_Notifier.Notify_PopUp_Dialog(1U);
          e.Handled = true;
          break;
      }
      base.OnPreviewKeyDown(e);
    }

    protected override void OnPreviewKeyUp(KeyEventArgs e)
    {
      switch (e.Key)
      {
        case Key.Delete:
          if (this.m_Notifier != null)
            this.m_Notifier.Notify_DeleteItem();
          e.Handled = true;
          break;
        case Key.Return:
          e.Handled = true;
          break;
      }
      base.OnPreviewKeyUp(e);
    }

    protected override void OnPreviewMouseMove(System.Windows.Input.MouseEventArgs e)
    {
      // Runs only during a drag that began with a recorded press, so ordinary hovering never
      // computes insertion points.
      if (this.m_MouseMoveStyle != MouseMoveStyle.Drag || !this.m_LButtonDownStartPoint.HasValue)
        return;
      this.SetCursor(2);
      Point position = e.GetPosition(this);
      if (new Rect(new Point(0.0, 0.0), this.RenderSize).Contains(position))
      {
        // Inside the list, the hovered insertion point is recomputed and the caret redrawn.
        // Outside it, the insert data is cleared and the cursor changes, while m_MoveData keeps
        // its last value.
        this.m_MoveData = this.GetMoveItem(position);
        this.UpdateMoveAdorner();
      }
      else
      {
        this.InsertData = new HslTimeLineInsertData();
        this.SetCursor(3);
      }
    }

    protected override void OnMouseMove(System.Windows.Input.MouseEventArgs e)
    {
      if (this.m_MouseMoveStyle != MouseMoveStyle.Default || e.LeftButton != MouseButtonState.Pressed || !this.m_LButtonDownStartPoint.HasValue)
        return;
      Point position = e.GetPosition(this);
      // A move within the system minimum drag distance on both axes stays a click. For example,
      // with a minimum of 4, going from (10,10) to (12,11) does not start a drag, and no drag
      // starts while nothing is selected.
      if (Math.Abs(position.X - this.m_LButtonDownStartPoint.Value.X) <= SystemParameters.MinimumHorizontalDragDistance && Math.Abs(position.Y - this.m_LButtonDownStartPoint.Value.Y) <= SystemParameters.MinimumVerticalDragDistance || this.SelectedItems.Count < 1)
        return;
      this.m_MouseMoveStyle = MouseMoveStyle.Drag;
      // The caret is cleared before capturing the mouse, so pointer moves keep arriving even
      // outside the list while dragging.
      this.RemoveCaretAdorner(true);
      this.SetCursor(2);
      this.CaptureMouse();
    }

    /// <summary>
    /// The preview event runs before OnMouseLeftButtonUp, so the start point is already null there
    /// and later moves cannot start a new drag.
    /// </summary>
    protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e) => this.m_LButtonDownStartPoint = new Point?();

    protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
    {
      if (!this.IsExistMouseDownAction)
      {
        e.Handled = true;
      }
      else
      {
        if (this.m_MouseMoveStyle == MouseMoveStyle.Drag)
        {
          Point position = e.GetPosition(this);
          // Dropping outside the list's own bounds cancels the move, but the drag state is still
          // cleaned up below.
          if (new Rect(new Point(0.0, 0.0), this.RenderSize).Contains(position))
          {
            int dragInsertIndex = this.GetDragInsertIndex(this.m_MoveData);
            if (dragInsertIndex >= 0)
              this.OnExecuteMoveItem(dragInsertIndex);
          }
          this.SetCursor(-1);
          this.ReleaseMouseCapture();
          this.RemoveCaretAdorner(true);
          this.m_MouseMoveStyle = MouseMoveStyle.Default;
          e.Handled = true;
        }
        else
        {
          // A plain click on a row that is already in a multi-selection keeps the selection on
          // press, so the group can be dragged. If no drag follows, the release collapses the
          // selection to that row.
          if (this.SelectedItems.Count > 1)
          {
            LanneliaAnimationTimelineListItem container = ItemsControl.ContainerFromElement(this, e.OriginalSource as DependencyObject) as LanneliaAnimationTimelineListItem;
            if (!this.IsPressedShiftOrCtrl && this.SelectedItems.Contains(container))
              this.SelectCurrentItem(container);
          }
        }
        this.IsExistMouseDownAction = false;
      }
    }

    protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e) => this.m_LButtonDownStartPoint = new Point?(e.GetPosition(this));

    protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
    {
      // Selection is only handled for a single click; a double click skips it but still counts as
      // a recorded press.
      if (e.ClickCount == 1 && e.ButtonState == MouseButtonState.Pressed)
      {
        this.IsPressedShiftOrCtrl = false;
        if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift) || Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
          this.IsPressedShiftOrCtrl = true;
        LanneliaAnimationTimelineListItem container = ItemsControl.ContainerFromElement(this, e.OriginalSource as DependencyObject) as LanneliaAnimationTimelineListItem;
        if (this.SelectedItems.Count > 1)
        {
          // With several rows selected, a plain press on one of them keeps the selection; a
          // modified press or a press on an unselected row goes through SelectCurrentItem.
          if (this.IsPressedShiftOrCtrl || !this.SelectedItems.Contains(container))
            this.SelectCurrentItem(container);
        }
        else
          this.SelectCurrentItem(container);
      }
      this.IsExistMouseDownAction = true;
    }

    protected override void OnMouseRightButtonDown(MouseButtonEventArgs e) => this.IsExistMouseDownAction = true;

    protected override void OnMouseRightButtonUp(MouseButtonEventArgs e)
    {
      if (!this.IsExistMouseDownAction)
      {
        e.Handled = true;
      }
      else
      {
        // Releases off any row, or on a row whose first bar has LayoutType 1 and SlideType 2 or 3,
        // return here without selecting or opening a menu.
        if (!(ItemsControl.ContainerFromElement(this, e.OriginalSource as DependencyObject) is LanneliaAnimationTimelineListItem container) || container.TimeLineBarDatas[0].LayoutType == 1U && ((int) container.TimeLineBarDatas[0].SlideType == 2 || (int) container.TimeLineBarDatas[0].SlideType == 3))
          return;
        if (this.SelectedItems.Count > 1)
        {
          // Right click keeps a multi-selection when the clicked row is already part of it, and
          // only then toggles that row's context menu.
          if (!this.SelectedItems.Contains(container))
            this.SelectCurrentItem(container);
        }
        else
          this.SelectCurrentItem(container);
        container.GetTimelineContextButton()?.OnToggleContextMenu();
        this.IsExistMouseDownAction = false;
      }
    }

    /// <summary>
    /// Every row's context button and guideline is reset first. Only the last selected row then
    /// gets a visible button, and its ListIndex picks the group to highlight. Rows with LayoutType
    /// 1 and SlideType 2 or 3 never show the button. If no row qualifies, groupListIndex stays -1.
    /// </summary>
    private void SelectedItemEventHandler(object sender, RoutedEventArgs e)
    {
      int groupListIndex = -1;
      foreach (LanneliaAnimationTimelineListItem animationTimelineListItem in this.Items)
      {
        if (animationTimelineListItem != null)
        {
          // Rows without a context button control use the isContextButtonShow flag instead, so
          // both forms are reset here.
          animationTimelineListItem.isContextButtonShow = false;
          if (animationTimelineListItem.GetTimelineControl() != null)
          {
            HslTimeLineContextButtonImpl timelineContextButton = animationTimelineListItem.GetTimelineContextButton();
            if (timelineContextButton != null)
            {
              timelineContextButton.Visibility = System.Windows.Visibility.Hidden;
              timelineContextButton.InitContextMenu();
            }
            animationTimelineListItem.GetTimelineControl().drawGuideline(false);
          }
        }
      }
      if (this.SelectedItems != null)
      {
        int selectionIndex = 0;
        foreach (LanneliaAnimationTimelineListItem selectedItem in this.SelectedItems)
        {
          HslTimeLineContextButtonImpl selectedContextButton = selectedItem.GetTimelineContextButton();
          if (selectedContextButton != null)
          {
            if (selectedItem.TimeLineBarDatas[0].LayoutType == 1U && ((int) selectedItem.TimeLineBarDatas[0].SlideType == 2 || (int) selectedItem.TimeLineBarDatas[0].SlideType == 3))
              selectedContextButton.Visibility = System.Windows.Visibility.Hidden;
            else if (selectionIndex == this.SelectedItems.Count - 1)
            {
              selectedContextButton.Visibility = System.Windows.Visibility.Visible;
              groupListIndex = selectedItem.TimeLineBarDatas[0].ListIndex;
            }
          }
          else if (selectedItem.TimeLineBarDatas[0].LayoutType == 1U && ((int) selectedItem.TimeLineBarDatas[0].SlideType == 2 || (int) selectedItem.TimeLineBarDatas[0].SlideType == 3))
          {
            selectedItem.isContextButtonShow = false;
          }
          else
          {
            if (selectionIndex == this.SelectedItems.Count - 1)
            {
              selectedItem.isContextButtonShow = true;
              groupListIndex = selectedItem.TimeLineBarDatas[0].ListIndex;
            }
          }
          ++selectionIndex;
          // After the last selected row, and only if it has a timeline control and is off screen,
          // the list scrolls to bring it into view.
          if (selectionIndex == this.SelectedItems.Count && selectedItem.GetTimelineControl() != null && !this.IsVisibleItem(selectedItem))
            this.ResetScrollPos(selectedItem);
        }
      }
      // Guidelines are drawn for every row in the same ListIndex group as the last qualifying
      // selected row.
      foreach (LanneliaAnimationTimelineListItem effectGroupItem in this.GetEffectGroupItems(groupListIndex))
      {
        HslTimeLineControl timelineControl = effectGroupItem.GetTimelineControl();
        timelineControl?.drawGuideline(true);
      }
      if (!this.IsEventLock)
      {
        ITimeLineNotify mNotifier = this.m_Notifier;
        if (mNotifier != null)
          mNotifier.Notify_SelectItem();
      }
      this.RemoveCaretAdorner(true);
      this.ChangePlayButtonCaption();
    }

    private bool ResetScrollPos(LanneliaAnimationTimelineListItem item)
    {
      // Returns false without scrolling while a scroll animation is already running, so an
      // animation in progress is not redirected.
      if (this.scrollViewer == null || item == null || this.scrollViewer.IsAnimateVerticalScroll || this.scrollViewer.IsAnimateHorizontalScroll)
        return false;
      this.scrollViewer.IsAnimate = false;
      if (this.scrollViewer.AniVerticalScrollBar.IsVisible)
      {
        Rect itemRect = this.GetItemRect(item);
        // The item's Top is relative to the viewport, so adding the current offset gives its
        // offset in the content. For example, an offset of 100 and a Top of -30 give 70, which is
        // then kept between 0 and ScrollableHeight.
        double itemOffset = this.scrollViewer.VerticalScrollOffset + itemRect.Top;
        double verticalScrollOffset = Math.Max(itemOffset, 0.0);
        double clampedOffset = Math.Min(verticalScrollOffset, this.scrollViewer.ScrollableHeight);
        this.scrollViewer.TargetVerticalOffset = clampedOffset;
      }
      else
        this.scrollViewer.TargetVerticalOffset = 0.0;
      this.scrollViewer.IsAnimate = true;
      return true;
    }

    private void SelectItem(object value, AddSelectType type)
    {
      switch (type)
      {
        case AddSelectType.Default:
          // When the clicked row is already the only selection, the clear is skipped; in every
          // other case the old selection is cleared first.
          if (this.SelectedItems.Count != 1 || !this.SelectedItems.Contains(value))
          {
            if (this.SelectedItems.Count > 0)
              this.SelectedItems.Clear();
          }
          this.SelectedItems.Add(value);
          this.LastSelectedItemIndex = this.Items.IndexOf(value);
          break;
        case AddSelectType.Ctrl:
          // Ctrl toggles the row. Removing it leaves LastSelectedItemIndex unchanged; adding it
          // makes it the new anchor.
          if (this.SelectedItems.Contains(value))
          {
            this.SelectedItems.Remove(value);
            break;
          }
          this.SelectedItems.Add(value);
          this.LastSelectedItemIndex = this.Items.IndexOf(value);
          break;
        case AddSelectType.Shift:
          if (this.SelectedItems.Count > 0)
          {
            int anchorIndex;
            // The anchor is not updated by a Shift click, so repeated Shift clicks all extend from
            // the same row.
            if (this.LastSelectedItemIndex >= 0)
            {
              anchorIndex = this.LastSelectedItemIndex;
            }
            else
            {
              ItemCollection items = this.Items;
              System.Collections.IList selectedItems = this.SelectedItems;
              object lastSelectedItem = selectedItems[selectedItems.Count - 1];
              anchorIndex = items.IndexOf(lastSelectedItem);
            }
            int itemIndex = this.Items.IndexOf(value);
            int rangeIndex = Math.Min(anchorIndex, itemIndex);
            int rangeEnd = Math.Max(anchorIndex, itemIndex);
            if (this.SelectedItems.Count > 0)
              this.SelectedItems.Clear();
            // The anchor is added first and the loop skips it. For example, anchor 2 and clicked
            // row 5 select 2, 3, 4, 5, and anchor 5 with clicked row 2 select 5, 2, 3, 4.
            this.SelectedItems.Add(this.Items.GetItemAt(anchorIndex));
            for (; rangeIndex <= rangeEnd; ++rangeIndex)
            {
              if (rangeIndex != anchorIndex)
                this.SelectedItems.Add(this.Items.GetItemAt(rangeIndex));
            }
            break;
          }
          this.SelectedItems.Add(value);
          this.LastSelectedItemIndex = this.Items.IndexOf(value);
          break;
      }
    }

    public void SelectCurrentItem(LanneliaAnimationTimelineListItem item)
    {
      if (item == null)
      {
        if (this.SelectedItems.Count <= 0)
          return;
        this.SelectedItems.Clear();
        this.LastSelectedItemIndex = -1;
      }
      else
      {
        AddSelectType type = AddSelectType.Default;
        // Shift wins over Ctrl when both are held; a null item clears the selection and the anchor
        // instead.
        if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
          type = AddSelectType.Shift;
        else if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
          type = AddSelectType.Ctrl;
        this.SelectItem(item, type);
        if (item.GetTimelineControl() == null)
          return;
        // Rows with a timeline control also have their own scroll position updated after being
        // selected.
        item.GetTimelineControl().SetMyScrollPos();
      }
    }

    public void OnExecuteMoveItem(int moveIndex)
    {
      if (this.IsEventLock)
        return;
      List<int> selectedIndexes = new List<int>();
      foreach (LanneliaAnimationTimelineListItem selectedItem in this.SelectedItems)
        selectedIndexes.Add(this.Items.IndexOf(selectedItem));
      // Indexes are sent in list order, not selection order; for example, selecting rows 5 then 2
      // sends [2, 5]. moveIndex is an insert position in the list before the move.
      selectedIndexes.Sort();
      this.m_Notifier.NotifyChangeOrder(selectedIndexes, moveIndex);
    }

    private HslTimeLineMoveData GetMoveItem(Point pt)
    {
      List<LanneliaAnimationTimelineListItem> visibleItems = this.GetVisibleItems();
      if (visibleItems == null)
        return new HslTimeLineMoveData();
      foreach (LanneliaAnimationTimelineListItem animationTimelineListItem in visibleItems)
      {
        if (animationTimelineListItem != null)
        {
          Rect itemRect = this.GetItemRect(animationTimelineListItem);
          // The hit band covers the full list width and reaches 10 px above and below the row, so
          // the gaps between rows still hit a row.
          itemRect.X = 0.0;
          itemRect.Width = this.ActualWidth;
          itemRect.Inflate(0.0, 10.0);
          if (itemRect.Contains(pt))
          {
            // For example, a row with Top 40 and Height 20 becomes 30 to 70 after inflating.
            // Halving keeps 30 to 50, so y = 45 gives isTop true and y = 55 gives false.
            itemRect.Height /= 2.0;
            bool isTop = false;
            if (itemRect.Contains(pt))
              isTop = true;
            HslTimeLineMoveData hslTimeLineMoveData = new HslTimeLineMoveData(this.Items.IndexOf(animationTimelineListItem), isTop, true);
            // If the target index does not change, IsUpdate is cleared so UpdateMoveAdorner leaves
            // the current caret in place and skips rebuilding it.
            if (this.GetDragInsertIndex(this.m_MoveData) == this.GetDragInsertIndex(hslTimeLineMoveData))
              hslTimeLineMoveData.IsUpdate = false;
            return hslTimeLineMoveData;
          }
        }
      }
      return new HslTimeLineMoveData();
    }

    private int GetDragInsertIndex(HslTimeLineMoveData moveData)
    {
      // Returns -1 outside a drag or for invalid data. Otherwise a hit on the lower half inserts
      // after the row, for example ItemIndex 3 with IsTop false gives 4.
      if (moveData == null || this.m_MouseMoveStyle != MouseMoveStyle.Drag || !moveData.IsValid)
        return -1;
      int index = moveData.ItemIndex;
      if (!moveData.IsTop)
        ++index;
      return index;
    }

    private void UpdateMoveAdorner()
    {
      if (this.m_MouseMoveStyle != MouseMoveStyle.Drag)
      {
        this.RemoveCaretAdorner(false);
      }
      else
      {
        if (!this.m_MoveData.IsValid)
        {
          this.RemoveCaretAdorner(true);
        }
        else
        {
          if (!this.m_MoveData.IsUpdate)
            return;
          this.RemoveCaretAdorner(false);
          if (this.m_MoveData.ItemIndex == -1)
            return;
          int index = this.m_MoveData.ItemIndex;
          // An index equal to Items.Count is moved back to the last row, so the caret is attached
          // to an existing row.
          if (this.Items.Count == this.m_MoveData.ItemIndex)
            --index;
          if (!(this.Items[index] is LanneliaAnimationTimelineListItem element))
            return;
          this.m_CaretAdornerLayer = AdornerLayer.GetAdornerLayer(element);
          if (this.m_CaretAdornerLayer == null)
            return;
          this.m_CaretAdorner = new LanneliaThumbnailCaretAdorner(element, new Point(0.0, 0.0));
          // IsEnd is set when the insertion point lies below the row rather than above it.
          this.m_CaretAdorner.IsEnd = !this.m_MoveData.IsTop;
          this.m_CaretAdornerLayer.Add(this.m_CaretAdorner);
        }
      }
    }

    private void RemoveCaretAdorner(bool isClearData)
    {
      if (this.m_CaretAdornerLayer != null && this.m_CaretAdorner != null)
      {
        this.m_CaretAdornerLayer.Remove(this.m_CaretAdorner);
        this.m_CaretAdorner = null;
      }
      // With isClearData true, the pending insert and move data are also reset, so a later release
      // finds no valid target.
      if (!isClearData)
        return;
      this.InsertData = new HslTimeLineInsertData();
      this.m_MoveData = new HslTimeLineMoveData();
    }

    private List<LanneliaAnimationTimelineListItem> GetVisibleItems()
    {
      List<LanneliaAnimationTimelineListItem> visibleItems = new List<LanneliaAnimationTimelineListItem>();
      bool foundVisible = false;
      foreach (LanneliaAnimationTimelineListItem animationTimelineListItem in this.Items)
      {
        if (animationTimelineListItem != null)
        {
          if (this.IsVisibleItem(animationTimelineListItem))
          {
            foundVisible = true;
            visibleItems.Add(animationTimelineListItem);
          }
          else if (foundVisible)
            break;
        }
      }
      return visibleItems;
    }

    private bool IsVisibleItem(LanneliaAnimationTimelineListItem item)
    {
      if (item == null || !item.IsVisible)
        return false;
      Rect itemRect = this.GetItemRect(item);
      // The rect is shrunk by 2 px at the top and bottom, so a row must reach at least 2 px into
      // the viewport to count as visible.
      itemRect.Inflate(0.0, -2.0);
      return new Rect(new Point(0.0, 0.0), this.RenderSize).IntersectsWith(itemRect);
    }
  }
}
