/*
 * Wraps a WPF window implementation (FrameWindowImpl) and presents it to the rest of the program
 * as a frame view. GetImpl creates the impl on first use and subscribes to its events, and the
 * private handlers re-raise them as frame events, usually with the frame as sender. The part
 * properties (title bar, menu bar, toolbox, toolbar, status bar, side panels) keep each child view
 * in a field and hand its native element to the matching slot of the impl. Updates OR bit flags
 * into updateFlag and flush them through one cached action that refreshes every part, either
 * queued on the dispatcher or run at once. Key handling runs PreviewKeyDown, then KeyDown, then
 * KeyUp to arm and enter Alt mnemonic mode, route shortcuts and open smart-tag menus. Window
 * position persistence, full-screen re-parenting, OLE in-place hooks, status-bar progress and
 * custom system-menu path commands derived from the caption are built on the same impl.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Util;

namespace Talretec.Controls.Views
{
    public sealed partial class FrameWindow : View, IMnemonicContainer
    {
        /// <summary>
        /// Command ids for the custom system-menu entries. UpdateSystemMenu inserts items with
        /// these ids, DeleteAllCustomSystemMenu removes them by id before each rebuild, and
        /// OnCustomSystemMenuItemClicked switches on them. MenuIdLine is the separator and has no
        /// click case.
        /// </summary>
        private const uint MenuIdLine = 1000;
        private const uint MenuIdCopyPath = 1001;
        private const uint MenuIdCopyFolderPath = 1002;
        private const uint MenuIdOpenFolder = 1003;

        /// <summary>
        /// Each flag is true only while impl_SizeChanged, or ShowToolBarPanel for the toolbar, has
        /// collapsed that part because the frame is shorter than 250. When the height grows back,
        /// only flagged parts are made visible again, so a bar the user hid stays hidden.
        /// </summary>
        private bool isAutoCollapseMenuBar;
        private bool isAutoCollapseToolBoxPanel;
        private bool isAutoCollapseToolBarPanel;

        /// <summary>
        /// Created lazily by GetImpl. Nearly every property forwards to it, so the constructor
        /// already creates it through its first setter call.
        /// </summary>
        private FrameWindowImpl impl;
        private ShortCutManager shortCutManager;
        private FrameMnemonicManager mnemonicManager;
        private Progress progress;
        private Toast toast;
        /// <summary>
        /// Built once on the first UpdateUsingPriority call that gets past the gates. Because the
        /// lambda reads updateFlag when it runs, not when it is queued, several queued copies share
        /// one set of pending bits.
        /// </summary>
        private Action updateAction;
        /// <summary>
        /// Set by impl_Loaded. Until then UpdateUsingPriority only stores flags, and
        /// IsEmbeddingStyle only remembers the requested value.
        /// </summary>
        private bool isFrameWindowLoaded;
        /// <summary>
        /// OriginalSource of the Alt key-down that may start mnemonic mode. PreviewKeyDown clears
        /// it for every key, and ProcessMnemonicForKeyUp compares it with the source of the Alt
        /// release.
        /// </summary>
        private object keyDownSource;
        /// <summary>
        /// True when the current Alt press must not enter mnemonic mode: a shortcut ran during it,
        /// or a mouse button was down when Alt went down. It is reset on the next Alt press and
        /// after each Alt release.
        /// </summary>
        private bool cancelMnemonic;
        private OleInPlaceViewWindow oleInPlaceView;
        /// <summary>
        /// Extra views registered through AppendMnemonicItem. They are appended to the end of every
        /// rebuilt mnemonic list.
        /// </summary>
        private List<View> appendedMnemonicItems;
        /// <summary>
        /// Holds an IsEmbeddingStyle value set before load. impl_Loaded replays it and then clears
        /// it.
        /// </summary>
        private bool? preLoaded_IsEmbeddingStyle;
        /// <summary>
        /// The WindowChrome removed on entering embedding style. It is put back when embedding
        /// style is turned off.
        /// </summary>
        private System.Windows.Shell.WindowChrome prevChrome;
        /// <summary>
        /// Bitwise OR of every update flag requested since the last completed pass. Only the end of
        /// a full pass resets it to 0.
        /// </summary>
        private int updateFlag;
        private bool isEnableInitOleInPlace;
        /// <summary>
        /// Set after base.Dispose. SetReadyClose and UpdateUsingPriority check it and do nothing
        /// once it is set.
        /// </summary>
        public bool disposed;
        /// <summary>
        /// One list object reused across calls. GetMnemonicItems(true) clears and refills it
        /// instead of allocating a new one.
        /// </summary>
        private MnemonicItems mnemonicItems;
        
        #region Field
        /// <summary>
        /// Backing fields for the frame parts. Each public setter also writes the part's native
        /// element, or null, into the impl, and Dispose disposes and nulls each of them.
        /// </summary>
        private TitleBar titleBar;
        private MenuBar menuBar;
        private ToolBoxPanel toolBoxPanel;
        private ToolBarPanel toolBarPanel;
        private StatusBarPanel statusBarPanel;
        private WorkspacePanel leftPanel;
        private WorkspacePanel rightPanel;
        private DocumentSpace documentSpace;
        #endregion

        //박스 도구 바 관련 정의!
        #region HeadArrangeToolBar
        private List<FloatingToolBar> floatingToolBars;
        #endregion HeadArrangeToolBar
        /// <summary>
        /// While true, UpdateUsingPriority still ORs in the requested flags but returns before
        /// running. The bits are flushed by the next call made after the lock is cleared.
        /// </summary>
        public bool IsUpdateLock { get; set; }
        #region Property



        /// <summary>
        /// Created in the constructor. It also supplies the impl's GetFloatingWorkspaces delegate,
        /// and Dispose disposes it and sets it to null.
        /// </summary>
        public WorkspaceManager WorkspaceManager { get; private set; }

        /// <summary>
        /// The skin resource dictionary on the impl. impl_Activated copies it into
        /// Application.Current.Resources, so the frame activated last decides the application-wide
        /// resources.
        /// </summary>
        public System.Windows.ResourceDictionary Dic
        {
            get { return GetImpl().Resources; }
            set { GetImpl().Resources = value; }
        }

        public String NotificationMessage
        {
            get { return GetImpl().NotificationMessage; }
            set { GetImpl().NotificationMessage = value; }
        }

        private TitleBar fullScreenTitleBar;
        /// <summary>
        /// A second title bar used only in full screen. The constructor creates it collapsed, and
        /// impl_IsFullScreenChanged shows or hides its native element.
        /// </summary>
        public TitleBar FullScreenTitleBar
        {
            get { return fullScreenTitleBar; }
            set
            {
                fullScreenTitleBar = value;

                if (fullScreenTitleBar != null)
                    GetImpl().FullScreenTitleBar = fullScreenTitleBar.GetNativeImpl();
                else
                    GetImpl().FullScreenTitleBar = null;
            }
        }
        /// <summary>
        /// Title reads and writes this bar's Caption, so Title is null while no title bar is set.
        /// </summary>
        public TitleBar TitleBar
        {
            get { return titleBar; }
            set
            {
                titleBar = value;

                if (titleBar != null)
                    GetImpl().TitleBar = titleBar.GetNativeImpl();
                else
                    GetImpl().TitleBar = null;
            }
        }
        /// <summary>
        /// Hooks toolBoxArea_PreviewMouseWheel so that Ctrl+Shift+wheel over the menu bar also
        /// switches tabs. Assigning null only clears the impl slot.
        /// </summary>
        public MenuBar MenuBar
        {
            get
            {
                return menuBar;
            }
            set
            {
                menuBar = value; if (menuBar != null)
                {
                    GetImpl().MenuBar = menuBar.GetNativeImpl();
                    menuBar.PreviewMouseWheel += toolBoxArea_PreviewMouseWheel;
                }
                else
                    GetImpl().MenuBar = null;
            }
        }
        /// <summary>
        /// Sets the panel's back-reference to this frame before it goes to the impl. Each handler
        /// is removed before it is added, so assigning the same panel again does not double the
        /// subscriptions.
        /// </summary>
        public ToolBoxPanel ToolBoxPanel
        {
            get
            {
                return toolBoxPanel;
            }
            set
            {
                toolBoxPanel = value;
                if (toolBoxPanel != null)
                {
                    toolBoxPanel.FrameWindow = this;
                    GetImpl().ToolBoxPanel = toolBoxPanel.GetNativeImpl();
                    toolBoxPanel.ToolBoxChanged -= toolBoxPanel_ToolBoxChanged;
                    toolBoxPanel.ToolBoxChanged += toolBoxPanel_ToolBoxChanged;
                    toolBoxPanel.PreviewMouseWheel -= toolBoxArea_PreviewMouseWheel;
                    toolBoxPanel.PreviewMouseWheel += toolBoxArea_PreviewMouseWheel;
                }
                else
                    GetImpl().ToolBoxPanel = null;
            }
        }
        public ToolBarPanel ToolBarPanel
        {
            get { return toolBarPanel; }
            set
            {
                toolBarPanel = value;
                if (toolBarPanel != null)
                    GetImpl().ToolBarPanel = toolBarPanel.GetNativeImpl();
                else
                    GetImpl().ToolBarPanel = null;
            }
        }
        public StatusBarPanel StatusBarPanel
        {
            get { return statusBarPanel; }
            set
            {
                statusBarPanel = value;
                if (statusBarPanel != null)
                    GetImpl().StatusBarPanel = statusBarPanel.GetNativeImpl();
                else
                    GetImpl().StatusBarPanel = null;
            }
        }
        public WorkspacePanel LeftPanel
        {
            get { return leftPanel; }
            set
            {
                leftPanel = value;
                if (leftPanel != null)
                    GetImpl().LeftPanel = leftPanel.GetNativeImpl();
                else
                    GetImpl().LeftPanel = null;
            }
        }
        public WorkspacePanel RightPanel
        {
            get { return rightPanel; }
            set
            {
                rightPanel = value;
                if (rightPanel != null)
                    GetImpl().RightPanel = rightPanel.GetNativeImpl();
                else
                    GetImpl().RightPanel = null;
            }
        }

        private Launcher launcher;
        public Launcher Launcher
        {
            get { return launcher; }
            set { launcher = value; }
        }

        /// <summary>
        /// Reads and writes the impl directly. ActivateFrame and LoadPosition use it to restore or
        /// maximize.
        /// </summary>
        public WindowState WindowState
        {
            get { return GetImpl().WindowState; }
            set { GetImpl().WindowState = value; }
        }

        /// <summary>
        /// Reading this property creates the popup on first access and hooks its Closed event to
        /// ToolBoxPopupClosed. Even a null check such as the one in ToolBoxPopupClosed creates it.
        /// </summary>
        public FramePopupImpl FramePopup
        {
            get
            {
                // The popup is created with this frame as owner, so it can take the detached parts
                // in full screen.
                if (GetImpl().FramePopup == null)
                {
                    GetImpl().FramePopup = new Native.FramePopupImpl(this.Engine, this);
                    GetImpl().FramePopup.Closed += FramePopup_Closed;
                }
                return GetImpl().FramePopup;
            }
            set { GetImpl().FramePopup = value; }
        }

        public double Width
        {
            get { return GetImpl().Width; }
            set { GetImpl().Width = value; }
        }
        public double Height
        {
            get { return GetImpl().Height; }
            set { GetImpl().Height = value; }
        }
        public double Left
        {
            get { return GetImpl().Left; }
            set { GetImpl().Left = value; }
        }
        public double Top
        {
            get { return GetImpl().Top; }
            set { GetImpl().Top = value; }
        }
        public bool IsSavePosition { get; set; }
        public bool IsSaveFrameState { get; set; }
        public bool IsActive
        {
            get { return GetImpl().IsActive; }
        }
        public bool IsLoaded
        {
            get { return GetImpl().IsLoaded; }
        }

        public bool IsEmptyStyle
        {
            get
            {
                return GetImpl().IsEmptyStyle;
            }
            set
            {
                GetImpl().IsEmptyStyle = value;
            }
        }

        public bool IgnoreTaskbarOnMaximize
        {
            set { GetImpl().IgnoreTaskbarOnMaximize = value; }
        }

        public bool IsChangingUxXml { get; set; }

        public bool AllowDrop
        {
            get { return GetImpl().AllowDrop; }
            set { GetImpl().AllowDrop = value; }
        }
        private bool? topmost;
        /// <summary>
        /// Reports false and ignores writes while there is no mnemonic manager, which is the case
        /// after Dispose. A write that changes the manager's state raises MnemonicEnabledChanged
        /// through mnemonicManager_IsEnableChanged.
        /// </summary>
        public bool IsMnemonicMode
        {
            get { return mnemonicManager != null && mnemonicManager.IsEnabled; }
            set { if (mnemonicManager != null) mnemonicManager.IsEnabled = value; }
        }
        /// <summary>
        /// The setter also records the value in topmost. Once any caller has set it, impl_Activated
        /// stops its topmost on/off toggle.
        /// </summary>
        public bool Topmost
        {
            get { return GetImpl().Topmost; }
            set { topmost = value; GetImpl().Topmost = value; }
        }
        /// <summary>
        /// Null is ignored, so the owner already on the impl stays in place. That includes the
        /// Owner = null in Dispose.
        /// </summary>
        public System.Windows.Window Owner
        {
            set
            {
                if (value != null)
                {
                    GetImpl().Owner = value;
                }
            }
        }

        public FrameWindow OwnerFrameRef { get; private set; }

        /// <summary>
        /// Sets the owner by native window handle through WindowInteropHelper, for owners that are
        /// not WPF windows.
        /// </summary>
        public void SetOwnerFromHandle(IntPtr ownerHandle)
        {
            var helper = new System.Windows.Interop.WindowInteropHelper(GetImpl());
            helper.Owner = ownerHandle;
        }

        public bool IsViewLoaded
        {
            get
            {
                return View != null && View.IsLoaded;
            }
        }
        /// <summary>
        /// The content of the document space. The getter returns null and the setter does nothing
        /// once documentSpace is gone, for example after Dispose.
        /// </summary>
        public FrameworkElement View
        {
            get
            {
                if (documentSpace == null) return null;
                return documentSpace.View;
            }
            set
            {
                if (documentSpace == null) return;
                documentSpace.View = value;
            }
        }

        public UIElement CenterPanel
        {
            get { return GetImpl().CenterPanel; }
        }

        public System.Windows.Media.FontFamily FontFamily
        {
            get { return GetImpl().FontFamily; }
            set
            {
                if (value != null)
                    GetImpl().FontFamily = value;
            }
        }

        public ToolBox CurrentToolBox
        {
            get;
            private set;
        }

        /// <summary>
        /// The menu bar's native element cast to MenuBarImpl. ToolBoxPopupClosed uses it to reach
        /// the toolbox popup.
        /// </summary>
        public MenuBarImpl CurrentMenuBar
        {
            get
            {
                if (menuBar == null) return null;
                return (MenuBarImpl)MenuBar.GetNativeImpl();
            }
        }

        public String SelectedMenuTabId { get; set; }

        public String LastMenuTabId { get; set; }

        public System.Windows.Threading.Dispatcher Dispatcher
        {
            get { return GetImpl().Dispatcher; }
        }

        /// <summary>
        /// Title is the title bar's caption, and AppTitle is the impl window's own Title.
        /// OccurLoadedEvent copies Title into AppTitle when AppTitle is empty.
        /// </summary>
        public string Title
        {
            get
            {
                if (TitleBar != null)
                    return TitleBar.Caption;
                else
                    return null;
            }
            set
            {
                if (TitleBar != null)
                    TitleBar.Caption = value;
            }
        }

        public bool IsSubModalFrame
        {
            get
            {
                return GetImpl().IsSubModalFrame;
            }
            set
            {
                GetImpl().IsSubModalFrame = value;
            }
        }

        /// <summary>
        /// Setting the current value returns early, so IsFullScreenChanged fires only on a real
        /// change. The rearranging of parts happens in impl_IsFullScreenChanged, which the impl
        /// raises separately.
        /// </summary>
        public bool IsFullScreen
        {
            get { return GetImpl().IsFullScreen; }
            set
            {
                // Compares with the impl's value, not a cached one, so a change made directly on
                // the impl is also taken into account.
                if (IsFullScreen == value)
                    return;

                GetImpl().IsFullScreen = value;
                if (IsFullScreenChanged != null)
                    IsFullScreenChanged(this, EventArgs.Empty);
            }
        }

        public string AppTitle
        {
            get { return GetImpl().Title; }
            set { if (value != null) GetImpl().Title = value; }
        }

        public bool IsMinimizeButton
        {
            get { return GetImpl().IsMinimizeButton; }
            set { GetImpl().IsMinimizeButton = value; }
        }

        public bool IsMaximizeButton
        {
            get { return GetImpl().IsMaximizeButton; }
            set { GetImpl().IsMaximizeButton = value; }
        }

        public bool IsDefaultMaximize
        {
            get { return GetImpl().IsDefaultMaximize; }
            set { GetImpl().IsDefaultMaximize = value; }
        }

        public double MinWidth
        {
            set { GetImpl().MinWidth = value; }
        }

        public double MinHeight
        {
            set { GetImpl().MinHeight = value; }
        }

        /// <summary>
        /// Close() ignores requests on an OLE in-place server until this has been set to true.
        /// </summary>
        public void SetReadyClose(bool readyClose)
        {
            if (disposed) return;
            GetImpl().isReadyClose = readyClose;
        }

        public bool HasResizeBorder
        {
            get { return GetImpl().HasResizeBorder; }
            set { GetImpl().HasResizeBorder = value; }
        }

        public bool IsResizable
        {
            get { return GetImpl().IsResizable; }
            set { GetImpl().IsResizable = value; }
        }

        public bool IsCompact
        {
            get
            {
                return GetImpl().IsCompact;
            }
            set { GetImpl().IsCompact = value; }
        }

        /// <summary>
        /// Read only in OccurLoadedEvent. There, true attaches the context menus of the menu bar,
        /// toolbox panel and toolbar panel.
        /// </summary>
        public bool HasToolContextMenu { private get; set; }
        public bool IsOleOutPlace
        {
            get
            {
                if (impl == null) return false;
                return impl.IsOleOutPlace;
            }
            set
            {
                if (impl != null) impl.IsOleOutPlace = value;
            }
        }

        public bool IsClosing { get; set; }
        public bool IsOleInPlaceServer
        {
            get
            {
                if (impl == null) return false;
                return impl.IsOleInPlaceServer;
            }
        }

        private bool enableOleInPlaceDialog = true;
        /// <summary>
        /// True unless all three hold: the impl exists, it acts as an OLE in-place server, and the
        /// flag has been cleared. For example, an ordinary frame reports true even after the setter
        /// was called with false.
        /// </summary>
        public bool IsEnableOleInPlaceDialog
        {
            get { return impl == null || !IsOleInPlaceServer || enableOleInPlaceDialog; }
            set { enableOleInPlaceDialog = value; }
        }
        public bool IsEnableInitOleInPlace
        {
            get
            {
                if (IsOleOutPlace)
                    return false;

                return isEnableInitOleInPlace;
            }
        }
        public bool IsOleClient
        {
            get
            {
                if (impl == null) return false;
                return impl.IsOleClient;
            }
            set
            {
                if (impl != null)
                    impl.IsOleClient = value;
            }
        }
        public bool IsOleClientOutPlace
        {
            get
            {
                return GetImpl().IsOleClientOutPlace;
            }
            set
            {
                GetImpl().IsOleClientOutPlace = value;
            }
        }

        /// <summary>
        /// Before load the value is only stored, and impl_Loaded replays it. After load, true
        /// collapses the title bar, makes the frame non-resizable, saves and removes the
        /// WindowChrome, sets WindowStyle None and hides the menu bar's close-document button.
        /// False reverses each of these steps.
        /// </summary>
        public bool IsEmbeddingStyle
        {
            get { return GetImpl().IsEmbeddingStyle; }
            set
            {
                if (isFrameWindowLoaded)
                {
                    GetImpl().IsEmbeddingStyle = value;

                    if (value)
                    {
                        TitleBar.Visibility = AttrType.Visibility.Collapsed;
                        IsResizable = false;
                        // The chrome has to be saved before it is cleared, because the false
                        // branch can only restore what is held in prevChrome.
                        prevChrome = System.Windows.Shell.WindowChrome.GetWindowChrome(GetImpl());
                        System.Windows.Shell.WindowChrome.SetWindowChrome(GetImpl(), null);
                        GetImpl().WindowStyle = WindowStyle.None;
                        if (MenuBar != null)
                            MenuBar.CloseDocVisibility = false;
                    }
                    else
                    {
                        // Restores the title bar, resizing, the saved chrome and a single-border
                        // window style, undoing the true branch.
                        TitleBar.Visibility = AttrType.Visibility.Visible;
                        IsResizable = true;
                        if (prevChrome != null)
                            System.Windows.Shell.WindowChrome.SetWindowChrome(GetImpl(), prevChrome);
                        GetImpl().WindowStyle = WindowStyle.SingleBorderWindow;
                        if (MenuBar != null)
                            MenuBar.CloseDocVisibility = true;
                    }
                }
                else
                    preLoaded_IsEmbeddingStyle = value;
            }
        }

        /// <summary>
        /// A height of 0 stands for a collapsed zone. The getter reports 0 whenever the zone is
        /// collapsed, whatever Height holds, and 0 while no impl exists.
        /// </summary>
        public double OleZoneHeight
        {
            get
            {
                if (impl == null) return 0;

                if (impl.OleZone.Visibility == System.Windows.Visibility.Collapsed) return 0;
                return impl.OleZone.Height;
            }
            set
            {
                if (impl != null)
                {
                    // Visibility follows the value: 0 collapses the zone and anything else shows
                    // it. The height itself is stored either way.
                    if (value == 0)
                        impl.OleZone.Visibility = System.Windows.Visibility.Collapsed;
                    else
                        impl.OleZone.Visibility = System.Windows.Visibility.Visible;

                    impl.OleZone.Height = value;
                }
            }
        }

        public string OleClientAppIconPath
        {
            set
            {
                if (impl != null) impl.OleClientAppIconPath = value;
            }
        }
        /// <summary>
        /// Does nothing when the impl has no WindowChrome.
        /// </summary>
        public bool IsHitTestWindowChrome
        {
            set
            {
                System.Windows.Shell.WindowChrome winChrome = System.Windows.Shell.WindowChrome.GetWindowChrome(GetImpl());
                if (winChrome == null) return;

                // Zeroing the resize border and caption height stops the chrome from treating
                // mouse input on those areas as caption or border hits.
                if (value == false)
                {
                    winChrome.ResizeBorderThickness = new Thickness(0, 0, 0, 0);
                    winChrome.CaptionHeight = 0;
                }
                else
                {
                    // Asks the impl to recompute the caption height for the current window state.
                    GetImpl().SetChromeCaptionHeight(GetImpl().WindowState);
                }
            }
        }

        private IDictionary<string, SmartTag> smartTags;
        /// <summary>
        /// Loaded once from FrameSite on first read and cached. Dispose disposes each tag and
        /// clears the cache.
        /// </summary>
        public IDictionary<string, SmartTag> SmartTags
        {
            get
            {
                if (smartTags == null)
                    smartTags = this.Engine.FrameSite.LoadSmartTags();
                return smartTags;
            }
        }

        public bool IsAutomated { get; set; }

        /// <summary>
        /// True sizes the window to its content on both axes, and false returns it to manual
        /// sizing.
        /// </summary>
        public bool IsSizeToContent
        {
            set
            {
                if (value == true)
                    GetImpl().SizeToContent = SizeToContent.WidthAndHeight;
                else
                    GetImpl().SizeToContent = SizeToContent.Manual;
            }
        }

        public bool IsAppLoading { get; set; }

        #endregion

        #region Event
        /// <summary>
        /// Most of these are raised from the impl_* handlers below with this frame as sender. The
        /// mouse, drop, key, size and location events pass the impl's sender through instead.
        /// </summary>
        public event FrameEventHandler Loaded;
        public event FrameEventHandler SourceInitialized;
        public event FrameEventHandler Activated;
        public event FrameEventHandler AlreadyActivated;
        public event FrameEventHandler Deactivated;
        public event System.ComponentModel.CancelEventHandler Closing;
        public event System.ComponentModel.CancelEventHandler TestClosing;
        public event FrameEventHandler Closed;
        public event FrameEventHandler LauncherOpened;
        public event FrameEventHandler LauncherClosed;

        public event RoutedEventHandler DocumentClosing;
        public event EventHandler ToolBoxChanged;
        public event EventHandler MenuTabChanged;
        public event EventHandler<MenuTabClosingEventArgs> MenuTabClosed;
        public event MouseEventHandler PreviewMouseMove;
        public event MouseEventHandler PreviewMouseDown;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseWheel;
        public event DragEventHandler Drop;
        public event KeyEventHandler PreviewKeyDown;
        public event KeyEventHandler PreviewKeyUp;
        public event KeyEventHandler KeyDown;
        public event SizeChangedEventHandler SizeChanged;
        public event EventHandler LocationChanged;
        public event ItemEventHandler<String> SearchTextChanged;
        public event DependencyPropertyChangedEventHandler LauncherVisibilityChanged;
        public event WindowMessageProcHandler WindowMessageProc;
        public event ActiveOleInPlaceEventHandler ActiveOleInPlaceChanged;
        public event EventHandler WindowMessageClose;
        public event EventHandler NotifyClose;
        public event EventHandler StateChanged;
        public event System.EventHandler IsFullScreenChanged;
        public event RoutedEventHandler FocusedOnEditingView;
        public event EventHandler<RequestTargetShortCutModeArgs> RequestTargetShortCutMode;
        public event EventHandler UpdateMenuTabRequested;
        public event ItemEventHandler<bool> MnemonicEnabledChanged;
        public event System.Windows.Input.InputEventHandler FramePostProcessInput;
        public event PostProcessInputWndHandler PostProcessInputWnd;

        #endregion

        private object thisLock = new object();

        /// <summary>
        /// Holds the incoming size only while SizeChanged subscribers run for an OLE client, and is
        /// reset to Empty right after. This lets GetOleFrameRect, when called from a subscriber,
        /// use the new width instead of the impl's current one.
        /// </summary>
        private Size PreviousOleClientNewSize = Size.Empty;

        private bool isFirstCloseMessage = true;

        #region Constructor
        /// <summary>
        /// Order matters here: the side panels and document space are created and handed to the
        /// impl first, then the workspace manager and mnemonic manager, which take the impl, then
        /// the skin-based size and resources. Width and Height are unboxed from skin keys, so the
        /// dictionary must hold doubles under those names.
        /// </summary>
        public FrameWindow(Engine engine, string id, ShortCutManager shortCutManager, FrameWindow ownerFrameRef)
            : base(engine)
        {
            this.Id = id;
            this.LastMenuTabId = "";
            this.IsSubModalFrame = false;
            this.HasToolContextMenu = true;
            this.IsEmptyStyle = false;
            this.IsResizable = true;
            this.IsUpdateLock = false;
            // The left and right panels are docked to opposite sides and passed to the impl before
            // any caller assigns its own.
            leftPanel = new WorkspacePanel(this.Engine);
            leftPanel.Dock = Dock.Left;
            GetImpl().LeftPanel = leftPanel.GetNativeImpl();

            rightPanel = new WorkspacePanel(this.Engine);
            rightPanel.Dock = Dock.Right;
            GetImpl().RightPanel = rightPanel.GetNativeImpl();
            // The right panel is explicitly set to left-to-right layout; UseRtlLayout on the frame
            // later updates the frame's flow direction and the workspace manager.
            rightPanel.UseRtlLayout(false);

            documentSpace = new DocumentSpace(this.Engine);
            GetImpl().CenterPanel = documentSpace.GetNativeImpl();

            // WorkspaceManager gets the frame itself. Its GetFloatingWorkspaces is wired into the
            // impl a few lines below, so it has to exist first.
            WorkspaceManager = new WorkspaceManager(this);
            this.shortCutManager = shortCutManager;
            // The mnemonic manager needs the impl, so this call to GetImpl creates it if it does
            // not exist yet.
            mnemonicManager = new FrameMnemonicManager(engine, this, GetImpl());
            mnemonicManager.IsEnableChanged += mnemonicManager_IsEnableChanged;

            // The impl pulls floating workspaces and floating toolbars through delegates when it
            // needs them, rather than holding copies of the lists.
            GetImpl().GetFloatingWorkspaces = WorkspaceManager.GetFloatingWorkspaces;
            GetImpl().GetFloatingToolbars = this.GetFloatingToolBars;
            FullScreenTitleBar = new TitleBar(this.Engine, this);
            FullScreenTitleBar.IsFullScreen = true;
            FullScreenTitleBar.Visibility = AttrType.Visibility.Collapsed;
            // The default frame size comes from the skin. Any saved size is applied later by
            // LoadPosition.
            this.Width = (double)engine.SkinManager.Dic["_FrameWindow.Width"];
            this.Height = (double)engine.SkinManager.Dic["_FrameWindow.Height"];
            Dic = engine.SkinManager.Dic;
            // The flow direction follows the site-wide right-to-left setting. UseRtlLayout can
            // change it later for this frame.
            if (this.Engine.FrameSite.IsRtlLayout == true)
                GetImpl().FlowDirection = FlowDirection.RightToLeft;
            else
                GetImpl().FlowDirection = FlowDirection.LeftToRight;
            this.AllowDrop = true;
            GetImpl().isCenterFromOwner = false;
            GetImpl().Topmost = false;

            if (this.smartTags != null)
            {
                this.smartTags.Clear();
                this.smartTags = null;
            }
            // Kept as a reference only. Dispose sets it to null and does not dispose the owner.
            this.OwnerFrameRef = ownerFrameRef;
        }

        #endregion

        #region Destructor
        /// <summary>
        /// The finalizer passes false, so only base.Dispose runs and the disposed flag is set.
        /// Child parts and the impl are not touched from the finalizer thread.
        /// </summary>
        ~FrameWindow()
        {
            Dispose(false);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// A second call returns at once. With disposing true, events are unhooked first, so the
        /// children being torn down cannot call back into the frame. The impl is disposed last,
        /// because several of the steps before it reach the impl through GetImpl.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            // Managed teardown happens only on an explicit Dispose, not from the finalizer.
            if (disposing)
            {
                // Unhooks the impl, menu bar, toolbox panel and mnemonic manager before any of
                // them is disposed below.
                UnregisterEvent();

                if (titleBar != null)
                {
                    titleBar.Dispose();
                    titleBar = null;
                }

                if (fullScreenTitleBar != null)
                {
                    fullScreenTitleBar.Dispose();
                    fullScreenTitleBar = null;
                }

                if (menuBar != null)
                {
                    menuBar.Dispose();
                    menuBar = null;
                }

                if (toolBoxPanel != null)
                {
                    toolBoxPanel.Dispose();
                    toolBoxPanel = null;
                }

                if (toolBarPanel != null)
                {
                    toolBarPanel.Dispose();
                    toolBarPanel = null;
                }

                if (statusBarPanel != null)
                {
                    statusBarPanel.Dispose();
                    statusBarPanel = null;
                }

                if (documentSpace != null)
                {
                    documentSpace.Dispose();
                    documentSpace = null;
                }

                if (WorkspaceManager != null)
                {
                    WorkspaceManager.Dispose();
                    WorkspaceManager = null;
                }

                if (leftPanel != null)
                {
                    leftPanel.Dispose();
                    leftPanel = null;
                }

                if (rightPanel != null)
                {
                    rightPanel.Dispose();
                    rightPanel = null;
                }

                //박스 모양 도구 바 관련
                #region 박스 모양 도구 바 관련 객체 제거
                if (floatingToolBars != null)
                {
                    foreach (FloatingToolBar tbar in floatingToolBars)
                    {
                        tbar.Dispose();
                    }
                    floatingToolBars.Clear();
                    floatingToolBars = null;
                }
                #endregion 박스 모양 도구 바 관련 객체 제거

                if (progress != null)
                {
                    progress.Dispose();
                    progress = null;
                }

                if (mnemonicItems != null)
                {
                    mnemonicItems.Dispose();
                    mnemonicItems = null;
                }
                if (appendedMnemonicItems != null)
                {
                    appendedMnemonicItems.Clear();
                    appendedMnemonicItems = null;
                }

                if (mnemonicManager != null)
                {
                    mnemonicManager.Dispose();
                    mnemonicManager = null;
                }

                if (toast != null)
                {
                    toast.Dispose();
                    toast = null;
                }

                if (Launcher != null)
                {
                    Launcher.Dispose();
                    Launcher = null;
                }

                if (this.oleInPlaceView != null)
                {
                    this.oleInPlaceView.Dispose();
                    this.oleInPlaceView = null;
                }

                if (smartTags != null)
                {
                    foreach (var smartTag in smartTags.Values)
                    {
                        smartTag.Dispose();
                    }
                    smartTags.Clear();
                    smartTags = null;
                }

                // Reference fields are dropped so the frame no longer holds the managers, cursors,
                // chrome or owner frame.
                shortCutManager = null;
                thisLock = null;
                // The Dic, FramePopup and Owner setters go through GetImpl, so they must run while
                // impl is still set. Otherwise GetImpl would build a new impl after the old one
                // was disposed.
                Dic = null;
                FramePopup = null;
                Owner = null;
                CurrentToolBox = null;
                oldCursor = null;
                oldCaptured = null;
                updateAction = null;
                prevChrome = null;
                this.OwnerFrameRef = null;

                // The impl is disposed last and then nulled. Any later GetImpl call would create
                // and subscribe a fresh one.
                if (impl != null)
                {
                    impl.Dispose();
                    impl = null;
                }
            }

            // base.Dispose runs on both the finalizer and the explicit path, and only after it is
            // disposed set.
            base.Dispose(disposing);
            disposed = true;
        }

        /// <summary>
        /// Unsubscribes the same set of impl events that GetImpl subscribes. A handler added there
        /// has to be removed here too, or the impl keeps a reference to the frame.
        /// </summary>
        private void UnregisterEvent()
        {
            if (menuBar != null)
            {
                menuBar.PreviewMouseWheel -= toolBoxArea_PreviewMouseWheel;
                menuBar.SearchTextChanged -= menuBar_SearchTextChanged;
            }

            if (toolBoxPanel != null)
            {
                toolBoxPanel.ToolBoxChanged -= toolBoxPanel_ToolBoxChanged;
                toolBoxPanel.PreviewMouseWheel -= toolBoxArea_PreviewMouseWheel;
            }

            if (mnemonicManager != null)
            {
                mnemonicManager.IsEnableChanged -= mnemonicManager_IsEnableChanged;
            }

            // Skipped when the impl was never created, since nothing was subscribed to it then.
            if (impl != null)
            {
                impl.SourceInitialized -= impl_SourceInitialized;
                impl.Activated -= impl_Activated;
                impl.NotifyClose -= impl_NotifyClose;
                impl.Closed -= impl_Closed;
                impl.CloseDoc -= impl_DocumentClosing;
                impl.Closing -= impl_Closing;
                impl.Deactivated -= impl_Deactivated;
                impl.Drop -= impl_Drop;
                impl.IsFullScreenChanged -= impl_IsFullScreenChanged;
                impl.PreviewKeyDown -= impl_PreviewKeyDown;
                impl.PreviewKeyUp -= impl_PreviewKeyUp;
                impl.KeyDown -= impl_KeyDown;
                impl.KeyUp -= impl_KeyUp;
                impl.LauncherVisibilityChanged -= impl_LauncherVisibilityChanged;
                impl.Loaded -= impl_Loaded;
                impl.LocationChanged -= impl_LocationChanged;
                impl.PreviewMouseMove -= impl_PreviewMouseMove;
                impl.PreviewMouseDown -= impl_PreviewMouseDown;
                impl.MouseDown -= impl_MouseDown;
                impl.MouseWheel -= impl_MouseWheel;
                impl.SizeChanged -= impl_SizeChanged;
                impl.StateChanged -= impl_StateChanged;
                impl.WindowMessageProc -= impl_WindowMessageProc;
                impl.FocusedOnEditingView -= impl_FocusedOnEditingView;
                impl.ContextMenuOpening -= impl_ContextMenuOpening;
                impl.FramePostProcessInput -= impl_FramePostProcessInput;
                impl.PostProcessInputWnd -= impl_PostProcessInputWnd;
            }

            Loaded.Dispose();
            Activated.Dispose();
            Deactivated.Dispose();
            Closing.Dispose();
            Closed.Dispose();

            LauncherOpened.Dispose();
            LauncherClosed.Dispose();
            DocumentClosing.Dispose();
            ToolBoxChanged.Dispose();
            MenuTabChanged.Dispose();
            MenuTabClosed.Dispose();

            PreviewMouseMove.Dispose();
            PreviewMouseDown.Dispose();
            MouseDown.Dispose();
            MouseWheel.Dispose();
            Drop.Dispose();
            PreviewKeyDown.Dispose();
            PreviewKeyUp.Dispose();
            KeyDown.Dispose();
            SizeChanged.Dispose();
            LocationChanged.Dispose();

            SearchTextChanged.Dispose();
            LauncherVisibilityChanged.Dispose();
            WindowMessageProc.Dispose();
            ActiveOleInPlaceChanged.Dispose();
            WindowMessageClose.Dispose();
            StateChanged.Dispose();
            FocusedOnEditingView.Dispose();
            RequestTargetShortCutMode.Dispose();
            UpdateMenuTabRequested.Dispose();
            MnemonicEnabledChanged.Dispose();
            IsFullScreenChanged.Dispose();
            FramePostProcessInput.Dispose();
            PostProcessInputWnd.Dispose();
        }

        /// <summary>
        /// Looks in the fixed parts first (title bar, menu bar, toolbox panel, toolbar panel,
        /// status bar), then the workspaces, then each floating toolbar in the order added. The
        /// first match is returned, and null comes back when nothing matches.
        /// </summary>
        public override ITalretecView Find(string id, bool descendant)
        {
            ITalretecView talretecView = Find(id, descendant, titleBar, menuBar, toolBoxPanel, toolBarPanel, statusBarPanel);
            if (talretecView != null)
            {
                return talretecView;
            }

            // Workspaces are searched only when the fixed parts had no match.
            if (WorkspaceManager != null)
            {
                talretecView = WorkspaceManager.Find(id, descendant);
                if (talretecView != null)
                {
                    return talretecView;
                }
            }

            // Floating toolbars come last, in insertion order.
            if (floatingToolBars != null)
            {
                foreach (FloatingToolBar tbar in floatingToolBars)
                {
                    talretecView = tbar.Find(id, descendant);
                    if (talretecView != null)
                    {
                        return talretecView;
                    }
                }
            }

            return talretecView;
        }
        #endregion

        /// <summary>
        /// A plain Update queues at Loaded dispatcher priority, so it runs after pending layout
        /// work.
        /// </summary>
        public override void Update(int flag)
        {
            UpdateUsingPriority(flag, UpdatePriority.Loaded);
        }

        /// <summary>
        /// UpdateUsingPriority maps Loaded to DispatcherPriority.Loaded and Send to
        /// DispatcherPriority.Send, and runs Sync inline on the calling thread.
        /// </summary>
        public enum UpdatePriority
        {
            Loaded = 0,
            Send = 1,
            Sync = 2,

            // Names the programs give these three (UpdateUsingPriority knows only them): an
            // ordinary update, or one after a view command or a caret move (bursts coalesce into
            // one queued pass), waits behind layout; a high one goes first; a direct one runs at
            // once.
            Normal = Loaded,
            View = Loaded,
            Logger = Loaded,
            High = Send,
            Direct = Sync,
        }

        /// <summary>
        /// Requests an update of every part with the given bits. Flags are stored before any gate,
        /// so a call blocked by the lock, an unloaded or hidden frame, or a missing site still
        /// contributes its bits to the next call that passes. For example, Update(0x2) while locked
        /// and then Update(0x4) unlocked runs one pass with 0x6.
        /// </summary>
        public void UpdateUsingPriority(int flag, UpdatePriority updatePriority)
        {
            // OR-ing makes repeated flags idempotent: 0x3 followed by 0x1 still leaves 0x3.
            updateFlag = updateFlag | flag;
            // Gates in order: update lock, frame not loaded, engine or site gone or frame
            // disposed, frame not visible. Each returns with the bits kept.
            if (IsUpdateLock) return;
            if (isFrameWindowLoaded == false) return;
            if (this.Engine == null || this.Engine.FrameSite == null || disposed) return;
            if (Visibility != AttrType.Visibility.Visible) return;
            // The action is built only once. Later calls reuse it, and it reads updateFlag when it
            // runs.
            if (updateAction == null)
            {
                updateAction = () =>
                {
                    // A second queued run that finds the bits already flushed by an earlier run
                    // returns at once. This is how a burst of queued calls results in one real
                    // pass.
                    if (updateFlag == 0) return;
                    // Floating toolbars and the floating popup manager are refreshed even when
                    // this frame is not the site's current frame.
                    if (floatingToolBars != null)
                    {
                        foreach (FloatingToolBar tbar in floatingToolBars)
                        {
                            tbar.Update(updateFlag);
                        }
                    }
                    // Checked again at run time, because a queued action may run after the frame
                    // was disposed or the site went away.
                    if (this.Engine == null || this.Engine.FrameSite == null || disposed) return;
                    if (this.Engine.FloatingPopupManager != null)
                        this.Engine.FloatingPopupManager.Update(updateFlag);
                    // Only the current frame, and only while it is not closing, updates its own
                    // parts. These returns leave updateFlag set, so the bits are carried into this
                    // frame's next pass.
                    if (this.Engine.FrameSite.CurrentFrame != this) return;
                    if (IsClosing == true) return;

                    if (this.Engine.FloatingPopupManager != null)
                        this.Engine.FloatingPopupManager.Update(updateFlag);

                    // The launcher is refreshed only while the impl shows it.
                    if (launcher != null)
                    {
                        if (GetImpl().IsShowLauncher()) launcher.Update(updateFlag);
                    }
                    if (titleBar != null)
                    {
                        titleBar.Update(updateFlag);
                    }

                    if (fullScreenTitleBar != null)
                    {
                        fullScreenTitleBar.Update(updateFlag);
                    }

                    if (menuBar != null)
                    {
                        menuBar.Update(updateFlag);
                    }
                    if (toolBoxPanel != null)
                    {
                        toolBoxPanel.Update(updateFlag);
                    }
                    if (toolBarPanel != null)
                    {
                        toolBarPanel.Update(updateFlag);
                    }

                    if (statusBarPanel != null)
                    {
                        statusBarPanel.Update(updateFlag);
                    }

                    // Document space and workspaces come after the bars, and the shared context
                    // menu manager is last.
                    if (documentSpace != null)
                        documentSpace.Update(updateFlag);

                    if (WorkspaceManager != null)
                        WorkspaceManager.Update(updateFlag);


                    // The engine is checked again here before the context menu manager is used.
                    if (this.Engine != null && this.Engine.ContextMenuManager != null)
                        this.Engine.ContextMenuManager.Update(updateFlag);

                    // The reset happens only at the end of a full pass. The early returns above
                    // keep pending bits.
                    updateFlag = 0;
                };
            }

            // Sync runs inline on the calling thread. Other priorities go through BeginInvoke on
            // the impl's dispatcher, Loaded at Loaded priority and everything else at Send.
            if (updatePriority == UpdatePriority.Sync)
                updateAction();
            else
                GetNativeImpl().Dispatcher.BeginInvoke(updatePriority == UpdatePriority.Loaded ? System.Windows.Threading.DispatcherPriority.Loaded : System.Windows.Threading.DispatcherPriority.Send, updateAction);
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        /// <summary>
        /// Null items are ignored, and the list is created on first use.
        /// </summary>
        public void AppendMnemonicItem(View item)
        {
            if (item == null) return;
            if (appendedMnemonicItems == null)
                appendedMnemonicItems = new List<View>();

            // An item already registered is not added again, so repeated registration does not
            // lead to duplicate mnemonics.
            if (!appendedMnemonicItems.Contains(item))
                appendedMnemonicItems.Add(item);
        }

        public MnemonicItems GetMnemonicItems()
        {
            return GetMnemonicItems(true);
        }

        /// <summary>
        /// With reset false, the cached list is returned as it is. With reset true it is rebuilt in
        /// this order: children of each visible toolbar, the title bar's quick menu panel, menu
        /// tabs or toolbox children, then the appended items. After that UpdateMnemonics(false)
        /// runs on the result.
        /// </summary>
        public MnemonicItems GetMnemonicItems(bool reset)
        {
            if (mnemonicItems == null)
            {
                mnemonicItems = new MnemonicItems(false);
            }

            // The list is created even when reset is false, so the first call never returns null.
            if (reset)
            {
                mnemonicItems.Clear();

                // Only a visible toolbar panel contributes, and within it only toolbars whose own
                // Visibility is Visible. Each child is treated as a ToolBar.
                if (toolBarPanel != null && toolBarPanel.Visibility == AttrType.Visibility.Visible)
                {
                    foreach (var widget in toolBarPanel.Children)
                    {
                        ToolBar toolBar = widget as ToolBar;
                        if (toolBar.Visibility != AttrType.Visibility.Visible) continue;
                        mnemonicItems.AddRange(toolBar.Children);
                    }
                }

                // The quick menu panel is added as a single item, and only when both the title bar
                // and the panel are visible.
                if (titleBar != null && titleBar.Visibility == AttrType.Visibility.Visible)
                {
                    Talretec.Controls.Panels.Panel panel = titleBar.GetQuickMenuPanel();
                    if (panel != null && panel.Visibility == AttrType.Visibility.Visible)
                        mnemonicItems.Add(panel);
                }

                // Only menu bar children that are Visible take part.
                if (menuBar != null)
                {
                    var items = menuBar.Children.Where(m => m.Visibility == AttrType.Visibility.Visible);
                    // With exactly one visible tab and a visible toolbox panel showing a toolbox,
                    // that toolbox's children replace the single tab. For example, one tab plus a
                    // shown toolbox with five buttons gives five items, not one.
                    if ((items.Count() == 1) && (ToolBoxPanel != null && ToolBoxPanel.Visibility == AttrType.Visibility.Visible && ToolBoxPanel.CurrentShowingToolBox != null))
                    {
                        mnemonicItems.AddRange(ToolBoxPanel.CurrentShowingToolBox.Children);
                    }
                    else
                    {
                        foreach (var item in items)
                        {
                            mnemonicItems.Add(item);
                        }

                        // Otherwise each visible tab is added, and the shown toolbox's children
                        // are added only when the panel has exactly one child.
                        if (ToolBoxPanel != null && ToolBoxPanel.Children.Count == 1 && ToolBoxPanel.CurrentShowingToolBox != null)
                            mnemonicItems.AddRange(ToolBoxPanel.CurrentShowingToolBox.Children);
                    }
                }
                else if (ToolBoxPanel != null && ToolBoxPanel.CurrentShowingToolBox != null)
                {
                    mnemonicItems.AddRange(ToolBoxPanel.CurrentShowingToolBox.Children);
                }

                // Appended items come last, after all the frame parts.
                if (appendedMnemonicItems != null && appendedMnemonicItems.Count > 0)
                {
                    mnemonicItems.AddRange(appendedMnemonicItems);
                }

                // Recomputes the mnemonics over the whole rebuilt list in one step.
                mnemonicItems.UpdateMnemonics(false);
            }

            return mnemonicItems;
        }

        /// <summary>
        /// Runs after a main menu item closes. It reselects the menu bar's last normal tab when one
        /// is recorded, or the first selectable tab otherwise. Then it raises MenuTabClosed with a
        /// null sender and the given toolbox ids.
        /// </summary>
        public void OnMainMenuItemClosed(string[] toolBoxIds)
        {
            if (!string.IsNullOrEmpty(menuBar.LastSelectedNormalMenuId))
            {
                SelectMenuTab(this.menuBar.LastSelectedNormalMenuId, false, false);
            }
            else
            {
                SelectFirstToolBoxTab();
            }

            // The event is raised after the reselection, so subscribers already see the new tab.
            if (MenuTabClosed != null)
            {
                var e = new MenuTabClosingEventArgs(toolBoxIds);
                MenuTabClosed(null, e);
            }
        }

        /// <summary>
        /// Subscribers see the key first. A non-repeat press clears SmartTagManager.IsAccessKey,
        /// which KeyDown sets again only for Ctrl, so the flag stays true at Ctrl release only when
        /// no other key was pressed after Ctrl.
        /// </summary>
        private void impl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (PreviewKeyDown != null)
                PreviewKeyDown(sender, e);

            // Auto-repeat of a held key leaves the flag untouched.
            if (e.IsRepeat == false)
                this.Engine.SmartTagManager.IsAccessKey = false;

            // Clears keyDownSource, so only an Alt key-down handled in the following KeyDown can
            // arm mnemonic mode.
            ProcessMnemonicForPreviewKeyDown(sender, e);
        }

        private void impl_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (PreviewKeyUp != null)
                PreviewKeyUp(sender, e);
        }

        private void impl_KeyDown(object sender, KeyEventArgs e)
        {
            ProcessMnemonicForKeyDown(sender, e);
        }
        private void impl_KeyUp(object sender, KeyEventArgs e)
        {
            ProcessMnemonicForKeyUp(sender, e);
        }

        /// <summary>
        /// Passes the manager's enabled-state change on to frame subscribers, with the frame as
        /// sender.
        /// </summary>
        private void mnemonicManager_IsEnableChanged(object sender, ItemEventArgs<bool> value)
        {
            if (MnemonicEnabledChanged != null) MnemonicEnabledChanged(this, value);
        }

        /// <summary>
        /// OccurLoadedEvent runs first and raises the public Loaded event. Then editing focus is
        /// requested, and only then is the frame marked loaded.
        /// </summary>
        private void impl_Loaded(object sender, RoutedEventArgs e)
        {
            OccurLoadedEvent();
            if (FocusedOnEditingView != null) FocusedOnEditingView(this, e);
            // Has to be set before Update(-1), because UpdateUsingPriority returns without running
            // while the frame is not loaded.
            isFrameWindowLoaded = true;
            // -1 has every bit set, so the first pass refreshes all parts together with any flags
            // stored before load.
            Update(-1);

            // The pending value is cleared before the setter runs. Since isFrameWindowLoaded is
            // already true, the setter applies the style instead of storing it again.
            if (this.preLoaded_IsEmbeddingStyle.HasValue)
            {
                var isEmbeddingStyle = this.preLoaded_IsEmbeddingStyle.Value;
                this.preLoaded_IsEmbeddingStyle = null;
                this.IsEmbeddingStyle = isEmbeddingStyle;
            }
        }


        private void impl_SourceInitialized(object sender, EventArgs e)
        {
            if (SourceInitialized != null)
                SourceInitialized(this, e);
        }

        /// <summary>
        /// If FrameSite redirects activation to another enabled window and returns true, the frame
        /// does nothing more. Otherwise it brings itself forward, updates the popups and resources,
        /// then raises Activated and re-orders modeless dialogs.
        /// </summary>
        private void impl_Activated(object sender, EventArgs e)
        {
            // A true result here means the site has handled the activation itself.
            if (this.Engine.FrameSite.ActivateEnabledWindow(this))
                return;

            // Turning Topmost on and straight off moves the window to the front of the z-order
            // without leaving it topmost. This is skipped for OLE out-place clients and once a
            // caller has set Topmost.
            if (IsOleClientOutPlace == false && topmost == null)
            {
                GetImpl().Topmost = true;
                GetImpl().Topmost = false;
            }
            // While the launcher is shown, workspaces and floating popups are deactivated instead
            // of activated.
            if (!GetImpl().IsShowLauncher())
                ActivatePopupView();
            else
                DeactivatePopupView();

            // Makes this frame's skin dictionary the application's resources on each activation.
            Application.Current.Resources = Dic;

            if (Activated != null) Activated(this, e);

            // 모달리스 대화상자 프레임보다 아래 z 레벨로...
            this.Engine.DlgManager.UpdateModelessOwner();
        }

        /// <summary>
        /// In full screen the frame popup is closed unless the popup itself requested the focus
        /// change. Workspaces and floating popups are deactivated unless a floating workspace is
        /// now the active window.
        /// </summary>
        private void impl_Deactivated(object sender, EventArgs e)
        {
            // FramePopup is read here, and its getter creates the popup if it does not exist yet.
            if (IsFullScreen)
            {
                if (FramePopup.CallSetFocus == false)
                    //FullScreen일 때 포커스가 Frame에서 벗어나면 popup 닫음
                    GetImpl().CloseFramePopup();
            }

            // Focus moving to one of the frame's own floating workspaces leaves the popups active.
            if (WorkspaceManager.IsActiveFloatingWorkspace() == false)
                DeactivatePopupView();
            if (Deactivated != null) Deactivated(this, e);
        }

        /// <summary>
        /// Saves the position, auto-collapses or restores bars around a height of 250, and then
        /// raises SizeChanged. For example, going from 600 to 200 collapses each visible bar and
        /// flags it, and going back to 400 shows only the flagged bars again.
        /// </summary>
        private void impl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            SavePosition();

            // An OLE in-place server keeps its bars whatever its height.
            if (!IsOleInPlaceServer)
            {
                // Only a bar that is currently not Collapsed gets collapsed and flagged.
                if (e.NewSize.Height < 250)
                {
                    if (MenuBar != null && MenuBar.Visibility != AttrType.Visibility.Collapsed)
                    {
                        MenuBar.Visibility = AttrType.Visibility.Collapsed;
                        isAutoCollapseMenuBar = true;
                    }
                    if (ToolBoxPanel != null && ToolBoxPanel.Visibility != AttrType.Visibility.Collapsed)
                    {
                        ToolBoxPanel.Visibility = AttrType.Visibility.Collapsed;
                        isAutoCollapseToolBoxPanel = true;
                    }
                    if (ToolBarPanel != null && ToolBarPanel.Visibility != AttrType.Visibility.Collapsed)
                    {
                        ToolBarPanel.Visibility = AttrType.Visibility.Collapsed;
                        isAutoCollapseToolBarPanel = true;
                    }
                }
                else
                {
                    // MenuBar, ToolBoxPanel and ToolBarPanel are dereferenced without a null check
                    // here, because a flag can only be set while that part existed.
                    if (isAutoCollapseMenuBar)
                    {
                        MenuBar.Visibility = AttrType.Visibility.Visible;
                        isAutoCollapseMenuBar = false;
                    }
                    if (isAutoCollapseToolBoxPanel)
                    {
                        ToolBoxPanel.Visibility = AttrType.Visibility.Visible;
                        isAutoCollapseToolBoxPanel = false;
                    }
                    if (isAutoCollapseToolBarPanel)
                    {
                        ToolBarPanel.Visibility = AttrType.Visibility.Visible;
                        isAutoCollapseToolBarPanel = false;
                    }
                }
            }

            // The size is exposed to GetOleFrameRect only while subscribers run, and only for an
            // OLE client.
            if (SizeChanged != null)
            {
                // For a non-client the field stays Empty, so GetOleFrameRect falls back to the
                // impl width.
                if (IsOleClient == true)
                    PreviousOleClientNewSize = e.NewSize;
                SizeChanged(sender, e);
                // Reset right after the call, so a later GetOleFrameRect does not see a stale
                // size.
                PreviousOleClientNewSize = Size.Empty;
            }
        }

        private void impl_LocationChanged(object sender, EventArgs e)
        {
            SavePosition();
            if (LocationChanged != null) LocationChanged(sender, e);
        }

        private void impl_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (PreviewMouseMove != null) PreviewMouseMove(sender, e);
        }

        private void impl_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (PreviewMouseDown != null) PreviewMouseDown(sender, e);
        }

        private void impl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (MouseDown != null) MouseDown(sender, e);
        }

        private void impl_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (MouseWheel != null) MouseWheel(sender, e);
        }

        /// <summary>
        /// Modeless dialogs and the serializable workspace layout are saved before subscribers get
        /// the chance to cancel. IsClosing is set first, which stops the frame's own update passes.
        /// </summary>
        private void impl_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Runs on every close attempt, including one that a Closing subscriber then cancels.
            this.Engine.DlgManager.SaveModaless();
            if (WorkspaceManager != null) WorkspaceManager.SaveSerializableWorkspaceInfo();
            // UpdateUsingPriority's queued pass checks this flag and stops at it.
            IsClosing = true;

            if (Closing != null)
                Closing(this, e);
        }

        /// <summary>
        /// The frame is removed from CompatManager before Closed subscribers run.
        /// </summary>
        private void impl_Closed(object sender, EventArgs e)
        {

            this.Engine.CompatManager.RemoveFrame(this);
            if (Closed != null) Closed(this, e);
        }

        private void impl_Drop(object sender, DragEventArgs e)
        {
            if (Drop != null) Drop(sender, e);
        }

        /// <summary>
        /// Tooltips for this frame are closed first, and then DocumentClosing is raised with the
        /// frame as sender.
        /// </summary>
        private void impl_DocumentClosing(object sender, RoutedEventArgs e)
        {
            this.Engine.CompatManager.CloseAllToolTip(this);
            if (DocumentClosing != null) DocumentClosing(this, e);
        }

        /// <summary>
        /// Minimizing deactivates workspaces and floating popups. Every other state activates them,
        /// though ActivatePopupView skips that while the launcher is shown.
        /// </summary>
        private void impl_StateChanged(object sender, EventArgs e)
        {
            if (WindowState == WindowState.Minimized)
            {
                DeactivatePopupView();
            }
            else
            {
                ActivatePopupView();
            }
            if (this.StateChanged != null)
            {
                this.StateChanged(this, e);
            }
        }

        /// <summary>
        /// Passes the impl's notification on with the frame as sender and empty args.
        /// </summary>
        private void impl_NotifyClose(object sender, EventArgs e)
        {
            this.NotifyClose(this, EventArgs.Empty);
        }

        private void impl_FramePostProcessInput(object sender, InputEventArgs e)
        {
            if (FramePostProcessInput != null)
                FramePostProcessInput(sender, e);
        }

        /// <summary>
        /// Every message of the frame's window procedure goes on to WindowMessageProc subscribers
        /// (014's frame hooks its own messages there) with the frame as sender; their Result is what
        /// FrameWindowImpl returns. A WM_CLOSE additionally raises WindowMessageClose.
        /// </summary>
        private void impl_WindowMessageProc(object sender, WindowMessageEventArgs e)
        {
            const int WM_CLOSE = 0x0010;

            if (WindowMessageProc != null)
                WindowMessageProc(this, e);

            if (e.Msg == WM_CLOSE && WindowMessageClose != null)
                WindowMessageClose(this, EventArgs.Empty);
        }

        /// <summary>
        /// With no subscriber, Result is set to false. Otherwise the subscriber decides Result.
        /// </summary>
        private void impl_PostProcessInputWnd(object sender, PostProcessInpuArgs e)
        {

            if (PostProcessInputWnd != null)
                PostProcessInputWnd(sender, e);
            else
                e.Result = false;
        }
        /// <summary>
        /// Entering full screen moves the main parts into the frame popup, shows the full-screen
        /// title bar, remembers the window state and maximizes. Leaving reverses this. The status
        /// bar stays attached because excludeStatusBarPanel is passed as true.
        /// </summary>
        private void impl_IsFullScreenChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Runs before the state change, so the parts are already re-parented when the window
            // maximizes.
            ArrangeMainParts(IsFullScreen, true);
            if (IsFullScreen == true)
            {
                if (fullScreenTitleBar.GetNativeImpl() != null)
                    fullScreenTitleBar.GetNativeImpl().Visibility = System.Windows.Visibility.Visible;

                // OldWindowState is what the leaving branch checks.
                GetImpl().OldWindowState = GetImpl().WindowState;
                GetImpl().WindowState = System.Windows.WindowState.Maximized;
            }
            else
            {
                // Reading FramePopup here creates it if it was never created.
                FramePopup.IsOpen = false;

                if (fullScreenTitleBar.GetNativeImpl() != null)
                    fullScreenTitleBar.GetNativeImpl().Visibility = System.Windows.Visibility.Collapsed;

                // Only a frame that was Normal before full screen returns to Normal. One that was
                // Maximized stays maximized.
                if (GetImpl().OldWindowState == System.Windows.WindowState.Normal)
                    GetImpl().WindowState = System.Windows.WindowState.Normal;
            }
        }

        /// <summary>
        /// When the frame popup closes, the toolbox panel goes back to the frame through
        /// ToolBoxPopupClosed.
        /// </summary>
        private void FramePopup_Closed(object sender, EventArgs e)
        {
            ToolBoxPopupClosed();
        }

        /// <summary>
        /// NewValue true means the launcher became visible. Popups are then deactivated and the
        /// frame popup closed. When the launcher hides, they are activated again.
        /// </summary>
        private void impl_LauncherVisibilityChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The event value is unboxed as bool, so the impl must raise it with a boolean
            // NewValue.
            if ((bool)e.NewValue)
            {
                DeactivatePopupView();
                GetImpl().CloseFramePopup();
            }
            else
                ActivatePopupView();

            if (LauncherVisibilityChanged != null)
                LauncherVisibilityChanged(this, e);
        }

        /// <summary>
        /// Marks the routed event handled only when a subscriber exists and the args are not null.
        /// FocusEditingView raises the same event with null args.
        /// </summary>
        private void impl_FocusedOnEditingView(object sender, System.Windows.RoutedEventArgs e)
        {
            if (FocusedOnEditingView != null)
            {
                FocusedOnEditingView(this, e);
                if (e != null) e.Handled = true;
            }
        }

        /// <summary>
        /// Opening any context menu on the frame first activates the frame window.
        /// </summary>
        private void impl_ContextMenuOpening(object sender, System.Windows.Controls.ContextMenuEventArgs e)
        {
            Activate();
        }

        private void menuBar_SearchTextChanged(object sender, ItemEventArgs<String> e)
        {
            if (SearchTextChanged != null) SearchTextChanged(sender, e);
        }

        /// <summary>
        /// CurrentToolBox changes only when the sender is a ToolBox, but ToolBoxChanged is passed
        /// on for every sender.
        /// </summary>
        private void toolBoxPanel_ToolBoxChanged(object sender, EventArgs e)
        {
            // SelectMenuTab relies on CurrentToolBox to decide whether a tab change needs a new
            // toolbox.
            if (sender is ToolBox)
                CurrentToolBox = sender as ToolBox;
            if (ToolBoxChanged != null) ToolBoxChanged(sender, e);
        }

        /// <summary>
        /// Ctrl+Shift+wheel over the menu bar or toolbox panel steps the selected menu tab. Wheel
        /// up moves toward index 0 and wheel down toward the end, skipping hidden or disabled tabs
        /// without wrapping around. For example, with tabs [A, B hidden, C] and C selected, wheel
        /// up selects A.
        /// </summary>
        private void toolBoxArea_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Either Ctrl key and either Shift key count. With any other modifier state the wheel
            // event is left alone.
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    var mainMenuItem = this.MenuBar.MenuItems.Find(i => i.Id == this.MenuBar.SelectedMenuId);

                    if (mainMenuItem == null)
                    {
                        return;
                    }

                    var index = this.MenuBar.MenuItems.IndexOf(mainMenuItem);

                    if (index < 0)
                    {
                        return;
                    }

                    // A Delta of 0 matches neither branch and does nothing.
                    if (e.Delta > 0)
                    {
                        while (0 < index)
                        {
                            index--;

                            // The event is marked handled only when a tab was actually switched,
                            // so at the first or last tab the wheel still reaches the panel.
                            if (this.MenuBar.MenuItems[index].Visibility == AttrType.Visibility.Visible && this.MenuBar.MenuItems[index].IsEnabled)
                            {
                                this.SelectMenuTab(this.MenuBar.MenuItems[index].Id, false, false);
                                e.Handled = true;
                                return;
                            }
                        }
                    }
                    else if (e.Delta < 0)
                    {
                        // Stops at the last index, so there is no wrap-around to the first tab.
                        while (index < this.MenuBar.MenuItems.Count - 1)
                        {
                            index++;

                            if (this.MenuBar.MenuItems[index].Visibility == AttrType.Visibility.Visible && this.MenuBar.MenuItems[index].IsEnabled)
                            {
                                this.SelectMenuTab(this.MenuBar.MenuItems[index].Id, false, false);
                                e.Handled = true;
                                return;
                            }
                        }
                    }
                }
            }
        }

        //Launcher
        public void CreateLauncher(Launcher newLauncher)
        {
            // The launcher's show, close and is-shown delegates call back into the impl. Show also
            // raises LauncherOpened, and close raises LauncherClosed and then updates the layout.
            launcher = newLauncher;
            launcher.OwnerFrameRef = this;
            // Show raises LauncherOpened after the impl has shown the launcher.
            launcher.DelegateShow = () => { GetImpl().ShowLauncher(); OpenedLauncher(); };
            // Close raises LauncherClosed and then forces a layout pass on the impl.
            launcher.DelegateClose = () => { GetImpl().CloseLauncher(); ClosedLauncher(); this.UpdateLayout(); };
            launcher.DelegateIsShow = () => { return GetImpl().IsShowLauncher(); };
            GetImpl().Launcher = launcher.GetNativeImpl();
        }

        private void OpenedLauncher()
        {
            if (LauncherOpened != null)
                LauncherOpened(this, null);
        }

        private void ClosedLauncher()
        {
            if (LauncherClosed != null)
                LauncherClosed(this, null);
        }

        /// <summary>
        /// The POINT coordinates go into the WPF point unchanged before the hit test against the
        /// document space.
        /// </summary>
        public bool HitTestDocumentSpace(POINT point)
        {
            System.Windows.Point spoint = new System.Windows.Point(point.x, point.y);
            return Widget.HitTest(documentSpace.GetNativeImpl(), spoint);
        }

        public void SetWorkspaceManager(WorkspaceManager workspaceManager)
        {
            GetImpl().SetWorkspaceManager(workspaceManager);
        }
        /// <summary>
        /// Does nothing while the impl is already closing. Otherwise it shows and activates the
        /// window, and automated sessions are then forced to the normal window state.
        /// </summary>
        public void Show()
        {
            // Showing a window that is already closing is skipped rather than attempted.
            if (GetImpl().IsClosing == true)
            {
                return;
            }
            // The ProfileUtil calls only mark timing points around the impl's show.
            ProfileUtil.Current("프레임 출력 호출 직전");
            ProfileUtil.Begin("FrameWindow::Show - impl.show");
			GetImpl().Show();
            ProfileUtil.End("FrameWindow::Show - impl.show");
            Activate();
            ProfileUtil.Current("프레임 Activated!");
            // For an automated frame, Normalize runs after the show and overrides any maximized
            // default.
            if (IsAutomated == true)
            {
                Normalize();
            }
        }

        public void Hide()
        {
            GetImpl().Hide();
        }

        public bool IsVisible()
        {
            return GetImpl().IsVisible;
        }

        public void ShowDialog()
        {
            if (GetImpl().IsClosing == true)
            {
                return;
            }
            GetImpl().ShowDialog();
        }

        /// <summary>
        /// An OLE in-place server ignores close requests until SetReadyClose(true). Any other frame
        /// closes at once.
        /// </summary>
        public void Close()
        {
            // Alt+F4 in ProcessMnemonicForKeyDown calls the impl's Close directly, so this check
            // does not apply there.
            if (IsOleInPlaceServer == true && GetImpl().isReadyClose == false)
                return;
            GetImpl().Close();
        }

        /// <summary>
        /// Raises TestClosing with the caller's args and closes nothing. The caller reads e.Cancel
        /// afterwards to learn whether any subscriber objected.
        /// </summary>
        public void CloseTest(System.ComponentModel.CancelEventArgs e)
        {
            if (TestClosing != null)
                TestClosing(this, e);
        }

        public void Minimize()
        {
            GetImpl().Minimize();
        }

        public void Normalize()
        {
            GetImpl().Normalize();
        }

        public void RestoreState()
        {
            GetImpl().RestoreState();
        }

        public void Maximize()
        {
            GetImpl().Maximize();
        }

        public void ToggleWindowState()
        {
            GetImpl().ToggleWindowState();
        }

        /// <summary>
        /// Flips the frame's flow direction and passes the setting on to the workspaces.
        /// </summary>
        public void UseRtlLayout(bool use)
        {
            GetImpl().FlowDirection = use ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;

            if (WorkspaceManager != null)
            {
                WorkspaceManager.UseRtlLayout(use);
            }
        }

        public void ToggleToolArea()
        {
            GetImpl().ToggleToolPanel();
        }

        public bool ToolAreaExpanded
        {
            get { return GetImpl().ToolPanelIsExpanded; }
        }

        public System.Windows.WindowState GetWindowState()
        {
            return GetImpl().WindowState;
        }

        /// <summary>
        /// AlreadyActivated fires only when the window is already active. Activation is still
        /// attempted, and its result is returned.
        /// </summary>
        public bool Activate()
        {
            // AlreadyActivated is raised with null args before the activation attempt.
            if (GetImpl().IsActive && AlreadyActivated != null) AlreadyActivated(this, null);
            return WindowUtil.TryActivate(GetImpl());
        }

        /// <summary>
        /// 최소화 되어 있으면 이전 상태로 변경 후 Activate
        /// </summary>
        /// <returns></returns>
        public bool ActivateFrame()
        {
            // A minimized frame is first restored, to the state saved under "Frame" when there is
            // one.
            if (WindowState == System.Windows.WindowState.Minimized)
            {
                // RecentManager holds the last saved state under the same "Frame" key that
                // SavePosition and LoadPosition use.
                var state = this.Engine.RecentManager.GetFrameState("Frame");
                if (!state.HasValue)
                {
                    // With no saved state, a frame that has a maximize button is maximized, and
                    // one without it becomes Normal.
                    if (IsMaximizeButton)
                    {
                        state = System.Windows.WindowState.Maximized;
                    }
                    else
                    {
                        state = System.Windows.WindowState.Normal;
                    }
                }

                this.WindowState = state.Value;
            }

            return this.Activate();
        }


        /// <summary>
        /// Does nothing while the launcher is shown, so workspaces and floating popups do not come
        /// up over it.
        /// </summary>
        public void ActivatePopupView()
        {
            if (!GetImpl().IsShowLauncher())
            {
                WorkspaceManager.Activated();
                this.Engine.FloatingPopupManager.Activated();
            }
        }

        /// <summary>
        /// Deactivates unconditionally, whether or not the launcher is shown.
        /// </summary>
        public void DeactivatePopupView()
        {
            WorkspaceManager.Deactivated();
            this.Engine.FloatingPopupManager.Deactivated();
        }

        /// <summary>
        /// Uses the document space's actual rendered size. It returns Size.Empty once the document
        /// space is gone.
        /// </summary>
        public Size GetDocumentSpaceSize()
        {
            if (documentSpace == null) return Size.Empty;
            return new Size(documentSpace.GetNativeImpl().ActualWidth,
                documentSpace.GetNativeImpl().ActualHeight);
        }

        /// <summary>
        /// A fixed prefix followed by the frame Id.
        /// </summary>
        public String GetDocumentPath()
        {
            return "빈문서 " + Id.ToString();
        }

        /// <summary>
        /// Passes ensureHandle on to the impl, which by default makes sure a handle exists.
        /// </summary>
        public IntPtr GetWindowHandle(bool ensureHandle = true)
        {
            return GetImpl().GetHandle(ensureHandle);
        }

        /// <summary>
        /// The list is created on first add. The same toolbar is not checked for and can be added
        /// twice.
        /// </summary>
        public void AddFloatingToolBar(FloatingToolBar floatingToolBar)
        {
            if (floatingToolBars == null) floatingToolBars = new List<FloatingToolBar>();
            floatingToolBars.Add(floatingToolBar);
        }
        public void OccurUpdateMenuTabEvent()
        {
            if (UpdateMenuTabRequested != null)
                UpdateMenuTabRequested(this, EventArgs.Empty);
        }

        /// <summary>
        /// Returns null, not an empty list, when there are no toolbars, and leaves out toolbars
        /// with no native element.
        /// </summary>
        public System.Collections.Generic.List<FrameworkElement> GetFloatingToolBars()
        {
            if (floatingToolBars == null || floatingToolBars.Count < 1)
            {
                return null;
            }
            List<FrameworkElement> elements = new List<FrameworkElement>();
            foreach (FloatingToolBar tbar in floatingToolBars)
            {
                FrameworkElement element = tbar.GetNativeImpl();
                if (element != null) elements.Add(element);
            }
            return elements;
        }
        /// <summary>
        /// Disposes every floating toolbar and drops the list, so the next AddFloatingToolBar
        /// starts a new one.
        /// </summary>
        public void ClearFloatingToolBars()
        {
            if (floatingToolBars != null)
            {
                foreach (FloatingToolBar tbar in floatingToolBars)
                {
                    tbar.Dispose();
                }
                floatingToolBars.Clear();
                floatingToolBars = null;
            }
        }

        public void SetProgress(string msg, double val)
        {
        }

        /// <summary>
        /// Selects a menu tab and shows its toolbox. It returns the shown toolbox, or
        /// CurrentToolBox when the tab is already selected and isForced is false, or null. isAuto
        /// marks a selection not made by the user, which leaves LastMenuTabId unchanged.
        /// </summary>
        public ToolBox SelectMenuTab(string menuId, bool isAuto = false, bool isForced = false)
        {
            if (this.MenuBar == null)
                return null;

            // A tab that is not selectable (disabled, hidden or without a toolbox id) is replaced
            // by the first selectable tab, and the selection is then treated as automatic.
            if (this.IsEnableSelectMenuItem(menuId) == false)
            {
                menuId = this.GetFirstEnableMenuTabId();
                if (menuId == null)
                    return null;

                isAuto = true;
            }

            // The menu bar highlight is updated before the same-tab check, so it is refreshed even
            // when the method returns early.
            MainMenuItem item = menuBar.SelectMenuItem(menuId);
            // Re-selecting the current tab without isForced returns the current toolbox and raises
            // no event.
            if (!isForced && menuId == SelectedMenuTabId) return CurrentToolBox;

            // A new toolbox is shown only when none is current or the tab's toolbox id differs
            // from the current one.
            if (CurrentToolBox == null || (item != null && !string.IsNullOrEmpty(item.ToolBoxId) && item.ToolBoxId != CurrentToolBox.Id))
            {
                ToolBox toolBox = toolBoxPanel.Show(item.ToolBoxId);
                if (toolBox != null)
                {
                    SelectedMenuTabId = menuId;
                    // Only a user selection is recorded as the last tab.
                    if (isAuto == false)
                        LastMenuTabId = menuId;
                    if (MenuTabChanged != null) MenuTabChanged(item, null);
                    return toolBox;
                }
            }

            // Reached when the current toolbox already matches or showing failed. It selects the
            // first selectable tab whose toolbox shows, and it does not update LastMenuTabId.
            foreach (var child in menuBar.Children)
            {
                if (child == null || !(child is MainMenuItem) || this.IsEnableSelectMenuItem(child as MainMenuItem) == false)
                    continue;

                item = child as MainMenuItem;
                if (item == null || string.IsNullOrEmpty(item.ToolBoxId))
                    continue;

                ToolBox toolBox = toolBoxPanel.Show(item.ToolBoxId);
                if (toolBox != null)
                {
                    SelectedMenuTabId = item.Id;
                    if (MenuTabChanged != null) MenuTabChanged(item, null);
                    return toolBox;
                }
            }

            return null;
        }

        public void MenuTabDown()
        {
        }

        public void MenuTabDoubleClick()
        {
            GetImpl().ToggleToolPanel();
        }

        /// <summary>
        /// Runs when the frame popup closes. If the menu bar's toolbox popup holds a toolbox panel,
        /// it is emptied, and the frame's toolbox panel is collapsed and handed back to the frame
        /// popup in full screen or to the frame otherwise.
        /// </summary>
        public void ToolBoxPopupClosed()
        {
            // Every link in the chain is checked, because the popup and its panel exist only after
            // the menu bar has used them.
            if (toolBoxPanel != null && CurrentMenuBar != null && CurrentMenuBar.ToolBoxPopup != null && CurrentMenuBar.ToolBoxPopup.ToolBoxPanel != null)
            {
                CurrentMenuBar.ToolBoxPopup.SetPanel(null);
                toolBoxPanel.GetNativeImpl().Visibility = System.Windows.Visibility.Collapsed;
                // FramePopup is read only when in full screen, since reading it creates the popup.
                if (IsFullScreen && FramePopup != null)
                    FramePopup.ToolBoxPanel = toolBoxPanel.GetNativeImpl();
                else
                    GetImpl().ToolBoxPanel = toolBoxPanel.GetNativeImpl();
            }
        }

        /// <summary>
        /// Selects the first selectable tab with the exact style. Failing that, it tries the
        /// related object style: Object becomes ObjectLeft, and ObjectLeft or ObjectRight become
        /// Object. As a last resort it takes the first selectable tab. For example, asking for
        /// ObjectRight with no such tab tries Object next.
        /// </summary>
        public void SelectMenuTab(MainMenuItemStyle itemStyle, bool isAuto)
        {
            if (this.MenuBar == null)
                return;

            foreach (var child in menuBar.Children)
            {
                if (child == null || !(child is MainMenuItem) || this.IsEnableSelectMenuItem(child as MainMenuItem) == false)
                    continue;

                var item = child as MainMenuItem;
                if (item.ItemStyle == itemStyle)
                {
                    this.SelectMenuTab(item.Id, isAuto, false);
                    return;
                }
            }

            // Only the object styles have a fallback, and any other style goes straight to the
            // first selectable tab.
            if (itemStyle == MainMenuItemStyle.Object) itemStyle = MainMenuItemStyle.ObjectLeft;
            else if (itemStyle == MainMenuItemStyle.ObjectLeft || itemStyle == MainMenuItemStyle.ObjectRight) itemStyle = MainMenuItemStyle.Object;

            foreach (var child in menuBar.Children)
            {
                if (child == null || !(child is MainMenuItem) || this.IsEnableSelectMenuItem(child as MainMenuItem) == false)
                    continue;

                var item = child as MainMenuItem;
                if (item.ItemStyle == itemStyle)
                {
                    this.SelectMenuTab(item.Id, isAuto, false);
                    return;
                }
            }

            // If no tab is selectable, the id is null. SelectMenuTab then finds the null id not
            // selectable and returns null.
            this.SelectMenuTab(this.GetFirstEnableMenuTabId(), isAuto, false);
        }

        /// <summary>
        /// Returns the id of the first child that is a selectable MainMenuItem, or null when the
        /// menu bar is missing, empty or has none.
        /// </summary>
        public String GetFirstEnableMenuTabId()
        {
            if (this.MenuBar != null && this.MenuBar.Children != null)
            {
                foreach (var child in menuBar.Children)
                {
                    if (child == null || !(child is MainMenuItem) || this.IsEnableSelectMenuItem(child as MainMenuItem) == false)
                        continue;

                    return child.Id;
                }
            }

            return null;
        }

        public bool IsEnableSelectMenuItem(String menuId)
        {
            if (this.MenuBar == null)
                return false;

            MainMenuItem item = this.FindMenuItem(menuId);
            if (item == null)
                return false;

            return this.IsEnableSelectMenuItem(item);
        }

        /// <summary>
        /// A tab is selectable only when it is enabled, visible and has a toolbox id. A tab that
        /// only runs a command therefore cannot be selected.
        /// </summary>
        public bool IsEnableSelectMenuItem(MainMenuItem target)
        {
            if (target.IsEnabled == true && target.Visibility == AttrType.Visibility.Visible && string.IsNullOrEmpty(target.ToolBoxId) == false)
                return true;

            return false;
        }

        /// <summary>
        /// Selects the first selectable tab as an automatic selection, so LastMenuTabId keeps the
        /// user's last choice.
        /// </summary>
        public void SelectFirstToolBoxTab()
        {
            if (this.MenuBar == null)
                return;

            foreach (var child in menuBar.Children)
            {
                if (child == null || !(child is MainMenuItem) || this.IsEnableSelectMenuItem(child as MainMenuItem) == false)
                    continue;

                // isAuto is true here, and the loop stops after the first selectable tab.
                this.SelectMenuTab(child.Id, true, false);
                return;
            }
        }

        public void ShowToolBoxTab(String id)
        {
            if (toolBoxPanel != null)
                toolBoxPanel.Show(id);
        }

        public void EnableMainMenuItem(String key, bool isEnabled)
        {
            if (this.MenuBar == null)
                return;

            this.MenuBar.EnableMainMenuItem(key, isEnabled);
        }

        /// <summary>
        /// True as soon as one id names a tab with Object, ObjectLeft or ObjectRight style. Unknown
        /// ids count as non-object.
        /// </summary>
        public bool ContainsObjectMainMenuItem(System.Collections.Generic.List<string> list)
        {
            foreach (var id in list)
            {
                if (IsObjectMainMenuItem(id))
                    return true;
            }
            return false;
        }

        private bool IsObjectMainMenuItem(String key)
        {
            MainMenuItem item = this.FindMenuItem(key);
            if (item != null)
            {
                if (item.ItemStyle == MainMenuItemStyle.Object || item.ItemStyle == MainMenuItemStyle.ObjectLeft || item.ItemStyle == MainMenuItemStyle.ObjectRight)
                    return true;
            }

            return false;
        }

        public MainMenuItem FindMenuItem(string key)
        {
            if (this.MenuBar == null)
                return null;

            return this.MenuBar.FindMenuItem(key);
        }

        public void ShowMenuTabs(String[] menuIds, bool forceCollapse = false)
        {
            if (menuIds == null || menuIds.Length == 0)
                return;

            if (this.MenuBar == null)
                return;

            this.MenuBar.ShowMenuItems(menuIds, forceCollapse);
        }

        public void ShowUserMenuTabs(bool isShow)
        {
            if (this.MenuBar == null)
                return;

            this.MenuBar.ShowUserMenuItems(isShow);
        }

        public void HideMenuTabsExcludeNormal()
        {
            if (this.MenuBar == null)
                return;

            this.MenuBar.HideMenuItemsExcludeNormal();
        }

        /// <summary>
        /// Flips the toolbar's VisibilityStatus and returns the new state: true means it is now
        /// visible.
        /// </summary>
        public bool ToggleToolBar(String id)
        {
            ToolBar t = toolBarPanel.getToolBar(id);
            bool isVisible = t.VisibilityStatus == AttrType.Visibility.Visible ? true : false;
            if (isVisible)
                t.VisibilityStatus = AttrType.Visibility.Collapsed;
            else
                t.VisibilityStatus = AttrType.Visibility.Visible;
            return !isVisible;
        }

        public void ShowToolBar(bool isShow)
        {
            if (this.ToolBarPanel == null)
                return;
            ShowToolBarPanel(isShow);
        }

        /// <summary>
        /// Showing while the frame is shorter than 250 keeps the panel collapsed but flags it as
        /// auto-collapsed, so impl_SizeChanged shows it once the frame is tall enough. Hiding
        /// clears the flag, so growing the frame does not show it again.
        /// </summary>
        public void ShowToolBarPanel(bool isShow)
        {
            if (isShow == true)
            {
                // The same threshold as impl_SizeChanged, measured on the impl's actual height.
                if (GetImpl().ActualHeight < 250)
                {
                    isAutoCollapseToolBarPanel = true;
                    ToolBarPanel.Visibility = AttrType.Visibility.Collapsed;
                }
                else
                {
                    isAutoCollapseToolBarPanel = false;
                    ToolBarPanel.Visibility = AttrType.Visibility.Visible;
                }
            }
            else
            {
                // An explicit hide is not auto-collapsed, so the flag is cleared.
                isAutoCollapseToolBarPanel = false;
                ToolBarPanel.Visibility = AttrType.Visibility.Collapsed;
            }
        }

        public void ShowStatusBar(bool isShow)
        {
            if (this.StatusBarPanel == null)
                return;

            if (isShow)
            {
                this.StatusBarPanel.Visibility = AttrType.Visibility.Visible;
            }
            else
            {
                this.StatusBarPanel.Visibility = AttrType.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// When there is no status bar panel, the enum's default value is returned.
        /// </summary>
        public AttrType.Visibility GetStatusBarVisibility()
        {
            if (statusBarPanel != null)
            {
                return statusBarPanel.Visibility;
            }
            return default(AttrType.Visibility);
        }

        public void ChangeStatusBar(string id)
        {
            this.StatusBarPanel.CurrentStatusBarId = id;
        }

        /// <summary>
        /// Refreshes both title bars at once with every bit set, without going through the update
        /// queue and its gates.
        /// </summary>
        public void UpdateTitleBar()
        {

            if (TitleBar != null)
            {
                TitleBar.Update(-1);
            }
            if (FullScreenTitleBar != null)
            {
                FullScreenTitleBar.Update(-1);
            }
        }

        public void UpdateStatusBarPanel()
        {
            if (this.StatusBarPanel != null)
            {
                this.StatusBarPanel.Update(-1);
            }
        }

        public void ShowToast(string message, bool hasClose = false, Action action = null)
        {
            ShowToastUsingRect(Rect.Empty, message, hasClose, action);
        }

        /// <summary>
        /// Does nothing when toasts are disabled site-wide or the frame is an OLE in-place server.
        /// With hasClose, the message and its action become the impl's persistent notification.
        /// Otherwise a transient toast, created once and reused, is shown over the document space.
        /// </summary>
        public void ShowToastUsingRect(Rect workingRect, string message, bool hasClose = false, Action action = null)
        {
            // The site-wide setting is checked before anything else.
            if (this.Engine.FrameSite.IsShowToastTip == false) return;

            if (GetImpl() != null && IsOleInPlaceServer) return;

            // The closable path goes through the impl's notification and never creates a Toast.
            if (hasClose == true)
            {
                GetImpl().NotificationAction = action;
                GetImpl().NotificationMessage = message;
            }
            else
            {
                // The toast is created on first use and reused afterwards. Dispose releases it.
                if (toast == null) toast = new Toast(this.Engine);
                toast.ShowUsingRect(documentSpace.GetNativeImpl(), message, workingRect);
            }
        }

        /// <summary>
        /// In full screen, the impl detaches its main parts and the frame popup takes the title
        /// bar, menu bar, toolbox and toolbar. Otherwise the popup releases them and the impl
        /// attaches them again. Both title bars are refreshed afterwards.
        /// </summary>
        public void ArrangeMainParts(bool isFullScreen, bool excludeStatusBarPanel)
        {
            if (isFullScreen == true)
            {
                // excludeStatusBarPanel is passed on to the impl when it detaches the parts.
                GetImpl().DetachMainParts(excludeStatusBarPanel);
                FramePopup.AttachParts(titleBar.GetNativeImpl(), menuBar.GetNativeImpl(), toolBoxPanel.GetNativeImpl(), toolBarPanel.GetNativeImpl());
            }
            else
            {
                FramePopup.DetachParts();
                GetImpl().AttachMainParts();
            }
            UpdateTitleBar();
        }

        /// <summary>
        /// Returns the first HwndHost found under the frame's native element.
        /// </summary>
        public HwndHost GetMainView()
        {
            return Util.FindChild<HwndHost>(GetNativeImpl());
        }

        Cursor oldCursor = null;
        IInputElement oldCaptured = null;
        /// <summary>
        /// Saves the current cursor and mouse capture, then captures the mouse on the frame and
        /// shows the wait cursor. RestoreCursor puts back the saved values. The status-bar progress
        /// calls the two as a pair.
        /// </summary>
        public void WaitCursor()
        {
            oldCursor = GetImpl().Cursor;
            oldCaptured = Mouse.Captured;
            // Capturing the mouse on the frame makes the wait cursor show wherever the pointer is
            // over it.
            Mouse.Capture(GetImpl());
            GetImpl().Cursor = Cursors.Wait;
        }

        /// <summary>
        /// Gives the capture back to the saved element and clears the saved values.
        /// </summary>
        public void RestoreCursor()
        {
            GetImpl().Cursor = oldCursor;
            Mouse.Capture(oldCaptured, CaptureMode.None);
            oldCursor = null;
            oldCaptured = null;
        }

        /// <summary>
        /// Applies the font to the frame, its workspaces and floating toolbars, and to the shared
        /// floating popups only when this frame is the current one. The FontFamily setter ignores
        /// null, but the value is still passed on to the others.
        /// </summary>
        public void SetFontFamily(System.Windows.Media.FontFamily fontFamily)
        {
            this.FontFamily = fontFamily;
            WorkspaceManager.SetFontFamily(fontFamily);

            if (floatingToolBars != null)
            {
                foreach (FloatingToolBar floating in floatingToolBars)
                {
                    floating.SetFontFamily(fontFamily);
                }
            }

            // Floating popups are shared, so only the current frame changes their font.
            if (this.Engine.FrameSite.CurrentFrame == this)
                this.Engine.FloatingPopupManager.SetFontFamily(fontFamily);
        }

        /// <summary>
        /// Called from impl_Loaded before the frame is marked loaded. It tags the document tab with
        /// the frame Id, fills AppTitle, selects the first tab, wires the search box, sets fold and
        /// context menus, and raises Loaded last with null args.
        /// </summary>
        public void OccurLoadedEvent()
        {
            // The view is either the document tab itself or contains one.
            if (View != null)
            {
                DocumentTabImpl doc = View is DocumentTabImpl ? View as DocumentTabImpl
                    : Util.FindChild<DocumentTabImpl>(View);
                if (doc != null) doc.OwnerFrameId = Id;
            }

            // The window title falls back to the title bar caption.
            if (String.IsNullOrEmpty(AppTitle)) AppTitle = Title;

            if (MenuBar != null)
            {
                SelectFirstToolBoxTab();
                // The search box is subscribed here rather than in the MenuBar setter, and
                // UnregisterEvent removes it.
                menuBar.SearchTextChanged += menuBar_SearchTextChanged;
                // The fold button is shown only when there is something to fold, which means a
                // toolbox or a toolbar exists.
                if ((ToolBoxPanel != null && ToolBoxPanel.IsExistToolBox() == true)
                    || (ToolBarPanel != null && ToolBarPanel.IsExistToolBar() == true))
                {
                    MenuBar.FoldVisibility = true;
                }
                else
                    MenuBar.FoldVisibility = false;
            }

            // Context menus are attached only when HasToolContextMenu is true. The constructor
            // sets it to true.
            if (HasToolContextMenu == true)
            {
                if (MenuBar != null) MenuBar.SetContextMenu();
                if (ToolBoxPanel != null) ToolBoxPanel.SetContextMenu();
                if (ToolBarPanel != null) ToolBarPanel.SetContextMenu();
            }

            // Loaded is raised with null args after all the setup above.
            if (Loaded != null) Loaded(this, null);
        }

        public IList<string> GetShortCutStrings(string commandName)
        {
            if (this.shortCutManager != null)
                return this.shortCutManager.GetShortCutStrings(commandName);

            return null;
        }

        public string GetFirstShortCutString(string commandName)
        {
            if (this.shortCutManager != null)
                return this.shortCutManager.GetFirstShortCutString(commandName);

            return null;
        }

        /// <summary>
        /// When the manager runs a shortcut (true), mnemonic mode ends and the current Alt press is
        /// cancelled, so a following Alt release does not enter it. False or null is passed back
        /// unchanged.
        /// </summary>
        public bool? ProcessShortCut(KeyEventArgs e, ShortCutMode targetMode = ShortCutMode.Default, bool useDefaultMode = true)
        {
            var value = shortCutManager.ProcessShortCut(this.Engine.FrameSite, e, targetMode, useDefaultMode);

            // Only a true result changes mnemonic state.
            if (value == true)
            {
                if (IsMnemonicMode) IsMnemonicMode = false;
                cancelMnemonic = true;
            }

            return value;
        }

        /// <summary>
        /// Same as the overload above, but for a raw window message. Subscribers may set the target
        /// mode for contextId. The key comes from wParam. A key already processed by the IME is
        /// mapped back from its scan code, and key-up messages return false.
        /// </summary>
        public bool? ProcessShortCut(System.Windows.Interop.MSG msg, int contextId = 0, bool useDefaultMode = true)
        {
            const uint MAPVK_VSC_TO_VK_EX = 3;
            const int WM_KEYUP = 0x0101;

            var targetMode = ShortCutMode.Default;
            // Without a subscriber the default mode is used.
            if (RequestTargetShortCutMode != null)
            {
                var arg = new RequestTargetShortCutModeArgs(contextId);
                RequestTargetShortCutMode(this, arg);
                targetMode = arg.TargetMode;
            }

            // The modifiers come from the current keyboard state, not from the message.
            var key = System.Windows.Input.KeyInterop.KeyFromVirtualKey(msg.wParam.ToInt32());
            var modifiers = Keyboard.Modifiers;

            // For an IME-processed key, the scan code in bits 16 to 23 of lParam is mapped to a
            // virtual key. For example, lParam 0x001C0001 gives scan code 0x1C.
            if (key == Key.ImeProcessed)
            {
                // Editing and navigation keys return null, so the shortcut manager never sees them
                // while the IME owns the key.
                key = System.Windows.Input.KeyInterop.KeyFromVirtualKey((int)Native.NativeMethods.MapVirtualKey((uint)((uint)msg.lParam.ToInt32() >> 16 & 0xff), MAPVK_VSC_TO_VK_EX));
                if (key == Key.Return || key == Key.Return || key == Key.Escape || key == Key.Back ||
                    key == Key.Insert || key == Key.Delete || key == Key.Home || key == Key.End ||
                    key == Key.Prior || key == Key.Next || key == Key.Left || key == Key.Right ||
                    key == Key.Down || key == Key.Up || key == Key.Tab)
                {
                    return null;
                }
            }

            // A key-up message ends the method here, after the IME check and before the shortcut
            // manager is called.
            if (msg.message == WM_KEYUP) return false;

            var value = shortCutManager.ProcessShortCut(this.Engine.FrameSite, modifiers, key, targetMode, useDefaultMode);

            if (value == true)
            {
                if (IsMnemonicMode) IsMnemonicMode = false;
                cancelMnemonic = true;
            }

            return value;
        }

        /// <summary>
        /// Only a key pressed without modifiers while mnemonic mode is on goes to the mnemonic
        /// manager, and the result says whether it was consumed.
        /// </summary>
        public bool ProcessMnemonic(KeyEventArgs e)
        {
            var modifiers = e.KeyboardDevice.Modifiers;
            var key = e.GetRealKey();

            return modifiers == ModifierKeys.None && IsMnemonicMode && mnemonicManager.ProcessMnemonicKey(key, null);
        }

        /// <summary>
        /// The preview stage only clears the remembered Alt source, so the KeyDown that follows
        /// decides whether to arm again.
        /// </summary>
        public void ProcessMnemonicForPreviewKeyDown(object sender, KeyEventArgs e)
        {
            keyDownSource = null;
        }

        /// <summary>
        /// KeyDown subscribers get the key first, unless a sub container is being navigated, a
        /// submenu is open or focus is in an edit control. If they handle it, mnemonic mode ends.
        /// The rest handles Alt arming, F10, Alt+F4, mnemonic keys and marking Ctrl as an access
        /// key.
        /// </summary>
        public void ProcessMnemonicForKeyDown(object sender, KeyEventArgs e)
        {
            // Skipping subscribers while a submenu or edit has focus keeps frame-level shortcuts
            // from taking keys meant for that element.
            if (KeyDown != null && mnemonicManager.IsNavigatingSubContainer == false && !IsSubmenuOpened() && !(e.OriginalSource is EditImplBase))
            {
                KeyDown(sender, e);

                if (mnemonicManager == null)
                    return;

                if (e.Handled == true)
                {
                    IsMnemonicMode = false;
                    return;
                }
            }

            var modifiers = e.KeyboardDevice.Modifiers;
            var key = e.GetRealKey();

            // A single non-repeated Alt press while mnemonic mode is off resets the cancel flag
            // and may arm mnemonic mode.
            if (modifiers == ModifierKeys.Alt && (key == Key.LeftAlt || key == Key.RightAlt) && IsMnemonicMode == false && e.IsRepeat == false)
            {
                cancelMnemonic = false;

                // With the launcher shown, or in full screen with the popup closed, nothing is
                // armed, so the release cannot match keyDownSource.
                if (GetImpl().IsShowLauncher() == true || (IsFullScreen == true && FramePopup.IsOpen == false))
                {
                }
                else if (MouseUtil.IsMouseButtonDown())
                {
                    // Alt pressed during a mouse drag or click is cancelled.
                    cancelMnemonic = true;
                }
                else
                {
                    // Armed: the release must come from the same element for mnemonic mode to
                    // start.
                    this.keyDownSource = e.OriginalSource;
                }
            }
            else if (modifiers == ModifierKeys.None && key == Key.F10)
            {
                // F10키의 기본 기능 구현: F10 키 입력 시 마지막에 사용했던 메뉴로 포커스가 이동하고 계속 키보드로 사용할 수 있음

                if (this.menuBar != null)
                {
                    // Plain F10 opens the menu that was opened last and consumes the key.
                    this.menuBar.OpenLastOpendMenu();
                    e.Handled = true;
                }
            }
            else if (modifiers == ModifierKeys.Alt && key == Key.F4)
            {
                // Alt+F4 calls the impl's Close directly and consumes the key.
                GetImpl().Close();
                e.Handled = true;
            }
            else if (IsMnemonicMode && e.IsRepeat == false)
            {
                // In mnemonic mode, each non-repeated key goes to the manager, and the key counts
                // as handled when the manager consumes it.
                e.Handled = this.mnemonicManager.ProcessMnemonicKey(key, e);
            }

            // A fresh Ctrl press marks a possible smart-tag access key. Any other key's
            // PreviewKeyDown clears the mark again.
            if (e.GetRealKey() == Key.LeftCtrl || e.GetRealKey() == Key.RightCtrl)
            {
                if (e.IsRepeat == false)
                    this.Engine.SmartTagManager.IsAccessKey = true;
            }
        }

        /// <summary>
        /// An Alt release while mnemonic mode is off enters it only if the press was not cancelled
        /// and came from the same element. Focus then goes to the editing view if a workspace has
        /// it, and then to the selected or first menu tab. A Ctrl release may open a smart-tag
        /// submenu.
        /// </summary>
        public void ProcessMnemonicForKeyUp(object sender, KeyEventArgs e)
        {
            if (e.GetRealKey() == Key.LeftAlt || e.GetRealKey() == Key.RightAlt)
            {
                if (IsMnemonicMode == false)
                {
                    // The source comparison rules out an Alt press in one element released in
                    // another. It also rules out one that PreviewKeyDown cleared because another
                    // key came in between.
                    if (cancelMnemonic == false && keyDownSource == e.OriginalSource)
                    {
                        this.IsMnemonicMode = true;

                        // Focus is moved to the editing view first, so the menu tab focused next
                        // is reached from the document, not from a workspace.
                        if (this.WorkspaceManager.IsFocusedWorkspace())
                        {
                            this.FocusEditingView();
                        }

                        // The tab focus is attempted only if mnemonic mode actually switched on
                        // and no sub container is being navigated.
                        if (MenuBar != null && IsMnemonicMode && mnemonicManager.IsNavigatingSubContainer == false)
                        {
                            if (MenuBar.FocusSelectedMenuTab() == false)
                                MenuBar.FocusFirstMenuTab();
                        }
                    }
                    else if (IsFullScreen == true && FramePopup.IsOpen == false)
                    {
                        // In full screen with the popup closed, the bare Alt release is swallowed.
                        e.Handled = true;
                    }

                    // The cancel flag is reset for the next press, and the return skips the Ctrl
                    // check.
                    cancelMnemonic = false;
                    return;
                }
            }

            // A Ctrl release asks SmartTagManager to open a submenu unless the modifiers report
            // exactly Control. The key is handled only when a submenu opened.
            if (e.GetRealKey() == Key.LeftCtrl || e.GetRealKey() == Key.RightCtrl)
            {
                if (e.KeyboardDevice.Modifiers != ModifierKeys.Control)
                {
                    if (this.Engine.SmartTagManager.OpenSubMenu(this))
                        e.Handled = true;
                }
            }
        }

        public void MoveFocusQuickSearchEdit()
        {
            if (MenuBar != null) MenuBar.MoveFocusQuickSearchEdit();
        }

        /// <summary>
        /// Searches only the title bar's frame menu panel, with descendants. The result is cast to
        /// View, and null is returned without a title bar or panel.
        /// </summary>
        public View FindFrameMenu(string id)
        {
            if (this.TitleBar != null)
            {
                Talretec.Controls.Panels.Panel frameMenu = this.TitleBar.GetFrameMenuPanel();
                if (frameMenu != null)
                {
                    ITalretecView item = frameMenu.Find(id, true);
                    return (View)item;
                }
            }

            return null;
        }

        public void SetWinKeyHook()
        {
            GetImpl().SetWinKeyHook();
        }

        /// <summary>
        /// The OLE in-place view window is created and shown once. Later calls return the handle of
        /// the same window until Dispose.
        /// </summary>
        public IntPtr GetInPlaceViewHandle()
        {
            if (oleInPlaceView == null)
            {
                oleInPlaceView = new OleInPlaceViewWindow();
                oleInPlaceView.Show();
            }

            return oleInPlaceView.GetWindowHandle();
        }

        /// <summary>
        /// A fixed minimum of 300 by 150 DIPs converted through CoordinateUtil.DipToPixel, with
        /// width passing true and height passing false.
        /// </summary>
        public Size GetInPlaceViewMinSize()
        {
            Size size = new Size();
            size.Width = CoordinateUtil.DipToPixel(300, true);
            size.Height = CoordinateUtil.DipToPixel(150, false);
            return size;
        }

        public void ActiveOleInPlaceOK(object sender, ItemEventArgs<bool> activeOK)
        {
            if (ActiveOleInPlaceChanged != null)
                ActiveOleInPlaceChanged(this, activeOK);
        }

        private bool setOleInPlace = false;
        /// <summary>
        /// Switches the impl into in-place mode unless SetOleInPlaceUIElement has already done so.
        /// Then it makes the frame, menu bar, toolbox panel and toolbar panel visible, and it
        /// always returns true.
        /// </summary>
        public bool InitializingOleInPlace(bool initializing)
        {
            // setOleInPlace is written only by SetOleInPlaceUIElement.
            if (setOleInPlace == false) impl.SetOleInPlace(initializing);
            if (Visibility == AttrType.Visibility.Hidden) Visibility = AttrType.Visibility.Visible;
            this.MenuBar.Visibility = AttrType.Visibility.Visible;
            this.ToolBoxPanel.Visibility = AttrType.Visibility.Visible;
            this.ToolBarPanel.Visibility = AttrType.Visibility.Visible;
            return true;
        }

        /// <summary>
        /// Adds up the actual heights in DIPs of the menu bar, the border under the toolbar, the
        /// toolbox, the toolbar and the two underlines. The sum is converted to pixels once and
        /// truncated to int. For example, 30 + 1 + 90 + 28 + 1 + 1 = 151 DIPs before conversion.
        /// </summary>
        public int GetOleInPlaceToolbarHeight()
        {
            double height = 0;
            if (this.MenuBar != null && this.MenuBar.Impl != null)
            {
                height += this.MenuBar.Impl.ActualHeight;
            }
            if (GetImpl().PartToolBarUnderBorder != null) height += GetImpl().PartToolBarUnderBorder.ActualHeight;
            if (this.ToolBoxPanel != null && this.ToolBoxPanel.Impl != null) height += this.ToolBoxPanel.Impl.ActualHeight;
            if (this.ToolBarPanel != null && this.ToolBarPanel.Impl != null) height += this.ToolBarPanel.Impl.ActualHeight;
            if (GetImpl().PartToolBarUnderline1 != null) height += GetImpl().PartToolBarUnderline1.ActualHeight;
            if (GetImpl().PartToolBarUnderline2 != null) height += GetImpl().PartToolBarUnderline2.ActualHeight;
            // A zero sum skips the conversion and returns 0.
            if (0 < height)
                height = CoordinateUtil.DipToPixel(height, false);
            return (int)height;
        }

        /// <summary>
        /// Records the in-place state, switches the impl's mode, collapses the title bar while set,
        /// and moves the document tab into the in-place view window. Clearing the state closes that
        /// window.
        /// </summary>
        public void SetOleInPlaceUIElement(bool set, FrameworkElement docTabImpl)
        {
            setOleInPlace = set;
            // The impl's mode is left alone only when an in-place server is clearing the state
            // while the in-place view still holds an element.
            if (!IsOleInPlaceServer || set == true || oleInPlaceView == null || oleInPlaceView.GetUIElement() == null)
                impl.SetOleInPlace(set);

            // The title bar is hidden while in place and shown otherwise, and it is only written
            // when it differs.
            AttrType.Visibility visibility = set ? AttrType.Visibility.Collapsed : AttrType.Visibility.Visible;
            if (TitleBar.Visibility != visibility)
                TitleBar.Visibility = visibility;

            if (oleInPlaceView != null)
            {
                oleInPlaceView.SetUIElement(docTabImpl);
                // Clearing closes the view window, but the field keeps its reference until
                // Dispose.
                if (set != true) oleInPlaceView.Close();
            }
        }

        public FrameworkElement GetOleInPlaceUIElement()
        {
            if (oleInPlaceView != null)
                return oleInPlaceView.GetUIElement();
            return null;
        }

        /// <summary>
        /// Returns a rectangle at the origin with the document space's height. Its width is the
        /// frame width in pixels, taken from the pending OLE client width during SizeChanged and
        /// otherwise from the impl, minus twice the summed system border widths. For example, a
        /// width of 1000 pixels with borders of 8 gives 984.
        /// </summary>
        public System.Windows.Rect GetOleFrameRect()
        {
            if (documentSpace == null) return Rect.Empty;
            System.Windows.Rect rect = CoordinateUtil.GetScreenRect(documentSpace.GetNativeImpl());
            // Offsetting by its own left and top moves the rectangle to 0,0, so only its size is
            // kept.
            rect.Offset(0 - rect.Left, 0 - rect.Top);

            // Resize-frame, fixed-frame and plain border widths are summed and then converted to
            // pixels as a horizontal measure.
            double borders = (SystemParameters.ResizeFrameVerticalBorderWidth
                + SystemParameters.FixedFrameVerticalBorderWidth
                + SystemParameters.BorderWidth);
            borders = CoordinateUtil.DipToPixel(borders, true);
            // An empty or zero-width pending size falls back to the impl's Width.
            if (PreviousOleClientNewSize.IsEmpty == true || PreviousOleClientNewSize.Width == 0)
            {
                rect.Width = GetImpl().Width;
            }
            else
            {
                rect.Width = PreviousOleClientNewSize.Width;
            }

            rect.Width = CoordinateUtil.DipToPixel(rect.Width, true);

            // The border sum is taken off both the left and the right side.
            rect.Width = rect.Width - (borders * 2);

            return rect;
        }

        /// <summary>
        /// Looks at the focused element only. For an edit inside a combo it is the combo's
        /// drop-down state, for a main menu item or button its submenu state, and a focused context
        /// menu always counts as open.
        /// </summary>
        public bool IsSubmenuOpened()
        {
            var focused = Keyboard.FocusedElement;
            if (focused == null) return false;

            // An edit that is not inside a combo counts as not open.
            if (focused is EditImplBase)
            {
                var combo = Util.FindParent<ComboImpl>(focused as EditImplBase);
                if (combo != null) return combo.IsDropDownOpen;
            }
            else if (focused is MainMenuItemImpl)
            {
                return (focused as MainMenuItemImpl).IsSubmenuOpen;

            }
            else if (focused is ButtonImpl)
            {
                return (focused as ButtonImpl).IsSubmenuOpen;
            }
            else if (focused is ContextMenuImpl)
            {
                return true;
            }

            return false;
        }

        //주의 Backgroung Thread에서 이 함수 호출 하지 말것 원한다면 Dispatcher를 사용해서 Main Thread로 보낼 것
        private void SetProgressInternal(double val, string msg)
        {
            // A value outside -1 to 100 ends the progress. A value inside it starts or updates the
            // bar, and -1 makes it indeterminate. For example, 50 updates the bar, 101 removes it
            // with 100 shown last, and -2 removes it with 0 shown last.
            if (val < -1 || 100 < val)
            {
                try
                {
                    RemoveStatusProgress(msg, val);
                }
                catch (InvalidOperationException e)
                {
                    Trace.WriteLine(e.Message);
                }
            }
            else
            {
                try
                {
                    SetStatusProgress(msg, val);
                }
                catch (InvalidOperationException e)
                {
                    Trace.WriteLine(e.Message);
                }
            }
        }

        public void EnableNativeViews(Boolean enable)
        {
            if (View != null)
            {
                INativeHostedView window = (INativeHostedView)Util.FindChildByType<INativeHostedView>(View);
                if (window != null)
                {
                    window.EnableNativeViews(enable);
                }
            }
        }

        /// <summary>
        /// Adds the view as the status bar's temporary view and hides it at once. The call is
        /// ignored when a temporary view is already attached or when the view or panel is missing.
        /// </summary>
        public void AttachStatusProgressBar(View view)
        {
            if (view == null) return;
            if (StatusBarPanel == null) return;
            if (StatusBarPanel.IsAttachTempView) return;
            StatusBarPanel.AddTempView(view);
            StatusBarPanel.HideTempView();
        }

        /// <summary>
        /// Acts only when a temporary view is attached and this frame's progress exists. The final
        /// value is 0 for a value below -1 and 100 otherwise, then the view is removed, the
        /// progress disposed and the wait cursor restored.
        /// </summary>
        private void RemoveStatusProgress(string msg, double val)
        {
            if (StatusBarPanel == null) return;

            if (StatusBarPanel.IsAttachTempView)
            {
                if (this.progress != null)
                {
                    progress.Text = msg;
                    // The last value written is 0 for a cancel-like value below -1 and 100 for one
                    // above 100.
                    progress.Cur = (val < -1) ? 0 : 100;
                    progress.IsIndeterminate = false;
                    this.StatusBarPanel.RemoveTempView();
                    progress.Dispose();
                    progress = null;
                    RestoreCursor();
                }
            }
        }

        /// <summary>
        /// The first call attaches a progress bar, created once, as the status bar's temporary view
        /// and starts the wait cursor. Later calls only update the text and value.
        /// </summary>
        private void SetStatusProgress(string msg, double val)
        {
            if (StatusBarPanel == null) return;

            // The wait cursor begins only when the bar is attached, which keeps it paired with the
            // single RestoreCursor in RemoveStatusProgress.
            if (!StatusBarPanel.IsAttachTempView)
            {
                if (progress == null)
                {
                    progress = Progress.Create(Engine);
                    progress.Height = -2;
                    progress.ContainerType = ContainerType.StatusBar;
                }
                // -1 makes the bar indeterminate. Any other value in range shows a determinate
                // bar.
                progress.IsIndeterminate = (val == -1) ? true : false;
                this.StatusBarPanel.AddTempView(progress);
                WaitCursor();
            }

            // 값의 변화가 없는 경우에도 정보를 갱신하는 경우에 최적화되어 있지 않아서 
            // 변화가 없는 연산의 경우에는 무시하도록 조치
            if (progress.Cur == val)
            {
                return;
            }

            progress.Text = msg;
            progress.Cur = val;
        }

        /// <summary>
        /// Handles the custom system-menu commands with paths split from the title. Copy path
        /// places dir\file on the clipboard, copy folder places the directory, and open folder
        /// starts Explorer with the file selected. Each command does nothing when the parts it
        /// needs are empty.
        /// </summary>
        private void OnCustomSystemMenuItemClicked(uint menuId)
        {
            switch (menuId)
            {
                case MenuIdCopyPath:
                    {
                        string dirPath = string.Empty;
                        string fileName = string.Empty;
                        SplitCaptionText(Title, ref dirPath, ref fileName);

                        if (string.IsNullOrEmpty(dirPath) == false && string.IsNullOrEmpty(fileName) == false)
                        {
                            // The clipboard is set to an empty data object first, so the text then
                            // replaces whatever it held before.
                            Clipboard.SetDataObject(string.Empty);
                            Clipboard.SetText(string.Format("{0}\\{1}", dirPath, fileName));
                        }
                        break;
                    }

                case MenuIdCopyFolderPath:
                    {
                        string dirPath = string.Empty;
                        string fileName = string.Empty;
                        SplitCaptionText(Title, ref dirPath, ref fileName);

                        if (string.IsNullOrEmpty(dirPath) == false)
                        {
                            Clipboard.SetDataObject(string.Empty);
                            Clipboard.SetText(dirPath);
                        }
                        break;
                    }

                case MenuIdOpenFolder:
                    {
                        string dirPath = string.Empty;
                        string fileName = string.Empty;
                        SplitCaptionText(Title, ref dirPath, ref fileName);

                        if (string.IsNullOrEmpty(dirPath) == false)
                        {
                            // Quotes are removed from both parts because the path is wrapped in
                            // quotes inside the /select argument.
                            System.Diagnostics.Process.Start("explorer", string.Format("/select,\"{0}\\{1}\"", dirPath.Replace("\"", string.Empty), fileName.Replace("\"", string.Empty)));
                        }

                        break;
                    }
            }
        }

        /// <summary>
        /// Removes the custom items from the current frame's system menu. When the title names an
        /// existing valid directory and strings are available, it inserts a separator and the three
        /// commands two positions before the end.
        /// </summary>
        private void UpdateSystemMenu()
        {
            string dirPath = string.Empty;
            string fileName = string.Empty;
            SplitCaptionText(Title, ref dirPath, ref fileName);

            // The menu handle belongs to the site's current frame, which is not necessarily this
            // one.
            IntPtr systemMenuHandle = NativeMethods.GetSystemMenu(this.Engine.FrameSite.CurrentFrame.GetWindowHandle(), false);

            // Removing first means repeated calls do not stack duplicate entries.
            DeleteAllCustomSystemMenu(systemMenuHandle);

            // Invalid path characters are checked before Directory.Exists, and a missing
            // StringManager skips the insert.
            if (dirPath.IndexOfAny(Path.GetInvalidPathChars()) == -1 &&
                Directory.Exists(dirPath) &&
                this.Engine.StringManager != null)
            {
                int count = NativeMethods.GetMenuItemCount(systemMenuHandle);

                if (count > 1)
                {
                    // With 7 items, insertion starts at position 5, so the new entries go to 5
                    // through 8 and the last two original items follow them.
                    int insertPosition = count - 2;

                    NativeMethods.InsertMenu(systemMenuHandle, insertPosition, MenuFlags.MF_BYPOSITION | MenuFlags.MF_SEPARATOR, (UIntPtr)MenuIdLine, string.Empty);
                    NativeMethods.InsertMenu(systemMenuHandle, insertPosition + 1, MenuFlags.MF_BYPOSITION, (UIntPtr)MenuIdCopyPath, this.Engine.StringManager.GetString("IDS_CAPTION_PATH_COPY_PATH", false));
                    NativeMethods.InsertMenu(systemMenuHandle, insertPosition + 2, MenuFlags.MF_BYPOSITION, (UIntPtr)MenuIdCopyFolderPath, this.Engine.StringManager.GetString("IDS_CAPTION_PATH_COPY_DIR", false));
                    NativeMethods.InsertMenu(systemMenuHandle, insertPosition + 3, MenuFlags.MF_BYPOSITION, (UIntPtr)MenuIdOpenFolder, this.Engine.StringManager.GetString("IDS_CAPTION_PATH_OPEN_PATH", false));
                }
            }
        }

        /// <summary>
        /// Splits a caption of the form "file [dir\] - app" into directory and file name. For
        /// "report.txt [C:\docs\] - Editor", the first backslash is at 14, the '[' before it at 11,
        /// and the buffer is "C:\docs\] - Editor". FindPathEnd returns "\] - Editor" at 7, which
        /// gives dirPath "C:\docs" and fileName "report.txt".
        /// </summary>
        private void SplitCaptionText(string caption, ref string dirPath, ref string fileName)
        {
            // Without any backslash the search for '[' starts at index 0, so only a '[' at the
            // very start can match.
            int spliterIndex = caption.IndexOf('\\');
            if (spliterIndex == -1)
            {
                spliterIndex = 0;
            }
            // The search runs backward from the first backslash, so it finds the '[' that opens
            // the path.
            int pathStartIndex = caption.LastIndexOf("[", spliterIndex);

            if (pathStartIndex != -1)
            {
                int substrIndex = pathStartIndex + 1;
                string buffer = caption.Substring(substrIndex, (caption.Length - substrIndex));

                if (IsPathStart(buffer))
                {
                    string extractedPath = buffer;
                    string endStr = FindPathEnd(buffer);

                    if (endStr != string.Empty)
                    {
                        int endIndex = extractedPath.LastIndexOf(endStr);
                        dirPath = extractedPath.Substring(0, endIndex);
                        // The file name is everything before the space in front of '['.
                        fileName = caption.Substring(0, pathStartIndex - 1);
                    }
                }
            }
        }

        /// <summary>
        /// A path start is a letter followed by ':' or a leading backslash. A string shorter than 2
        /// characters never counts.
        /// </summary>
        private bool IsPathStart(string path)
        {
            if (path.Length < 2)
            {
                return false;
            }

            if ((Regex.IsMatch(path[0].ToString(), "[a-z]", RegexOptions.IgnoreCase) && path[1] == ':') ||
                path.IndexOf('\\') == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Tries the end markers in this order: "\] -", "\] ", "\]", "/] -", "/] ". The tail from
        /// the last occurrence of the first one found is returned. When none occurs, foundIndex
        /// stays 0 and the whole string comes back, so SplitCaptionText derives an empty dirPath.
        /// </summary>
        private string FindPathEnd(string path)
        {
            int foundIndex = 0;
            string ret = string.Empty;

            if (path.Contains("\\] -"))
                foundIndex = path.LastIndexOf("\\] -");

            else if (path.Contains("\\] "))
                foundIndex = path.LastIndexOf("\\] ");

            else if (path.Contains("\\]"))
                foundIndex = path.LastIndexOf("\\]");

            else if (path.Contains("/] -"))
                foundIndex = path.LastIndexOf("/] -");

            else if (path.Contains("/] "))
                foundIndex = path.LastIndexOf("/] ");

            // foundIndex is never negative here, so a tail is always produced, and for an empty
            // path it is empty.
            if (foundIndex != -1)
            {
                ret = path.Substring(foundIndex, path.Length - foundIndex);
            }

            return ret;
        }

        /// <summary>
        /// Removes each custom item by command id. An id that is not in the menu is skipped.
        /// </summary>
        private void DeleteAllCustomSystemMenu(IntPtr systemMenuHandle)
        {
            this.DeleteSystemMenu(systemMenuHandle, MenuIdLine);
            this.DeleteSystemMenu(systemMenuHandle, MenuIdCopyPath);
            this.DeleteSystemMenu(systemMenuHandle, MenuIdCopyFolderPath);
            this.DeleteSystemMenu(systemMenuHandle, MenuIdOpenFolder);
        }

        /// <summary>
        /// Scans by position and removes only the first item with the id.
        /// </summary>
        private void DeleteSystemMenu(IntPtr systemMenuHandle, uint menuId)
        {
            int count = NativeMethods.GetMenuItemCount(systemMenuHandle);
            for (int i = 0; i < count; i++)
            {
                uint id = NativeMethods.GetMenuItemID(systemMenuHandle, i);

                if (id == menuId)
                {
                    NativeMethods.RemoveMenu(systemMenuHandle, i, MenuFlags.MF_BYPOSITION);
                    break;
                }
            }
        }

        #region FrameWindow implementation

        /// <summary>
        /// Creates the impl on first call and subscribes every handler once. UnregisterEvent
        /// removes the same list, so a handler added here must also be removed there.
        /// </summary>
        private FrameWindowImpl GetImpl()
        {
            if (impl == null)
            {
                impl = new FrameWindowImpl(this.Engine, Id);
                impl.SourceInitialized += impl_SourceInitialized;
                impl.Activated += impl_Activated;
                impl.NotifyClose += impl_NotifyClose;
                impl.Closed += impl_Closed;
                impl.CloseDoc += impl_DocumentClosing;
                impl.Closing += impl_Closing;
                impl.Deactivated += impl_Deactivated;
                impl.Drop += impl_Drop;
                impl.IsFullScreenChanged += impl_IsFullScreenChanged;
                impl.PreviewKeyDown += impl_PreviewKeyDown;
                impl.PreviewKeyUp += impl_PreviewKeyUp;
                impl.KeyDown += impl_KeyDown;
                impl.KeyUp += impl_KeyUp;
                impl.LauncherVisibilityChanged += impl_LauncherVisibilityChanged;
                impl.Loaded += impl_Loaded;
                impl.LocationChanged += impl_LocationChanged;
                impl.PreviewMouseMove += impl_PreviewMouseMove;
                impl.PreviewMouseDown += impl_PreviewMouseDown;
                impl.MouseDown += impl_MouseDown;
                impl.MouseWheel += impl_MouseWheel;
                impl.SizeChanged += impl_SizeChanged;
                impl.StateChanged += impl_StateChanged;
                impl.WindowMessageProc += impl_WindowMessageProc;
                impl.FocusedOnEditingView += impl_FocusedOnEditingView;
                impl.ContextMenuOpening += impl_ContextMenuOpening;
                impl.FramePostProcessInput += impl_FramePostProcessInput;
                impl.PostProcessInputWnd += impl_PostProcessInputWnd;
            }
            return impl;
        }
        #endregion

        #region FrameWindow for Method
        /// <summary>
        /// Saves only when enabled, when the frame is visible and not minimized, and when it is not
        /// an OLE in-place server. RestoreBounds is stored under "Frame", so a maximized frame
        /// saves its normal-state bounds.
        /// </summary>
        public void SavePosition()
        {
            if (IsSavePosition == false)
                return;

            if (Visibility != AttrType.Visibility.Visible || WindowState == System.Windows.WindowState.Minimized)
                return;

            if (IsOleInPlaceServer == true)
                return;

            // RestoreBounds gives the normal-state rectangle even while the window is maximized.
            Rect restoreRect = GetImpl().RestoreBounds;
            this.Engine.RecentManager.SetPositionInfo("Frame", restoreRect.Size, restoreRect.TopLeft, true);
        }

        /// <summary>
        /// Applies the size and position saved under "Frame". A NaN position centers the frame on
        /// its owner with the saved size. When other frames are open, the new frame cascades off
        /// the current one by 25. Without saved data the frame is centered and, as the first frame,
        /// may start maximized.
        /// </summary>
        public void LoadPosition()
        {
            Size extent = new Size();
            Point point = new Point();

            // A saved size containing NaN counts as no saved data.
            if (this.Engine.RecentManager.GetPositionInfo("Frame", ref extent, ref point, true) && !double.IsNaN(extent.Width) && !double.IsNaN(extent.Height))
            {
                // Only the size is usable here, so the impl centers the frame from its owner.
                if (double.IsNaN(point.X) || double.IsNaN(point.Y))
                {
                    GetImpl().isCenterFromOwner = true;
                    Width = extent.Width;
                    Height = extent.Height;
                }
                else
                {
                    Size size = new Size(extent.Width, extent.Height);
                    Rect rect = new Rect(point, size);
                    // With another frame open, the saved point is replaced so the new window does
                    // not land exactly on the existing one.
                    if (this.Engine.FrameSite.GetFrames().Count > 1)
                    {
                        if (this.Engine.FrameSite.CurrentFrame.WindowState == WindowState.Maximized)
                        {
                            // A maximized current frame gives its Left and Top, and the saved size
                            // is kept.
                            rect.X = this.Engine.FrameSite.CurrentFrame.Left;
                            rect.Y = this.Engine.FrameSite.CurrentFrame.Top;
                        }
                        else if (this.Engine.FrameSite.CurrentFrame.WindowState == WindowState.Normal)
                        {
                            // A normal current frame gives its whole rectangle, shifted by 25. For
                            // example, (100, 80) at 1200 by 800 becomes (125, 105) at 1200 by 800.
                            var sPoint = new System.Windows.Point(this.Engine.FrameSite.CurrentFrame.Left, this.Engine.FrameSite.CurrentFrame.Top);
                            var sSize = new System.Windows.Size(this.Engine.FrameSite.CurrentFrame.Width, this.Engine.FrameSite.CurrentFrame.Height);
                            rect = new Rect(sPoint, sSize);
                            rect.X += 25;
                            rect.Y += 25;
                        }
                        else
                        {
                            rect.X += 25;
                            rect.Y += 25;
                        }
                    }
                    // The final rectangle is adjusted by CoordinateUtil.AdjustMonitorsRect before
                    // it is applied.
                    rect = CoordinateUtil.AdjustMonitorsRect(rect);
                        Left = rect.Left;
                        Top = rect.Top;
                        Width = rect.Width;
                        Height = rect.Height;
                }
            }
            else
            {
                // Without saved data the frame is centered on its owner. It is maximized only if
                // it is the sole frame, has a maximize button, and default maximize is set.
                GetImpl().isCenterFromOwner = true;

                //최초 실행시 최대화되도록
                if (this.Engine.FrameSite.GetFrames().Count <= 1 && this.IsMaximizeButton == true && this.IsDefaultMaximize == true)
                    WindowState = System.Windows.WindowState.Maximized;
            }
        }

        /// <summary>
        /// Raises FocusedOnEditingView with null args, which the impl-side handler also uses.
        /// impl_Loaded and the Alt release call this.
        /// </summary>
        public void FocusEditingView()
        {
            if (FocusedOnEditingView != null)
            {
                FocusedOnEditingView(this, null);
            }
        }

        #endregion
        /// <summary>
        /// Forces a layout pass on the impl. The launcher's close delegate calls this after the
        /// launcher closes.
        /// </summary>
        public void UpdateLayout()
        {
            GetImpl().UpdateLayout();
        }
    }
}
