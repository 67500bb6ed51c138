/*
 * Wraps a native WPF tree control in a widget that can hold either wrapper TreeViewItem objects or
 * TreeViewData objects, mirroring each top-level addition into the native control's Items. GetImpl
 * creates that native control on first use and hooks its selection and right-click events. Those
 * events are turned into Commanding, Clicked and MouseRightButtonUp notifications, which are held
 * back while IsEventLock is set. Add, insert, remove and move operations set that lock and then
 * restore it, so changes made by code do not raise user events. Navigation helpers compute
 * previous, next and visible order from the sibling list each item sits in.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;
using System.Windows.Controls;
using System.Windows.Input;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// Tree widget exposing navigation, editing, expansion and text-export helpers over a lazily
    /// built TreeViewImpl.
    /// </summary>
    public class TreeView : Widget
	{
        /// <summary>
        /// Native control; null until GetImpl first runs and again after Dispose.
        /// </summary>
        protected TreeViewImpl impl;
        /// <summary>
        /// Top-level wrapper items, kept in the same order as the native Items they were added
        /// with; null until the first AddItem or InsertItem.
        /// </summary>
        private List<TreeViewItem> children;
        /// <summary>
        /// Top-level data items used in the data-bound mode; null until the first data AddItem or
        /// InsertItem.
        /// </summary>
        private ObservableCollection<TreeViewData> itemsSource;
        private bool disposed;
        /// <summary>
        /// Holds IsEventLock's value from before a locked operation so it can be put back
        /// afterwards instead of being forced to false.
        /// </summary>
        private bool OldIsEventLock { get; set; }
        public TreeViewItem SelectedItem
        {
            // Maps the native selection back to its wrapper through the TreeViewItemImpl Owner; in
            // data mode the native selection is not a TreeViewItemImpl.
            get
            {
                if(GetImpl().SelectedItem == null)
                {
                    return null;
                }

                return ((TreeViewItemImpl)GetImpl().SelectedItem).Owner;
            }
            // Selects the item with the event lock set, so handlers here that check the lock raise
            // nothing; assigning null leaves the current selection unchanged.
            set
            {
                OldIsEventLock = IsEventLock;
                IsEventLock = true;
                if (value != null)
                {
                    value.IsSelected = true;
                }
                IsEventLock = OldIsEventLock;
            }
        }

        public TreeViewData SelectedData
        {
            get
            {
                // Reads the native selection as a TreeViewData, the counterpart of SelectedItem
                // for the data-bound mode.
                if((TreeViewData)GetImpl().SelectedItem == null)
                {
                    return null;
                }

                return (TreeViewData)GetImpl().SelectedItem;
            }
            set
            {
                OldIsEventLock = IsEventLock;
                IsEventLock = true;
                if (value != null)
                {
                    value.IsSelected = true;
                }
                IsEventLock = OldIsEventLock;
            }
        }

        /// <summary>
        /// Counts only the native control's top-level items, not nested ones.
        /// </summary>
        public int ItemsCount
        {
            get { return GetImpl().Items.Count; }
        }

        public List<TreeViewItem> Children { get { return children; } }
        public ObservableCollection<TreeViewData> ItemsSource { get { return itemsSource; } }

        /// <summary>
        /// Write-only; Find also checks this agent's Id.
        /// </summary>
        public TreeAgent TreeAgent
        {
            set { GetImpl().TreeAgent = value; }
        }

        public ContainerType ContainerType
        {
            get { return GetImpl().ContainerType; }
            set { GetImpl().ContainerType = value; }
        }

        public double? DefaultWidth
        {
            set { GetImpl().DefaultWidth = value; }
        }

        public double? DefaultHeight
        {
            set { GetImpl().DefaultHeight = value; }
        }

        public TreeViewItemStyle Style
        {
            get { return GetImpl().TreeViewItemStyle; }
            set { GetImpl().TreeViewItemStyle = value; }
        }

        public bool ToolTipVisibility
        {
            get { return GetImpl().ToolTipVisibility; }
            set { GetImpl().ToolTipVisibility = value; }
        }
        

        /// <summary>
        /// Reads the minimum width from the skin dictionary and casts it to double; Init reads the
        /// same key again.
        /// </summary>
        protected TreeView(Engine engine)
            : base(engine)
		{
            MinWidth = (double)this.Engine.SkinManager.Dic["Control.Edit.MinWidth"];
            
		}

        /// <summary>
        /// Construction and Init are separate steps, so widgets should be obtained through Create
        /// to get both.
        /// </summary>
        public static TreeView Create(Engine engine)
		{
			TreeView widget = new TreeView(engine);
			widget.Init();
            return widget;
		}

        /// <summary>
        /// Runs the base initialisation before applying the skin minimum width.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            MinWidth = (double)this.Engine.SkinManager.Dic["Control.Edit.MinWidth"];            
        }

        public event EventHandler Commanding;
        public event MouseButtonEventHandler Clicked;
        public event MouseButtonEventHandler MouseRightButtonUp;

        /// <summary>
        /// Runs only once because of the disposed flag. Event handlers are detached first, then
        /// each child item is disposed and the lists are dropped, then the native control is
        /// disposed and released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
                return;
            if (disposing)
            {
                UnregisterEvent();
                if (null != this.children && 0 < this.children.Count)
                {
                    foreach (TreeViewItem item in this.children)
                    {
                        item.Dispose();
                    }
                    this.children.Clear();
                    this.children = null;

                    if (null != this.itemsSource)
                    {
                        this.itemsSource.Clear();
                        this.itemsSource = null;
                    }
                }

                // Setting impl to null means a later GetImpl call would build and hook a new
                // native control.
                if (null != this.impl)
                {
                    this.impl.Dispose();
                    this.impl = null;
                }
            }

            base.Dispose(disposing);

            this.disposed = true;
        }

        /// <summary>
        /// Detaches the two handlers GetImpl attached, then clears this widget's own events.
        /// </summary>
        private void UnregisterEvent()
        {
            if (null != this.impl)
            {
                this.impl.SelectedItemChanged -= impl_SelectedItemChanged;
                this.impl.PreviewMouseRightButtonUp -= impl_PreviewMouseRightButtonUp;
            }

            Commanding.Dispose();
            Clicked.Dispose();
            MouseRightButtonUp.Dispose();
        }

		/// <summary>
		/// Search order is this widget's Id, then the TreeAgent's Id, then each top-level item,
		/// descending into an item before moving to the next item when descendant is true; returns
		/// null for a null or empty id.
		/// </summary>
		public override ITalretecView Find(string id, bool descendant)
		{
			if (string.IsNullOrEmpty(id))
				return null;

			if (this.Id == id)
				return this;

            if (null != this.GetImpl().TreeAgent)
            {
                if (this.GetImpl().TreeAgent.Id == id)
                    return this.GetImpl().TreeAgent;
            }

			if (this.children == null)
				return null;

			// Only wrapper items are searched; data items in ItemsSource are not visited.
			foreach (TreeViewItem item in this.children)
			{
				if (item.Id == id)
					return item as ITalretecView;

				if (descendant)
				{
					var target = item.Find(id, descendant);
					if (null != target)
						return target;
				}
			}

			return null;
        }

        public override System.Windows.FrameworkElement GetNativeImpl()
        {
            return this.GetImpl();
        }

        #region Implementation

        /// <summary>
        /// Public entry point that forwards a click to Clicked unless the lock is set or there is
        /// no sender; GetImpl does not hook it, so the native side must call it.
        /// </summary>
        public void impl_Clicked(object sender, MouseButtonEventArgs e)
        {
            if(sender == null)
            {
                return;
            }

            if (!IsEventLock)
            {
                var handler = Clicked;
                if (null != handler)
                {
                    handler(sender, e);;
                }
            }
        }

        /// <summary>
        /// Keeps each TreeViewData's IsSelected in step with the native selection: the old value is
        /// cleared and the new value set. This happens even under the event lock; only the
        /// OnCommanding that follows checks the lock.
        /// </summary>
        public void impl_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if(e.OldValue is TreeViewData)
            {
                (e.OldValue as TreeViewData).IsSelected = false;
            }
            if (e.NewValue is TreeViewData)
            {
                (e.NewValue as TreeViewData).IsSelected = true;
            }
            OnCommanding();
        }

        /// <summary>
        /// Re-raises a native right-click with this widget as the sender, unless the lock is set.
        /// </summary>
        private void impl_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if(IsEventLock == false &&  MouseRightButtonUp != null)
            {
                MouseRightButtonUp(this, e);
            }
        }

        public void OnCommanding()
        {
            OnCommanding(CommandType.Done_Click);
        }

        /// <summary>
        /// If a command is bound, the engine runs it with the given command type and this tree's
        /// ContainerType as the running source; the Commanding event is raised after that, with
        /// null event args.
        /// </summary>
        public void OnCommanding(CommandType commandType)
        {
            if (IsEventLock == false)
            {
                if (null != this.CommandRef)
                {
                    // The constructor receives Done_Click, but the next line replaces it with the
                    // requested type.
                    RunEventArgs runEventArgs = new RunEventArgs(this.Engine, this, CommandType.Done_Click);
                    runEventArgs.CommandType = commandType;
                    Engine.ActorManager.SetRunningSourceType(ContainerType);
                    this.Engine.ActorManager.Run(runEventArgs, null);
                }

                var handler = Commanding;

                if (null != handler)
                {
                    handler(this, null);
                }
            }

        }

        /// <summary>
        /// Unlike the SelectedItem setter, this path does not set the lock and calls OnCommanding
        /// directly, so user code is notified.
        /// </summary>
        public void SelectItem(TreeViewItem item)
        {
            if(item != null)
            {
                item.IsSelected = true;
                OnCommanding();
            }
        }

        public void SelectItem(TreeViewData item)
        {
            if(item != null)
            {
                item.IsSelected = true;
                OnCommanding();
            }
        }

        #endregion

        /// <summary>
        /// Creates the native control through the overridable factory on first use and hooks its
        /// events once. Every other member goes through here, so any of them may create the
        /// control.
        /// </summary>
        public TreeViewImpl GetImpl()
        {
            if(null == this.impl)
            {
                this.impl = OnCreateTreeViewImpl();
                this.impl.SelectedItemChanged += impl_SelectedItemChanged;
                this.impl.PreviewMouseRightButtonUp += impl_PreviewMouseRightButtonUp;
            }

            return this.impl;
        }

        //virtual
        protected virtual TreeViewImpl OnCreateTreeViewImpl()
        {
            return new TreeViewImpl(this);
        }

        #region Operation TreeView

        #region Get..
        /// <summary>
        /// The root is taken to be the first top-level item; null when there are none.
        /// </summary>
        public TreeViewItem GetRootItem()
        {
            if (null == this.Children || 0 == this.Children.Count)
                return null;

            return this.Children[0];
        }

        public TreeViewData GetRootData()
        {
            if (null == this.ItemsSource || 0 == this.ItemsSource.Count)
                return null;

            return this.ItemsSource[0];
        }

        /// <summary>
        /// Looks up the item's position in its own sibling list; the first item and items not found
        /// give null. Example: siblings [A, B, C] with B gives A.
        /// </summary>
        public TreeViewItem GetPrevSiblingItem(TreeViewItem item)
        {
            if (null == item)
                return null;

            var result = GetParentList(this, item);
            if (null == result.Key)
                return null;

            int index = result.Key.IndexOf(item);
            if (-1 == index || 0 == result.Key.Count)
                return null;

            if (0 == index)
                return null;

            return result.Key[index - 1];
        }

        /// <summary>
        /// Mirror of GetPrevSiblingItem: the last sibling gives null, and in [A, B, C] B gives C.
        /// </summary>
        public TreeViewItem GetNextSiblingItem(TreeViewItem item)
        {
            if (null == item)
                return null;

            var result = GetParentList(this, item);
            if (null == result.Key)
                return null;

            int index = result.Key.IndexOf(item);
            if (-1 == index || 0 == result.Key.Count)
                return null;

            if (index == (result.Key.Count - 1))
                return null;

            return result.Key[index + 1];
        }

        public TreeViewData GetNextSiblingItem(TreeViewData item)
        {
            if (null == item)
                return null;


            // Top-level data has no Parent, so its siblings are the tree's itemsSource; otherwise
            // they are the parent data's Items.
            Collection<TreeViewData> list = null;
            if (null == item.Parent)
                list = itemsSource;
            else
                list = (item.Parent as TreeViewData).Items;

            int index = list.IndexOf(item);
            if (-1 == index || 0 == list.Count)
                return null;

            if (index == (list.Count - 1))
                return null;

            return list[index + 1];
        }

        public TreeViewItem GetNextItem(TreeViewItem item)
        {
            if (null == item)
                return null;

            // Pre-order successor. A child is returned first if there is one; otherwise the walk
            // climbs while the current node is its parent's last child, then takes the next
            // sibling. Example: A has children A1 and A2, then B follows: A2 has no children and
            // is last, so the walk climbs to A, and A's next sibling B is returned. Climbing past
            // the last root item gives null.
            var next = item;

            // 자기 아래에 아이템이 존재
            if (null != next.Children && 0 < next.Children.Count)
            {
                return next.Children[0];
            }

            // 자기 아래에 아이템이 존재 하지 않으면 부모를 찾는다.
            while (null != next && (true == IsLastItem(next)))
            {
                if (null != next.GetParent())
                {
                    next = next.GetParent();
                }
                else
                {
                    return null;
                }
            }

            if (null != next)
            {
                next = GetNextSiblingItem(next);
            }
            
            return next;
        }

        /// <summary>
        /// Same pre-order walk as the wrapper overload, using Items and Parent on the data objects
        /// instead of Children and GetParent.
        /// </summary>
        public TreeViewData GetNextItem(TreeViewData item)
        {
            if (null == item)
                return null;

            var next = item;

            // 자기 아래에 아이템이 존재
            if (null != next.Items && 0 < next.Items.Count)
            {
                return next.Items[0];
            }

            // 자기 아래에 아이템이 존재 하지 않으면 부모를 찾는다.
            while (null != next && (true == IsLastItem(next)))
            {
                if (null != next.Parent)
                {
                    next = next.Parent as TreeViewData;
                }
                else
                {
                    return null;
                }
            }

            if (null != next)
            {
                next = GetNextSiblingItem(next);
            }

            return next;
        }

        /// <summary>
        /// Like GetNextItem, but it descends only into expanded items, so children of collapsed
        /// nodes are skipped; this is the order shown on screen.
        /// </summary>
        public TreeViewItem GetNextVisibleItem(TreeViewItem item)
        {
            if (null == item)
                return null;

            var next = item;

            // 자기 아래에 아이템이 존재
            if (true == next.IsExpanded && null != next.Children && 0 < next.Children.Count)
            {
                return next.Children[0];
            }

            // 자기 아래에 아이템이 존재 하지 않으면 부모를 찾는다.
            while (null != next && (true == IsLastItem(next)))
            {
                if (null != next.GetParent())
                {
                    next = next.GetParent();
                }
                else
                {
                    return null;
                }
            }

            if(null != next)
            {
                next = GetNextSiblingItem(next);
            }

            return next;
        }

        /// <summary>
        /// 해당 List에 아이템 인덱스를 갖고옴.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public int GetItemIndex(TreeViewItem item)
        {
            // Index among the native control's top-level items only; nested items are not in this
            // collection.
            return GetImpl().Items.IndexOf(item.GetNativeImpl());
        }

        /// <summary>
        /// Sibling 아이템에 index를 갖고옴.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public int GetItemIndexOfSibling(TreeViewItem item)
        {
            // Index inside whichever sibling list holds the item, top-level or under its parent;
            // -1 when that list is null.
            var target = GetParentList(this, item);
            if (null == target.Key)
                return -1;

            return target.Key.IndexOf(item);
        }

        #endregion

        #region Add, Remove Items

        /// <summary>
        /// Updates the wrapper list and the native Items together so both keep the same order, then
        /// sets the item's TreeView back-reference.
        /// </summary>
        public void AddItem(TreeViewItem item)
        {
            if (null == this.children)
                this.children = new List<TreeViewItem>();

            OldIsEventLock = IsEventLock;
            this.IsEventLock = true;
            this.children.Add(item);
            GetImpl().Items.Add(item.GetNativeImpl());
            item.TreeView = this;
            this.IsEventLock = OldIsEventLock;
        }

        /// <summary>
        /// Data-mode add: the data object itself goes into the native Items, with no wrapper.
        /// </summary>
        public void AddItem(TreeViewData item)
        {
            if (null == itemsSource)
                itemsSource = new ObservableCollection<TreeViewData>();

            OldIsEventLock = IsEventLock;
            this.IsEventLock = true;
            itemsSource.Add(item);
            GetImpl().Items.Add(item);
            this.IsEventLock = OldIsEventLock;
        }

        /// <summary>
        /// Works at top level through GetItemIndex. Example: with 3 items and prevItem at index 2,
        /// index becomes 3, which equals ItemsCount, so AddItem appends; prevItem at 0 inserts at
        /// 1.
        /// </summary>
        public void InsertItemAfter(TreeViewItem prevItem, TreeViewItem newItem)
        {
            int index = GetItemIndex(prevItem) + 1;
            if (index < 0)
                return;

            if (index < ItemsCount)
            {
                InsertItem(index, newItem);
            }
            else
            {
                AddItem(newItem);
            }
        }

        /// <summary>
        /// Inserts at the same index in the wrapper list and the native Items, so their order stays
        /// matched.
        /// </summary>
        public void InsertItem(int index, TreeViewItem item)
        {
            if (null == this.children)
                this.children = new List<TreeViewItem>();
            
            OldIsEventLock = IsEventLock;
            this.IsEventLock = true;
            this.children.Insert(index, item);
            GetImpl().Items.Insert(index, item.GetNativeImpl());
            item.TreeView = this;
            this.IsEventLock = OldIsEventLock;
        }

        public void InsertItem(int index, TreeViewData item)
        {
            if (null == itemsSource)
                itemsSource = new ObservableCollection<TreeViewData>();

            OldIsEventLock = IsEventLock;
            this.IsEventLock = true;
            itemsSource.Insert(index, item);
            GetImpl().Items.Insert(index, item);
            this.IsEventLock = OldIsEventLock;
        }

        public void RemoveItem(TreeViewItem item)
        {
            RemoveItem(item, true);
        }

        /// <summary>
        /// Removes from whichever level holds the item, in both the wrapper list and the native
        /// collection. Move operations pass dispose false so the item can be reinserted.
        /// </summary>
        public void RemoveItem(TreeViewItem item, bool dispose)
        {
            var target = GetParentList(this, item);
            if (null == target.Key)
                return;

            // Captured before removal because afterwards the item no longer has a sibling position
            // to look up.
            var prevItem = GetPrevSiblingItem(item);

            OldIsEventLock = IsEventLock;
            this.IsEventLock = true;

            target.Key.Remove(item);
            target.Value.Remove(item.GetNativeImpl());

            if (dispose)
            {
                item.Dispose();
            }

            // Selecting the previous sibling happens while the lock is set, so it does not raise
            // Commanding.
            if (prevItem != null)
            {
                prevItem.IsSelected = true;
            }
            this.IsEventLock = OldIsEventLock;
        }

        /// <summary>
        /// Clears each item's TreeView reference before disposing it; the wrapper list is emptied
        /// but kept, not set to null.
        /// </summary>
        public void RemoveAllItem()
        {
            if (null == this.children)
                return;

            OldIsEventLock = IsEventLock;
            this.IsEventLock = true;
            foreach (TreeViewItem item in this.children)
            {
                item.TreeView = null;
                item.Dispose();
            }
            GetImpl().Items.Clear();
            this.children.Clear();
            this.IsEventLock = OldIsEventLock;
        }

        /// <summary>
        /// Empties the native Items before disposing the data objects, then clears itemsSource.
        /// </summary>
        public void RemoveAllData()
        {
            if (null == itemsSource)
                return;

            OldIsEventLock = IsEventLock;
            this.IsEventLock = true;
            GetImpl().Items.Clear();
            foreach (TreeViewData item in itemsSource)
            {
                item.Dispose();
            }
            itemsSource.Clear();
            this.IsEventLock = OldIsEventLock;
        }

        #endregion

        #region 이동
        /// <summary>
        /// Moves the item one place up among its siblings by removing it without disposal and
        /// reinserting it at index minus one, then selects it. Example: at index 2 it is reinserted
        /// at 1. The first item is left where it is.
        /// </summary>
        public void MovePrevious(TreeViewItem item)
        {
            if (IsFirstItem(item))
                return;

            // The index is read before removal, since removal shifts the later siblings.
            int index = this.GetItemIndexOfSibling(item);
            TreeViewItem parent = item.GetParent();
            if (null != parent)
            {
                parent.RemoveItem(index, false);
                parent.InsertItem(index - 1, item);
            }
            else
            {
                this.RemoveItem(item, false);
                this.InsertItem(index - 1, item);
            }

            SelectedItem = item;
        }

        /// <summary>
        /// Moves the item one place down by removing it and reinserting it at index plus one. After
        /// removal the old next sibling sits at the original index, so plus one places the item
        /// just after it. The last item is left where it is.
        /// </summary>
        public void MoveNext(TreeViewItem item)
        {
            if (IsLastItem(item))
                return;

            int index = this.GetItemIndexOfSibling(item);
            TreeViewItem parent = item.GetParent();
            if (null != parent)
            {
                parent.RemoveItem(index, false);
                parent.InsertItem(index + 1, item);
            }
            else
            {
                this.RemoveItem(item, false);
                this.InsertItem(index + 1, item);
            }

            SelectedItem = item;
        }
        #endregion

        #region 위치

        /// <summary>
        /// Compares against the last entry of the item's own sibling list; false when that list is
        /// null.
        /// </summary>
        public bool IsLastItem(TreeViewItem item) 
        {
            var target = GetParentList(this, item);
            if (null == target.Key)
                return false;

            return target.Key[target.Key.Count - 1] == item;
        }
        /// <summary>
        /// Top-level data is checked against itemsSource, nested data against its parent's Items.
        /// </summary>
        public bool IsLastItem(TreeViewData item)
        {
            if (null == item.Parent)
                return itemsSource[itemsSource.Count - 1] == item;

            return (item.Parent as TreeViewData).Items[(item.Parent as TreeViewData).Items.Count-1] == item;
        }

        /// <summary>
        /// Compares against the first entry of the item's sibling list; false when that list is
        /// null.
        /// </summary>
        public bool IsFirstItem(TreeViewItem item) 
        {
            var target = GetParentList(this, item);
            if (null == target.Key)
                return false;

            return target.Key[0] == item;
        }



        #endregion

         #region 펼치기

        /// <summary>
        /// Expands every ancestor up to the root, but not the item itself, so the item becomes
        /// visible.
        /// </summary>
        public void Expand(TreeViewItem item)
        {
            if (item.GetParent() != null && item.GetParent() != null)
            {
                item.GetParent().IsExpanded = true;
                Expand(item.GetParent());
            }
        }

        /// <summary>
        /// Collapses every ancestor up to the root; the item's own expansion state is not changed.
        /// </summary>
        public void Collapsed(TreeViewItem item)
        {
            if (item.GetParent() != null && item.GetParent() != null)
            {
                item.GetParent().IsExpanded = false;
                Collapsed(item.GetParent());
            }
        }

        public void ExpandAll()
        {
            ExpandAll(true);
        }

        /// <summary>
        /// Works on the native containers rather than the wrappers, so it reaches every level
        /// present in the native tree.
        /// </summary>
        public void ExpandAll(bool expand)
        {
            //타입으로 자식들을 다 찾아서 펼치는걸로 하자.
            TreeViewExpand(this.GetImpl(), expand);
        }

        /// <summary>
        /// Sets IsExpanded on each native child and then recurses into that child's own Items,
        /// depth first.
        /// </summary>
        public void TreeViewExpand(ItemsControl treeViewItem, bool expand)
        {
            if ((treeViewItem).Items != null && 0 < (treeViewItem).Items.Count)
            {
                foreach (var item in (treeViewItem).Items)
                {
                    (item as TreeViewItemImpl).IsExpanded = expand;
                    TreeViewExpand(item as ItemsControl, expand);
                }
            }
        }

        #endregion

        #region 포커스 이동
        /// <summary>
        /// Ancestors are expanded before scrolling so that the selected item is within visible
        /// branches when the native control scrolls to it.
        /// </summary>
        public void ScrollToSelectedItem()
        {
            if(this.SelectedItem != null)
            {
                //부모가 있으면 상위 항목을 펼친다.
                if(this.SelectedItem.GetParent() != null)
                {
                    this.Expand(SelectedItem);
                }
            }

            //스크롤 이동
            this.GetImpl().ScrollToSelectedItem();

            //세로 스크롤 이동
            this.GetImpl().MoveVerticalScroll();
        }
        #endregion

        #region 텍스트

        /// <summary>
        /// Counts parent steps up to the root: a top-level item is 0 and a grandchild is 2.
        /// </summary>
        public int GetItemLevel(TreeViewItem item)
        {
            var temp = item;
            int level = 0;
            while((temp = temp.GetParent()) != null)
            {
                level++;
            }
            return level;
        }

        /// <summary>
        /// Appends one line per visible item, indented one space per level and ending in CRLF, then
        /// recurses on GetNextVisibleItem. Items whose Caption is null are skipped, but the walk
        /// continues past them. Example: an expanded root A with child B gives "A\r\n B\r\n".
        /// </summary>
        public void GetVisibleItemText(TreeViewItem item, ref string text)
        {
            if (null == item)
                return;

            var caption = item.Caption;
            if (null != caption)
            {
                int level = GetItemLevel(item);

                for (int i = 0; i < level; ++i)
                {
                    text += " ";
                }

                text += caption;
                text += "\r\n";
            }

            item = GetNextVisibleItem(item);

            if (null != item)
                GetVisibleItemText(item, ref text);
        }

        #endregion

        #region No List

        /// <summary>
        /// Passes the text to the native control as its NoListText.
        /// </summary>
        public void SetNoList(string text)
        {
            GetImpl().NoListText = text;
        }

        #endregion

        #endregion

        /// <summary>
        /// Returns the wrapper list and native ItemCollection for the level the item sits at: the
        /// tree's own lists for a top-level item, or its parent's lists otherwise. Both are null
        /// for a null item.
        /// </summary>
        private static KeyValuePair<List<TreeViewItem>, ItemCollection> GetParentList(TreeView treeView, TreeViewItem item)
        {
            if (item == null)
                return new KeyValuePair<List<TreeViewItem>, ItemCollection>(null, null);

            List<TreeViewItem> children = null;
            ItemCollection itemsource = null;
            
            // A null parent means the item is at top level, so the tree itself supplies the lists.
            TreeViewItem parent = item.GetParent();
            if (null == parent)
            {
                children = treeView.Children;
                itemsource = treeView.GetImpl().Items;
            }
            else
            {
                children = parent.Children;
                itemsource = parent.GetImpl().Items;
            }

            return new KeyValuePair<List<TreeViewItem>, ItemCollection>(children, itemsource);
        }
	}
}
