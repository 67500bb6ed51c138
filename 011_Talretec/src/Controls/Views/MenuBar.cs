/*
 * Manages the top-level menu bar: a list of menu items kept in the same order as the children of a
 * lazily built native bar, with per-tab visibility, a checked (selected) state and focus handling.
 * Add, Insert and Remove change both lists at the same index. Each added item also gets a
 * submenu-opened handler that records the last opened menu. SelectMenuItem checks one MainMenuItem
 * and unchecks the others, and records the selection by item style. The Show and Hide methods
 * switch tabs between Visible and Collapsed, and HideMenuItems tells the owning frame window which
 * ids it collapsed. Native events for search text and mouse wheel are passed on through this
 * class's own events, and a double click on the bar maximizes or restores the frame window.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Input;
using Talretec.Controls.Widgets;
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;
using System.Windows.Automation;

namespace Talretec.Controls.Views
{
    public sealed class MenuBar : View
    {
        MenuBarImpl impl;

        List<MenuItemBase> menuItems;

        ContextMenu contextMenu;

        bool disposed;

        /// <summary>
        /// Set by ShowMenuItems to the number of visible main items that are not of the User style.
        /// It is reset on every call.
        /// </summary>
        int showingMenuCount;

        private FrameWindow FrameWindowRef { get; set; }

        public int Count
        {
            get
            {
                return menuItems.Count;
            }
        }

        /// <summary>
        /// Holds the id of the last Normal or User style item that SelectMenuItem checked.
        /// </summary>
        public string LastSelectedNormalMenuId { get; private set; }
        /// <summary>
        /// Holds the id of the last Normal, User, Case, CaseFixed or Object style item that
        /// SelectMenuItem checked.
        /// </summary>
        public string LastSelectedMenuId { get; private set; }
        /// <summary>
        /// Holds the id of the item most recently checked by SelectMenuItem, of any style. When the
        /// same id is selected again, SelectMenuItem takes its short path.
        /// </summary>
        public string SelectedMenuId { get; private set; }

        public List<MenuItemBase> MenuItems
        {
            get { return menuItems; }
        }

        public bool SearchVisibility
        {
            get
            {
                return GetImpl().SearchVisibility == System.Windows.Visibility.Visible;
            }
            set
            {
                GetImpl().SearchVisibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
        }

        public bool FoldVisibility
        {
            get { return GetImpl().FoldVisibility == System.Windows.Visibility.Visible; }
            set { GetImpl().FoldVisibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed; }
        }

        public bool CloseDocVisibility
        {
            get { return GetImpl().CloseDocVisibility == System.Windows.Visibility.Visible; }
            set { GetImpl().CloseDocVisibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed; }
        }

        /// <summary>
        /// Written by item_SubmenuOpend each time a child's submenu opens. OpenLastOpendMenu reads
        /// it to reopen that menu.
        /// </summary>
        private string LastOpendMenuId { get; set; }

        public IList<MenuItemBase> Children { get { return menuItems; } }

        public event ItemEventHandler<string> SearchTextChanged;

        public event MouseWheelEventHandler PreviewMouseWheel;

        /// <summary>
        /// The frame reference can be null. GetImpl then builds the native bar without a parent
        /// native element, and the double-click and MainMenuItem wiring do nothing.
        /// </summary>
        public MenuBar(Engine engine, FrameWindow frameRef)
            : base(engine)
        {
            this.FrameWindowRef = frameRef;
            this.menuItems = new List<MenuItemBase>();
        }

        /// <summary>
        /// Unregisters handlers before menuItems is nulled, because UnregisterEvent walks that
        /// list. The context menu is detached from the native bar before either one is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                UnregisterEvent();

                if (menuItems != null)
                {
                    foreach (MenuItemBase menuItem in menuItems)
                    {
                        menuItem.Dispose();
                    }

                    menuItems = null;
                }

                FrameWindowRef = null;
                LastSelectedNormalMenuId = null;
                LastSelectedMenuId = null;
                LastOpendMenuId = null;

                if (impl != null)
                {
                    impl.ContextMenu = null;
                    impl.Dispose();
                    impl = null;
                }

                if (contextMenu != null)
                {
                    contextMenu.Dispose();
                    contextMenu = null;
                }
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        private void UnregisterEvent()
        {
            if (menuItems != null)
            {
                foreach (MenuItemBase item in menuItems)
                    item.SubmenuOpend -= new EventHandler(item_SubmenuOpend);
            }
            if (impl != null)
            {
                impl.SearchTextChanged -= new ItemEventHandler<string>(impl_SearchTextChanged);
                impl.PreviewMouseWheel -= new MouseWheelEventHandler(impl_PreviewMouseWheel);
                impl.MouseLeftButtonDown -= new MouseButtonEventHandler(Impl_MouseLeftButtonDown);
            }
            this.SearchTextChanged.Dispose();
            this.PreviewMouseWheel.Dispose();
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            // The bar's own id is compared first. After that, a null or empty id returns null
            // before any item is checked.
            if (Id == id) return this;
            if (string.IsNullOrEmpty(id) || menuItems == null)
                return null;
            foreach (MenuItemBase item in menuItems)
            {
                if (item.Id == id) return item;
                // When descendant is true, each item's own Find runs before moving to the next
                // sibling, so the first match in depth-first order wins.
                if (descendant)
                {
                    ITalretecView talretecView = item.Find(id, descendant);
                    if (talretecView != null) return talretecView;
                }
            }

            return null;
        }

        public override void Update(int flag)
        {
            if (this.Visibility != AttrType.Visibility.Visible)
                return;
            // The search box is hidden on every Update while this framework option is set, even if
            // it was turned on again in between.
            if (Engine.Framework.IsOption("TalroTo"))
                this.SearchVisibility = false;
            foreach (MenuItemBase item in menuItems)
                item.Update(flag);
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        void item_SubmenuOpend(object sender, EventArgs e)
        {
            MenuItemBase menuItemBase = sender as MenuItemBase;
            if (menuItemBase != null)
                LastOpendMenuId = menuItemBase.Id;
        }

        void impl_SearchTextChanged(object sender, ItemEventArgs<string> e)
        {
            if (SearchTextChanged != null)
                SearchTextChanged(sender, e);
        }

        /// <summary>
        /// Passes this menu bar on as the sender. impl_SearchTextChanged passes on the native
        /// sender instead.
        /// </summary>
        void impl_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (PreviewMouseWheel != null)
                PreviewMouseWheel(this, e);
        }

        private void Impl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            //双击标题栏实现页面最大化、还原
            if (e.ClickCount == 2 && FrameWindowRef != null)
            {
                if (FrameWindowRef.WindowState == WindowState.Maximized)
                {
                    FrameWindowRef.Normalize();
                }
                else
                {
                    FrameWindowRef.Maximize();
                }
            }
        }

        /// <summary>
        /// A null item is ignored. A disabled item is still added, but it starts collapsed.
        /// </summary>
        public void Add(MenuItemBase item)
        {
            if (item == null)
                return;

            if (item is MainMenuItem)
            {
                (item as MainMenuItem).FrameWindowRef = FrameWindowRef;
            }

            menuItems.Add(item);
            // The native child is appended at the end, matching its position in menuItems, so
            // later index-based calls such as PanelScroll.MoveChild line up with the list.
            GetImpl().Add(item.GetNativeImpl() as MenuItemBaseImpl);
            if (!item.IsEnabled)
            {
                item.Visibility = AttrType.Visibility.Collapsed;
            }

            item.SubmenuOpend += new EventHandler(item_SubmenuOpend);
        }

        /// <summary>
        /// The same index is used for menuItems and for the native bar, so it has to be valid for
        /// both (0 to Count). List.Insert throws ArgumentOutOfRangeException outside that range.
        /// </summary>
        public void Insert(int index, MenuItemBase item)
        {
            if (item == null)
                return;
            if (item is MainMenuItem)
            {
                (item as MainMenuItem).FrameWindowRef = FrameWindowRef;
            }
            menuItems.Insert(index, item);
            GetImpl().Insert(index, item.GetNativeImpl() as MenuItemBaseImpl);
            if (!item.IsEnabled)
            {
                item.Visibility = AttrType.Visibility.Collapsed;
            }

            item.SubmenuOpend += new EventHandler(item_SubmenuOpend);
        }

        /// <summary>
        /// Detaches and disposes the item, so the caller must not add the same instance again.
        /// </summary>
        public void Remove(MenuItemBase item)
        {
            if (item == null)
                return;
            menuItems.Remove(item);
            GetImpl().Remove(item.GetNativeImpl() as MenuItemBaseImpl);

            item.SubmenuOpend -= new EventHandler(item_SubmenuOpend);
            item.Dispose();
        }

        public MainMenuItem FindMenuItem(string id)
        {
            return Find(id, false) as MainMenuItem;
        }

        /// <summary>
        /// If no submenu has been opened yet, the first visible item with a submenu is used.
        /// Otherwise the item with the recorded id is used, and if that item is gone nothing
        /// happens.
        /// </summary>
        public void OpenLastOpendMenu()
        {
            MenuItemBase selectedMainItem = null;
            if (string.IsNullOrEmpty(LastOpendMenuId))
                selectedMainItem = menuItems.FirstOrDefault(i => i.HasSubmenu && i.Visibility == AttrType.Visibility.Visible);
            else
                selectedMainItem = menuItems.FirstOrDefault(i => i.Id == LastOpendMenuId);
            if (selectedMainItem == null)
                return;

            selectedMainItem.Focus();
            selectedMainItem.IsSubmenuOpen = true;
            selectedMainItem.FocusFirstSubmenu();
        }

        /// <summary>
        /// Returns true after focusing the first item that is both checked and visible. Returns
        /// false if none qualifies or the bar is disposed.
        /// </summary>
        public bool FocusSelectedMenuTab()
        {
            if (menuItems != null)
            {
                foreach (MenuItemBase item in menuItems)
                {
                    if (item.IsChecked == true && item.Visibility == AttrType.Visibility.Visible)
                    {
                        item.Focus();

                        return true;
                    }
                }
            }

            return false;
        }

        public void FocusFirstMenuTab()
        {
            if (menuItems != null)
            {
                foreach (MenuItemBase item in menuItems)
                {
                    if (item.HasSubmenu && item.Visibility == AttrType.Visibility.Visible)
                    {
                        item.Focus();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Looks only at direct children. It returns null for an unknown id or for an item that is
        /// not a MainMenuItem.
        /// </summary>
        public MainMenuItem SelectMenuItem(string menuId)
        {
            MenuItemBase menuItem = menuItems.Find(i => i.Id == menuId);
            if (menuItem == null)
                return null;
            if (!(menuItem is MainMenuItem))
                return null;
            MainMenuItem mainMenuItem = menuItem as MainMenuItem;

            // Selecting the current selection again only re-checks the item. No stored ids change
            // and no other item is unchecked.
            if (SelectedMenuId == menuId)
            {
                mainMenuItem.IsChecked = true;

                return mainMenuItem;
            }

            // An item with no toolbox id but with a submenu acts as a drop-down menu. Its submenu
            // opens and the selection state stays as it was.
            if (string.IsNullOrEmpty(mainMenuItem.ToolBoxId) && mainMenuItem.HasSubmenu)
            {
                mainMenuItem.IsSubmenuOpen = true;
                mainMenuItem.FocusFirstSubmenu();
                mainMenuItem.Visibility = AttrType.Visibility.Visible;

                return mainMenuItem;
            }

            // Every MainMenuItem is visited, so exactly the items with the matching id end up
            // checked and every other main item is unchecked.
            foreach (MenuItemBase item in menuItems)
            {
                if (item is MainMenuItem)
                {
                    MainMenuItem mainItem = item as MainMenuItem;
                    if (mainItem.Id == menuId)
                    {
                        // A collapsed, enabled tab that is neither Normal nor User style is made
                        // visible and scrolled into view by its list index. A collapsed Normal or
                        // User tab is checked but stays collapsed.
                        if (mainItem.Visibility == AttrType.Visibility.Collapsed && mainItem.IsEnabled)
                        {
                            if (mainItem.ItemStyle != MainMenuItemStyle.Normal && mainItem.ItemStyle != MainMenuItemStyle.User)
                            {
                                mainItem.Visibility = AttrType.Visibility.Visible;
                                GetImpl().PanelScroll.MoveChild(menuItems.IndexOf(mainItem));
                            }
                        }
                        mainItem.IsChecked = true;
                        if (mainItem.ItemStyle == MainMenuItemStyle.Normal || mainItem.ItemStyle == MainMenuItemStyle.User)
                        {
                            LastSelectedNormalMenuId = mainItem.Id;
                        }
                        // Example: selecting an Object style tab updates LastSelectedMenuId and
                        // SelectedMenuId, while LastSelectedNormalMenuId keeps the previous Normal
                        // or User id.
                        if (mainItem.ItemStyle == MainMenuItemStyle.Normal || mainItem.ItemStyle == MainMenuItemStyle.User || mainItem.ItemStyle == MainMenuItemStyle.Case || mainItem.ItemStyle == MainMenuItemStyle.CaseFixed || mainItem.ItemStyle == MainMenuItemStyle.Object)
                        {
                            LastSelectedMenuId = mainItem.Id;
                        }
                        SelectedMenuId = mainItem.Id;
                    }
                    else
                    {
                        mainItem.IsChecked = false;
                    }
                }
            }

            return mainMenuItem;
        }

        /// <summary>
        /// ids is searched with Contains for every main item checked, so it has to be non-null.
        /// Items not named in ids keep their current visibility unless forceCollapse is true.
        /// </summary>
        public void ShowMenuItems(string[] ids, bool forceCollapse = false)
        {
            showingMenuCount = 0;

            foreach (MenuItemBase item in menuItems)
            {
                // Items that are not MainMenuItems, such as widget items, are always made visible
                // and are not counted.
                if (!(item is MainMenuItem))
                {
                    item.Visibility = AttrType.Visibility.Visible;
                    continue;
                }

                // Items that carry automation info are skipped entirely. They keep their
                // visibility and are not counted.
                if (item.AutomationInfo != null)
                {
                    continue;
                }

                MainMenuItem mainMenuItem = item as MainMenuItem;
                // User style tabs are always shown while enabled, whether or not they appear in
                // ids. A disabled Normal or User tab is always collapsed.
                if (mainMenuItem.ItemStyle == MainMenuItemStyle.Normal
                    || mainMenuItem.ItemStyle == MainMenuItemStyle.User)
                {
                    if (!mainMenuItem.IsEnabled)
                    {
                        mainMenuItem.Visibility = AttrType.Visibility.Collapsed;
                    }
                    else if (ids.Contains(mainMenuItem.Id) || mainMenuItem.ItemStyle == MainMenuItemStyle.User)
                    {
                        mainMenuItem.Visibility = AttrType.Visibility.Visible;
                    }
                    else if (forceCollapse)
                    {
                        mainMenuItem.Visibility = AttrType.Visibility.Collapsed;
                    }
                }
                else
                {
                    if (ids.Contains(mainMenuItem.Id))
                    {
                        mainMenuItem.Visibility = AttrType.Visibility.Visible;
                    }
                    else if (forceCollapse)
                    {
                        mainMenuItem.Visibility = AttrType.Visibility.Collapsed;
                    }
                }

                // Example: ids = {"A"}, with A of Normal style and B of Case style both visible
                // before the call. Without forceCollapse, B stays visible and the count is 2. With
                // forceCollapse, B is collapsed and the count is 1.
                if (mainMenuItem.Visibility == AttrType.Visibility.Visible && mainMenuItem.ItemStyle != MainMenuItemStyle.User)
                {
                    showingMenuCount++;
                }
            }
            // When exactly one non-User tab is showing, separator widgets and every User style tab
            // are collapsed, leaving only that single tab.
            if (showingMenuCount == 1)
            {
                foreach (MenuItemBase item in menuItems)
                {
                    if ((item is WidgetMenuItem && (item as WidgetMenuItem).Widget is Widgets.Separator)
                        || (item is MainMenuItem && (item as MainMenuItem).ItemStyle == MainMenuItemStyle.User))
                    {
                        item.Visibility = AttrType.Visibility.Collapsed;
                    }
                }
            }
        }

        /// <summary>
        /// Unchecks and collapses every direct child whose id is in ids, skipping items that carry
        /// automation info. The frame window is notified only if at least one item matched.
        /// </summary>
        public void HideMenuItems(string[] ids)
        {
            List<string> hides = null;
            foreach (MenuItemBase item in menuItems)
            {
                if (item.AutomationInfo != null)
                    continue;

                if (ids.Contains(item.Id))
                {
                    if (hides == null)
                    {
                        hides = new List<string>();
                    }

                    item.IsChecked = false;
                    item.Visibility = AttrType.Visibility.Collapsed;

                    hides.Add(item.Id);
                }
            }

            // The id array passed to the frame has one entry per hidden item, so two items sharing
            // an id produce that id twice.
            if (FrameWindowRef != null && hides != null)
            {
                FrameWindowRef.OnMainMenuItemClosed(hides.ToArray());
            }
        }

        /// <summary>
        /// Hiding a User style tab also unchecks it. Showing one does not change its checked state.
        /// </summary>
        public void ShowUserMenuItems(bool isShow)
        {
            foreach (MenuItemBase item in menuItems)
            {
                if (item is MainMenuItem)
                {
                    MainMenuItem mainItem = item as MainMenuItem;
                    if (mainItem.ItemStyle == MainMenuItemStyle.User)
                    {
                        if (isShow)
                        {
                            mainItem.Visibility = AttrType.Visibility.Visible;
                        }
                        else
                        {
                            mainItem.IsChecked = false;
                            mainItem.Visibility = AttrType.Visibility.Collapsed;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unchecks and collapses every Object, ObjectLeft and ObjectRight style tab, without
        /// telling the frame window.
        /// </summary>
        public void HideObjectMenuItems()
        {
            foreach (MenuItemBase item in menuItems)
            {
                if (item is MainMenuItem)
                {
                    MainMenuItem mainItem = item as MainMenuItem;
                    if (mainItem.ItemStyle == MainMenuItemStyle.Object ||
                        mainItem.ItemStyle == MainMenuItemStyle.ObjectLeft ||
                        mainItem.ItemStyle == MainMenuItemStyle.ObjectRight)
                    {
                        mainItem.IsChecked = false;
                        mainItem.Visibility = AttrType.Visibility.Collapsed;
                    }
                }
            }
        }

        /// <summary>
        /// Collapses main tabs in a first pass, then hands their ids to HideMenuItems. That method
        /// collapses the matches again and raises the frame window's closed notification.
        /// </summary>
        public void HideMenuItemsExcludeNormal()
        {
            List<string> hides = null;
            foreach (MenuItemBase item in menuItems)
            {
                if (item is MainMenuItem)
                {
                    MainMenuItem mainItem = item as MainMenuItem;
                    // A tab is hidden if its style is not Normal or User, except the one with id
                    // IDC_Shape. A tab that is not currently visible is hidden as well, whatever
                    // its style.
                    if ((mainItem.ItemStyle != MainMenuItemStyle.Normal && mainItem.ItemStyle != MainMenuItemStyle.User && mainItem.Id != "IDC_Shape") || mainItem.Visibility != AttrType.Visibility.Visible)
                    {
                        if (hides == null)
                        {
                            hides = new List<string>();
                        }
                        mainItem.IsChecked = false;
                        mainItem.Visibility = AttrType.Visibility.Collapsed;

                        hides.Add(mainItem.Id);
                    }
                }
            }

            if (hides != null)
                HideMenuItems(hides.ToArray());
        }

        /// <summary>
        /// Only a direct MainMenuItem child is affected. An unknown key, or a key that names
        /// another kind of item, is ignored.
        /// </summary>
        public void EnableMainMenuItem(string key, bool isEnabled)
        {
            MainMenuItem menuItem = FindMenuItem(key);
            if (menuItem != null)
            {
                menuItem.IsEnabled = isEnabled;
            }
        }

        public void UncheckAll()
        {
            foreach (MenuItemBase item in menuItems)
                item.IsChecked = false;
        }

        /// <summary>
        /// Creates the native bar on first use and subscribes its events only then, so each handler
        /// is attached once per native instance.
        /// </summary>
        private MenuBarImpl GetImpl()
        {
            if (impl == null)
            {
                if (FrameWindowRef == null)
                {
                    impl = new MenuBarImpl(Engine, null);
                }
                else
                {
                    impl = new MenuBarImpl(Engine, FrameWindowRef.GetNativeImpl());
                }
                // The native context menu is enabled by default. SetShowContextMenu can turn it
                // off only after SetContextMenu has attached a menu.
                impl.IsShowContextMenu = true;
                impl.SearchTextChanged += new ItemEventHandler<string>(impl_SearchTextChanged);
                impl.PreviewMouseWheel += new MouseWheelEventHandler(impl_PreviewMouseWheel);
                impl.ToolBoxPopupClosed += impl_ToolBoxPopupClosed;
                impl.MouseLeftButtonDown += Impl_MouseLeftButtonDown;
            }
            return impl;
        }

        void impl_ToolBoxPopupClosed(object sender, EventArgs e)
        {
            FrameWindowRef.ToolBoxPopupClosed();
        }

        public void MoveFocusQuickSearchEdit()
        {
            GetImpl().MoveFocusQuickSearchEdit();
        }

        /// <summary>
        /// Reads the impl field directly rather than calling GetImpl, so the native bar has to
        /// exist (through GetNativeImpl or an earlier call) before this runs.
        /// </summary>
        public void SetContextMenu()
        {
            this.contextMenu = this.Engine.ContextMenuManager.LazyLoad("IDC_ToolBox", false);
            if (this.contextMenu != null)
            {
                this.impl.ContextMenu = (System.Windows.Controls.ContextMenu)this.contextMenu.GetImpl();
            }
        }

        /// <summary>
        /// Returns the toolbox id of the IDC_Edit tab, or null if there is no such direct
        /// MainMenuItem child.
        /// </summary>
        public string GetDefaultToolBoxId()
        {
            MainMenuItem item = this.FindMenuItem("IDC_Edit");
            if (item == null)
                return null;
            return item.ToolBoxId;
        }

        /// <summary>
        /// Does nothing until SetContextMenu has loaded a context menu and the native bar exists.
        /// </summary>
        public void SetShowContextMenu(bool isShow)
        {
            if (contextMenu != null && impl != null)
            {
                this.impl.IsShowContextMenu = isShow;
            }
        }
    }
}
