/*
 * Hosts the launcher screen as a templated WPF control that connects the window's template to the
 * application engine. The constructor creates four Linear panels and publishes their native
 * elements through dependency properties so the template can place them. OnApplyTemplate then
 * finds the title-bar buttons, the "don't show again" check box, the side bar list and the app
 * menu tab, and wires them to the engine's frame, recent-settings store and LauncherManager. The
 * constructor must run before the template is applied, and OnApplyTemplate dereferences Engine, so
 * a null engine fails there. Each time the control becomes visible, it re-reads the stored
 * preference and refreshes the panels. Dispose detaches the handlers, disposes the parts and
 * panels, and clears Engine, so later handler calls that reach Engine would throw.
 */
namespace Talretec.Controls.Native
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Automation.Peers;

    using System.IO;
    using Image = Talretec.Controls.Image;
    using Talretec.Controls.Widgets;
    using Talretec.Controls.Panels;
    using Talretec.Foundation.Interface;

    /// <summary>
    /// These attributes declare the parts the template should supply; OnApplyTemplate also looks up
    /// PART_AllApps, PART_SideBarList and PART_AppTab by name.
    /// </summary>
    [TemplatePart(Name = "PART_Min", Type = typeof(TitleButtonImpl))]
    [TemplatePart(Name = "PART_Restore", Type = typeof(TitleButtonImpl))]
    [TemplatePart(Name = "PART_Close", Type = typeof(TitleButtonImpl))]
    [TemplatePart(Name = "PART_ScrollImpl", Type = typeof(ScrollImpl))]
    [TemplatePart(Name = "PART_IsInitShow", Type = typeof(CheckImpl))]
    public class LauncherImpl : ContentControl, IDisposable
    {
        Talretec.Controls.Widgets.Separator recentSeparator;
        TitleButtonImpl partTitleMin;
        TitleButtonImpl partTitleRestore;
        TitleButtonImpl partTitleClose;
        LauncherTabImpl partMenuTab;
        /// <summary>
        /// The synthetic "All apps" entry is created in AddMenuTabItem, selected by SetMenuTabItem
        /// and disposed in Dispose.
        /// </summary>
        AppData asset;
        AppData allapp;
        AppInfoListImpl sideBarList;
        System.Windows.Controls.Button allAppsButton;
        Talretec.Controls.Widgets.Button captionIconButton;
        ScrollImpl partScrollImpl;
        

        /// <summary>
        /// Focus reads this value: while it is None, every checkable top item is unchecked, even
        /// one whose command name matches.
        /// </summary>
        public static readonly DependencyProperty CurrentBodyTypeProperty =
            DependencyProperty.Register(
            "CurrentBodyType",
            typeof(LauncherBodyType),
            typeof(LauncherImpl),
            new PropertyMetadata(LauncherBodyType.None));

        CheckImpl part_IsInitShow;


        /// <summary>
        /// This is set once in the constructor and cleared in Dispose; most handlers below use it
        /// without a null check.
        /// </summary>
        Engine Engine
        {
            get;
            set;
        }

        public LauncherBodyType CurrentBodyType
        {
            get { return (LauncherBodyType)GetValue(CurrentBodyTypeProperty); }
            set { SetValue(CurrentBodyTypeProperty, value); }
        }

        /// <summary>
        /// This is null until OnApplyTemplate runs; the automation peer lists it as one of the
        /// control's children.
        /// </summary>
        public CheckImpl Part_IsInitShow
        {
            get { return part_IsInitShow; }
        }

        /// <summary>
        /// OnVisibleChanged decides whether to refresh the ad panel from Engine.IsShowAdView, not
        /// from this property.
        /// </summary>
        public static readonly DependencyProperty ShowAdViewProperty =
            DependencyProperty.Register("ShowAdView",
            typeof(bool),
            typeof(LauncherImpl),
            new PropertyMetadata(false));

        public bool ShowAdView
        {
            get { return (bool)GetValue(ShowAdViewProperty); }
            set { SetValue(ShowAdViewProperty, value); }
        }

        public System.Windows.FrameworkElement FrameMenuPanel
        {
            get { return (System.Windows.FrameworkElement)GetValue(FrameMenuPanelProperty); }
            set { SetValue(FrameMenuPanelProperty, value); }
        }

        public static readonly DependencyProperty FrameMenuPanelProperty =
            DependencyProperty.Register("FrameMenuPanel",
            typeof(System.Windows.FrameworkElement),
            typeof(LauncherImpl),
            new PropertyMetadata(null));

        /// <summary>
        /// This holds the native element of menuTabPanel, assigned in the constructor so the
        /// template can host it; Dispose sets it back to null.
        /// </summary>
        public UIElement MenuTabPanel
        {
            get { return (UIElement)GetValue(MenuTabPanelProperty); }
            set { SetValue(MenuTabPanelProperty, value); }
        }

        public static readonly DependencyProperty MenuTabPanelProperty =
            DependencyProperty.Register("MenuTabPanel",
            typeof(UIElement),
            typeof(LauncherImpl),
            new PropertyMetadata(null));

        public UIElement CategoryTopPanel
        {
            get { return (UIElement)GetValue(CategoryTopPanelProperty); }
            set { SetValue(CategoryTopPanelProperty, value); }
        }

        public static readonly DependencyProperty CategoryTopPanelProperty =
            DependencyProperty.Register("CategoryTopPanel",
            typeof(UIElement),
            typeof(LauncherImpl),
            new PropertyMetadata(null));

        public UIElement CategoryAdViewPanel
        {
            get { return (UIElement)GetValue(CategoryAdViewPanelProperty); }
            set { SetValue(CategoryAdViewPanelProperty, value); }
        }

        public static readonly DependencyProperty CategoryAdViewPanelProperty =
            DependencyProperty.Register("CategoryAdViewPanel",
            typeof(UIElement),
            typeof(LauncherImpl),
            new PropertyMetadata(null));

        public UIElement CategoryBottomPanel
        {
            get { return (UIElement)GetValue(CategoryBottomPanelProperty); }
            set { SetValue(CategoryBottomPanelProperty, value); }
        }

        public static readonly DependencyProperty CategoryBottomPanelProperty =
            DependencyProperty.Register("CategoryBottomPanel",
            typeof(UIElement),
            typeof(LauncherImpl),
            new PropertyMetadata(null));

        public UIElement BodyPanel
        {
            get { return (UIElement)GetValue(BodyPanelProperty); }
            set { SetValue(BodyPanelProperty, value); }
        }

        /// <summary>
        /// Only this property has a change callback, so replacing the body raises an automation
        /// PropertyChanged event through OnValueChanged.
        /// </summary>
        public static readonly DependencyProperty BodyPanelProperty =
            DependencyProperty.Register("BodyPanel",
            typeof(UIElement),
            typeof(LauncherImpl),
            new PropertyMetadata(null, OnValueChanged));

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title",
            typeof(string),
            typeof(LauncherImpl),
            new PropertyMetadata(string.Empty));

        /// <summary>
        /// These widget-level wrappers own the panels: the Add*Widget methods add to them, the
        /// Get*Panel methods return them, and Dispose disposes them.
        /// </summary>
        private Panels.Linear menuTabPanel;

        private Panels.Linear categoryTopPanel;

        private Panels.Linear categoryAdViewPanel;

        private Panels.Linear categoryBottomPanel;

        static LauncherImpl()
        {
            // The default style key makes the theme style registered for LauncherImpl supply the
            // template that OnApplyTemplate searches.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(LauncherImpl), new FrameworkPropertyMetadata(typeof(LauncherImpl)));
        }

        public LauncherImpl(Engine engine)
        {
            // The panels are created here, before any template exists, so AddMenuTabWidget,
            // AddTopWidget, AddBottomWidget and the Get*Panel methods already work right after
            // construction.
            Engine = engine;
            Focusable = true;
            menuTabPanel = Panels.Linear.Create(engine);
            MenuTabPanel = menuTabPanel.GetNativeImpl();
            // The menu tab panel is the only one with Vert turned off; the three category panels
            // instead get Width set to -2.
            menuTabPanel.Vert = false;

            categoryTopPanel = Panels.Linear.Create(engine);
            CategoryTopPanel = categoryTopPanel.GetNativeImpl();
            categoryTopPanel.Width = -2;

            categoryAdViewPanel = Panels.Linear.Create(engine);
            CategoryAdViewPanel = categoryAdViewPanel.GetNativeImpl();
            categoryAdViewPanel.Width = -2;

            categoryBottomPanel = Panels.Linear.Create(engine);
            CategoryBottomPanel = categoryBottomPanel.GetNativeImpl();
            categoryBottomPanel.Width = -2;

            // Resizing accompanies maximize and restore, so this handler keeps the restore
            // button's caption in step with the frame's window state.
            this.SizeChanged += LauncherImpl_SizeChanged;
        }

        private void LauncherImpl_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            UpdateRestoreButton();
        }

        AutomationPeer automationPeer;
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // The peer is created once and reused; OnValueChanged relies on getting it through
            // CreatePeerForElement, and Dispose drops it.
            if (automationPeer == null)
            {
                automationPeer = new LauncherImplAutomationPeer(this);
            }
            return automationPeer;
        }

        /// <summary>
        /// Template이 Apply되면 호출됩니다.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Parts looked up with "as" and then null-checked are optional, so a template without
            // one of them simply skips that feature.
            allAppsButton = GetTemplateChild("PART_AllApps") as System.Windows.Controls.Button;
            if (allAppsButton != null)
            {
                allAppsButton.ToolTip = Engine.StringManager.GetString("IDS_View_AllApps");
                allAppsButton.Click += new RoutedEventHandler(AllAppsButton_Click);
            }

            sideBarList = GetTemplateChild("PART_SideBarList") as AppInfoListImpl;
            if (sideBarList != null)
            {
                // This fills the list from LauncherManager.GetUtilityDataSource before the click
                // handler is attached.
                AddSideBarListItem();
                sideBarList.ItemClick += new System.Windows.Input.MouseButtonEventHandler(SideBarList_ItemClick);
            }

            partMenuTab = GetTemplateChild("PART_AppTab") as LauncherTabImpl;
            if (partMenuTab != null)
            {
                // The four default tags are used only when the caller has not set MenuTabApps
                // before the template is applied.
                if (MenuTabApps == null)
                {
                    MenuTabApps = new AppTag[] { AppTag.Hwp, AppTag.Hword, AppTag.HCell, AppTag.HShow };
                }

                // Besides the given apps, AddMenuTabItem appends the "All apps" entry, hooks
                // SelectionChanged and selects the current app, which starts a body panel.
                AddMenuTabItem(MenuTabApps);
            }

            partTitleMin = GetTemplateChild("PART_Min") as TitleButtonImpl;
            if (partTitleMin != null)
            {
                partTitleMin.Click += new RoutedEventHandler(partMin_Click);
                partTitleMin.Caption = Engine.StringManager.GetString("IDS_TitleMin");
            }

            partTitleRestore = GetTemplateChild("PART_Restore") as TitleButtonImpl;
            if (partTitleRestore != null)
            {
                partTitleRestore.Click += new RoutedEventHandler(partRestore_Click);
                // This call repeats the one on SizeChanged because a resize before the template
                // existed found partTitleRestore null and returned without setting a caption.
                UpdateRestoreButton();
            }

            // PART_Close and PART_IsInitShow are required: unlike the parts above, they are used
            // without a null check, so a template lacking either one throws here.
            partTitleClose = Template.FindName("PART_Close", this) as TitleButtonImpl;
            partTitleClose.Click += new RoutedEventHandler(partClose_Click);
            partTitleClose.ToolTip = Engine.StringManager.GetString("IDS_TitleClose");

            part_IsInitShow = Template.FindName("PART_IsInitShow", this) as CheckImpl;
            part_IsInitShow.ContainerType = ContainerType.Launcher;
            // Checked and Unchecked share one handler, which stores the box's current value, so
            // either transition persists the choice.
            part_IsInitShow.Checked += new RoutedEventHandler(partUsableLauncher_Checked);
            part_IsInitShow.Unchecked += new RoutedEventHandler(partUsableLauncher_Checked);
            part_IsInitShow.Caption = Engine.StringManager.GetString("IDS_DontAgain");

            this.IsVisibleChanged += LauncherImpl_IsVisibleChanged;
            // The control can already be visible when the template is applied, and then no
            // IsVisibleChanged event will come, so the current state is applied once by hand.
            OnVisibleChanged(this.IsVisible);

            // The preference is stored per application name. Because the Checked and Unchecked
            // handlers are already attached, a change made here writes the same value back to
            // RecentManager.
            SetInitShow(Engine.RecentManager.GetLauncherDontShowAgain(Engine.PathManager.AppName));
            this.KeyDown += LauncherImpl_KeyDown;
        }

        #region Event Handlers

        private void partMin_Click(object sender, RoutedEventArgs e)
        {
            Engine.FrameSite.CurrentFrame.Minimize();
        }

        private void partRestore_Click(object sender, RoutedEventArgs e)
        {
            Engine.FrameSite.CurrentFrame.ToggleWindowState();
        }

        private void partClose_Click(object sender, RoutedEventArgs e)
        {
            // Closing goes through the frame's launcher and does nothing when the frame has none.
            if (Engine.FrameSite.CurrentFrame.Launcher != null)
                Engine.FrameSite.CurrentFrame.Launcher.Close();
        }

        private void partUsableLauncher_Checked(object sender, RoutedEventArgs e)
        {
            // An indeterminate box (IsChecked null) is not stored; otherwise true or false is
            // saved under the application name.
            if (!(sender as System.Windows.Controls.CheckBox).IsChecked.HasValue)
                return;

            Engine.RecentManager.AddLauncherDontShowAgain(Engine.PathManager.AppName,
                (sender as System.Windows.Controls.CheckBox).IsChecked.Value);
        }

        private void LauncherImpl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // IsVisible is a bool property, so NewValue always converts; a null would only make
            // OnVisibleChanged return.
            OnVisibleChanged(e.NewValue as bool?);
        }

        private void OnVisibleChanged(bool? visible)
        {
            // Becoming hidden does nothing; only becoming visible re-syncs the check box and
            // refreshes the panels.
            if (visible.HasValue == false)
            {
                return;
            }

            if (visible == true)
            {
                SetInitShow(Engine.RecentManager.GetLauncherDontShowAgain(Engine.PathManager.AppName));
                // The menu tab, top and bottom panels are refreshed each time the launcher is
                // shown, and the ad view panel only when the engine reports ads are shown.
                menuTabPanel.Update(-1);
                categoryTopPanel.Update(-1);
                if (Engine != null && Engine.IsShowAdView)
                {
                    categoryAdViewPanel.Update(-1);
                }
                categoryBottomPanel.Update(-1);
            }
        }

        void captionIcon_Commanding(object sender, EventArgs e)
        {
            if (Engine == null)
                return;

            var frame = Engine.FrameSite.CurrentFrame.GetNativeImpl() as FrameWindowImpl;
            // A single click opens the frame window's system menu at the cursor; a double click is
            // handled by captionIcon_DoubleClick instead.
            if ((sender as Talretec.Controls.Widgets.Button).IsDoubleClick == false)
            {
                // PointToScreen converts the control-relative mouse position to screen
                // coordinates, and the menu opens 5 pixels right of and below the cursor.
                Point p = PointToScreen(Mouse.GetPosition(this));
                int retCmd = NativeMethods.TrackPopupMenu(NativeMethods.GetSystemMenu(frame.GetHandle(), false), 0x0100, (int)p.X + 5, (int)p.Y + 5, 0, frame.GetHandle(), IntPtr.Zero);
                // TrackPopupMenu's result is treated as the chosen command, and zero means nothing
                // was picked; a chosen command is forwarded to the frame as WM_SYSCOMMAND so it
                // acts like the window's own menu.
                if (retCmd > 0)
                    NativeMethods.SendMessage(frame.GetHandle(), NativeMethods.WM_SYSCOMMAND, (IntPtr)retCmd, IntPtr.Zero);
            }
        }

        void captionIcon_DoubleClick(object sender, EventArgs e)
        {
            var frame = Engine.FrameSite.CurrentFrame.GetNativeImpl() as FrameWindowImpl;
            // A double click closes the frame only when it is a FrameWindowImpl and is currently
            // active.
            if (frame != null && frame.IsActive)
                frame.Close();
        }

        static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var impl0 = (LauncherImpl)d;
            // The peer is looked up only when some automation client listens for property changes,
            // which saves creating one otherwise.
            if (AutomationPeer.ListenerExists(AutomationEvents.PropertyChanged))
            {
                var peer = UIElementAutomationPeer.CreatePeerForElement(impl0) as LauncherImplAutomationPeer;
                if (peer != null)
                {
                    peer.RaiseAutomationEvent(AutomationEvents.PropertyChanged);
                }
            }
        }

        /// <summary>
        /// Esc 키 누르면 창 닫습니다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LauncherImpl_KeyDown(object sender,
            System.Windows.Input.KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Escape:
                    if (Engine.FrameSite.CurrentFrame.Launcher != null)
                        Engine.FrameSite.CurrentFrame.Launcher.Close();
                    // Escape is marked handled even when there is no launcher to close, so the key
                    // never routes further.
                    e.Handled = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 새 문서에서 "모든 앱"을 선택하면 전체보기 화면을 실행합니다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AllAppsButton_Click(object sender, RoutedEventArgs e)
        {
            // Selecting the "All apps" tab item fires PartMenuTab_SelectionChanged, which runs the
            // ViewAllApps body panel.
            this.partMenuTab.SelectedItem = this.partMenuTab.GetItem(AppTag.AllApps);
        }

        /// <summary>
        /// 최근 작업에 가져갈 항목 리스트에서 선택이 되면 이벤트 발생
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SideBarList_ItemClick(object sender, MouseButtonEventArgs e)
        {
            ListBoxItem lbi = sender as ListBoxItem;
            if (lbi != null)
            {
                // The list item's Content is the data object supplied by GetUtilityDataSource,
                // passed unchanged to LauncherManager.
                Engine.LauncherManager.ExecuteApp(lbi.Content);
            }
        }

        #endregion

        /// <summary>
        /// 메뉴탭 변경시 이벤트 처리
        /// </summary>
        public event EventHandler<System.Windows.Controls.SelectionChangedEventArgs> MenuTabSelectionChanged;

        /// <summary>
        /// This is read only in OnApplyTemplate, so it must be set before the template is applied
        /// to change which apps appear.
        /// </summary>
        public AppTag[] MenuTabApps
        {
            get;
            set;
        }

        public object MenuTabSelectedItem
        {
            get
            {
                // Before the template is applied there is no tab, so the getter returns null and
                // the setter does nothing.
                if (partMenuTab != null)
                    return partMenuTab.SelectedItem;

                return null;
            }
            set
            {
                if (partMenuTab != null)
                    partMenuTab.SelectedItem = value;
            }
        }

        private void PartMenuTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only the first newly selected item counts; a deselection with nothing added leaves
            // the body panel unchanged.
            if (e.AddedItems.Count < 1)
                return;

            AppData addedItem = e.AddedItems[0] as AppData;
            if (addedItem == null)
                return;

            // The "All apps" entry opens the ViewAllApps body, and any other app opens
            // NewDocument. For example, selecting the HShow entry runs
            // RunBodyPanel(LauncherBodyType.NewDocument) and then notifies MenuTabSelectionChanged
            // subscribers with the same event arguments.
            if ((AppTag)addedItem.Tag == AppTag.AllApps)
            {
                Engine.LauncherManager.RunBodyPanel(LauncherBodyType.ViewAllApps);
            }
            else
            {
                Engine.LauncherManager.RunBodyPanel(LauncherBodyType.NewDocument);
            }

            EventHandler<SelectionChangedEventArgs> handler = MenuTabSelectionChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// The flag makes repeated Dispose calls no-ops; Dispose(bool) is only reached from
        /// Dispose(), so disposing is always true here.
        /// </summary>
        bool disposed;
        public void Dispose()
        {
            Dispose(true);
        }

        void Dispose(bool disposing)
        {
            if (disposed == true)
            {
                return;
            }

            if (disposing == true)
            {
                // Handlers are detached first, while the part references they need are still set.
                UnregisterEvent();

                Engine = null;
                Title = null;
                allAppsButton = null;

                if (sideBarList != null)
                {
                    sideBarList.Dispose();
                    sideBarList = null;
                }

                if (partMenuTab != null)
                {
                    partMenuTab.Dispose();
                    partMenuTab = null;
                }

                // The dependency properties are cleared so the template no longer holds the panel
                // elements; the Linear wrappers behind them are disposed further down.
                FrameMenuPanel = null;

                if (partTitleMin != null)
                {
                    partTitleMin.Dispose();
                    partTitleMin = null;
                }

                if (partTitleRestore != null)
                {
                    partTitleRestore.Dispose();
                    partTitleRestore = null;
                }

                if (partTitleClose != null)
                {
                    partTitleClose.Dispose();
                    partTitleClose = null;
                }

                if (MenuTabPanel != null)
                {
                    MenuTabPanel = null;
                }

                if (asset != null)
                {
                    asset.Dispose();
                    asset = null;
                }

                if (allapp != null)
                {
                    allapp.Dispose();
                    allapp = null;
                }

                if (CategoryTopPanel != null)
                {
                    CategoryTopPanel = null;
                }

                if (CategoryAdViewPanel != null)
                {
                    CategoryAdViewPanel = null;
                }

                if (CategoryBottomPanel != null)
                {
                    CategoryBottomPanel = null;
                }

                if (BodyPanel != null)
                {
                    BodyPanel = null;
                }

                if (menuTabPanel != null)
                {
                    menuTabPanel.Dispose();
                    menuTabPanel = null;
                }

                if (categoryTopPanel != null)
                {
                    categoryTopPanel.Dispose();
                    categoryTopPanel = null;
                }

                if (categoryAdViewPanel != null)
                {
                    categoryAdViewPanel.Dispose();
                    categoryAdViewPanel = null;
                }

                if (categoryBottomPanel != null)
                {
                    categoryBottomPanel.Dispose();
                    categoryBottomPanel = null;
                }

                if (part_IsInitShow != null)
                {
                    part_IsInitShow.Dispose();
                    part_IsInitShow = null;
                }

                if (recentSeparator != null)
                {
                    recentSeparator.Dispose();
                    recentSeparator = null;
                }

                if (captionIconButton != null)
                {
                    captionIconButton.Dispose();
                    captionIconButton = null;
                }

                if (partScrollImpl != null)
                {
                    partScrollImpl.Dispose();
                    partScrollImpl = null;
                }

                automationPeer = null;
            }

            // The flag is set after cleanup, so a second call returns at the top without touching
            // the now-null fields.
            disposed = true;
        }

        private void UnregisterEvent()
        {
            MenuTabSelectionChanged.Dispose();

            // The control's own handlers are removed, then each part's handler is removed only if
            // that part was found in the template.
            this.IsVisibleChanged -= LauncherImpl_IsVisibleChanged;
            this.KeyDown -= LauncherImpl_KeyDown;

            if (allAppsButton != null)
                allAppsButton.Click -= AllAppsButton_Click;

            if (sideBarList != null)
            {
                sideBarList.ItemClick -= SideBarList_ItemClick;
            }

            // This handler was attached in AddMenuTabItem, not in OnApplyTemplate.
            if (partMenuTab != null)
                partMenuTab.SelectionChanged -= PartMenuTab_SelectionChanged;

            if (partTitleClose != null)
                partTitleClose.Click -= partClose_Click;

            if (part_IsInitShow != null)
            {
                part_IsInitShow.Checked -= partUsableLauncher_Checked;
                part_IsInitShow.Unchecked -= partUsableLauncher_Checked;
            }

            if (captionIconButton != null)
            {
                captionIconButton.Commanding -= captionIcon_Commanding;
                captionIconButton.DoubleClick -= captionIcon_DoubleClick;
            }
        }

        #region open api

        private void UpdateRestoreButton()
        {
            // The caption cannot be set before the template supplies the button, so early
            // SizeChanged events return here.
            if (partTitleRestore == null)
            {
                return;
            }

            var frame = Engine.FrameSite.CurrentFrame.GetNativeImpl() as FrameWindowImpl;
            // When the frame is maximized, the button offers restore, and when it is normal, it
            // offers maximize. A minimized frame leaves the caption as it was.
            if (frame.WindowState == WindowState.Maximized)
            {
                partTitleRestore.Caption = Engine.StringManager.GetString("IDS_TitleRestore");
            }
            else if (frame.WindowState == WindowState.Normal)
            {
                partTitleRestore.Caption = Engine.StringManager.GetString("IDS_TitleMax");
            }
        }

        private void SetInitShow(bool isInitShow)
        {
            // Skipping an unchanged value avoids raising Checked or Unchecked and rewriting the
            // same preference. For example, if the stored value is true and the box is already
            // checked, nothing happens.
            if (part_IsInitShow.IsChecked == isInitShow)
                return;

            part_IsInitShow.IsChecked = isInitShow;
        }

        /// <summary>
        /// MenuTab에 항목을 추가합니다.
        /// </summary>
        /// <param name="widget"></param>
        public void AddMenuTabWidget(Talretec.Controls.Widgets.Widget widget)
        {
            // Null widgets are ignored here and in the two methods below, so callers need not
            // check first.
            if (widget == null)
                return;

            menuTabPanel.Add(widget);
        }

        /// <summary>
        /// Top에 항목을 추가합니다.
        /// </summary>
        /// <param name="widget"></param>
        public void AddTopWidget(Talretec.Controls.Widgets.Widget widget)
        {
            if (widget == null)
                return;

            categoryTopPanel.Add(widget);
        }

        /// <summary>
        /// Bottom에 항목을 추가합니다.
        /// </summary>
        /// <param name="widget"></param>
        public void AddBottomWidget(Talretec.Controls.Widgets.Widget widget)
        {
            if (widget == null)
                return;

            categoryBottomPanel.Add(widget);
        }

        /// <summary>
        /// Launcher를 보여줍니다.
        /// </summary>
        /// <param name="title"></param>
        public void OnShow(string title, string commandName = null)
        {
            Title = title;

            if (partMenuTab != null)
            {
                // Selecting the current app's entry can fire PartMenuTab_SelectionChanged, which
                // runs the matching body panel before the deferred focus below.
                partMenuTab.SelectedItem = Engine.LauncherManager.GetAppData(Engine.LauncherManager.CurrentAppTag);
            }

            //
            // UpdateLayout()에서 창을 갱신하는 코드가 존재해서
            // 창 표시 이후에 처리합니다.
            //
            this.Dispatcher.BeginInvoke(new Action(delegate
            {
                Focus(commandName);
            }), System.Windows.Threading.DispatcherPriority.Render);
        }

        /// <summary>
        /// TopPanel에서 Check되어 있는 항목으로 Focus를 이동시킵니다.
        /// </summary>
        /// <param name="commandName"></param>
        public void Focus(string commandName)
        {
            // Both panels are null only after Dispose, so a focus request queued by OnShow that
            // runs after disposal does nothing.
            if (categoryTopPanel == null)
                return;

            if (categoryBottomPanel == null)
                return;

            if (commandName == null)
            {
                // Without a command name, focus goes to the top panel itself and the check states
                // are left alone.
                categoryTopPanel.Focus();
                return;
            }

            // Every child of the top panel is cast to Widget, so the panel must hold only widgets.
            // Non-checkable children are skipped.
            foreach (Talretec.Controls.Widgets.Widget item in categoryTopPanel.Children)
            {
                if (!(item is ITalretecCheckable))
                    continue;

                // One pass both selects and clears. For example, with commandName "X", body type
                // NewDocument, item A bound to X and item B bound to Y, A gets focus and is
                // checked while B is unchecked.
                if (CurrentBodyType != LauncherBodyType.None
                    && item.CommandRef != null
                    && item.CommandRef.Name == commandName)
                {
                    item.Focus();
                    (item as ITalretecCheckable).IsChecked = true;
                }
                else
                    (item as ITalretecCheckable).IsChecked = false;
            }
        }

        /// <summary>
        /// These return the wrappers created in the constructor, so callers can add or update
        /// widgets directly; each becomes null after Dispose.
        /// </summary>
        public Panels.Linear GetMenuTabPanel()
        {
            return menuTabPanel;
        }

        public Panels.Linear GetCategoryTopPanel()
        {
            return categoryTopPanel;
        }

        public Panels.Linear GetCategoryAdViewPanel()
        {
            return categoryAdViewPanel;
        }

        public Panels.Linear GetCategoryBottomPanel()
        {
            return categoryBottomPanel;
        }

        #endregion

        /// <summary>
        /// MenuTab에 앱 항목을 추가합니다.
        /// </summary>
        /// <param name="appTags"></param>
        public void AddMenuTabItem(AppTag[] appTags)
        {
            foreach (AppTag tag in appTags)
            {
                // A tag without AppData is skipped. An app whose executable path does not exist on
                // disk is still listed, but disabled.
                AppData app = Engine.LauncherManager.GetAppData(tag);
                if (app != null)
                {
                    if (!File.Exists(app.ExecutePath))
                    {
                        app.IsEnabled = false;
                    }

                    partMenuTab.AddItem(app);
                }
            }

            // The "All apps" entry is built here rather than looked up, and is always added last
            // after the real apps.
            allapp = new AppData(Engine, "AllApps", AppTag.AllApps,
            Engine.StringManager.GetString("IDS_View_AllApps"));

            partMenuTab.AddItem(allapp);

            // The handler is attached only after all items are added, so filling the tab starts no
            // body panel; the selection on the next line is the first to do so.
            partMenuTab.SelectionChanged += PartMenuTab_SelectionChanged;

            partMenuTab.SelectedItem = Engine.LauncherManager.GetAppData(Engine.LauncherManager.CurrentAppTag);
        }

        public void SetMenuTabItem(LauncherBodyType bodyType)
        {
            if (partMenuTab == null)
                return;

            // Only ViewAllApps changes the tab, to the "All apps" entry; other body types leave
            // the current selection as it is.
            if (bodyType == LauncherBodyType.ViewAllApps)
            {
                partMenuTab.SelectedItem = allapp;
            }
        }

        private void AddSideBarListItem()
        {
            // This needs both the list part and the engine; if either is missing, the list keeps
            // whatever items it had.
            if (sideBarList != null && Engine != null)
            {
                sideBarList.ItemsSource = Engine.LauncherManager.GetUtilityDataSource();
            }
        }
    }
}
