/*
 * Builds the main menu bar: a templated control that hosts an inner Menu inside a scrolling panel,
 * next to fold, close-document and quick-search parts and a tool box popup. The constructor
 * creates the inner menu and hooks the owning window's deactivate, mouse, size and move events,
 * each of which closes the popup. OnApplyTemplate must run before the parts are used: it fetches
 * them, wires their handlers and fills the quick-search drop-down from the engine's recent-search
 * store. Dispose unhooks the handlers while the part references are still set, then disposes and
 * clears them.
 */
#region imports

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;

#endregion

namespace Talretec.Controls.Native
{

    /// <summary>
    /// Reports the menu bar to UI Automation as a Menu-type control, and builds its child list from
    /// the bar's own parts rather than from the visual tree.
    /// </summary>
    public class MenuBarImplAutomationPeer : FrameworkElementAutomationPeer
    {
        public MenuBarImplAutomationPeer(FrameworkElement owner) : base(owner) { }

        protected override string GetClassNameCore()
        {
            return "MenuBarImpl";
        }

        protected override string GetNameCore()
        {
            return "MenuBar";
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Menu;
        }

        /// <summary>
        /// 获取子组件
        /// </summary>
        /// <returns></returns>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // Children are gathered in this order: menu items, then the quick-search box. After
            // that, the scroll panel's peer adds its first child at the front and its last child
            // at the end, but only when it reports exactly two children. For example, items A and
            // B, search box S and scroll children L and R give [L, A, B, S, R].
            MenuBarImpl menubar = this.Owner as MenuBarImpl;

            if (menubar == null)
                return null;

            List<AutomationPeer> result = new List<AutomationPeer>();

            if (menubar.Items != null)
            {
                foreach (var item in menubar.Items)
                {
                    // Only MenuItemBaseImpl entries get a peer; any other object in the item
                    // collection is left out of the automation tree.
                    if (item is MenuItemBaseImpl)
                    {
                        AutomationPeer peer = UIElementAutomationPeer.CreatePeerForElement(item as UIElement);
                        if (peer != null)
                            result.Add(peer);
                    }
                }
            }

            {
                // PartQuickSearchSite stays null until the template has been applied, so before
                // that the list holds only menu items.
                UIElement c = menubar.PartQuickSearchSite;
                if (c != null)
                {
                    AutomationPeer peer = UIElementAutomationPeer.CreatePeerForElement(c);
                    if (peer != null)
                        result.Add(peer);

                }
            }

            if (menubar.PanelScroll != null
                && menubar.PanelScroll != null)
            {
                AutomationPeer peer = UIElementAutomationPeer.CreatePeerForElement(menubar.PanelScroll);
                if (peer != null)
                {
                    List<AutomationPeer> childs = peer.GetChildren();
                    // Any child count other than two leaves the scroll panel's children out
                    // entirely.
                    if (childs != null && childs.Count == 2)
                    {
                        result.Insert(0, childs[0]);
                        result.Add(childs[childs.Count - 1]);
                    }               
                }            
            }

