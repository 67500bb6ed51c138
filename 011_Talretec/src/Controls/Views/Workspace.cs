/*
 * Wraps a native WorkspaceImpl element and keeps a list of child views that mirrors the impl's own
 * children. GetImpl creates the impl on first use. In the same step it loads the "IDC_Workspaces"
 * context menu and subscribes this class to the impl's events, which it re-raises with the
 * workspace as sender. Add, Insert and Remove change the managed list and the impl together so
 * their indexes stay aligned, and Remove also moves the selection. Dispose detaches those same
 * handlers before it releases the impl and the menu. CheckMerging and CheckSeparating hit-test the
 * mouse against the impl's bounds.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Talretec.Foundation.Interface;

using Talretec.Controls.Widgets;
using Talretec.Controls.Native;
namespace Talretec.Controls.Views
{
    /// <summary>
    /// Workspace입니다.
    /// </summary>
    public sealed class Workspace : Widget
    {
        /// <summary>
        /// Native element behind every forwarding property. It is null until GetImpl first runs,
        /// which Init triggers, and Dispose sets it back to null.
        /// </summary>
        private WorkspaceImpl impl;

        /// <summary>
        /// WorkspaceItem컬렉션입니다.
        /// </summary>
        private List<View> workspaceItems;

        /// <summary>
        /// Loaded in GetImpl together with the impl. When it closes, popup_Closed calls
        /// SetContextMenu(true) on the impl.
        /// </summary>
        private ContextMenu contextMenu;

        public bool IsMoveing;

        /// <summary>
        /// Workspace의 모드를 나타냅니다.
        /// </summary>
        public WorkspaceMode WorkspaceMode { get { return GetImpl().WorkspaceMode; } set { GetImpl().WorkspaceMode = value; } }

        /// <summary>
        /// FlowDirection을 가져옵니다.,설정합니다.
        /// </summary>
        public FlowDirection FlowDirection { get { return GetImpl().FlowDirection; } set { GetImpl().FlowDirection = value; } }

        /// <summary>
        /// 왼쪽도킹 여부
        /// </summary>
        /// <returns>왼쪽도킹여부</returns>
        public bool IsLeftDocking()
        {
            return GetImpl().IsLeftDocking();
        }

        /// <summary>
        /// 델타 값을 가져옵니다.
        /// </summary>
        /// <returns>델타</returns>
        public double GetDelta()
        {
            // This is the same impl value that impl_EdgeDragEnd adds to or subtracts from Width
            // when an edge drag ends.
            return GetImpl().delta;
        }

        /// <summary>
        /// 용량 델타 값을 설정
        /// </summary>
        /// <param name="val">설정할 값</param>
        public void SetCapacityDelta(double val)
        {
            GetImpl().capacityDelta = val;
        }

        /// <summary>
        /// Workspace의 Dock방향을 나타냅니다.
        /// </summary>
        public Talretec.Foundation.Interface.AttrType.Dock Dock
        {
            get
            {
                // Only Left maps across directly. Right and any other WPF Dock value, such as Top
                // or Bottom, read back as Right.
                switch (GetImpl().Dock)
                {
                    case System.Windows.Controls.Dock.Left:
                        return Talretec.Foundation.Interface.AttrType.Dock.Left;
                    case System.Windows.Controls.Dock.Right:
                    default:
                        return Talretec.Foundation.Interface.AttrType.Dock.Right;
                }
            }
            set
            {
                // Left becomes WPF Left, and Right or any other value becomes WPF Right, so this
                // property only ever docks the impl to one side.
                switch (value)
                {
                    case Talretec.Foundation.Interface.AttrType.Dock.Left:
                        GetImpl().Dock = System.Windows.Controls.Dock.Left;
                        break;
                    case Talretec.Foundation.Interface.AttrType.Dock.Right:
                    default:
                        GetImpl().Dock = System.Windows.Controls.Dock.Right;
                        break;
                }
            }
        }

        /// <summary>
        /// Workspace를 플로팅 여부를 가져옵니다., 설정합니다.
        /// </summary>
        public bool Floating
        {
            get
            {
                return GetImpl().Floating;
            }
            set
            {
                GetImpl().Floating = value;

                // When docked, the width is bounded by the skin's minimum and half the primary
                // screen width. For example, a 1920-unit screen gives a MaxWidth of 960. The skin
                // entry must hold a boxed double for the cast to succeed.
                if (value == false)
                {
                    var style = this.Engine.SkinManager.Dic["_DockingWorkspace.MinWidth"];
                    GetImpl().MinWidth = (double)style;
                    GetImpl().MaxWidth = SystemParameters.PrimaryScreenWidth / 2;
                }
                else
                {
                    // Floating lifts both limits, so the user can size the window freely.
                    GetImpl().MinWidth = double.Epsilon;
                    GetImpl().MaxWidth = double.MaxValue;
                }

                // If keyboard focus sat inside the impl when the mode changed, it is cleared
                // rather than left on the element.
                if (GetImpl().IsKeyboardFocusWithin)
                    Keyboard.Focus(null);
            }
        }

        /// <summary>
        ///  Workspace의 선택여부를 나타냅니다.
        /// </summary>
        public int SelectedIndex { get { return GetImpl().SelectedIndex; } set { GetImpl().SelectedIndex = value; } }

        /// <summary>
        /// The PreMerging state stops impl_CaptionDrag from invoking DragChild.
        /// </summary>
        public WorkspaceState WorkspaceState { get { return GetImpl().WorkspaceState; } set { GetImpl().WorkspaceState = value; } }

        /// <summary>
        /// 자식컬렉션을 가져옵니다.
        /// </summary>
        public IList<View> Children
        {
            get
            {
                // Returns the live list itself, not a copy. It stays null until the first Add or
                // Insert, so callers must handle null, as IndexOf does.
                return workspaceItems;
            }
        }

        /// <summary>
        /// 캡션문자열입니다.
        /// </summary>
        public string Caption { get { return GetImpl().Caption; } set { GetImpl().Caption = value; } }

        /// <summary>
        /// Workspace의 폰트를 나타냅니다.
        /// </summary>
        public System.Windows.Media.FontFamily FontFamily { get { return GetImpl().FontFamily; } set { GetImpl().FontFamily = value; } }

        /// <summary>
        /// 가로스크롤바 표시 여부, Horizon스크롤바는 컨텐츠영역 크기 기준으로 표시함.  
        /// 컨텐츠영역이 Workspace크기보다 크면 Horizon스크롤바 표시됨
        /// </summary>
        public bool IsAutoHorizScrollBar { get { return GetImpl().IsAutoHorizScrollBar; } set { GetImpl().IsAutoHorizScrollBar = value; } }

        /// <summary>
        /// 캡션문자열을 더블클릭시 발생합니다.
        /// </summary>
        public event EventHandler CaptionDoubleClick;

        /// <summary>
        /// Raised by impl_ItemDoubleClick with this workspace as sender.
        /// </summary>
        public event EventHandler ItemDoubleClick;

        /// <summary>
        /// 워크스페이스의 테두리를 드래그할시 발생.
        /// </summary>
        public event MouseEventHandler EdgeDrag;

        /// <summary>
        /// 워크스페이스의 테두리를 드래그 시작할 경우 발생.
        /// </summary>
        public event MouseEventHandler EdgeDragStart;

        /// <summary>
        /// 워크스페이스의 테두리를 드래그 종료할 경우 발생.
        /// </summary>
        public event MouseEventHandler EdgeDragEnd;
        /// <summary>
        /// 캡션문자열을 드래그할시 발생.
        /// </summary>
        public event MouseEventHandler CaptionDrag;

        /// <summary>
        /// Subscribers receive only the MouseEventData part of the impl's WindowMoveEventArgs.
        /// </summary>
        public event MouseEventHandler ItemDrag;

        public event MouseButtonEventHandler CaptionUp;

        public event EventHandler Focused;
        /// <summary>
        /// A public delegate field, not an event. impl_CaptionDrag invokes it with the impl as
        /// sender, and only while floating and not in PreMerging.
        /// </summary>
        public EventHandler<WindowMoveEventArgs> DragChild;

        /// <summary>
        /// Private so that instances come only from Create, which runs Init before returning.
        /// </summary>
        private Workspace(Engine engine)
            : base(engine)
        {
        }

        /// <summary>
        /// Workspace를 생성합니다.
        /// </summary>
        /// <param name="engine">뷰를 만드는 주체</param>
        /// <returns>Workspace</returns>
        public static Workspace Create(Engine engine)
        {
            Workspace workspace = new Workspace(engine);
            workspace.Init();
            return workspace;
        }

        /// <summary>
        /// The first property set here goes through GetImpl, so the impl, its context menu and all
        /// event subscriptions exist once Init returns.
        /// </summary>
        protected override void Init()
        {
            base.Init();

            // Layout direction follows the frame site's right-to-left setting.
            if (Engine.FrameSite.IsRtlLayout)
            {
                FlowDirection = FlowDirection.RightToLeft;
            }
            else
                FlowDirection = FlowDirection.LeftToRight;

            // -1 means no item is selected. Remove treats a negative index as no selection.
            this.SelectedIndex = -1;

            this.Height = -2.0; // 접혀진 상태로 생성됨

            this.IsContextMenuEnabled = true;
        }
        /// <summary>
        /// Workspace를 해제합니다.
        /// </summary>
        /// <param name="disposing">삭제자</param>
        private bool disposed = false;
        /// <summary>
        /// The disposed flag makes repeated calls return at once. The flag is set only after
        /// base.Dispose has run.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                // This must come before impl is nulled, because UnregisterEvent uses the impl
                // field directly rather than GetImpl.
                UnregisterEvent();

                if (workspaceItems != null)
                {
                    workspaceItems.Clear();
                    workspaceItems = null;
                }
                if (impl != null)
                {
                    impl.Dispose();
                    impl = null;
                }
                if (contextMenu != null)
                {
                    // The Closed handler is detached before the menu is disposed, so popup_Closed
                    // cannot reach the impl during teardown.
                    contextMenu.Closed -= popup_Closed;
                    contextMenu.Dispose();
                    contextMenu = null;
                }
            }
            base.Dispose(disposing);
            disposed = true;
        }

        /// <summary>
        /// 이벤트를 해제
        /// </summary>
        private void UnregisterEvent()
        {
            // Detaches each of the twelve handlers that GetImpl attached, one for one.
            impl.CaptionDoubleClick -= impl_CaptionDoubleClick;
            impl.ItemDoubleClick -= impl_ItemDoubleClick;
            impl.EdgeDrag -= impl_EdgeDrag;
            impl.CaptionDrag -= impl_CaptionDrag;
            impl.ItemDrag -= impl_ItemDrag;
            impl.ItemReorder -= impl_ItemReorder;
            impl.CaptionUp -= impl_CaptionUp;

            impl.Close -= impl_Close;
            impl.Focused -= impl_Focused;
            impl.SizeChanged -= impl_SizeChanged;
            impl.EdgeDragStart -= impl_EdgeDragStart;
            impl.EdgeDragEnd -= impl_EdgeDragEnd;

            // The event fields are released with the Dispose idiom, which also takes an event
            // that has no subscriber.
            CaptionDoubleClick.Dispose();
            ItemDoubleClick.Dispose();
            EdgeDrag.Dispose();
            EdgeDragStart.Dispose();
            EdgeDragEnd.Dispose();
            CaptionDrag.Dispose();
            ItemDrag.Dispose();
            CaptionUp.Dispose();
            Focused.Dispose();
        }

        /// <summary>
        /// Walks the direct children in list order. Each child's own Id is checked before its
        /// subtree is searched, so the first match in depth-first pre-order wins. Returns null if
        /// nothing has been added.
        /// </summary>
        public override ITalretecView Find(string id, bool descendant)
        {
            if (workspaceItems == null)
                return null;

            foreach (View child in workspaceItems)
            {
                if (child.Id == id)
                    return child;

                if (descendant)
                {
                    ITalretecView view = child.Find(id, descendant);
                    if (view != null)
                        return view;
                }
            }

            return null;
        }

        /// <summary>
        /// Does nothing while the workspace is not Visible. The foreach casts each View to
        /// WorkspaceItem and updates only the items whose VisibilityStatus is Visible.
        /// </summary>
        public override void Update(int flag)
        {
            if (Visibility != Talretec.Foundation.Interface.AttrType.Visibility.Visible)
                return;

            if (workspaceItems == null)
                return;

            foreach (WorkspaceItem wsitem in workspaceItems)
            {
                if (wsitem.VisibilityStatus == Talretec.Foundation.Interface.AttrType.Visibility.Visible)
                    wsitem.Update(flag);
            }
        }

        /// <summary>
        /// Returns the impl, creating it if it does not exist yet.
        /// </summary>
        public override System.Windows.FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        private void popup_Closed(object sender, EventArgs e)
        {
            GetImpl().SetContextMenu(true);
        }

        /// <summary>
        /// Each impl_ handler below replaces the impl with this workspace as the sender before
        /// re-raising.
        /// </summary>
        private void impl_CaptionDoubleClick(object sender, EventArgs e)
        {
            if (CaptionDoubleClick != null)
            {
                CaptionDoubleClick(this, e);
            }
        }

        private void impl_ItemDoubleClick(object sender, EventArgs e)
        {
            if (ItemDoubleClick != null)
            {
                ItemDoubleClick(this, e);
            }
        }

        private void impl_EdgeDrag(object sender, MouseEventArgs e)
        {
            if (EdgeDrag != null)
            {
                EdgeDrag(this, e);
            }
        }

        private void impl_EdgeDragStart(object sender, MouseEventArgs e)
        {
            if (EdgeDragStart != null)
            {
                EdgeDragStart(this, e);
            }
        }

        private void impl_EdgeDragEnd(object sender, WindowMoveEventArgs e)
        {
            CoordinateUtil.GetScreenPoint(GetImpl(), e.MouseEventData.GetPosition(GetImpl()));

            // After an edge drag the width changes by the impl's delta. For example, with delta 40
            // and width 300, a left-docked workspace becomes 340 and a right-docked one becomes
            // 260.
            if (GetImpl().IsLeftDocking())
            {
                this.Width += GetImpl().delta;
            }
            else
                this.Width -= GetImpl().delta;

            if (EdgeDragEnd != null)
            {
                EdgeDragEnd(this, e.MouseEventData);
            }
        }

        private void impl_CaptionDrag(object sender, WindowMoveEventArgs e)
        {
            // The sender is cast to WorkspaceImpl. DragChild fires only for a floating workspace
            // that is not PreMerging, while CaptionDrag below fires in every case.
            if ((sender as WorkspaceImpl).Floating == true && DragChild != null && this.WorkspaceState != WorkspaceState.PreMerging)
            {
                // New args are built from the same handle-down point and mouse data.
                DragChild(sender, new WindowMoveEventArgs(e.HandleDownPoint, e.MouseEventData));
            }

            if (CaptionDrag != null)
            {
                CaptionDrag(this, e.MouseEventData);
            }

        }

        private void impl_ItemDrag(object sender, WindowMoveEventArgs e)
        {
            if (ItemDrag != null)
            {
                ItemDrag(this, e.MouseEventData);
            }
        }

        private void impl_CaptionUp(object sender, MouseButtonEventArgs e)
        {
            if (CaptionUp != null)
            {
                CaptionUp(this, e);
            }
        }


        /// <summary>
        /// The impl's close request closes only the currently selected item, through Close.
        /// </summary>
        private void impl_Close(object sender, EventArgs e)
        {
            Close();
        }

        private void impl_Focused(object sender, EventArgs e)
        {
            if (Focused != null)
            {
                Focused(this, e);
            }
        }

        public bool IsContextMenuEnabled
        {
            get
            {
                return GetImpl().IsContextMenuEnabled;
            }
            set
            {
                GetImpl().IsContextMenuEnabled = value;
            }
        }

        /// <summary>
        /// 네이티브 컨트롤의 인스턴스를 반환
        /// </summary>
        /// <returns>네이티브 컨트롤의 인스턴스</returns>
        private WorkspaceImpl GetImpl()
        {
            // Lazy creation. The frame site's current font is applied when one is set, and the
            // loaded context menu gets this workspace as its Parent.
            if (impl == null)
            {
                impl = new WorkspaceImpl(Engine);
                if (Engine.FrameSite != null && Engine.FrameSite.CurrentFontFamily != null)
                {
                    impl.FontFamily = Engine.FrameSite.CurrentFontFamily;
                }

                contextMenu = Engine.ContextMenuManager.Load("IDC_Workspaces", false);
                contextMenu.Parent = this;
                contextMenu.Closed += popup_Closed;

                // The impl receives the menu's native element, while this class keeps the managed
                // ContextMenu.
                impl.ContextMenuImpl = contextMenu.GetImpl();

                impl.CaptionDoubleClick += impl_CaptionDoubleClick;
                impl.ItemDoubleClick += impl_ItemDoubleClick;
                impl.EdgeDrag += impl_EdgeDrag;
                impl.CaptionDrag += impl_CaptionDrag;
                impl.ItemDrag += impl_ItemDrag;
                // ItemReorder passes the target index as a boxed int in sender.
                impl.ItemReorder += impl_ItemReorder;
                impl.CaptionUp += impl_CaptionUp;
                impl.Close += impl_Close;
                impl.Focused += impl_Focused;
                impl.SizeChanged += impl_SizeChanged;
                impl.EdgeDragStart += impl_EdgeDragStart;
                impl.EdgeDragEnd += impl_EdgeDragEnd;
            }

            return impl;
        }

        /// <summary>
        /// Moves the selected item to the index carried in sender, and the selection follows it.
        /// For example, with items A, B, C, SelectedIndex 0 and sender 2, the list becomes B, C, A
        /// and SelectedIndex becomes 2.
        /// </summary>
        private void impl_ItemReorder(object sender, MouseEventArgs e)
        {
            WorkspaceItem item = workspaceItems[SelectedIndex] as WorkspaceItem;

            if (workspaceItems == null)
                workspaceItems = new List<View>();

            workspaceItems.Remove(item);
            workspaceItems.Insert((int)sender, item);
            SelectedIndex = (int)sender;
        }

        /// <summary>
        /// Size changes reach the items only while docked. A floating workspace does not forward
        /// them.
        /// </summary>
        private void impl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if(!Floating)
                NotifySizeChanged();
        }

        public void SetCaptureMouse(bool isMouseCaptured)
        {
            GetImpl().SetCaptureMouse(isMouseCaptured);
        }

        /// <summary>
        /// Workspace에 WorkspaceItem을 추가합니다.
        /// </summary>
        /// <param name="item"></param>
        public void Add(WorkspaceItem item)
        {

            // Null items are ignored, as are items already bound to any workspace, including this
            // one, so an item cannot be added twice.
            if (item == null || item.Workspace != null)
                return;


            if (workspaceItems == null) workspaceItems = new List<View>();
            item.Workspace = this;

            // Appending to both lists in the same step keeps managed and native indexes aligned.
            workspaceItems.Add(item);

            // impl도 갱신해줌
            GetImpl().Add(item.GetNativeImpl());
        }

        /// <summary>
        /// Unlike Add, this does not check item.Workspace. The index follows List.Insert rules,
        /// from 0 to Count, and the same index is passed to the impl.
        /// </summary>
        public void Insert(int index, WorkspaceItem item)
        {
            if (item == null)
                return;

            if (workspaceItems == null) workspaceItems = new List<View>();


            item.Workspace = this;

            workspaceItems.Insert(index, item);


            GetImpl().Insert(index, item.GetNativeImpl());
        }


        /// <summary>
        /// Workspace에 WorkspaceItem을 삭제합니다.
        /// </summary>
        /// <param name="item"></param>
        public void Remove(WorkspaceItem item)
        {
            if (item == null)
                return;

            if (workspaceItems == null)
                return;

            // The selected item, if any, is read by index before the list shrinks.
            item.Workspace = null;

            WorkspaceItem selectedItem = SelectedIndex >= 0 ? workspaceItems[SelectedIndex] as WorkspaceItem : null;

            workspaceItems.Remove(item);

            // The native element is removed too, so the impl's children stay in step with the
            // managed list.
            GetImpl().Remove(item.GetNativeImpl());
            
            Talretec.Controls.Native.WorkspaceItemImpl itemImpl = item.GetNativeImpl() as Talretec.Controls.Native.WorkspaceItemImpl;

            // If the removed item was the selected one: when it was last, the selection steps back
            // by one, otherwise the index is kept so the next item slides into the selected slot.
            // For example, removing the selected index 2 of 3 gives Count 2, which equals the
            // index, so the selection becomes 1. Removing the selected index 0 of 3 keeps 0, now
            // the former second item.
            if (itemImpl.IsSelected && item == selectedItem)
            {
                itemImpl.IsSelected = false;
                if (workspaceItems.Count == SelectedIndex)
                {
                    SelectedIndex -= 1;
                }
                else
                {
                    SelectedIndex = SelectedIndex;
                }
            }
            else
                SelectedIndex = workspaceItems.IndexOf(selectedItem);
        }


        public int IndexOf(WorkspaceItem item)
        {
            // Returns -1 when no items exist, including before the list is created.
            if (Children == null || Children.Count == 0) return -1;
            return Children.IndexOf(item);
        }

        /// <summary>
        /// Checks direct children only, unlike Find with descendant set, and returns null for a
        /// match that is not a WorkspaceItem.
        /// </summary>
        public WorkspaceItem FindWorkspaceItem(string id)
        {
            if (workspaceItems == null)
                return null;

            foreach (View child in workspaceItems)
            {
                if (child.Id == id)
                    return child as WorkspaceItem;
            }

            return null;
        }

        /// <summary>
        /// The index is not range-checked here. List's indexer throws ArgumentOutOfRangeException
        /// outside 0 to Count-1.
        /// </summary>
        public WorkspaceItem GetWorkspaceItem(int index)
        {
            if (workspaceItems == null)
                return null;
            return workspaceItems[index] as WorkspaceItem;
        }

        public int GetWorkspaceItemCount()
        {
            if (workspaceItems == null)
                return 0;
            return workspaceItems.Count;
        }

        /// <summary>
        /// Worksapce와의 연결을 끊고 메모리 해제간호
        /// </summary>
        public void Close()
        {
            // Acts on the selected item only, so SelectedIndex must point at a valid item. The
            // item is closed first and then notified.
            WorkspaceItem workspaceItem = workspaceItems[SelectedIndex] as WorkspaceItem;
            workspaceItem.CloseWorkspaceItem();
            workspaceItem.NotifyClose();
        }
        public void CloseAll()
        {
            WorkspaceItem workspaceItem;
            // The loop runs as many times as there are items at the start and reads index 0 on
            // each pass.
            for (int i = workspaceItems.Count - 1; i >= 0; --i)
            {
                workspaceItem = workspaceItems[0] as WorkspaceItem;
                workspaceItem.CloseWorkspaceItem();
                workspaceItem.NotifyClose();
            }
        }

        // 커서 모양을 바꿈
        public void MoveCursorPos(bool isMoveCursor)
        {
            GetImpl().MoveCursorPos(isMoveCursor);
        }

        public void ClearCursor()
        {
            // A null Cursor lets WPF fall back to the inherited or default cursor.
            GetImpl().Cursor = null;
        }

        // 컨텍스트 메뉴가 열려있는지 체크, 통합되면서 사실상 불필요한 메서드이지만, 다른 프로젝트와 연계된 내용이라 삭제하기가 곤란해서 남겨둠
        public bool IsOpenContextMenu()
        {
            // Returns false when no menu was ever loaded.
            if (contextMenu != null && contextMenu.IsOpen)
            {
                return true;
            }
            return false;
        }

        // 열려있는 컨텍스트 메뉴를 닫음
        public void CloseContextMenu()
        {
            if (contextMenu != null && contextMenu.IsOpen)
            {
                contextMenu.IsOpen = false;
            }
        }

        /// <summary>
        /// 도킹된 Workspace 병합 범위 계산
        /// </summary>
        /// <param name="e">MouseEventArgs 마우스 이벤트 객체</param>
        public bool CheckMerging(MouseEventArgs e, out bool isOverlap)
        {
            // Returns false when the pointer is outside the impl. Inside, isOverlap is true within
            // the 30-unit band along any edge. For example, in a 200 by 100 workspace, (100,50)
            // gives true with no overlap, (10,50) gives true with overlap, and (-5,50) gives
            // false.
            Point point = e.GetPosition(GetNativeImpl());
            isOverlap = false;
            if (point.X < 0 || GetNativeImpl().ActualWidth < point.X || point.Y < 0 || GetNativeImpl().ActualHeight < point.Y)
                return false;

            if (((MergingCheckSize <= point.X) && (point.X <= GetNativeImpl().ActualWidth - MergingCheckSize)) &&
               ((MergingCheckSize <= point.Y) && (point.Y <= GetNativeImpl().ActualHeight - MergingCheckSize)))
                return true;

            isOverlap = true;
            return true;
        }

        /// <summary>
        /// 상단 도킹 Workspace 병합 벗어남 체크
        /// </summary>
        /// <param name="e">MouseEventArgs 마우스 이벤트 객체</param>
        public bool CheckSeparating(MouseEventArgs e)
        {
            // Returns true as soon as the pointer leaves the impl's bounds on either axis. Points
            // exactly on an edge count as inside.
            Point point = e.GetPosition(GetNativeImpl());
            if (point.Y < 0 || GetNativeImpl().ActualHeight < point.Y)
                return true;

            if ((point.X < 0 || GetNativeImpl().ActualWidth < point.X))
                return true;


            return false;
        }

        /// <summary>
        /// Width, in WPF device-independent units, of the edge band that CheckMerging reports as
        /// overlap.
        /// </summary>
        private const int s_MergingCheckSize = 30;
        /// <summary>
        /// 병합 범위
        /// </summary>
        private const int MergingCheckSize = s_MergingCheckSize;

        /// <summary>
        /// Workspace에 변화가 생겼음을 알림
        /// </summary>
        public void NotifySizeChanged()
        {

            // Does nothing before any item is added. Otherwise every item is notified, whatever
            // its visibility.
            if (workspaceItems == null)
                return;

            foreach (WorkspaceItem wsitem in workspaceItems)
            {
                wsitem.NotifySizeChanged();
            }
        }

        /// <summary>
        /// 모달창 네이티브 입력 제어시 설정합니다.
        /// 모달창 네이티브 입력 제어 완화시 원상 회복 시킵니다.
        /// </summary>
        public void EnableNativeViews(bool enable)
        {
            GetImpl().EnableNativeViews(enable);
        }
     
        /// <summary>
        /// Workspace에 버튼을 모두 보이게 합니다.
        /// </summary>
        public void ShowButtons()
        {
            // ShowButtons and HideButtons switch all impl buttons between Visible and Collapsed
            // together.
            GetImpl().SetButtonsVisibility(System.Windows.Visibility.Visible);
        }
        /// <summary>
        /// Workspace에 버튼을 모두 숨길 수있게 합니다
        /// </summary>
        public void HideButtons()
        {
            GetImpl().SetButtonsVisibility(System.Windows.Visibility.Collapsed);
        }
    }
}
