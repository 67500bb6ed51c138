/*
 * Wraps a TabImpl as a Widget. It keeps its own lists of TabItem pages and common panels alongside
 * the native Items and commonPanels collections. AddTabItem and SetCommonPanel add to both sides
 * under IsEventLock. Native selection changes reach impl_SelectionChanged, which records the page
 * that lost selection, refreshes the new page and calls OnCommanding to run the bound command and
 * raise BindCommanding and Commanding. Update, Find and HitTest visit the pages and the common
 * panels, each in its own order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Input;
using System.Windows.Controls;
using Talretec.Controls;
using Talretec.Foundation.Interface;
using Talretec.Controls.Native;
using System.Windows;

namespace Talretec.Controls.Widgets
{
    public sealed class Tab : Widget, ITalretecSelectEditable, ITalretecCommanding
    {
        TabImpl impl;
        /// <summary>
        /// Pages in insertion order. When added through AddTabItem, a page's Index equals its
        /// position both here and in the native Items.
        /// </summary>
        List<Widget> children;
        /// <summary>
        /// Panels added by SetCommonPanel. Update, Find and HitTest visit them as well as the
        /// pages.
        /// </summary>
        List<Widget> panelChildren;
        /// <summary>
        /// Index recorded after each handled selection change.
        /// </summary>
        int prevIndex;

        #region Property

        /// <summary>
        /// The setter locks events for its duration. Any SelectionChanged raised meanwhile still
        /// records the previous page and syncs DelayIndex when loaded, but neither refreshes the
        /// page nor runs the command or Commanding; only BindCommanding fires. DelayIndex is
        /// written before SelectedIndex.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return GetImpl().SelectedIndex;
            }
            set
            {
                IsEventLock = true;

                // 적용이 되지 않아도 기능은 미리 처리
                if (value == -1 && GetImpl().SelectedItem != null)
                    ((TabItemImpl)GetImpl().SelectedItem).IsSelected = false;

                GetImpl().DelayIndex = value;

                GetImpl().SelectedIndex = value;

                IsEventLock = false;
            }
        }
        /// <summary>
        /// Null when nothing is selected (-1) or the index is not below Count.
        /// </summary>
        public TabItem SelectedTabItem
        {
            get
            {
                if (0 <= SelectedIndex && SelectedIndex < Count)
                    return children[SelectedIndex] as TabItem;
                return null;
            }
        }
        /// <summary>
        /// Page that lost selection in the last handled SelectionChanged while loaded.
        /// </summary>
        public TabItem PrevSelectedTabItem { get; private set; }

        public TabHeaderStyle HeaderStyle
        {
            get
            {
                return GetImpl().HeaderStyle;
            }
            set
            {
                GetImpl().HeaderStyle = value;
            }
        }
        public ContainerType ContainerType
        {
            get
            {
                return GetImpl().ContainerType;
            }
            set { GetImpl().ContainerType = value; }
        }

        public IList<Widget> Children
        {
            get
            {
                return children;
            }
        }
        public DataSource ItemsSource { get; set; }

        #endregion

        /// <summary>
        /// Zero until the first AddTabItem, because children is created lazily.
        /// </summary>
        public int Count
        {
            get
            {
                if (children == null)
                    return 0;
                return children.Count;
            }
        }

        public bool IsMeasureVisible
        {
            get
            {
                return GetImpl().IsMeasureVisible;
            }
            set { GetImpl().IsMeasureVisible = value; }
        }

        public bool IsDelayMeasure
        {
            get { return GetImpl().IsDelayMeasure; }
            set { GetImpl().IsDelayMeasure = value; }
        }

        /// <summary>
        /// When true, both the bound command and Commanding run inside the current frame's wait
        /// cursor. Init turns it on.
        /// </summary>
        public bool HasWaitCursor { get; set; }

        public event EventHandler Commanding;
        public event EventHandler BindCommanding;
        public event System.Windows.DependencyPropertyChangedEventHandler IsEnabledChanged;
        public event RoutedEventHandler CheckValid;
        public event RoutedEventHandler Loaded;
        public event System.Windows.Input.KeyEventHandler KeyDown;

        #region Creator
        private Tab(Engine engine)
            : base(engine)
        {
        }
        public static Tab Create(Engine engine)
        {
            Tab tab = new Tab(engine);
            tab.Init();
            return tab;
        }

        /// <summary>
        /// Selects index 0 under the event lock, so construction runs no command.
        /// </summary>
        protected override void Init()
        {
            base.Init();

            prevIndex = 0;
            IsEventLock = true;
            SelectedIndex = 0;
            IsEventLock = false;

            HasWaitCursor = true;
        }

        bool disposed;
        /// <summary>
        /// After detaching handlers, disposes every page and common panel, then the native control.
        /// The flag makes later calls no-ops.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;
            if (disposing)
            {
                UnregisterEvent();
                if (children != null)
                {
                    foreach (Widget widget in children)
                    {
                        widget.Dispose();
                    }
                    children.Clear();
                    children = null;
                }
                if (panelChildren != null)
                {
                    foreach (Widget widget in panelChildren)
                    {
                        widget.Dispose();
                    }
                    panelChildren.Clear();
                    panelChildren = null;
                }

                PrevSelectedTabItem = null;

                ItemsSource = null;
                ((ITalretecCommanding)this).BindTag = null;

                if (impl != null)
                {
                    impl.Dispose();
                    impl = null;
                }
            }
            base.Dispose(disposing);
            disposed = true;
        }

        void UnregisterEvent()
        {
            if (impl != null)
            {
                impl.SelectionChanged -= impl_SelectionChanged;
                impl.IsEnabledChanged -= impl_IsEnabledChanged;
                impl.ItemKeyDown -= impl_KeyDown;
                impl.CheckValid -= impl_CheckValid;
                impl.Loaded -= impl_Loaded;
            }
            Commanding.Dispose();
            BindCommanding.Dispose();
            IsEnabledChanged.Dispose();
            CheckValid.Dispose();
            Loaded.Dispose();
        }
        #endregion


        /// <summary>
        /// Checks each page's Id and then, if descendant is set, searches inside that page before
        /// moving on. Common panels are searched only after all pages. Returns null for an empty
        /// id, and also when no page was ever added, even if panels exist.
        /// </summary>
        public override ITalretecView Find(string id, bool descendant)
        {
            if (string.IsNullOrEmpty(id))
                return null;
            if (children == null)
                return null;
            foreach (Widget widget in children)
            {
                if(widget.Id == id)
                {
                    return widget;
                }
                if (descendant)
                {
                    ITalretecView found = widget.Find(id, descendant);
                    if (found != null)
                        return found;
                }
            }
            if (panelChildren != null)
            {
                foreach (Widget widget in panelChildren)
                {
                    if (widget.Id == id)
                    {
                        return widget;
                    }
                    if (descendant)
                    {
                        ITalretecView found = widget.Find(id, descendant);
                        if (found != null)
                            return found;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Base runs first so Visibility is current. A tab that is not Visible updates nothing
        /// further, and only the selected page is updated among the pages.
        /// </summary>
        public override void Update(int flag)
        {
            base.Update(flag); // IsVisible 설정을 위해서

            if (this.Visibility != AttrType.Visibility.Visible)
                return;

            if (panelChildren != null)
            {
                foreach (var child in panelChildren)
                {
                    child.Update(flag);
                }
            }

            if (children != null && -1 < SelectedIndex && SelectedIndex < children.Count)
                children[SelectedIndex].Update(flag);

            // WorkSpaceBorder
            if(ContainerType == ContainerType.Workspace)
            {
                var workspaceBorderVisibility = GetImpl().WorkspaceBorderVisibility;

                // TabItem의 Visibility가 하나라도 Visible이 있을 경우 WorkspaceBorder을 보이게 수정
                workspaceBorderVisibility = System.Windows.Visibility.Collapsed;
                // With no pages at all, the border stays collapsed.
                if (children != null)
                {
                    foreach (var child in children)
                    {
                        if(child.Visibility == AttrType.Visibility.Visible)
                        {
                            workspaceBorderVisibility = System.Windows.Visibility.Visible;
                            break;
                        }
                    }
                }
                GetImpl().WorkspaceBorderVisibility = workspaceBorderVisibility;
            }
        }
        public override System.Windows.FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }
        /// <summary>
        /// A hidden tab returns null. Otherwise it probes the selected page first, then each common
        /// panel in order, then itself.
        /// </summary>
        public override ITalretecWidget HitTest(System.Windows.Point screen)
        {
            if (this.Visibility != AttrType.Visibility.Visible)
                return null;

            if (Children != null && 0 < Children.Count)
            {
                if(SelectedIndex != -1)
                {
                    var found = Children[SelectedIndex].HitTest(screen);
                    if (found != null)
                        return found;
                }
            }
            if (panelChildren != null)
            {
                foreach (var child in panelChildren)
                {
                    ITalretecWidget found = child.HitTest(screen);
                    if (found != null)
                        return found;
                }
            }

            return base.HitTest(screen);
        }

        object ITalretecCommanding.BindTag { get; set; }

        /// <summary>
        /// Always returns null for any index.
        /// </summary>
        ITalretecData ITalretecSelectEditable.GetItemAt(int index)
        {
            return null;
        }

        public ITalretecDataSource GetItemsSource()
        {
            return this.ItemsSource;
        }
        /// <summary>
        /// A data source of any other type is stored as null by the as-cast.
        /// </summary>
        public void SetItemsSource(Foundation.Interface.ITalretecDataSource dataSource)
        {
            this.ItemsSource = dataSource as DataSource;
        }

        private void impl_Loaded(object sender, RoutedEventArgs e)
        {
            if (Loaded != null)
                Loaded(this, e);
        }
        private void impl_CheckValid(object sender, RoutedEventArgs e)
        {
            RoutedEventHandler handler = CheckValid;
            if (handler != null)
            {
                handler(this, e);
                return;
            }
        }
        /// <summary>
        /// Not forwarded while IsEventLock is set.
        /// </summary>
        private void impl_IsEnabledChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            if (!IsEventLock)
            {
                if (IsEnabledChanged != null)
                    IsEnabledChanged(this, e);
            }
        }

        /// <summary>
        /// Requiring the original source to be the tab drops SelectionChanged events bubbling up
        /// from nested selectors. Real work runs only once the control is loaded, but the tab's own
        /// events are always marked handled.
        /// </summary>
        private void impl_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (!e.OriginalSource.Equals(sender))
                return;
            if (GetImpl().IsLoaded)
            {
                // 비선택된 Item을 얻어옴
                if (e.RemovedItems != null && e.RemovedItems.Count > 0)
                {
                    // Maps the removed native item to a page by its position in Items. This relies
                    // on children and Items having been appended together.
                    var removedItemIndex = GetImpl().Items.IndexOf(e.RemovedItems[0]);
                    if (removedItemIndex != -1)
                        PrevSelectedTabItem = Children[removedItemIndex] as TabItem;
                }

                // 선택된 TabItem의 Layout을 업데이트 해야 하기 때문에.
                if (children != null && -1 < SelectedIndex && SelectedIndex < children.Count && !IsEventLock)
                {
                    // Activity 업데이트 아래쪽 함수에서 한번에 처리
                    children[SelectedIndex].Update(-1);
                }

                // The page is refreshed before the command runs, and DelayIndex is synced after
                // it.
                OnCommanding(e);

                GetImpl().DelayIndex = SelectedIndex;
                prevIndex = SelectedIndex;
            }
            e.Handled = true;
        }

        private void impl_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            System.Windows.Input.KeyEventHandler handler = KeyDown;
            if (handler != null)
            {
                handler(this, e);
                return;
            }
        }
        /// <summary>
        /// Runs up to three stages. The bound command runs only when unlocked and CommandRef is
        /// set, after the running source type is set to this tab's container type. BindCommanding
        /// then fires even under the lock, and Commanding fires only when unlocked. The first and
        /// last stages show the wait cursor when HasWaitCursor is set and a frame is current.
        /// </summary>
        private void OnCommanding(EventArgs e)
        {
            if (!IsEventLock && CommandRef != null)
            {
                if (Engine.FrameSite.CurrentFrame != null && HasWaitCursor)
                    Engine.FrameSite.CurrentFrame.WaitCursor();

                Engine.ActorManager.SetRunningSourceType(this.ContainerType);
                Engine.ActorManager.Run(this, null);

                if (Engine.FrameSite.CurrentFrame != null && HasWaitCursor)
                    Engine.FrameSite.CurrentFrame.RestoreCursor();
            }

            if (BindCommanding != null)
                BindCommanding(this, e);

            if (!IsEventLock)
            {
                if (Commanding != null)
                {
                    if (Engine.FrameSite.CurrentFrame != null && HasWaitCursor)
                        Engine.FrameSite.CurrentFrame.WaitCursor();

                    Commanding(this, e);

                    if (Engine.FrameSite.CurrentFrame != null && HasWaitCursor)
                        Engine.FrameSite.CurrentFrame.RestoreCursor();
                }
            }
        }

        /// <summary>
        /// C# Binding Selection
        /// </summary>
        /// <param name="index"></param>
        public void Select(int index)
        {
            // 적용이 되지 않아도 기능은 미리 처리
            if (index == -1 && GetImpl().SelectedItem != null)
                ((TabItemImpl)GetImpl().SelectedItem).IsSelected = false;

            // Same steps as the SelectedIndex setter but without the event lock. The resulting
            // selection change can therefore run the command and raise Commanding.
            GetImpl().DelayIndex = index;

            GetImpl().SelectedIndex = index;
        }

        public void AddTabItem(TabItem item)
        {
            if (children == null)
                children = new List<Widget>();

            IsEventLock = true;
            // Index is the count before adding, so the third page gets 2. The native element is
            // then appended to Items at that same position, which keeps Select(Index) aligned.
            item.Index = children.Count;
            item.ParentTab = this;
            children.Add(item);

            GetImpl().Items.Add(item.GetNativeImpl());
            item.Parent = this;
            IsEventLock = false;
        }
        public TabItem GetAt(int index)
        {
            return children[index] as TabItem;
        }
        /// <summary>
        /// Adds the panel to the widget list and a positioned CommonPanel entry to the native
        /// control, under the event lock.
        /// </summary>
        public void SetCommonPanel(Panels.Panel panel, CommonPanelPosition position)
        {
            if (panelChildren == null)
                panelChildren = new List<Widget>();

            IsEventLock = true;
            panelChildren.Add(panel);
            GetImpl().commonPanels.Add(new TabImpl.CommonPanel(panel.GetNativeImpl(), position));
            IsEventLock = false;
        }

        /// <summary>
        /// Creates the native control once and attaches five handlers; UnregisterEvent removes the
        /// same five.
        /// </summary>
        TabImpl GetImpl()
        {
            if (impl == null)
            {
                impl = new TabImpl();

                impl.SelectionChanged += impl_SelectionChanged;
                impl.IsEnabledChanged += impl_IsEnabledChanged;
                impl.ItemKeyDown += impl_KeyDown;
                impl.CheckValid += impl_CheckValid;
                impl.Loaded += impl_Loaded;
            }
            return impl;
        }

        /// <summary>
        /// Runs the validity check first with synthesized PreviewMouseLeftButtonDown arguments. A
        /// true result consumes the key and returns true. Otherwise the native control handles the
        /// shortcut.
        /// </summary>
        public bool ProcessShortCut(Key key)
        {
            var args = new RoutedEventArgs(UIElement.PreviewMouseLeftButtonDownEvent);
            var checkResult = impl.OnCheckValid(args);
            if (checkResult)
                return true;

            return GetImpl().ProcessShortCut(key);
        }
    }
}