            // An empty result is reported as null rather than as an empty list.
            return result.Count <= 0 ? null : result;
        }
    }

    /// <summary>
    /// The inner Menu that actually holds the menu bar's items; MenuBarImpl exposes its Items
    /// collection directly.
    /// </summary>
    [TemplatePart(Name = "PART_ItemsPresenter", Type = typeof(ItemsPresenter))]
    public class MainMenuImpl : Menu, IDisposable
    {
        #region Constructors

        /// <summary>
        /// Points the default style lookup at this type, so a theme style keyed to MainMenuImpl
        /// applies instead of the plain Menu style.
        /// </summary>
        static MainMenuImpl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
               typeof(MainMenuImpl), new FrameworkPropertyMetadata(typeof(MainMenuImpl)));
        }
        #endregion

        #region IDisposable
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Disposal only clears the item list. The disposed flag makes every later call return at
        /// once.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (this.disposed) return;

            if (disposing)
            {
                this.Items.Clear();
            }

            this.disposed = true;
        }
        #endregion

        #region Private Field

        private bool disposed;

        #endregion
    }

    /// <summary>
    /// The template must supply every part listed here, plus PART_PanelScroll and Popup, because
    /// OnApplyTemplate dereferences each fetched part directly.
    /// </summary>
    [TemplatePart(Name = "PART_QuickSearch", Type = typeof(SearchComboImpl))]
    [TemplatePart(Name = "PART_Fold", Type = typeof(TitleButtonImpl))]
    [TemplatePart(Name = "PART_CloseDoc", Type = typeof(TitleButtonImpl))]
    [TemplatePart(Name = "PART_MenuBar", Type = typeof(Grid))]
    public class MenuBarImpl : Control, IDisposable
    {
        #region Private Field

        // 菜单
        private MainMenuImpl MainMenuImpl;

        // 收缩菜单按钮
        private TitleButtonImpl partFold;
        /// <summary>
        /// These part references are set only in OnApplyTemplate and cleared in Dispose, so each
        /// user of them either null-checks them or runs after the template is applied.
        /// </summary>
        private TitleButtonImpl partCloseDoc;
        private SearchComboImpl partQuickSearch;
        private Grid partMenuBar;

        /// <summary>
        /// Guards Dispose so that a second call does nothing.
        /// </summary>
        private bool disposed;

        #endregion

        #region Dependency Property

        /// <summary>
        /// Gets or sets FrameWindowImpl.
        /// </summary>
        public static readonly DependencyProperty FrameWindowImplProperty =
            DependencyProperty.Register("FrameWindowImpl", typeof(FrameWindowImpl), typeof(MenuBarImpl),
            new PropertyMetadata((PropertyChangedCallback)null));

        /// <summary>
        /// Gets or sets SearchVisibility.
        /// </summary>
        public static readonly DependencyProperty SearchVisibilityProperty =
            DependencyProperty.Register("SearchVisibility", typeof(Visibility), typeof(MenuBarImpl),
            new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Gets or sets FoldVisibilityProperty.
        /// </summary>
        public static readonly DependencyProperty FoldVisibilityProperty =
            DependencyProperty.Register("FoldVisibility", typeof(Visibility), typeof(MenuBarImpl),
            new PropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// Gets or sets CloseDocVisibilityProperty.
        /// </summary>
        public static readonly DependencyProperty CloseDocVisibilityProperty =
            DependencyProperty.Register("CloseDocVisibility", typeof(Visibility), typeof(MenuBarImpl),
            new PropertyMetadata(Visibility.Visible));
        #endregion

        #region Public Field

        /// <summary>
        /// QuickSearch 事件
        /// </summary>
        public event ItemEventHandler<string> SearchTextChanged;

        /// <summary>
        /// Supplies the string manager, the frame site's shortcut lookup and the recent manager
        /// used in OnApplyTemplate and the search handlers. Dispose clears it.
        /// </summary>
        private Engine Engine { get; set; }

        /// <summary>
        /// Raised whenever the tool box popup closes, with the menu bar as sender and the popup's
        /// own event args.
        /// </summary>
        public event EventHandler ToolBoxPopupClosed;

        /// <summary>
        /// Exposed for the automation peer; it is null before OnApplyTemplate and after Dispose.
        /// </summary>
        public SearchComboImpl PartQuickSearchSite { get { return partQuickSearch; } }

        /// <summary>
        /// 滚动条
        /// </summary>
        public PanelScroll PanelScroll { get; set; }

        /// <summary>
        /// 菜单
        /// </summary>
        public ItemCollection Items { get { return this.MainMenuImpl.Items; } }

        public FrameWindowImpl FrameWindowImpl
        {
            get { return (FrameWindowImpl)GetValue(FrameWindowImplProperty); }
            set { SetValue(FrameWindowImplProperty, value); }
        }

        /// <summary>
        /// SearchVisibility.
        /// </summary>
        public Visibility SearchVisibility
        {
            get { return (Visibility)GetValue(SearchVisibilityProperty); }
            set { SetValue(SearchVisibilityProperty, value); }
        }

        /// <summary>
        /// FoldVisibility.
        /// </summary>
        public Visibility FoldVisibility
        {
            get { return (Visibility)GetValue(FoldVisibilityProperty); }
            set { SetValue(FoldVisibilityProperty, value); }
        }

        /// <summary>
        /// CloseDocVisibility.
        /// </summary>
        public Visibility CloseDocVisibility
        {
            get { return (Visibility)GetValue(CloseDocVisibilityProperty); }
            set { SetValue(CloseDocVisibilityProperty, value); }
        }

        /// <summary>
        /// False by default, and OnContextMenuOpening then marks the event handled, so no context
        /// menu opens over the bar unless this is set.
        /// </summary>
        public bool IsShowContextMenu { get; set; }        
        #endregion

        #region Constructors

        static MenuBarImpl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
               typeof(MenuBarImpl), new FrameworkPropertyMetadata(typeof(MenuBarImpl)));
        }

        /// <summary>
        /// A non-null frameImpl must be a FrameWindowImpl, because the cast result is dereferenced
        /// immediately to subscribe. With null, no window events are hooked, but OnApplyTemplate
        /// still uses FrameWindowImpl.
        /// </summary>
        public MenuBarImpl(Engine engine, FrameworkElement frameImpl)
        {
            this.Engine = engine;            
            if (frameImpl != null)
            {
                // 取得父窗口句柄                
                this.FrameWindowImpl = frameImpl as FrameWindowImpl;
                // Every one of these window events closes the tool box popup, so it does not stay
                // open over a window that lost activation, moved, resized or was clicked
                // elsewhere.
                this.FrameWindowImpl.Deactivated += new EventHandler(FrameWindowImpl_Deactivated);
                this.FrameWindowImpl.PreviewMouseDown += new MouseButtonEventHandler(FrameWindowImpl_PreviewMouseDown);
                this.FrameWindowImpl.SizeChanged += new SizeChangedEventHandler(FrameWindowImpl_SizeChanged);
                this.FrameWindowImpl.LocationChanged += FrameWindowImpl_LocationChanged;
            }

            // The inner menu is created before any template exists, so Items, Add and Insert work
            // right away. OnApplyTemplate later places it inside the scroll panel.
            this.MainMenuImpl = new MainMenuImpl();
            // The lock starts off, so the first search command the user commits is handled.
            this.IsEventLock = false;                       
        }

        private void FrameWindowImpl_LocationChanged(object sender, EventArgs e)
        {
            if (ToolBoxPopup != null)
            {
                ToolBoxPopup.IsOpen = false;
            }
        }

        private void FrameWindowImpl_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // A press whose routed source is the menu bar itself leaves the popup open; any other
            // press in the window closes it.
            if (e.Source as MenuBarImpl == null)
            {
                if (ToolBoxPopup != null)
                {
                    ToolBoxPopup.IsOpen = false;
                }
            }            
        }

        private void FrameWindowImpl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (ToolBoxPopup != null)
            {
                ToolBoxPopup.IsOpen = false;
            }
        }

        private void FrameWindowImpl_Deactivated(object sender, EventArgs e)
        {
            if (ToolBoxPopup != null)
            {
                ToolBoxPopup.IsOpen = false;
            }
        }
        #endregion

        #region IDisposable
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The order matters here. UnregisterEvent runs first, because it needs the part and window
        /// references that the following lines set to null.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (this.disposed) return;

            if (disposing)
            {
                this.UnregisterEvent();

                this.Engine = null;
                this.FrameWindowImpl = null;

                if (partFold != null)
                {
                    partFold.Dispose();
                    partFold = null;
                }

                if (partCloseDoc != null)
                {
                    partCloseDoc.Dispose();
                    partCloseDoc = null;
                }

                if (partQuickSearch != null)
                {
                    partQuickSearch.Dispose();
                    partQuickSearch = null;
                }

                if (this.PanelScroll != null)
                {
                    this.PanelScroll.Dispose();
                    this.PanelScroll = null;
                }

                if (partMenuBar != null)
                {
                    partMenuBar = null;
                }

                // The inner menu is disposed last among the parts, which clears its items after
                // the scroll panel that hosted it is gone.
                if (this.MainMenuImpl != null)
                {
                    this.MainMenuImpl.Dispose();
                    this.MainMenuImpl = null;
                }

                if (this.ToolBoxPopup != null)
                {
                    ToolBoxPopup.Dispose();
                    ToolBoxPopup = null;
                }
                // Dropping the cached peer means OnCreateAutomationPeer would build a fresh one if
                // it were asked again.
                automationPeer = null;
            }
            this.disposed = true;
        }

        /// <summary>
        /// Each unsubscribe is guarded because the parts exist only after OnApplyTemplate. Removing
        /// a newly created delegate still works, because delegates compare equal by target and
        /// method.
        /// </summary>
        private void UnregisterEvent()
        {
            if (partFold != null)
            {
                partFold.Click -= new RoutedEventHandler(partFold_Click);
                partFold.PreviewMouseDown -= partFold_PreviewMouseDown;
            }

            if (partCloseDoc != null)
            {
                partCloseDoc.Click -= new RoutedEventHandler(partCloseDoc_Click);
                partCloseDoc.PreviewMouseDown -= partCloseDoc_PreviewMouseDown;
            }
            if (partQuickSearch != null)
            {
                partQuickSearch.Commanding -= new ItemEventHandler<string>(partQuickSearch_Commanding);
                partQuickSearch.PreviewMouseDown -= partQuickSearch_PreviewMouseDown;
            }
            if (partMenuBar != null)
            {
                partMenuBar.SizeChanged -= new SizeChangedEventHandler(partMenuBar_SizeChanged);
            }
            if (ToolBoxPopup != null)
            {
                ToolBoxPopup.Closed -= ToolBoxPopup_Closed;
            }
            if (this.FrameWindowImpl != null)
            {
                this.FrameWindowImpl.Deactivated -= new EventHandler(FrameWindowImpl_Deactivated);
                this.FrameWindowImpl.PreviewMouseDown -= FrameWindowImpl_PreviewMouseDown;
                this.FrameWindowImpl.SizeChanged -= FrameWindowImpl_SizeChanged;
                this.FrameWindowImpl.LocationChanged -= FrameWindowImpl_LocationChanged;
            }

            this.SearchTextChanged.Dispose();
            this.ToolBoxPopupClosed.Dispose();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// 自动化
        /// </summary>
        AutomationPeer automationPeer;

        /// <summary>
        /// The peer is cached, so repeated automation queries get the same instance.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (this.automationPeer == null)
            {
                this.automationPeer = new MenuBarImplAutomationPeer(this);
            }

            return this.automationPeer;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // 滚动条 & MAIN菜单栏
            this.PanelScroll = this.GetTemplateChild("PART_PanelScroll") as PanelScroll;
            // The menu created in the constructor becomes the scroll panel's content, so items
            // added before the template was applied appear now. The panel then gets the engine
            // through Init.
            this.PanelScroll.Content = this.MainMenuImpl;
            this.PanelScroll.Init(this.Engine);

            partFold = this.GetTemplateChild("PART_Fold") as TitleButtonImpl;
            partFold.PreviewMouseDown += partFold_PreviewMouseDown;
            partFold.Click += new RoutedEventHandler(partFold_Click);
            // The fold tooltip appends the first shortcut bound to ToggleToolArea in angle
            // brackets. For example, text T and shortcut Ctrl+F1 give "T <Ctrl+F1>". Without a
            // shortcut, only the text is shown.
            string oneShortCut = this.Engine.FrameSite.GetFirstShortCutString("ToggleToolArea");
            if (oneShortCut != null)
            {
                partFold.ToolTip = this.Engine.StringManager.GetString("IDS_ToggleToolBar", false) + " <" + oneShortCut + ">";
            }
            else
            {
                partFold.ToolTip = this.Engine.StringManager.GetString("IDS_ToggleToolBar", false);
            }

            partCloseDoc = this.GetTemplateChild("PART_CloseDoc") as TitleButtonImpl;
            partCloseDoc.Click += new RoutedEventHandler(partCloseDoc_Click);
            partCloseDoc.ToolTip = this.Engine.StringManager.GetString("IDS_CloseDocument", false);
            partCloseDoc.PreviewMouseDown += partCloseDoc_PreviewMouseDown;


            partQuickSearch = this.GetTemplateChild("PART_QuickSearch") as SearchComboImpl;
            partQuickSearch.Commanding += new ItemEventHandler<string>(partQuickSearch_Commanding);
            partQuickSearch.PreviewMouseDown += partQuickSearch_PreviewMouseDown;
            // The engine must be handed over before UpdateQuickSearch, which builds its DataSource
            // from the engine's recent searches.
            partQuickSearch.Engine = this.Engine;
            this.UpdateQuickSearch();

            bool showTool = true;
            // The stored tool-box visibility replaces the initial true. It is applied to the
            // window only when the window is not in full screen.
            showTool = this.Engine.RecentManager.GetToolBoxPanelVisibility();
            if (!this.FrameWindowImpl.IsFullScreen)
            {
                this.FrameWindowImpl.ShowToolBoxPanel(showTool);
            }
            partMenuBar = this.GetTemplateChild("PART_MenuBar") as Grid;
            partMenuBar.SizeChanged += partMenuBar_SizeChanged;           
            // The popup is fetched last and placed relative to the menu bar. Until this line it is
            // null, which is why every handler that closes it checks for null first.
            ToolBoxPopup = this.GetTemplateChild("Popup") as ToolBoxPopupImpl;
            ToolBoxPopup.Closed += ToolBoxPopup_Closed;
            ToolBoxPopup.PlacementTarget = this;
        }

        /// <summary>
        /// Pressing the fold button, the close button or the search box closes the tool box popup
        /// before the press goes on to the part itself.
        /// </summary>
        private void partFold_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (ToolBoxPopup != null)
            {
                ToolBoxPopup.IsOpen = false;
            }
        }

        private void partCloseDoc_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (ToolBoxPopup != null)
            {
                ToolBoxPopup.IsOpen = false;
            }
        }

        private void partQuickSearch_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (ToolBoxPopup != null)
            {
                ToolBoxPopup.IsOpen = false;
            }
        }

        /// <summary>
        /// Relays the popup's Closed event to ToolBoxPopupClosed, with the menu bar as sender.
        /// </summary>
        private void ToolBoxPopup_Closed(object sender, EventArgs e)
        {
            if (ToolBoxPopupClosed != null)
            {
                ToolBoxPopupClosed(this, e);
            }
        }
        
        /// <summary>
        /// Toggles the window's tool panel; it assumes FrameWindowImpl is set.
        /// </summary>
        private void partFold_Click(object sender, RoutedEventArgs e)
        {
            this.FrameWindowImpl.ToggleToolPanel();
        }

        private void partCloseDoc_Click(object sender, RoutedEventArgs e)
        {
            this.FrameWindowImpl.DocumentClose();
        }

        /// <summary>
        /// A committed search is ignored while IsEventLock is set, when nobody listens to
        /// SearchTextChanged, or when the text is empty. Otherwise it is stored in the recent list
        /// first, the drop-down is rebuilt so the new entry shows up, and only then are listeners
        /// told.
        /// </summary>
        private void partQuickSearch_Commanding(object sender, ItemEventArgs<string> e)
        {
            if (!this.IsEventLock && this.SearchTextChanged != null && !string.IsNullOrEmpty(e.EventData) )
            {
                this.Engine.RecentManager.AddQuickSearch(e.EventData);

                this.UpdateQuickSearch();

                this.SearchTextChanged(this, e.EventData);
            }
        }

        /// <summary>
        /// Hides the search box when the scroll panel is no wider than its content needs. It shows
        /// the box again only once the width also fits the box plus 5 pixels, and this gap keeps
        /// the box from toggling at a single width. For example, with a content size of 600 and a
        /// box width of 200, the box hides at 600 or less and reappears above 805.
        /// </summary>
        private void partMenuBar_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (this.SearchVisibility == Visibility.Visible
                && partQuickSearch != null
                && PanelScroll != null)
            {
                if (partQuickSearch.Visibility == Visibility.Visible
                    && PanelScroll.ActualWidth <= PanelScrollContentSize())
                {
                    partQuickSearch.Visibility = Visibility.Collapsed;
                }
                else if (partQuickSearch.Visibility == Visibility.Collapsed
                            && PanelScroll.ActualWidth > PanelScrollContentSize() + partQuickSearch.Width + 5)
                {
                    partQuickSearch.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Gives the width the menu needs: the scroll extent plus the right scroll button plus a
        /// fixed 25 pixels, or 0 without a scroll panel. For example, an extent of 500 and a button
        /// of 16 give 541.
        /// </summary>
        private double PanelScrollContentSize()
        {
            return PanelScroll != null ? (PanelScroll.GetExtentWidth() + PanelScroll.GetButtonWidth(ScrollButtonType.Right) + 25) : 0;
        }

        protected override void OnContextMenuOpening(ContextMenuEventArgs e)
        {
            // Handling the event cancels the context menu, so it opens only while
            // IsShowContextMenu is true.
            e.Handled = !IsShowContextMenu;
        }

        /// <summary>
        /// Rebuilds the drop-down from the stored recent searches. IsEventLock is held while
        /// ItemsSource and SelectedIndex change, so any Commanding these changes raise is ignored
        /// by partQuickSearch_Commanding instead of being stored as a new search.
        /// </summary>
        private void UpdateQuickSearch()
        {
            List<string> quickSearchs = this.Engine.RecentManager.GetQuickSearchs();

            this.IsEventLock = true;
            var data = new DataSource(this.Engine);
            foreach (var item in quickSearchs)
            {
                data.Add(new Data(item));
            }
            partQuickSearch.ItemsSource = data;
            partQuickSearch.SelectedIndex = 0;
            this.IsEventLock = false;
        }
        #endregion

        #region Public Method

        /// <summary>
        /// Add, Insert and Remove act on the inner menu's Items, so they work before the template
        /// is applied. Insert follows ItemCollection's index rules.
        /// </summary>
        public void Add(MenuItemBaseImpl item)
        {
            this.Items.Add(item);
        }

        public void Insert(int index, MenuItemBaseImpl item)
        {
            this.Items.Insert(index, item);
        }

        public void Remove(MenuItemBaseImpl item)
        {
            this.Items.Remove(item);
        }

        /// <summary>
        /// Selects all the text in the search box; this requires the template to have been applied.
        /// </summary>
        public void MoveFocusQuickSearchEdit()
        {
            partQuickSearch.SelectAll();
        }

        #endregion

        #region Private Property

        /// <summary>
        /// Set only around the rebuild in UpdateQuickSearch, to suppress the search handler during
        /// it.
        /// </summary>
        private bool IsEventLock { get; set; }

        #endregion

        #region Protected Field

        /// <summary>
        /// Taken from the template's Popup part. It is null before OnApplyTemplate and after
        /// Dispose.
        /// </summary>
        public ToolBoxPopupImpl ToolBoxPopup { get; set; }

        #endregion
    }
}
