/*
 * Models one node of a tree on top of a lazily created TreeViewItemImpl, keeping a managed list of
 * child items in step with the native element's Items collection. AddItem, InsertItem and
 * RemoveItem change both lists at the same position, set or clear the parent link, and copy or
 * clear TreeView. InsertAfter locates the reference item's parent and inserts through it. Native
 * Commanding notifications for Caption, IsChecked and IsLocked become commands in OnCommanding,
 * which borrows the owning TreeView's CommandRef found by GetRoot walking native parents. Dispose
 * saves the item, detaches events, and disposes children, a disposable Tag and the native element.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Talretec.Base.Type;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// 트리뷰아이템 클래스이다.
    /// </summary>
    public class TreeViewItem : Widget
    {
        /// <summary>
        /// 실제 트리뷰아이템객체이다.
        /// </summary>
        protected TreeViewItemImpl impl;
        /// <summary>
        /// 하위회원객체 배열이다.
        /// </summary>
        private List<TreeViewItem> children;
        /// <summary>
        /// 부모위젯객체이다.
        /// <seealso cref="TreeView"/>
        /// <seealso cref="TreeViewItem"/>
        /// </summary>
        private TreeViewItem parent;
        /// <summary>
        /// 트리뷰객체이다.
        /// <seealso cref="TreeView"/>
        /// </summary>
        public TreeView TreeView { get; set; }
        /// <summary>
        /// Dispose유무이다.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// 트리뷰아이템명칭객체이다.
        /// </summary>
        public string Caption
        {
            get { return GetImpl().Caption; }
            set
            {
                // Only the caption write is locked, so the Caption notification it causes runs no
                // command and does not raise Commanding.
                IsEventLock = true;
                GetImpl().Caption = value;
                IsEventLock = false;
            }
        }

        /// <summary>
        /// 트리뷰아이템이미지객체이다.
        /// </summary>
        public Image Image
        {
            get { return GetImpl().Image; }
            set { GetImpl().Image = value; }
        }

        /// <summary>
        /// 트리뷰아이템이미지오파시티객체이다.
        /// </summary>
        public bool ImageOpacity
        {
            get { return GetImpl().ImageOpacity; }
            set { GetImpl().ImageOpacity = value; }
        }

        /// <summary>
        /// 선택되었을 때의 이미지객체이다.
        /// </summary>
        public Image SelectedImage
        {
            get { return GetImpl().SelectedImage; }
            set { GetImpl().SelectedImage = value; }
        }

        /// <summary>
        /// 콘텐츠객체이다.
        /// </summary>
        public object Content
        {
            get { return GetImpl().Header; }
            set { GetImpl().Header = value; }
        }

        /// <summary>
        /// 트리뷰아이템스타일객체이다.
        /// </summary>
        public TreeViewItemStyle Style
        {
            get { return GetImpl().TreeViewItemStyle; }
            set { GetImpl().TreeViewItemStyle = value; }
        }

        /// <summary>
        /// 힌트택스트객체이다.
        /// </summary>
        public string HintText
        {
            get { return GetImpl().EmptyText; }
            set
            {
                IsEventLock = true;
                GetImpl().EmptyText = value;
                IsEventLock = false;
            }
        }

        /// <summary>
        /// 하위아이템의 개수이다.
        /// </summary>
        public int ItemsCount
        {
            get
            {
                // Counts the native Items rather than Children. The add, insert and remove methods
                // here change both collections together.
                return GetImpl().Items.Count;
            }
        }

        /// <summary>
        /// 아이템이 선택되여있나의 유무를 가져오거나 설정한다.
        /// </summary>
        public virtual bool IsSelected
        {
            get { return GetImpl().IsSelected; }
            set
            {
                // The lock is taken on the root TreeView, not on this item, and its previous value
                // is restored afterwards, so an already-locked tree stays locked. GetRoot returns
                // null unless the item sits under a TreeViewImpl, so the item must be attached
                // before this setter is used.
                TreeView t = GetRoot(GetImpl());
                bool temp = t.IsEventLock;
                t.IsEventLock = true;
                GetImpl().IsSelected = value;
                t.IsEventLock = temp;
            }
        }

        /// <summary>
        /// 아이템이 확장되여있나의 유무이다.
        /// </summary>
        public bool IsExpanded
        {
            get { return GetImpl().IsExpanded; }
            set { GetImpl().IsExpanded = value; }
        }

        /// <summary>
        /// 아이템이 체그되여있나의 유무이다.
        /// </summary>
        public bool? IsChecked
        {
            get { return GetImpl().IsChecked; }
            set
            {
                // Under this lock, impl_Commanding still raises IsCheckedChanged, but OnCommanding
                // runs no command and skips Commanding.
                IsEventLock = true;
                GetImpl().IsChecked = value;
                IsEventLock = false;
            }
        }

        /// <summary>
        /// 바인드되는 객체이다.
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// 하위회원객체 배열이다.
        /// </summary>
        public List<TreeViewItem> Children
        {
            // Can be null: the list is created by the first AddItem or InsertItem, and set back to
            // null by RemoveAllChildItem and Dispose.
            get { return children; }
        }

        /// <summary>
        /// 명령이 실행될 경우에 발생하는 이벤트이다.
        /// </summary>
        public event EventHandler Commanding;
        /// <summary>
        /// 속성에 연결된 이벤트이다.
        /// </summary>
        public event EventHandler BindCommanding;
        /// <summary>
        /// 확장될 경우에 실지 하는 이벤트이다.
        /// </summary>
        public event RoutedEventHandler Expanded;
        /// <summary>
        /// 회원렬 두번누르기 이벤트이다.
        /// </summary>
        public event MouseButtonEventHandler MouseDoubleClick;
        /// <summary>
        /// 마우스 오른쪽 버튼을 놓을 때의 이벤트이다.
        /// </summary>
        public event MouseButtonEventHandler MouseRightButtonUp;
        /// <summary>
        /// 체크이벤트
        /// </summary>
        public event EventHandler IsCheckedChanged;
        /// <summary>
        /// 잠금변경이벤트
        /// </summary>
        public event EventHandler IsLockedChanged;

        protected TreeViewItem(Engine engine)
            : base(engine)
        {

        }

        /// <summary>
        /// 초기화함수이다.
        /// </summary>
        /// <param name="engine"><see cref="Native.DirectUIEngine"/> 인수이다.</param>
        /// <returns><see cref="TreeViewItem"/>을 돌려준다.</returns>
        public static TreeViewItem Create(Engine engine)
        {
            // The constructor is protected, so subclasses can build their own instances and
            // override OnCreateTreeViewItemImpl. Create only covers the base type.
            TreeViewItem treeViewItem = new TreeViewItem(engine);
            treeViewItem.Init();
            return treeViewItem;
        }

        protected override void Init()
        {
            base.Init();

            //자동크기 지정함
            Width = -2;
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
                return;

            if (disposing)
            {
                // SaveItem runs while impl is still alive. It goes through GetImpl, so disposing
                // an item that was never shown still creates a native element to save.
                SaveItem();

                UnregisterEvent();

                if (children != null)
                {
                    // Each child's Dispose saves it and disposes its own children, so the whole
                    // subtree is released depth first.
                    foreach (TreeViewItem item in children)
                    {
                        item.Dispose();
                    }

                    children.Clear();
                    children = null;
                }

                parent = null;

                // Tag is disposed and cleared only when it implements IDisposable. Any other Tag
                // is left set.
                if (Tag != null && Tag is System.IDisposable)
                {
                    (Tag as System.IDisposable).Dispose();
                    Tag = null;
                }

                TreeView = null;

                if (impl != null)
                {
                    impl.Dispose();
                    impl = null;
                }
            }
            base.Dispose(disposing);

            this.disposed = true;
        }

        private void UnregisterEvent()
        {
            if (impl != null)
            {
                impl.Commanding -= new System.Windows.DependencyPropertyChangedEventHandler(impl_Commanding);
                impl.Expanded -= new RoutedEventHandler(impl_Expanded);
                impl.MouseDoubleClick -= new MouseButtonEventHandler(impl_MouseDoubleClick);
                impl.MouseRightButtonUp -= new MouseButtonEventHandler(impl_MouseRightButtonUp);
            }

            Commanding.Dispose();
            BindCommanding.Dispose();
            Expanded.Dispose();
            MouseDoubleClick.Dispose();
            MouseRightButtonUp.Dispose();
            IsCheckedChanged.Dispose();
            IsLockedChanged.Dispose();
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            // A null or empty id always returns null, even if an item's Id is also empty.
            if (string.IsNullOrEmpty(id))
                return null;

            if (this.Id == id)
                return this;

            if (children == null)
                return null;

            // Depth-first in child order: each child is compared, and when descendant is true its
            // whole subtree is searched before the next sibling. With descendant false, only
            // direct children are checked.
            foreach (TreeViewItem child in children)
            {
                if (child.Id == id)
                    return child;

                if (descendant)
                {
                    ITalretecView rs = child.Find(id, descendant);
                    if (rs != null)
                        return rs;
                }
            }

            return null;
        }

        public override FrameworkElement GetNativeImpl()
        {
            return (FrameworkElement)GetImpl();
        }

        public virtual TreeViewItemImpl GetImpl()
        {
            if (impl == null)
            {
                // The native element comes from the overridable factory, and the four handlers are
                // attached once. UnregisterEvent detaches the same four.
                impl = OnCreateTreeViewItemImpl();
                impl.Commanding += new System.Windows.DependencyPropertyChangedEventHandler(impl_Commanding);
                impl.Expanded += new RoutedEventHandler(impl_Expanded);
                impl.MouseDoubleClick += new MouseButtonEventHandler(impl_MouseDoubleClick);
                impl.MouseRightButtonUp += new MouseButtonEventHandler(impl_MouseRightButtonUp);
            }

            return impl;
        }

        protected virtual TreeViewItemImpl OnCreateTreeViewItemImpl()
        {
            // Subclasses can override this to supply a different TreeViewItemImpl. The base
            // version passes this item to the native element.
            return new TreeViewItemImpl(this);
        }

        private void OnCommanding(CommandType commandType)
        {
            if (IsEventLock == false)
            {
                // An item with no CommandRef borrows the root TreeView's and keeps it. Later calls
                // skip the lookup, and the item no longer follows changes to the tree's
                // CommandRef.
                if (CommandRef == null)
                {
                    TreeView t = GetRoot(GetImpl());
                    if (t != null)
                        CommandRef = t.CommandRef;
                }

                if (CommandRef != null)
                {
                    if (commandType == CommandType.Done_Click)
                    {
                        Engine.ActorManager.Run(this);
                    }
                    else
                    {
                        // Non-click types are wrapped in RunEventArgs built with Done_Click, then
                        // overwritten with the real type, e.g. Done_IsLocked. Unlike Expander, no
                        // running source type is set first.
                        var e = new RunEventArgs(Engine, this, CommandType.Done_Click);
                        e.CommandType = commandType;
                        Engine.ActorManager.Run(e);
                    }
                }
            }

            //각 맴버에 있는 BindEvent를 처리해준다.
            BindCommanding?.Invoke(this, null);

            // BindCommanding above fires even under the lock, but Commanding waits for the lock to
            // be lowered.
            if (IsEventLock == false)
            {
                Commanding?.Invoke(this, null);
            }
        }
        #region 이벤트 처리기
        /// <summary>
        /// 마우스 오른쪽 버튼 놓기 이벤트 처리기이다.
        /// </summary>
        private void impl_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Right-button releases that bubble up from nested child items are ignored. Only
            // releases whose Source is this item's own native element are forwarded.
            if (e.Source != impl)
                return;

            if (MouseRightButtonUp != null)
                MouseRightButtonUp(this, e);
        }

        /// <summary>
        /// 회원두번 누르기 이벤트 처리기이다.
        /// </summary>
        private void impl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double clicks are dropped while this item's lock is raised.
            if (IsEventLock)
            {
                return;
            }

            //현재 플러스 버튼이 더블 클릭된 경우는 빼고 나머지 항목만 처리
            if (!(sender is TreeViewItemImpl) || !((TreeViewItemImpl)sender).IsSelected)
            {
                return;
            }

            // The delegate is read once into a local, so a handler removed between the check and
            // the call cannot cause a null call.
            MouseButtonEventHandler handle = MouseDoubleClick;
            if (handle != null)
            {
                handle(this, e);
            }
        }

        /// <summary>
        /// 확장 이벤트 처리기
        /// </summary>
        private void impl_Expanded(object sender, RoutedEventArgs e)
        {
            if (IsEventLock)
            {
                return;
            }

            RoutedEventHandler handle = Expanded;
            if (handle != null)
            {
                handle(this, e);
            }
        }

        /// <summary>
        /// 콘텍스트 이벤트 처리기이다.
        /// </summary>
        private void impl_Commanding(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {   
            // A caption change counts as a text edit only for an Editable TreeViewItemStyle or an
            // ObjectTreeViewItemImpl whose IsEditable is true.
            if (e.Property.Name.Equals("Caption"))
            {
                if (((sender is TreeViewItemImpl) && ((TreeViewItemImpl)sender).TreeViewItemStyle == TreeViewItemStyle.Editable))
                {
                    OnCommanding(CommandType.Done_TextChange);
                }

                if ((sender is ObjectTreeViewItemImpl) && ((ObjectTreeViewItemImpl)sender).IsEditable == true)
                {
                    OnCommanding(CommandType.Done_TextChange);
                    return;
                }
            }
            else if (e.Property.Name.Equals("IsChecked"))
            {
                // IsCheckedChanged and IsLockedChanged are raised even while IsEventLock is set,
                // unlike Commanding.
                OnCommanding(CommandType.Done_IsCheck);
                IsCheckedChanged?.Invoke(this, null);
            }
            else if (e.Property.Name.Equals("IsLocked"))
            {
                OnCommanding(CommandType.Done_IsLocked);
                IsLockedChanged?.Invoke(this, null);
            }
        }
        #endregion

        /// <summary>
        /// 부모회를 요구한다.
        /// <seealso cref="TreeViewItem"/>
        /// </summary>
        /// <returns>부모회</returns>
        public TreeViewItem GetParent()
        {
            return parent;
        }

        /// <summary>
        /// 정보를 저장한다.
        /// </summary>
        public void SaveItem()
        {
            // Passes to the native element. Dispose calls this first, so every disposed item is
            // saved.
            GetImpl().SaveItem();
        }

        /// <summary>
        /// TreeViewItemImpl의 부모들중에 TreeView 컨트롤을 찾아간다.
        /// </summary>
        public TreeView GetRoot(TreeViewItemImpl item)
        {
            // Walks up native parents recursively, passing over nested TreeViewItemImpl parents
            // until a TreeViewImpl is reached, and returns that element's Owner. Example: item →
            // parent item → TreeViewImpl gives the Owner in two steps. Any other parent, including
            // none, gives null.
            if (item.Parent != null && item.Parent is TreeViewItemImpl)
                return GetRoot((TreeViewItemImpl)item.Parent);
            else if (item.Parent is TreeViewImpl)
                return ((TreeViewImpl)item.Parent).Owner;

            return null;
        }

        /// <summary>
        /// 하위트리아이템을 요구한다.
        /// </summary>
        /// <returns>index가 0인 하위트리아이템</returns>
        public TreeViewItem GetChildItem()
        {
            // Returns the first child, or null when the list is null or empty.
            if (Children == null || Children.Count == 0)
                return null;

            return Children[0];
        }

        /// <summary>
        /// 하위트리아이템을 요구한다.
        /// </summary>
        /// <returns>index가 index인 하위트리아이템</returns>
        public TreeViewItem GetAt(int index)
        {
            if (Children == null || Children.Count == 0)
                return null;

            // Returns null when there are no children, or when index is at or past the count, e.g.
            // index 3 with three children.
            if (index >= Children.Count)
                return null;

            return Children[index];
        }
        /// <summary>
        /// 하위트리아이템에서 하위트리아이템이 몇번째 위치에 있는지
        /// </summary>
        /// <returns>하위트리아이템에서 하위트리아이템이 index</returns>
        public int GetItemIndex(TreeViewItem item)
        {
            // Looks the item up in the native Items, not in Children. It gives -1 when the item's
            // native element is not among them, which InsertAfter treats as not found.
            return GetImpl().Items.IndexOf(item.GetNativeImpl());
        }
        /// <summary>
        /// 회원명칭으로 하위회원 개체를 요구한다.
        /// </summary>
        /// <param name="caption">회원명칭이다.</param>
        /// <returns>명칭이 caption인 하위트리아이템</returns>
        public TreeViewItem GetChildItem(string caption)
        {
            if (Children == null || Children.Count == 0)
                return null;

            foreach (TreeViewItem item in Children)
            {
                // The first child whose caption matches wins, using ordinal string equality. Only
                // direct children are searched.
                if (item.Caption == caption)
                    return item;
            }

            return null;
        }

        /// <summary>
        /// 하위회원 아이템을 이건아이템의 뒤에 추가한다.
        /// </summary>
        /// <param name="item">트리뷰아이템이다.</param>
        public void AddItem(TreeViewItem item)
        {
            AddItem(item, false, false, false);
        }

        /// <summary>
        /// 하위회원 아이템을 이건아이템의 뒤에 추가한다.
        /// </summary>
        /// <param name="item">트리뷰아이템이다.</param>
        /// <param name="select">선택유무이다.</param>
        public void AddItem(TreeViewItem item, bool select)
        {
            AddItem(item, select, false, false);
        }

        /// <summary>
        /// 하위회원 아이템을 이건아이템의 뒤에 추가한다.
        /// </summary>
        /// <param name="item">트리뷰아이템이다.</param>
        /// <param name="select">선택유무이다.</param>
        /// <param name="expand">성장유무이다.</param>
        public void AddItem(TreeViewItem item, bool select, bool expand)
        {
            AddItem(item, select, expand, false);
        }

        /// <summary>
        /// 하위회원 아이템을 이건아이템의 뒤에 추가한다.
        /// </summary>
        /// <param name="item">트리뷰아이템이다.</param>
        /// <param name="select">선택유무이다.</param>
        /// <param name="expand">성장유무이다.</param>
        /// <param name="scroll">스크로우유무이다.</param>
        public void AddItem(TreeViewItem item, bool select, bool expand, bool scroll)
        {
            // Appends to both lists so the positions stay equal. This item's TreeView is then
            // copied from the added item, so select and scroll only take effect when the item
            // already carries its TreeView.
            if (children == null)
                children = new List<TreeViewItem>();

            item.parent = this;
            children.Add(item);
            GetImpl().Items.Add(item.GetNativeImpl());
            TreeView = item.TreeView;
            if (select && TreeView != null)
                TreeView.SelectedItem = item;
            // Expanding does not depend on TreeView, unlike selecting and scrolling.
            if (expand)
                item.IsExpanded = true;

            if (scroll && TreeView != null)
                TreeView.ScrollToSelectedItem();
        }

        /// <summary>
        /// 하위회원 아이템을 지정된 아이템의 뒤에 추가한다.
        /// </summary>
        /// <param name="refItem">위치 참조객체</param>
        /// <param name="newItem">새 객체</param>
        public void InsertAfter(TreeViewItem refItem, TreeViewItem newItem)
        {
            InsertAfter(refItem, newItem, false, false, false);
        }

        /// <summary>
        /// 하위회원 아이템을 지정된 아이템의 뒤에 추가한다.
        /// </summary>
        /// <param name="refItem">위치 참조객체</param>
        /// <param name="newItem">새 객체</param>
        /// <param name="select">선택유무이다.</param>
        public void InsertAfter(TreeViewItem refItem, TreeViewItem newItem, bool select)
        {
            InsertAfter(refItem, newItem, select, false, false);
        }

        /// <summary>
        /// 하위회원 아이템을 지정된 아이템의 뒤에 추가한다.
        /// </summary>
        /// <param name="refItem">위치 참조객체</param>
        /// <param name="newItem">새 객체</param>
        /// <param name="select">선택유무이다.</param>
        /// <param name="expand">성장유무이다.</param>
        public void InsertAfter(TreeViewItem refItem, TreeViewItem newItem, bool select, bool expand)
        {
            InsertAfter(refItem, newItem, select, expand, false);
        }

        /// <summary>
        /// 하위회원 아이템을 지정된 아이템의 뒤에 추가한다.
        /// </summary>
        /// <param name="refItem">위치 참조객체</param>
        /// <param name="newItem">새 객체</param>
        /// <param name="select">선택유무이다.</param>
        /// <param name="expand">성장유무이다.</param>
        /// <param name="scroll">스크로우유무이다.</param>
        public void InsertAfter(TreeViewItem refItem, TreeViewItem newItem, bool select, bool expand, bool scroll)
        {
            if (refItem == null || newItem == null)
                return;

            // The insert happens under refItem's own parent, which need not be this item, while
            // this item's TreeView is used for select and scroll. Nothing happens when either item
            // is null, refItem has no parent, or refItem is not in that parent's native Items.
            TreeViewItem parent = refItem.GetParent();
            if (parent == null)
                return;

            int index = parent.GetItemIndex(refItem);
            if (index < 0)
                return;

            //아이템을 추가
            parent.InsertItem(index + 1, newItem);

            if (select && TreeView != null)
                TreeView.SelectedItem = newItem;
            if (expand)
                newItem.IsExpanded = true;

            if (scroll && TreeView != null)
                TreeView.ScrollToSelectedItem();
        }

        /// <summary>
        /// 하위회원 아이템을 지정된 위치에 추가한다.
        /// </summary>
        public void InsertItem(int index, TreeViewItem item)
        {
            if (children == null)
                children = new List<TreeViewItem>();

            item.parent = this;
            // Inserts at the same index in both lists, so index must be between 0 and Count for
            // both. Unlike AddItem, nothing is selected, expanded or scrolled.
            children.Insert(index, item);
            GetImpl().Items.Insert(index, item.GetNativeImpl());
            TreeView = item.TreeView;
        }

        /// <summary>
        /// Index에 해당하는 아이템을 하위아이템에서 제거한다.
        /// </summary>
        /// <param name="index">제거할 하위아이템의 위치이다.</param>
        public void RemoveItem(int index)
        {
            RemoveItem(index, true);
        }

        /// <summary>
        /// Index에 해당하는 아이템을 하위아이템에서 제거한다.
        /// </summary>
        /// <param name="index">제거할 하위아이템의 위치이다.</param>
        /// <param name="dispose">삭제유무이다.</param>
        public void RemoveItem(int index, bool dispose)
        {
            // Missing children or an index outside 0..Count-1 is ignored without error. Example:
            // with three children, index 3 returns at once.
            if (Children == null || index < 0 || index > (Children.Count - 1))
                return;

            TreeViewItem item = Children[index];
            Children.RemoveAt(index);
            // The item is detached from both lists and unlinked before any disposal. Passing
            // dispose as false leaves it alive so it can be attached elsewhere.
            item.Parent = null;
            item.TreeView = null;
            GetImpl().Items.RemoveAt(index);

            if (dispose && item != null)
            {
                item.Dispose();
                item = null;
            }
        }

        /// <summary>
        /// 하위아이템을 모두 제거한다.
        /// </summary>
        public void RemoveAllChildItem()
        {
            if (children != null && children.Count > 0)
            {
                foreach (TreeViewItem item in children)
                {
                    // Each native element is removed by reference before its item is disposed.
                    // children then goes back to null, so a later AddItem starts a new list.
                    GetImpl().Items.Remove(item.GetNativeImpl());
                    item.Dispose();
                }

                children.Clear();
                children = null;
            }
        }

        /// <summary>
        /// 편집상자(TextBox)를 보여준다.
        /// </summary>
        public void ShowEditor()
        {
            GetImpl().ShowEditor();
        }

        /// <summary>
        /// 편집 상태인지파라메터을 요구한다.
        /// </summary>
        /// <returns>편집상태이면 true</returns>
        public bool IsEditing()
        {
            // Both editor methods pass straight to the native element, which owns the editing
            // state.
            return GetImpl().IsEditing();
        }
    }
}
