/*
 * Wraps a native ContextMenuImpl popup as a View. It keeps an ObservableCollection of MenuItemBase
 * entries, and its CollectionChanged handler mirrors each entry's native element into the popup's
 * own item list. Items come from code through Add and Insert, or lazily from XmlText, which
 * CreateMenu expands through LazyViewCreater the first time a lookup, an edit or the popup's
 * opening needs them. Most properties pass straight through to the native popup, which GetImpl
 * creates on first use and subscribes to once. Opening the popup builds the menu and runs Update,
 * which hides surplus separators, moves flagged add-in items to the end and reassigns mnemonics.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using AttrType = Talretec.Foundation.Interface.AttrType;
using Talretec.Controls;

namespace Talretec.Controls.Views
{
    public class ContextMenu : View, ITalretecContextMenu, ILazyView, IMnemonicContainer
    {
        /// <summary>
        /// Native popup, created on first GetImpl call; every forwarding property below goes
        /// through GetImpl, so reading any of them creates it.
        /// </summary>
        private ContextMenuImpl impl;
        /// <summary>
        /// Wrapper-side item list, created by the Items getter; once it exists, CreateMenu treats
        /// the menu as already built and returns without reading XmlText.
        /// </summary>
        private ObservableCollection<MenuItemBase> items; 
        private bool disposed = false;        
        /// <summary>
        /// Views produced by LazyViewCreater during CreateMenu; mnemonic lookups through
        /// GetMnemonicItems read this list rather than Items.
        /// </summary>
        private List<View> children;
        /// <summary>
        /// Reused mnemonic list handed out by GetMnemonicItems, disposed with the menu.
        /// </summary>
        private MnemonicItems mnemonicItems;

        /// <summary>
        /// Creating the collection also attaches items_CollectionChanged, which is what keeps the
        /// native popup's item list in step with this one.
        /// </summary>
        public ObservableCollection<MenuItemBase> Items
        {
            get
            {
                if (items == null)
                {
                    items = new ObservableCollection<MenuItemBase>();
                    items.CollectionChanged += new NotifyCollectionChangedEventHandler(items_CollectionChanged);
                }
                return items;
            }
        }

        public bool IsOpen
        {
            get { return GetImpl().IsOpen; } 
            // The flow direction is copied from the frame's RTL layout before IsOpen is set, so
            // the popup opens already mirrored; closing leaves the direction as it was.
            set 
            {
                if (value)
                    GetImpl().FlowDirection = Engine.FrameSite.IsRtlLayout ? System.Windows.FlowDirection.RightToLeft : System.Windows.FlowDirection.LeftToRight;
                
                GetImpl().IsOpen = value;
            }
        }
        
        public bool StaysOpen
        {
            get { return GetImpl().StaysOpen; }
            set { GetImpl().StaysOpen = value; }
        }

        public System.Windows.FlowDirection FlowDirection
        {
            get { return GetImpl().FlowDirection; }
            set { GetImpl().FlowDirection = value; }
        }

        public PlacementMode Placement
        {
            get { return GetImpl().Placement; }
            set { GetImpl().Placement = value; }
        }

        public double VerticalOffset
        {
            get { return GetImpl().VerticalOffset; }
            set { GetImpl().VerticalOffset = value; }
        }

        public double HorizontalOffset
        {
            get { return GetImpl().HorizontalOffset; }
            set { GetImpl().HorizontalOffset = value; }
        }

        public UIElement PlacementTarget
        {
            get { return GetImpl().PlacementTarget; }
            set { GetImpl().PlacementTarget = value; }
        }

        
        public FontFamily FontFamily
        {
            get { return GetImpl().FontFamily; }
            set { GetImpl().FontFamily = value; }
        }

        public Widget CommandTarget { get; set; }
        public FrameworkElement CommandTargetImpl { get; set; }

        public IContextMenuable ContextMenuableTarget { get; set; }

        public IContextMenuData Tag { get; set; }

        /// <summary>
        /// Each of these is re-raised by the matching impl_ handler with this menu, not the native
        /// popup, as sender.
        /// </summary>
        public event RoutedEventHandler Openning;
        public event RoutedEventHandler Opened;
        public event RoutedEventHandler Closing;
        public event RoutedEventHandler Closed;

        public ResizeType ResizeType
        {
            get { return GetImpl().ResizeType; }
            set { GetImpl().ResizeType = value; }
        }

        /// <summary>
        /// When false, Dispose also removes this menu from the ContextMenuManager's loaded list.
        /// </summary>
        public bool IsManaged { get; set; }
        /// <summary>
        /// Set false when the native popup starts opening and true once it has closed; the
        /// engine-only constructor starts it as true.
        /// </summary>
        public bool IsClosed { get; set; }

        public bool IsGotKeyboardFocus
        {
            get { return GetImpl().IsGotKeyboardFocus; }
            set { GetImpl().IsGotKeyboardFocus = value; }
        }

        public ContextMenu(Engine engine, string id)
            : base(engine)
        {
            // Hands this instance to the ContextMenuManager to be filled from the definition
            // registered under id.
            engine.ContextMenuManager.Load(this, id, false);
        }

        public ContextMenu(Engine engine)
            : base(engine)
        {
            this.IsClosed = true;
        }

        protected override void Dispose(bool disposing)
        {
            // A second Dispose call returns here, so nothing below is released twice.
            if (disposed)
                return;

            if (disposing)
            {
                // Handlers are detached before anything is released, so the teardown steps that
                // follow no longer reach this object's handlers.
                UnregisterEvent();
                this.XmlText = null;
                this.LazyViewCreater = null;

                if (children != null)
                {
                    // Child views are only dropped from the list here; they are not disposed by
                    // this menu.
                    children.Clear();
                    children = null;
                }

                if (items != null)
                {
                    // Every wrapper item is disposed before the collection is cleared and dropped.
                    foreach (var item in items)
                        item.Dispose();
                    items.Clear();
                    items = null;
                }
                
                if (mnemonicItems != null)
                {
                    mnemonicItems.Dispose();
                    mnemonicItems = null;
                }

                CommandTarget = null;
                ContextMenuableTarget = null;
                CommandTargetImpl = null;

                if (Tag != null)
                {
                    Tag.Dispose();
                    Tag = null;
                }

                // Managed menus are left in the manager's list; only unmanaged ones remove
                // themselves.
                if (!IsManaged)
                    this.Engine.ContextMenuManager.RemoveLoadedContextMenus(this);

                // The native popup is released last, after everything that could refer to it.
                if (impl != null)
                {
                    impl.Dispose();
                    impl = null;
                }
            }

            base.Dispose(disposing);
            disposed = true;
        }

        private void UnregisterEvent()
        {
            if (items != null)
            {
                // Each detachment mirrors an attachment in the Items getter or GetImpl.
                items.CollectionChanged -= new NotifyCollectionChangedEventHandler(items_CollectionChanged);
            }

            if (impl != null)
            {
                impl.Openning -= new RoutedEventHandler(impl_Openning);
                impl.Opened -= new RoutedEventHandler(impl_Opened);
                impl.Closing -= new RoutedEventHandler(impl_Closing);
                impl.Closed -= new RoutedEventHandler(impl_Closed);
                impl.KeyDown -= new KeyEventHandler(impl_KeyDown);
            }

            Openning.Dispose(); Opened.Dispose(); Closing.Dispose(); Closed.Dispose();
        }

        public override ITalretecView Parent
        {
            get
            {
                return base.Parent;
            }
            set
            {
                // The native popup's logical parent follows the view parent, but only when one is
                // set; a non-null value that is not a View fails the cast below.
                base.Parent = value;
                
                if (Parent != null)
                    GetImpl().LogicalParent = (View)value;
            }
        }

        /// <summary>
        /// ID에 해당하는 ITalretecView를 찾아서 반환합니다(지정된 View, descendant가 true 일경우 모든 Child).
        /// </summary>
        /// <param name="id">Id 명식</param>
        /// <param name="descendant">Child를 조사할건지 여부</param>
        /// <returns>ITalretecView 객체</returns>
        public override ITalretecView Find(string id, bool descendant)
        {
            // A menu still described only by XmlText is built first, so the search sees its items.
            if (!string.IsNullOrEmpty(XmlText))
            {
                CreateMenu();
            }

            if (string.IsNullOrEmpty(id) || items == null)
                return null;

            foreach (var item in items)
            {
                if (item.Id == id)
                {
                    // A match that wraps a widget returns the widget itself, not the
                    // WidgetMenuItem around it; FindMenuItem returns the wrapper instead.
                    if (item is WidgetMenuItem)
                        return (item as WidgetMenuItem).Widget;

                    return item;
                }

                if (descendant)
                {
                    // Search is depth-first: an item's own descendants are checked before the next
                    // sibling, and the first match wins.
                    var find = item.Find(id, descendant); 
                    if (find != null)
                        return find;
                }
            }

            return null;
        }

        public override void Update(int flag)
        {
            // Hidden menus do no work at all, not even the mnemonic refresh at the end.
            if (!(this.Visibility == AttrType.Visibility.Visible))
                return;

            // Item updates, separator tidying and reordering run only while the popup is open;
            // mnemonics are refreshed either way.
            if (IsOpen)
            {
                if (items == null)
                    return;

                var moveItems = new List<MenuItemBase>();
                MenuItemBase prevItem = null;
                foreach (var item in items)
                {
                    // Every item gets the same flag, including ones later collapsed.
                    item.Update(flag);

                    var widgetMenuItem = item as WidgetMenuItem;
                    // An item counts as an add-in item when it or its wrapped widget has an
                    // AddinAdapter; these are only collected here and moved after the loop ends,
                    // since the collection cannot change during foreach.
                    if ((widgetMenuItem != null && widgetMenuItem.Widget.AddinAdapter != null) ||
                        item.AddinAdapter != null)
                    {
                        moveItems.Add(item);
                    }

                    // A separator is collapsed when no visible item precedes it, or when the last
                    // visible item was itself a separator. For [Sep, A, Sep, Sep, B, Sep], the
                    // first Sep is collapsed, A shows, the next Sep shows, the one after it is
                    // collapsed, and B shows. The final Sep is handled after the loop.
                    if (item is WidgetMenuItem && ((WidgetMenuItem)item).Widget is Separator)
                    {
                        if (prevItem == null)
                        {
                            item.Visibility = AttrType.Visibility.Collapsed;
                            continue;
                        }
                        else if (prevItem is WidgetMenuItem && ((WidgetMenuItem)prevItem).Widget is Separator)
                        {
                            item.Visibility = AttrType.Visibility.Collapsed;
                            continue;
                        }
                    }

                    // Only visible items become prevItem, so collapsed items are skipped when
                    // judging the next separator.
                    if (item.Visibility == AttrType.Visibility.Visible)
                        prevItem = item;
                }

                // A separator left as the last visible item is collapsed too. This pass only ever
                // collapses separators; it never sets one back to Visible.
                if (prevItem is WidgetMenuItem && ((WidgetMenuItem)prevItem).Widget is Separator)
                    prevItem.Visibility = AttrType.Visibility.Collapsed;

                foreach (var item in moveItems)
                {
                    if (item.MoveToBottom)
                    {
                        // Remove then Add raises Remove and Add notifications, which the
                        // collection handler mirrors, so the native list is reordered the same
                        // way.
                        items.Remove(item);
                        items.Add(item);
                    }
                }
            }

            // A temporary MnemonicItems built from the current Items assigns mnemonics and is
            // disposed at once. Reading Items here creates the collection if it did not exist yet.
            using (var ss = new MnemonicItems(true))
            {
                ss.AddRange(this.Items);
                ss.UpdateMnemonics(true);
            }
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        /// <summary>
        /// Mnemonic handling for this view is taken by the menu itself through IMnemonicContainer.
        /// </summary>
        public override IMnemonicContainer DoMnemonic()
        {
            return this;
        }

        public string XmlText { get; set; }
        public ILazyViewCreater LazyViewCreater { get; set; }

        public List<View> Children
        {
            get
            {
                if (children == null)
                    children = new List<View>();

                return children;
            }
        }

        /// <summary>
        /// Always reports Submenu; assignments are ignored.
        /// </summary>
        public ContainerType ContainerType 
        {
            get {return ContainerType.Submenu; } 
            set {} 
        }
        
        public MnemonicItems GetMnemonicItems()
        {
            return this.GetMnemonicItems(true);
        }

        public MnemonicItems GetMnemonicItems(bool reset)
        {
            if (mnemonicItems == null)
                mnemonicItems = new MnemonicItems(true);

            // With reset, the cached list is refilled from Children; without it, the previous
            // contents are returned as they are.
            if (reset)
            {
                mnemonicItems.Clear();
                mnemonicItems.AddRange(this.Children);
            }

            return mnemonicItems;
        }

        protected void impl_KeyDown(object sender, KeyEventArgs e)
        {
            // Either Windows key is passed to the frame's hook and gets no mnemonic processing or
            // refresh.
            if (e.Key == System.Windows.Input.Key.LWin || e.Key == System.Windows.Input.Key.RWin)
            {
                Engine.FrameSite.CurrentFrame.SetWinKeyHook();
                return;
            }

            // The key counts as handled only when the frame matched it as a mnemonic; the menu and
            // status bar are refreshed after every other key, matched or not.
            e.Handled = Engine.FrameSite.CurrentFrame.ProcessMnemonic(e);
            Update(-1);
            Engine.FrameSite.CurrentFrame.UpdateStatusBarPanel();
        }

        private void impl_Opened(object sender, System.Windows.RoutedEventArgs e)
        {
            if (Opened != null)
                Opened(this, e);
        }

        private void impl_Openning(object sender, System.Windows.RoutedEventArgs e)
        {
            // Marked open before subscribers run, so handlers of Openning already see IsClosed
            // false.
            IsClosed = false;

            // When the active frame has nothing focused, it takes focus before the popup shows.
            if (Engine.FrameSite.CurrentFrame != null &&
                Engine.FrameSite.CurrentFrame.IsActive &&
                Keyboard.FocusedElement == null)
                Engine.FrameSite.CurrentFrame.Focus();

            if (Openning != null)
                Openning(this, e);

            // Openning subscribers run before the lazy build; the menu is then built and refreshed
            // for display.
            CreateMenu();
            Update(-1);
        }

        private void impl_Closing(object sender, System.Windows.RoutedEventArgs e)
        {
            if (Closing != null)
                Closing(this, e);
        }

        private void impl_Closed(object sender, System.Windows.RoutedEventArgs e)
        {
            // IsClosed is recorded even when the event itself is suppressed below.
            IsClosed = true;

            // When the engine, frame site or current frame is gone or disposed, subscribers to
            // Closed are not called.
            if (Engine == null || Engine.FrameSite == null ||
                   Engine.FrameSite.CurrentFrame == null || Engine.FrameSite.CurrentFrame.disposed)
                return;

            if (Closed != null)
                Closed(this, e);
        }

        private void items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only single-item Add and Remove are mirrored, by index; other actions such as Reset
            // are not, which is why Clear also empties the native list itself.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Just the first new item is inserted, at the same index as in the wrapper
                    // list, so both lists keep the same order.
                    GetImpl().Items.Insert(e.NewStartingIndex, (e.NewItems[0] as MenuItemBase).GetNativeImpl());
                    break;

                case NotifyCollectionChangedAction.Remove:
                    GetImpl().Items.RemoveAt(e.OldStartingIndex);
                    break;
            }
        }

        public ContextMenuImpl GetImpl()
        {
            if (impl == null)
            {
                // Handlers are attached only here, once per native instance, and detached in
                // UnregisterEvent.
                impl = new ContextMenuImpl(Engine);

                impl.KeyDown += new KeyEventHandler(impl_KeyDown);
                impl.Openning += new RoutedEventHandler(impl_Openning);
                impl.Opened += new RoutedEventHandler(impl_Opened);
                impl.Closing += new RoutedEventHandler(impl_Closing);
                impl.Closed += new RoutedEventHandler(impl_Closed);
            }
            return impl;
        }

        public MenuItemBase GetAt(int index)
        {
            if (!string.IsNullOrEmpty(XmlText))
                CreateMenu();

            // Items is never null at this point, so only the index range decides; an index outside
            // 0 to Count - 1 gives null.
            if (Items == null || index < 0 || index >= Items.Count)
                return null;

            return Items[index];
        }

        /// <summary>
        /// Width -2 and the Submenu container type are applied to every item placed in this menu;
        /// the same setup is done in Insert.
        /// </summary>
        /// <returns>the item as placed in the menu</returns>
        public MenuItemBase Add(Widget widget)
        {
            // CreateMenu builds XML-defined menus through this overload, so unlike Insert it
            // neither triggers CreateMenu nor looks up a command.
            var menuItem = MenuItemBase.ToMenuItem(widget);
            menuItem.Parent = this;
            if (menuItem is Button)(menuItem as Button).ContainerType = ContainerType.Submenu;
            menuItem.Width = -2;
            Items.Add(menuItem);
            return menuItem;
        }

        /// <summary>
        /// 캡션과 아이콘 지정
        /// </summary>
        /// <returns>추가된 아이템</returns>
        public MenuItemBase Add(string caption, string commandName, Image image = null)
        {
            // The new button is placed through Insert with index -1, which always appends.
            var button = Button.Create(Engine);
            button.Caption = caption;
            button.Image = image;

            return Insert(-1, button, commandName);
        }
        public MenuItemBase Add(Widget widget, string commandName)
        {
            return Insert(-1, widget, commandName);
        }

        /// <summary>
        /// 캡션과 아이콘 지정
        /// </summary>
        /// <returns>추가된 아이템</returns>
        public MenuItemBase Insert(int index, string caption, string commandName, Image image = null)
        {
            var button = Button.Create(Engine);
            button.Caption = caption;
            button.Image = image;

            return Insert(index, button, commandName);
        }

        public MenuItemBase Insert(int index, Widget widget, string commandName)
        {
            if (widget == null)
                return null;

            // A pending XML menu is built first, so the new item is placed among the defined ones
            // and not in an empty list.
            if (!string.IsNullOrEmpty(XmlText))
                CreateMenu();

            // The command is looked up by name in the frame site and attached to the widget before
            // it is wrapped.
            if (!string.IsNullOrEmpty(commandName))
                widget.CommandRef = Engine.FrameSite.GetCommand(commandName);

            var menuItem = MenuItemBase.ToMenuItem(widget);
            menuItem.Parent = this;
            if (menuItem is Button)(menuItem as Button).ContainerType = ContainerType.Submenu;
            menuItem.Width = -2;

            // Out-of-range indexes append: with 3 items, index -1 or 7 adds at position 3, while
            // index 3 inserts at the same place through Insert.
            if (index < 0 || index > Items.Count)
                Items.Add(menuItem);
            else
                Items.Insert(index, menuItem);

            return menuItem;
        }

        public bool RemoveAt(int index)
        {
            if (!string.IsNullOrEmpty(XmlText))
                CreateMenu();

            if (Items == null || index < 0 || index >= Items.Count)
                return false;

            // The item is fetched before removal, so it can still be disposed after Remove has
            // also taken its native element out of the popup.
            var item = GetAt(index);
            Items.RemoveAt(index);
            item.Dispose();

            return true;
        }

        public void Clear()
        {
            // The popup border is flagged for measuring before its content empties.
            if (this.GetImpl().PopupBorder != null)
                this.GetImpl().PopupBorder.IsClearedForMeasure = true;

            // Clearing raises Reset, which the collection handler ignores, so the native list is
            // cleared explicitly. Unlike RemoveAt, the items are not disposed.
            Items.Clear();
            GetImpl().Items.Clear();
        }

        public void CreateMenu()
        {
            // Runs at most once: it does nothing once the item collection exists or when there is
            // no XML text.
            if (items != null || XmlText == null)
                return;

            // The creator fills Children with the views for this submenu; only Widget entries are
            // then wrapped into items through Add, and any other views stay only in Children.
            LazyViewCreater.CreateChildViews(this, ContainerType.Submenu);

            foreach (var view in Children)
            {
                if (view is Widget)
                {
                    Add(view as Widget);
                }
            }

            // Subclass hook, called after all XML items are in place.
            OnInitContextMenu();
        }

        protected virtual void OnInitContextMenu()
        {
        }

        public MenuItemBase FindByCommandName(string commandName, bool descendant)
        {
            if (!string.IsNullOrEmpty(XmlText))
                CreateMenu();

            if (string.IsNullOrEmpty(commandName))
                return null;

            if (Items == null)
                return null;

            foreach (var item in Items)
            {
                if (item.CommandRef != null && item.CommandRef.Name == commandName)
                    return item;

                if (descendant)
                {
                    var find = item.FindByCommandName(commandName, descendant);
                    if (find != null)
                        return find;
                }
            }

            return null;
        }

        public MenuItemBase FindByFrameworkElement(FrameworkElement frameworkElement, bool descendant)
        {
            // Unlike the other lookups, this one does not build a pending XML menu; while XmlText
            // is set it returns null.
            if (!string.IsNullOrEmpty(XmlText))
                return null;

            if (frameworkElement == null)
                return null;

            if (Items == null)
                return null;

            foreach (var item in Items)
            {
                // Matching is by the item's native element, and descendants are searched
                // depth-first.
                if (item.GetNativeImpl() == frameworkElement)
                    return item;

                if (descendant)
                {
                    var find = item.FindByFrameworkElement(frameworkElement, descendant);
                    if (find != null)
                        return find;
                }
            }

            return null;
        }

        public int FindIndex(Widget widget)
        {
            if (!string.IsNullOrEmpty(XmlText))
                CreateMenu();

            if (widget == null)
                return -1;

            if (items == null)
                return -1;
            
            for(int i=0; i<items.Count; i++)
            {
                // Matches either the entry itself or, for a WidgetMenuItem, the widget it wraps,
                // so both a menu item and the original widget give the same index.
                if (items[i] == widget)
                    return i;

                if ((items[i] is WidgetMenuItem) && (((items[i] as WidgetMenuItem).Widget) == widget))
                    return i;
            }

            return -1;
        }

        public MenuItemBase FindMenuItem(string id, bool descendant)
        {
            if (!string.IsNullOrEmpty(XmlText))
                CreateMenu();

            if (string.IsNullOrEmpty(id) || items == null)
                return null;

            foreach (var item in items)
            {
                if (item.Id == id)
                    return item;

                if (descendant)
                {
                    var find = item.FindMenuItem(id, descendant);
                    if (find != null)
                        return find;
                }
            }

            return null;
        }

        public int FindIndexById(string id)
        {
            // Only top-level items are searched, since the index refers to this menu's own list.
            var find = FindMenuItem(id, false);
            if (find != null)
                return FindIndex(find);

            return -1;
        }

        public int FindIndexByCommandName(string commandName)
        {
            var find = FindByCommandName(commandName, false);
            if (find != null)
                return FindIndex(find);

            return -1;
        }

        /// <summary>
        /// MenuItem Id에 해당하는 Item을 활성화 시킵니다
        /// </summary>
        /// <param name="id">구분되는 xml의 커맨드 ID</param>
        /// <param name="isEnabled">활성화 여부</param>
        /// <returns>true일 경우 활성화되지 않은 아이템 처리 완료, false 일경우 해당 Item Id를 찾지 못함.</returns>
        public bool EnableMenuItem(string id, bool isEnabled)
        {
            // Searches all levels and changes only the first item found with this id.
            var find = FindMenuItem(id, true);
            if (find != null)
            {
                find.IsEnabled = isEnabled;
                return true;
            }

            return false;
        }

        /// <summary>
        /// MenuItem Id에 해당하는 Item을 숨깁니다
        /// </summary>
        /// <param name="id">구분되는 xml의 커맨드 ID</param>
        /// <param name="isHidden">숨김 여부</param>
        /// <returns>true일 경우 활성화되지 않은 아이템 처리 완료, false 일경우 해당 Item Id를 찾지 못함.</returns>
        public bool HideMenuItem(string id, bool isHidden)
        {
            var find = FindMenuItem(id, true);
            if (find != null)
            {
                find.Visibility = isHidden ? AttrType.Visibility.Collapsed : AttrType.Visibility.Visible;
                return true;
            }

            return false;
        }

        /// <summary>
        /// MenuItem Id에 해당하는 Item을 체크 시킵니다
        /// </summary>
        /// <returns>true일 경우 활성화되지 않은 아이템 처리 완료, false 일경우 해당 Item Id를 찾지 못함.</returns>
        public bool CheckMenuItem(string id, bool isChecked)
        {
            var find = FindMenuItem(id, true);
            if (find != null)
            {
                find.IsChecked = isChecked;
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// CommandName에 해당하는 Item을 활성화 시킵니다
        /// </summary>
        /// <param name="id">구분되는 xml의 커맨드 ID</param>
        /// <param name="isEnabled">활성화 여부</param>
        /// <returns>true일 경우 활성화되지 않은 아이템 처리 완료, false 일경우 해당 Item CommandName을 찾지 못함.</returns>
        public bool EnableCommandItem(string commandName, bool isEnabled)
        {
            // Searches all levels by command name and changes only the first match.
            var find = FindByCommandName(commandName, true);
            if (find != null)
            {
                find.IsEnabled = isEnabled;
                return true;
            }

            return false;
        }

        /// <summary>
        /// CommandName에 해당하는 Item을 숨깁니다
        /// </summary>
        /// <param name="id">구분되는 xml의 커맨드 ID</param>
        /// <param name="isHidden">숨김 여부</param>
        /// <returns>true일 경우 활성화되지 않은 아이템 처리 완료, false 일경우 해당 Item CommandName을 찾지 못함.</returns>
        public bool HideCommandItem(string commandName, bool isHidden)
        {
            var find = FindByCommandName(commandName, true);
            if (find != null)
            {
                find.Visibility = isHidden ? AttrType.Visibility.Collapsed : AttrType.Visibility.Visible;
                return true;
            }

            return false;
        }

        /// <summary>
        /// CommandName에 해당하는 Item을 체크 시킵니다
        /// </summary>
        /// <param name="id">구분되는 xml의 커맨드 ID</param>
        /// <param name="isEnabled">체크 여부</param>
        /// <returns>true일 경우 활성화되지 않은 아이템 처리 완료, false 일경우 해당 Item CommandName을 찾지 못함.</returns>
        public bool CheckCommandItem(string commandName, bool isChecked)
        {
            var find = FindByCommandName(commandName, true);
            if (find != null)
            {
                find.IsChecked = isChecked;
                return true;
            }

            return false;
        }
    }
}
