/*
 * Hosts the application's main frame: a WPF window with a custom WindowChrome whose template parts
 * receive title, menu, toolbox, toolbar, status and docked side panels assigned from outside, and
 * whose layout changes for full-screen, OLE client and OLE in-place modes. A Win32 message hook
 * measures how far a maximized window overhangs the screen and hands each message it sees to
 * WindowMessageProc subscribers; that overhang then drives caption sizing and popup width. A
 * global input handler forwards unhandled mouse events to native child windows hosted in the
 * current frame's center panel. Workspace edge drags are previewed with a line moved by a shared
 * TranslateTransform, and a short-lived low-level keyboard hook blocks Win+arrow keys in full
 * screen.
 */
#region NameSpace

using Talretec.Controls.Manager;
using Talretec.Controls.Views;
using System.Windows.Shell;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Shapes;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Automation.Peers;
using System.Windows.Interop;
using System.Windows.Automation.Provider;
using Talretec.Controls.Widgets;
using System.Windows.Automation;
using Talretec.Util;
using Border = System.Windows.Controls.Border;

#endregion

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Template parts are looked up by name in OnApplyTemplate or by the lazy getters below, so a
    /// template that lacks a named part leaves the matching field null.
    /// </summary>
    [TemplatePart(Name = "PART_NotificationClose", Type = typeof(TitleButtonImpl))]
    [TemplatePart(Name = "PART_ToolExpander", Type = typeof(FrameworkElement))]
    public sealed class FrameWindowImpl : Window, IDisposable
    {
        /// <summary>
        /// Signature of the GetFloatingWorkspaces and GetFloatingToolbars callbacks, which each
        /// return a list of elements supplied by the caller.
        /// </summary>
        public delegate List<FrameworkElement> getFrameworkElement();

        /// <summary>
        /// Set only through SetWorkspaceManager; SizeChanged, IsOleClient and UnregisterEvent
        /// dereference it, so it must be set before the window sizes, changes OLE mode or is
        /// disposed.
        /// </summary>
        private Controls.Manager.WorkspaceManager m_Workspacemanager = null;

        /// <summary>
        /// Kept so the same delegate instance can be removed from the HwndSource in OnClosed;
        /// non-null means the hook is installed.
        /// </summary>
        private HwndSourceHook sourceHook;

        /// <summary>
        /// 주제목표시줄, 명령표시줄, 내용표시줄,상태표시줄, 모서리 드래그 보더를 나타내는 메인 영역 그리드. 
        /// </summary>
        public Grid partMainPanel;

        /// <summary>
        /// 좌측패널(LeftPanel), 우측패널(RightPanel), 대상패널(CenterPanel) 을 나타내는 작업 영역 도킹 패널.
        /// </summary>
        public DockPanel partWorkspacePanel;

        /// <summary>
        /// 최대화 시 Shadow 공백 및 WindowChrome 백코팅 구조 적용을 위한 그리드. 
        /// 제목표시줄, 전체화면제목표시줄, 명령표시줄이 배치됨.
        /// </summary>
        public Grid partTitleMenuBarPanel;

        /// <summary>
        /// Lazily filled by OleZone, and filled directly again in OnApplyTemplate.
        /// </summary>
        private FrameworkElement partOleZone;
        /// <summary>
        /// The preview line shown while a workspace edge is dragged; it is moved horizontally by
        /// workspaceEdgeDragPosition and has hit testing turned off.
        /// </summary>
        private Border partWorkspaceEdgeDragBorder;
        /// <summary>
        /// X position of the preview line at drag start, in the line's own coordinates; each
        /// EdgeDrag adds the workspace's delta to it.
        /// </summary>
        private double workspaceOffset = 0;
        /// <summary>
        /// A single transform instance assigned as the preview line's RenderTransform, so the drag
        /// handlers move the line by changing X alone.
        /// </summary>
        private TranslateTransform workspaceEdgeDragPosition = new TranslateTransform();
        /// <summary>
        /// Both hit-test callbacks are created once, on first use in InputManager_PostProcessInput,
        /// and reused for every later mouse event.
        /// </summary>
        private HitTestResultCallback hitTestCallback = null;
        private HitTestFilterCallback hitTestFilterCallback = null;
        /// <summary>
        /// Reused buffer filled by HitTestCallback; it is cleared before each hit test so only the
        /// current pointer position's results are scanned.
        /// </summary>
        private List<HitTestResult> hitTestResultList = new List<HitTestResult>();

        private TitleButtonImpl partNotificationClose;
        private FrameworkElement partNotificationPanel;
        private ButtonImpl partNotificationButton;

        /// <summary>
        /// Callback run once when the notification text button is pressed;
        /// partNotificationButton_Commanding clears it after running it.
        /// </summary>
        public static readonly DependencyProperty NotificationActionProperty =
            DependencyProperty.Register("NotificationAction", typeof(Action), typeof(FrameWindowImpl), new PropertyMetadata(null));
        /// <summary>
        /// Public backing field of PartLauncherHolder; OnApplyTemplate assigns it and subscribes to
        /// its IsVisibleChanged.
        /// </summary>
        public ContentControl partLauncherHolder;
        /// <summary>
        /// Visibility requested by ShowLauncher or CloseLauncher before the template exists;
        /// OnApplyTemplate copies it onto the holder once the holder is found.
        /// </summary>
        private Visibility launcherVisibility = Visibility.Collapsed;
        private FrameworkElement partToolBarUnderBorder;
        private FrameworkElement partToolBarUnderline1;
        private FrameworkElement partToolBarUnderline2;

        /// <summary>
        /// Changes raise IsFullScreenChanged through OnFullScreenChanged; the value also decides
        /// which toolbox panel ToggleToolPanel animates and whether the caption height is
        /// recomputed.
        /// </summary>
        public static readonly DependencyProperty IsFullScreenProperty =
            DependencyProperty.Register("IsFullScreen", typeof(bool), typeof(FrameWindowImpl), new PropertyMetadata(false, OnFullScreenChanged));

        /// <summary>
        /// Bars and panels assigned by the caller; the setters adjust focus and bindings, while
        /// AttachMainParts and OnApplyTemplate place them in the template grids.
        /// </summary>
        private FrameworkElement fullScreenTitleBar;
        private FrameworkElement titleBar;
        private FrameworkElement menuBar;
        private FrameworkElement toolBoxPanel;
        private FrameworkElement toolBarPanel;
        private FrameworkElement statusBarPanel;
        private FrameworkElement leftPanel;
        private FrameworkElement rightPanel;
        private FrameworkElement centerPanel;

        /// <summary>
        /// Tracks whether the toolbox is expanded; ToggleToolPanel flips it and ShowToolBoxPanel
        /// sets it directly.
        /// </summary>
        public static readonly DependencyProperty ToolPanelIsExpandedProperty =
            DependencyProperty.Register("ToolPanelIsExpanded", typeof(bool), typeof(FrameWindowImpl), new PropertyMetadata(true));

        public static readonly DependencyProperty IsPressedExpanderProperty =
            DependencyProperty.Register("IsPressedExpander", typeof(bool), typeof(FrameWindowImpl), new PropertyMetadata(false));

        public static readonly DependencyProperty LauncherProperty =
            DependencyProperty.Register("Launcher", typeof(UIElement), typeof(FrameWindowImpl), new PropertyMetadata(null));

        /// <summary>
        /// The IsOleClient CLR setter carries all the mode switching, so setting this property
        /// through SetValue or a binding changes only the stored value.
        /// </summary>
        public static readonly DependencyProperty IsOleClientProperty =
            DependencyProperty.Register("IsOleClient", typeof(bool), typeof(FrameWindowImpl), new PropertyMetadata(false));

        public static readonly DependencyProperty IsOleInPlaceServerProperty =
            DependencyProperty.Register("IsOleInPlaceServer", typeof(bool), typeof(FrameWindowImpl), new PropertyMetadata(false));

        /// <summary>
        /// Read in OnApplyTemplate; when false, the matching system menu item is removed at that
        /// point only.
        /// </summary>
        public static readonly DependencyProperty IsMinimizeButtonProperty =
            DependencyProperty.Register("IsMinimizeButton", typeof(bool), typeof(FrameWindowImpl), new PropertyMetadata(true));

        public static readonly DependencyProperty IsMaximizeButtonProperty =
            DependencyProperty.Register("IsMaximizeButton", typeof(bool), typeof(FrameWindowImpl), new PropertyMetadata(true));

        public static readonly DependencyProperty IsEmptyStyleProperty =
            DependencyProperty.Register("IsEmptyStyle", typeof(bool), typeof(FrameWindowImpl), new PropertyMetadata(false));

        /// <summary>
        /// When true and the window has a WPF or native owner, OnSourceInitialized resets the
        /// window to Normal and centres it over the owner.
        /// </summary>
        public bool isCenterFromOwner = false;

        private AutomationPeer automationPeer;

        /// <summary>
        /// How far, in device-independent units, the maximized window extends past the screen on
        /// each side; measured once from WM_GETMINMAXINFO and used for caption height and popup
        /// width.
        /// </summary>
        public static readonly DependencyProperty MaximizeCropThicknessProperty =
            DependencyProperty.Register("MaximizeCropThickness", typeof(Thickness), typeof(FrameWindowImpl), new PropertyMetadata(default(Thickness)));
        /// <summary>
        /// Set after the first WM_GETMINMAXINFO is handled so MaximizeCropThickness is measured
        /// only once, even when that message left it at its default.
        /// </summary>
        bool InitMaximizeCropThickness = false;

        /// <summary>
        /// The CLR setter also switches ResizeMode; SetChromeCaptionHeight and IsOleClient read the
        /// value to decide on a 7-unit resize border.
        /// </summary>
        public static readonly DependencyProperty IsResizableProperty =
            DependencyProperty.Register("IsResizable", typeof(bool), typeof(FrameWindowImpl), new PropertyMetadata(true));
        public static readonly DependencyProperty HasResizeBorderProperty =
            DependencyProperty.Register("HasResizeBorder", typeof(bool), typeof(FrameWindowImpl), new PropertyMetadata(true));

        /// <summary>
        /// Guards Dispose against running twice and makes InputManager_PostProcessInput stop
        /// forwarding once set.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// When true, OnClosing lets the next close request through instead of raising NotifyClose;
        /// OnClosing resets it to false right after.
        /// </summary>
        public bool isReadyClose;
        /// <summary>
        /// Chrome removed by FrameWindowImpl_StateChanged on maximize and put back when the window
        /// leaves the maximized state.
        /// </summary>
        private WindowChrome prevMaximzeChrome;
        /// <summary>
        /// Backing field of IgnoreTaskbarOnMaximize; it can change only before the window is
        /// loaded.
        /// </summary>
        private bool ignoreTaskbarOnMaximize;
        /// <summary>
        /// Cached by GetHandle on the first non-zero result and never refreshed afterwards.
        /// </summary>
        private IntPtr windowHandle = IntPtr.Zero;
        /// <summary>
        /// Identifier of the low-level keyboard hook; non-zero means the hook is installed, and
        /// SetWinKeyUnHook sets it back to zero.
        /// </summary>
        private IntPtr hookId = IntPtr.Zero;

        private Engine Engine { get; set; }
        public string FrameWindowId { get; private set; }

        /// <summary>
        /// Lazy accessor: on first read it also finds the close button and subscribes its Click, so
        /// reading it before the template is applied dereferences a null button.
        /// </summary>
        public FrameworkElement PartNotificationPanel
        {
            get
            {
                if (partNotificationPanel == null)
                {
                    partNotificationPanel = GetTemplateChild("Part_NotificationPanel") as FrameworkElement;
                    partNotificationClose = GetTemplateChild("PART_NotificationClose") as TitleButtonImpl;
                    partNotificationClose.Click += partNotificationClose_Click;
                }

                return partNotificationPanel;
            }

            set
            {
                partNotificationPanel = value;
            }
        }

        /// <summary>
        /// Lazy accessor for the notification text button; it subscribes Commanding only when the
        /// part exists and returns null otherwise.
        /// </summary>
        private ButtonImpl NotificationButton
        {
            get
            {
                if (partNotificationButton == null)
                {
                    partNotificationButton = GetTemplateChild("PART_NotificationText") as ButtonImpl;
                    if (partNotificationButton != null)
                    {
                        partNotificationButton.Commanding += partNotificationButton_Commanding;
                    }

                }

                return partNotificationButton;
            }
        }

        public Action NotificationAction
        {
            get { return (Action)GetValue(NotificationActionProperty); }
            set { SetValue(NotificationActionProperty, value); }
        }

        /// <summary>
        /// Falls back to a template lookup only while the field is null; the setter replaces the
        /// field without moving the IsVisibleChanged subscription.
        /// </summary>
        public ContentControl PartLauncherHolder
        {
            get
            {
                if (partLauncherHolder == null)
                {
                    partLauncherHolder = GetTemplateChild("PART_LauncherHolder") as ContentControl;
                }

                return partLauncherHolder;
            }

            set
            {
                partLauncherHolder = value;
            }
        }

        /// <summary>
        /// Each of these three getters looks the part up once and then serves the cached element;
        /// the lookup runs again only while the result is null.
        /// </summary>
        public FrameworkElement PartToolBarUnderBorder
        {
            get
            {
                if (partToolBarUnderBorder == null)
                {
                    partToolBarUnderBorder = GetTemplateChild("PART_ToolBarUnderBorder") as FrameworkElement;
                }

                return partToolBarUnderBorder;
            }
        }

        public FrameworkElement PartToolBarUnderline1
        {
            get
            {
                if (partToolBarUnderline1 == null)
                {
                    partToolBarUnderline1 = GetTemplateChild("PART_ToolBarUnderline1") as FrameworkElement;
                }

                return partToolBarUnderline1;
            }
        }

        public FrameworkElement PartToolBarUnderline2
        {
            get
            {
                if (partToolBarUnderline2 == null)
                {
                    partToolBarUnderline2 = GetTemplateChild("PART_ToolBarUnderline2") as FrameworkElement;
                }

                return partToolBarUnderline2;
            }
        }

        public getFrameworkElement GetFloatingWorkspaces { get; set; }
        public getFrameworkElement GetFloatingToolbars { get; set; }
        public WindowState OldWindowState { get; set; }
        /// <summary>
        /// Reads and writes the dependency property, so change notification goes through
        /// OnFullScreenChanged.
        /// </summary>
        public bool IsFullScreen
        {
            get { return (bool)GetValue(IsFullScreenProperty); }
            set { SetValue(IsFullScreenProperty, value); }
        }

        /// <summary>
        /// Read by other classes in this assembly; returns null when the template has no OleZone
        /// part.
        /// </summary>
        internal FrameworkElement OleZone
        {
            get
            {
                if (partOleZone == null)
                {
                    partOleZone = GetTemplateChild("OleZone") as FrameworkElement;
                }
                return partOleZone;
            }
        }

        /// <summary>
        /// A null assignment is ignored, so the previous element stays; a non-null element is made
        /// non-focusable and excluded from tab and arrow navigation.
        /// </summary>
        public FrameworkElement FullScreenTitleBar
        {
            get { return fullScreenTitleBar; }
            set
            {
                if (value == null)
                {
                    return;
                }
                fullScreenTitleBar = value;
                fullScreenTitleBar.Focusable = false;
                KeyboardNavigation.SetDirectionalNavigation(fullScreenTitleBar, KeyboardNavigationMode.None);
                KeyboardNavigation.SetTabNavigation(fullScreenTitleBar, KeyboardNavigationMode.None);
                KeyboardNavigation.SetControlTabNavigation(fullScreenTitleBar, KeyboardNavigationMode.None);
            }
        }
        /// <summary>
        /// Assigning null clears the current title bar's bindings and removes it from the title
        /// grid; assigning another element leaves any earlier one in the grid, because removal
        /// happens only on null.
        /// </summary>
        public FrameworkElement TitleBar
        {
            get
            {
                return titleBar;
            }
            set
            {
                if (value == null)
                {
                    if (titleBar != null && partTitleMenuBarPanel != null && partTitleMenuBarPanel.Children.Contains(titleBar))
                    {
                        BindingOperations.ClearAllBindings(titleBar);
                        partTitleMenuBarPanel.Children.Remove(titleBar);
                    }
                }

                titleBar = value;
                if (titleBar != null)
                {
                    titleBar.Focusable = false;
                    KeyboardNavigation.SetDirectionalNavigation(titleBar, KeyboardNavigationMode.None);
                    KeyboardNavigation.SetTabNavigation(titleBar, KeyboardNavigationMode.None);
                    KeyboardNavigation.SetControlTabNavigation(titleBar, KeyboardNavigationMode.None);
                }
            }
        }
        /// <summary>
        /// Same pattern as TitleBar, with the menu bar also bound one-way to this window's
        /// IsEnabled so disabling the frame disables the bar.
        /// </summary>
        public FrameworkElement MenuBar
        {
            get { return menuBar; }
            set
            {
                if (value == null)
                {
                    if (menuBar != null && partTitleMenuBarPanel != null && partTitleMenuBarPanel.Children.Contains(menuBar))
                    {
                        BindingOperations.ClearAllBindings(menuBar);
                        partTitleMenuBarPanel.Children.Remove(menuBar);
                    }
                }

                menuBar = value;
                if (menuBar != null)
                {
                    // One-way binding from the window's IsEnabled: the frame drives the bar and
                    // the bar never writes back.
                    Binding binding = new Binding();
                    binding.Source = this;
                    binding.Path = new PropertyPath("IsEnabled");
                    binding.Mode = BindingMode.OneWay;
                    menuBar.SetBinding(IsEnabledProperty, binding);

                    menuBar.Focusable = false;
                    KeyboardNavigation.SetDirectionalNavigation(menuBar, KeyboardNavigationMode.None);
                    KeyboardNavigation.SetTabNavigation(menuBar, KeyboardNavigationMode.None);
                    KeyboardNavigation.SetControlTabNavigation(menuBar, KeyboardNavigationMode.None);
                }
            }
        }
        /// <summary>
        /// Lives in the main panel rather than the title grid; null removes the current panel after
        /// clearing its bindings, and a new panel is bound to IsEnabled and kept out of keyboard
        /// navigation.
        /// </summary>
        public FrameworkElement ToolBoxPanel
        {
            get { return toolBoxPanel; }
            set
            {
                if (value == null)
                {
                    if (toolBoxPanel != null && partMainPanel != null && partMainPanel.Children.Contains(toolBoxPanel))
                    {
                        BindingOperations.ClearAllBindings(toolBoxPanel);
                        partMainPanel.Children.Remove(toolBoxPanel);
                    }
                }

                toolBoxPanel = value;
                if (toolBoxPanel != null)
                {
                    Binding binding = new Binding();
                    binding.Source = this;
                    binding.Path = new PropertyPath("IsEnabled");
                    binding.Mode = BindingMode.OneWay;
                    toolBoxPanel.SetBinding(IsEnabledProperty, binding);

                    toolBoxPanel.Focusable = false;
                    KeyboardNavigation.SetDirectionalNavigation(toolBoxPanel, KeyboardNavigationMode.None);
                    KeyboardNavigation.SetTabNavigation(toolBoxPanel, KeyboardNavigationMode.None);
                    KeyboardNavigation.SetControlTabNavigation(toolBoxPanel, KeyboardNavigationMode.None);
                }
            }
        }
        /// <summary>
        /// Same handling as ToolBoxPanel, for the toolbar row of the main panel.
        /// </summary>
        public FrameworkElement ToolBarPanel
        {
            get { return toolBarPanel; }
            set
            {
                if (value == null)
                {
                    if (toolBarPanel != null && partMainPanel != null && partMainPanel.Children.Contains(toolBarPanel))
                    {
                        BindingOperations.ClearAllBindings(toolBarPanel);
                        partMainPanel.Children.Remove(toolBarPanel);
                    }
                }

                toolBarPanel = value;
                if (toolBarPanel != null)
                {
                    Binding binding = new Binding();
                    binding.Source = this;
                    binding.Path = new PropertyPath("IsEnabled");
                    binding.Mode = BindingMode.OneWay;
                    toolBarPanel.SetBinding(IsEnabledProperty, binding);

                    toolBarPanel.Focusable = false;
                    KeyboardNavigation.SetDirectionalNavigation(toolBarPanel, KeyboardNavigationMode.None);
                    KeyboardNavigation.SetTabNavigation(toolBarPanel, KeyboardNavigationMode.None);
                    KeyboardNavigation.SetControlTabNavigation(toolBarPanel, KeyboardNavigationMode.None);
                }
            }
        }

        /// <summary>
        /// Same handling as ToolBoxPanel, for the status bar row; DetachMainParts can keep this one
        /// in place.
        /// </summary>
        public FrameworkElement StatusBarPanel
        {
            get { return statusBarPanel; }
            set
            {
                if (value == null)
                {
                    if (statusBarPanel != null && partMainPanel != null && partMainPanel.Children.Contains(statusBarPanel))
                    {
                        BindingOperations.ClearAllBindings(statusBarPanel);
                        partMainPanel.Children.Remove(statusBarPanel);
                    }
                }

                statusBarPanel = value;
                if (statusBarPanel != null)
                {
                    Binding binding = new Binding();
                    binding.Source = this;
                    binding.Path = new PropertyPath("IsEnabled");
                    binding.Mode = BindingMode.OneWay;
                    statusBarPanel.SetBinding(IsEnabledProperty, binding);

                    statusBarPanel.Focusable = false;
                    KeyboardNavigation.SetDirectionalNavigation(statusBarPanel, KeyboardNavigationMode.None);
                    KeyboardNavigation.SetTabNavigation(statusBarPanel, KeyboardNavigationMode.None);
                    KeyboardNavigation.SetControlTabNavigation(statusBarPanel, KeyboardNavigationMode.None);
                }
            }
        }
        /// <summary>
        /// The side panels are only bound to IsEnabled here; OnApplyTemplate adds them to the
        /// workspace dock panel, and assigning null does not remove an earlier one.
        /// </summary>
        public FrameworkElement LeftPanel
        {
            get { return leftPanel; }
            set
            {
                leftPanel = value;
                if (leftPanel != null)
                {
                    Binding binding = new Binding();
                    binding.Source = this;
                    binding.Path = new PropertyPath("IsEnabled");
                    binding.Mode = BindingMode.OneWay;
                    leftPanel.SetBinding(IsEnabledProperty, binding);
                }
            }
        }
        public FrameworkElement RightPanel
        {
            get { return rightPanel; }
            set
            {
                rightPanel = value;
                if (rightPanel != null)
                {
                    Binding binding = new Binding();
                    binding.Source = this;
                    binding.Path = new PropertyPath("IsEnabled");
                    binding.Mode = BindingMode.OneWay;
                    rightPanel.SetBinding(IsEnabledProperty, binding);
                }
            }
        }
        /// <summary>
        /// Unlike the side panels, the center panel is also kept out of focus and keyboard
        /// navigation; InputManager_PostProcessInput hit-tests the current frame's center panel to
        /// find native child windows.
        /// </summary>
        public FrameworkElement CenterPanel
        {
            get
            {
                return centerPanel;
            }
            set
            {
                centerPanel = value;
                if (centerPanel != null)
                {
                    Binding binding = new Binding();
                    binding.Source = this;
                    binding.Path = new PropertyPath("IsEnabled");
                    binding.Mode = BindingMode.OneWay;
                    centerPanel.SetBinding(IsEnabledProperty, binding);

                    centerPanel.Focusable = false;
                    KeyboardNavigation.SetDirectionalNavigation(centerPanel, KeyboardNavigationMode.None);
                    KeyboardNavigation.SetTabNavigation(centerPanel, KeyboardNavigationMode.None);
                    KeyboardNavigation.SetControlTabNavigation(centerPanel, KeyboardNavigationMode.None);
                }
            }
        }
        public bool ToolPanelIsExpanded
        {
            get { return (bool)GetValue(ToolPanelIsExpandedProperty); }
            set { SetValue(ToolPanelIsExpandedProperty, value); }
        }
        public bool IsPressedExpander
        {
            get { return (bool)GetValue(IsPressedExpanderProperty); }
            set { SetValue(IsPressedExpanderProperty, value); }
        }
        public UIElement Launcher
        {
            get { return (UIElement)GetValue(LauncherProperty); }
            set { SetValue(LauncherProperty, value); }
        }
        /// <summary>
        /// Returns null when the text button part is missing, otherwise the button's caption.
        /// </summary>
        public string NotificationMessage
        {
            get
            {
                if (NotificationButton != null)
                {
                    return NotificationButton.Caption;
                }
                return null;
            }
            set
            {
                // The caption is updated only when the button part exists, but the panel's
                // visibility is always set, so PartNotificationPanel must be available.
                if (NotificationButton != null)
                {
                    NotificationButton.Caption = value;

                }

                // Null or empty hides the notification panel; any other text shows it, so clearing
                // the message is how the notification is dismissed.
                if (string.IsNullOrEmpty(value))
                {
                    PartNotificationPanel.Visibility = Visibility.Collapsed;
                }
                else
                {
                    PartNotificationPanel.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Only the CLR setter switches modes; true hides the frame's own bars and turns it into a
        /// plain bordered window with an icon and a system menu, false restores the custom chrome
        /// and reopens the saved workspaces.
        /// </summary>
        public bool IsOleClient
        {
            get { return (bool)GetValue(IsOleClientProperty); }
            set
            {
                SetValue(IsOleClientProperty, value);
                if (value)
                { 
                    if (TitleBar != null)
                    {
                        TitleBar.Visibility = Visibility.Collapsed;
                    }
                    if (MenuBar != null)
                    {
                        MenuBar.Visibility = Visibility.Collapsed;
                    }
                    if (ToolBoxPanel != null)
                    {
                        ToolBoxPanel.Visibility = Visibility.Collapsed;
                    }
                    if (ToolBarPanel != null)
                    {
                        ToolBarPanel.Visibility = Visibility.Collapsed;
                    }
                    if (StatusBarPanel != null)
                    {
                        StatusBarPanel.Visibility = Visibility.Collapsed;
                    }
                                
                    // Adds WS_SYSMENU back to the native style, which OnApplyTemplate removed, so
                    // the bordered window gets a system menu in this mode.
                    IntPtr handle = GetHandle(true);
                    NativeMethods.SetWindowLong(handle, GWL.GWL_STYLE, NativeMethods.GetWindowLong(handle, GWL.GWL_STYLE) | WS.WS_SYSMENU);
                                               
                    // Removing the chrome and using SingleBorderWindow gives the standard
                    // non-client frame while this mode is on.
                    WindowChrome.SetWindowChrome(this, null);
                    this.WindowStyle = WindowStyle.SingleBorderWindow;

                    // Icon choice in order: an existing icon is kept, then an icon file from
                    // OleClientAppIconPath under the resource directory if that file exists, and
                    // otherwise the icon associated with the running executable.
                    if (this.Icon == null)
                    {                                                          
                        if (this.OleClientAppIconPath != null)
                        {
                            // The path is plain string concatenation, so OleClientAppIconPath must
                            // carry any separator that ResourceAppDir lacks.
                            Uri icaon = new Uri(Engine.PathManager.ResourceAppDir + this.OleClientAppIconPath);
                            if (System.IO.File.Exists(icaon.LocalPath))
                            {
                                this.Icon = BitmapFrame.Create(icaon);                                
                            }
                        }                           

                        if (this.Icon == null)
                        {
                            System.Drawing.Icon icon = System.Drawing.Icon.ExtractAssociatedIcon(string.Format("{0}{1}.exe", PathManager.ExeDir, Engine.PathManager.AppName));
                            // Converts the extracted GDI icon into a WPF BitmapSource at the
                            // icon's own width and height.
                            Icon = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(
                                icon.Handle,
                                new Int32Rect(0, 0, icon.Width, icon.Height),
                                BitmapSizeOptions.FromEmptyOptions());
                        }

                    }                    
                    // The IDs of open workspaces are saved before they are closed, so
                    // OpenSavedWorkspace in the false branch can reopen the same set.
                    m_Workspacemanager.SaveOpeningWorkspacesId();
                    m_Workspacemanager.CloseAllWorkspaces();

                }
                else
                {
                    // In full screen the bars are left hidden; only the chrome, system menu and
                    // workspaces are restored.
                    if (!this.IsFullScreen)
                    {

                        if (TitleBar != null)
                        {
                            TitleBar.Visibility = Visibility.Visible;
                        }
                        if (MenuBar != null)
                        {
                            MenuBar.Visibility = Visibility.Visible;
                        }
                        if (ToolBoxPanel != null)
                        {
                            ToolBoxPanel.Visibility = Visibility.Visible;
                        }
                        if (ToolBarPanel != null)
                        {
                            ToolBarPanel.Visibility = Visibility.Visible;
                        }
                        if (StatusBarPanel != null)
                        {
                            StatusBarPanel.Visibility = Visibility.Visible;
                        }

                    }

                    // A new chrome is created only when none is set, with square corners and no
                    // glass; the 7-unit resize border is added only when the window is resizable.
                    if (WindowChrome.GetWindowChrome(this) == null)
                    {
                        WindowChrome chrome = new WindowChrome();
                        WindowChrome.SetWindowChrome(this, chrome);
                        chrome.CornerRadius = new CornerRadius(0);
                        chrome.GlassFrameThickness = new Thickness(0);
                        if (this.IsResizable == true)
                        {
                            chrome.ResizeBorderThickness = new Thickness(7, 7, 7, 7);                        
                        }
                        this.WindowStyle = WindowStyle.SingleBorderWindow;
                        this.ResizeMode = ResizeMode.CanResize;

                    }
                    IntPtr handle = GetHandle(true);
                    // Strips WS_SYSMENU again, matching the style OnApplyTemplate sets, and the
                    // icon is cleared because the custom title bar is back.
                    NativeMethods.SetWindowLong(handle, GWL.GWL_STYLE, NativeMethods.GetWindowLong(handle, GWL.GWL_STYLE) & ~WS.WS_SYSMENU);
                    this.Icon = null;
                    m_Workspacemanager.OpenSavedWorkspace();

                }

            }
        }

        public bool IsOleClientOutPlace { get; set; }

        public bool IsOleOutPlace { get; set; }

        /// <summary>
        /// Relative path joined to Engine.PathManager.ResourceAppDir when IsOleClient picks an
        /// icon; null skips the file lookup.
        /// </summary>
        internal string OleClientAppIconPath { get; set; }

        /// <summary>
        /// Only stores the value; SetOleInPlace is the method that also changes the chrome and menu
        /// bar.
        /// </summary>
        public bool IsOleInPlaceServer
        {
            get { return (bool)GetValue(IsOleInPlaceServerProperty); }
            set
            {
                SetValue(IsOleInPlaceServerProperty, value);
            }
        }

        public FramePopupImpl FramePopup { get; set; }

        public bool IsMinimizeButton
        {
            get { return (bool)GetValue(IsMinimizeButtonProperty); }
            set { SetValue(IsMinimizeButtonProperty, value); }
        }

        public bool IsMaximizeButton
        {
            get { return (bool)GetValue(IsMaximizeButtonProperty); }
            set { SetValue(IsMaximizeButtonProperty, value); }
        }

        public bool IsEmptyStyle
        {
            get { return (bool)GetValue(IsEmptyStyleProperty); }
            set { SetValue(IsEmptyStyleProperty, value); }
        }
        /// <summary>
        /// Maximize 애니메이션을 사용여부 판단(false 시 Maximize 애니메이션 비적용, Maximize 초기위치도 화면 WorkArea로 고정됨).
        /// </summary>
        public bool IsDefaultMaximize { get; set; }

        public bool IsSubModalFrame { get; set; }

        public Thickness MaximizeCropThickness
        {
            get { return (Thickness)GetValue(MaximizeCropThicknessProperty); }
            set { SetValue(MaximizeCropThicknessProperty, value); }
        }

        /// <summary>
        /// ResizeMode is changed before the property is stored; the value also decides whether a
        /// resize border is added to the chrome.
        /// </summary>
        public bool IsResizable
        {
            get { return (bool)GetValue(IsResizableProperty); }
            set
            {
                if (value == true)
                {
                    this.ResizeMode = ResizeMode.CanResize;
                }
                else
                {
                    this.ResizeMode = ResizeMode.NoResize;
                }

                SetValue(IsResizableProperty, value);
            }
        }

        public bool HasResizeBorder
        {
            get { return (bool)GetValue(HasResizeBorderProperty); }
            set
            {
                SetValue(HasResizeBorderProperty, value);
            }
        }

        /// <summary>
        /// When true, the caption height is not recomputed on title grid size changes and is set to
        /// zero while maximized.
        /// </summary>
        public bool IsEmbeddingStyle { get; set; }

        public bool IsCompact { get; set; }

        /// <summary>
        /// True only while OnClosing runs.
        /// </summary>
        public bool IsClosing { get; private set; }

        public event DependencyPropertyChangedEventHandler LauncherVisibilityChanged;
        public event DependencyPropertyChangedEventHandler IsFullScreenChanged;
        public event EventHandler NotifyClose;
        public event RoutedEventHandler CloseDoc;
        /// <summary>
        /// Each native message reaching WindowProc is offered to this event, and its
        /// WindowMessageEventArgs.Result becomes the hook's return value.
        /// </summary>
        public event WindowMessageProcHandler WindowMessageProc;
        /// <summary>
        /// Raised for unhandled mouse move, down and up events before any forwarding; a handler
        /// that marks the input handled stops the forwarding.
        /// </summary>
        public event InputEventHandler FramePostProcessInput;
        /// <summary>
        /// Lets a handler approve a window found under the pointer; when PostProcessInpuArgs.Result
        /// is true, forwarded mouse messages go to that window instead of the HwndHost.
        /// </summary>
        public event PostProcessInputWndHandler PostProcessInputWnd;
        public event RoutedEventHandler FocusedOnEditingView;

        static FrameWindowImpl()
        {
            // Points the default style key at this type so the control's own theme style and
            // template are used.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(FrameWindowImpl), new FrameworkPropertyMetadata(typeof(FrameWindowImpl)));
        }

        /// <summary>
        /// Stores the engine and identifier, then subscribes window events and the global
        /// PostProcessInput event; the static InputManager keeps a reference to this window until
        /// OnClosing or Dispose detaches the handler.
        /// </summary>
        public FrameWindowImpl(Engine engine, string frameWindowId)
        {
            Engine = engine;
            FrameWindowId = frameWindowId;
            this.WindowStyle = WindowStyle.SingleBorderWindow;
            this.ResizeMode = ResizeMode.CanResize;
            // With IsDefaultMaximize true, per its summary, the maximize animation is not used and
            // the maximize position is fixed to the screen work area.
            this.IsDefaultMaximize = true;  //Use Default Maximize

            SourceInitialized += FrameWindowImpl_SourceInitialized;
            SizeChanged += FrameWindowImpl_SizeChanged;
            LocationChanged += FrameWindowImpl_LocationChanged;
            PreviewDragOver += FrameWindowImpl_PreviewDragOver;
            PreviewKeyDown += FrameWindowImpl_PreviewKeyDown;
            PreviewMouseMove += FrameWindowImpl_PreviewMouseMove;
            InputManager.Current.PostProcessInput += InputManager_PostProcessInput;
        }

        /// <summary>
        /// The finalizer only marks the object disposed; event unhooking and the keyboard unhook
        /// run only through an explicit Dispose call.
        /// </summary>
        ~FrameWindowImpl()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Detaches events first, while the referenced parts and the workspace manager are still
        /// set, then drops references and removes any keyboard hook.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed) return;
            if (disposing)
            {
                // Must run before the fields below are cleared, because it reads
                // partLauncherHolder, the notification parts, partTitleMenuBarPanel and
                // m_Workspacemanager.
                UnregisterEvent();

                partNotificationClose = null;
                partNotificationButton = null;
                partMainPanel = null;
                partWorkspacePanel = null;
                partTitleMenuBarPanel = null;
                partOleZone = null;
                partLauncherHolder = null;
                partToolBarUnderBorder = null;
                partToolBarUnderline1 = null;
                partToolBarUnderline2 = null;
                GetFloatingToolbars = null;
                GetFloatingWorkspaces = null;

                fullScreenTitleBar = null;
                titleBar = null;
                menuBar = null;
                toolBoxPanel = null;
                toolBarPanel = null;
                statusBarPanel = null;
                leftPanel = null;
                rightPanel = null;
                centerPanel = null;

                Launcher = null;

                FramePopup = null;

                automationPeer = null;
                hitTestResultList.Clear();
                hitTestResultList = null;
                hitTestCallback = null;
                hitTestFilterCallback = null;
                Icon = null;

                m_Workspacemanager = null;

                SetWinKeyUnHook();
            }
            disposed = true;
        }

        /// <summary>
        /// Mirrors the subscriptions made in the constructor, OnApplyTemplate, the lazy getters and
        /// SetWorkspaceManager; handlers that were added only when IgnoreTaskbarOnMaximize was set
        /// are removed under the same test.
        /// </summary>
        private void UnregisterEvent()
        {
            SourceInitialized -= FrameWindowImpl_SourceInitialized;
            SizeChanged -= FrameWindowImpl_SizeChanged;
            LocationChanged -= FrameWindowImpl_LocationChanged;
            PreviewDragOver -= FrameWindowImpl_PreviewDragOver;
            PreviewKeyDown -= FrameWindowImpl_PreviewKeyDown;
            PreviewMouseMove -= FrameWindowImpl_PreviewMouseMove;

            // Reading IgnoreTaskbarOnMaximize here matches OnApplyTemplate only because the setter
            // refuses changes after the window has loaded.
            if (IgnoreTaskbarOnMaximize)
            {
                StateChanged -= FrameWindowImpl_StateChanged;
            }

            if (partLauncherHolder != null)
            {
                partLauncherHolder.IsVisibleChanged -= partLauncherHolder_IsVisibleChanged;
            }
            if (partNotificationClose != null)
            {
                partNotificationClose.Click -= partNotificationClose_Click;
            }
            if (partNotificationButton != null)
            {
                partNotificationButton.Commanding -= partNotificationButton_Commanding;
            }

            if (partTitleMenuBarPanel != null)
            {
                partTitleMenuBarPanel.SizeChanged -= partTitleMenuBarPanel_SizeChanged;
                if (IgnoreTaskbarOnMaximize)
                {
                    partTitleMenuBarPanel.MouseLeftButtonDown -= PartTitleMenuBarPanel_MouseLeftButtonDown;
                }
            }

            InputManager.Current.PostProcessInput -= InputManager_PostProcessInput;
            LauncherVisibilityChanged.Dispose();
            IsFullScreenChanged.Dispose();
            CloseDoc.Dispose();
            WindowMessageProc.Dispose();
            FocusedOnEditingView.Dispose();
            FramePostProcessInput.Dispose();
            PostProcessInputWnd.Dispose();

            // Dereferences m_Workspacemanager without a check, so SetWorkspaceManager must have
            // been called before Dispose.
            m_Workspacemanager.EdgeDrag -= Workspacemanager_EdgeDrag;
            m_Workspacemanager.EdgeDragStart -= Workspacemanager_EdgeDragStart;
            m_Workspacemanager.EdgeDragEnd -= Workspacemanager_EdgeDragEnd;
        }

        /// <summary>
        /// The caption height depends on the title grid's height, so it is recomputed whenever that
        /// grid resizes, except in full screen or embedding style, where those modes govern the
        /// caption.
        /// </summary>
        private void partTitleMenuBarPanel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (!this.IsFullScreen && !this.IsEmbeddingStyle)
            {
                this.SetChromeCaptionHeight(this.WindowState);
            }
        }

        /// <summary>
        /// Creates the FrameWindowImplAutomationPeer once and returns the same peer on later calls.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (automationPeer == null)
            {
                automationPeer = new FrameWindowImplAutomationPeer(this, Engine);
            }
            return automationPeer;
        }

        /// <summary>
        /// Runs after the native window exists: it centres the window over its owner on request,
        /// then restores a remembered maximized state.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            // Owner가 있는 윈도우의 경우 창 위치를 변경한다.
            IntPtr handle = GetHandle(true);
            IntPtr ownerHandle = IntPtr.Zero;
            // A window without a WPF Owner may still have a native owner, so GW_OWNER is queried;
            // centring happens for either kind of owner.
            if (Owner == null)
            {
                ownerHandle = NativeMethods.GetWindow(handle, GW.GW_OWNER);
            }
            if (Owner != null || ownerHandle != IntPtr.Zero)
            {
                if (isCenterFromOwner == true)
                {
                    WindowState = WindowState.Normal;
                    CoordinateUtil.MoveToCenter(this);
                }
            }

            // Only a remembered Maximized state is applied; any other saved state, or none, leaves
            // the state unchanged.
            WindowState? state = Engine.RecentManager.GetFrameState("Frame");
            if (state != null && state.Value == WindowState.Maximized)
            {
                this.WindowState = state.Value;
            }
        }

        /// <summary>
        /// Collects the template parts, places the caller's bars and panels in them, and wires the
        /// handlers that depend on those parts; the bars should be assigned before this runs or
        /// placed later with AttachMainParts.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            WindowInteropHelper helper = new WindowInteropHelper(this);
            IntPtr handleMenu = NativeMethods.GetSystemMenu(helper.Handle, false);

            // Removal is by position, and position 4 is removed before position 3, so the first
            // removal does not shift the item the second one targets.
            if (!this.IsMaximizeButton)
            {
                NativeMethods.RemoveMenu(handleMenu, 4, MenuFlags.MF_BYPOSITION);
            }

            if (!this.IsMinimizeButton)
            {
                NativeMethods.RemoveMenu(handleMenu, 3, MenuFlags.MF_BYPOSITION);
            }

            IntPtr handle = GetHandle(true);
            // The system menu style is removed because the custom title bar replaces it;
            // IsOleClient adds it back for the bordered OLE client window.
            NativeMethods.SetWindowLong(handle, GWL.GWL_STYLE, NativeMethods.GetWindowLong(handle, GWL.GWL_STYLE) & ~WS.WS_SYSMENU);

            partOleZone = GetTemplateChild("OleZone") as FrameworkElement;

            partMainPanel = GetTemplateChild("PART_MainPanel") as Grid;


            partWorkspacePanel = GetTemplateChild("PART_WorkspacePanel") as DockPanel;
            // Center is added last; with DockPanel's default LastChildFill it takes the space left
            // between the left and right panels.
            if (partWorkspacePanel != null)
            {
                if (LeftPanel != null)
                {
                    DockPanel.SetDock(LeftPanel, Dock.Left);
                    partWorkspacePanel.Children.Add(LeftPanel);
                }
                if (RightPanel != null)
                {
                    DockPanel.SetDock(RightPanel, Dock.Right);
                    partWorkspacePanel.Children.Add(RightPanel);
                }
                if (CenterPanel != null)
                {
                    DockPanel.SetDock(CenterPanel, Dock.Top);
                    partWorkspacePanel.Children.Add(CenterPanel);
                }
            }

            partTitleMenuBarPanel = GetTemplateChild("PART_TitleMenuBarPanel") as Grid;
            if (partTitleMenuBarPanel != null)
            {
                partTitleMenuBarPanel.SizeChanged += partTitleMenuBarPanel_SizeChanged;

                // The full-screen title bar goes in row 0 of the title grid, above the rows
                // AttachMainParts uses for the title and menu bars.
                if (FullScreenTitleBar != null)
                {
                    Grid.SetRow(FullScreenTitleBar, 0);
                    partTitleMenuBarPanel.Children.Add(FullScreenTitleBar);
                }
            }

            AttachMainParts();

            // Subscribes before applying the pending visibility, so a launcher requested before
            // the template existed raises the visibility handler and updates the minimum size.
            partLauncherHolder = GetTemplateChild("PART_LauncherHolder") as ContentControl;
            partLauncherHolder.IsVisibleChanged += partLauncherHolder_IsVisibleChanged;
            partLauncherHolder.Visibility = launcherVisibility;
            PartLauncherHolder = GetTemplateChild("PART_LauncherHolder") as ContentControl;

            // Needs the close button in the template; the Click subscription lets the button clear
            // the notification message.
            partNotificationClose = GetTemplateChild("PART_NotificationClose") as TitleButtonImpl;
            partNotificationClose.Click += partNotificationClose_Click;

            // The preview line starts hidden and does not take hit tests, so it never intercepts
            // the mouse during a drag, and it shares workspaceEdgeDragPosition for positioning.
            partWorkspaceEdgeDragBorder = Template.FindName("PART_WSResizePreviewLine", this) as Border;
            if (workspaceEdgeDragPosition != null)
            {
                partWorkspaceEdgeDragBorder.Visibility = Visibility.Collapsed;
                partWorkspaceEdgeDragBorder.RenderTransform = workspaceEdgeDragPosition;
                partWorkspaceEdgeDragBorder.IsHitTestVisible = false;
            }

            // In this mode the window uses WindowStyle None and swaps the chrome on each state
            // change, and a double click on the title grid restores a maximized window.
            if (IgnoreTaskbarOnMaximize)
            {
                this.WindowStyle = WindowStyle.None;
                StateChanged += FrameWindowImpl_StateChanged;
                if (partTitleMenuBarPanel != null)
                {
                    partTitleMenuBarPanel.MouseLeftButtonDown += PartTitleMenuBarPanel_MouseLeftButtonDown;
                }
            }
        }
        /// <summary>
        /// Places each assigned bar in its grid row once; the Contains checks make repeated calls
        /// harmless, and nothing happens until both template grids exist.
        /// </summary>
        public void AttachMainParts()
        {

            if (partMainPanel == null || partTitleMenuBarPanel == null)
            {
                return;
            }

            if (TitleBar != null && !partTitleMenuBarPanel.Children.Contains(TitleBar))
            {
                // In compact mode the title bar must be a TitleBarImpl; it is collapsed and placed
                // at row 2, column 2 of the title grid, sharing row 2 with the menu bar.
                if (IsCompact == true)
                {
                    (TitleBar as TitleBarImpl).IsTitleCollapsed = true;
                    Grid.SetRow(TitleBar, 2);
                    Grid.SetColumn(TitleBar, 2);
                }
                else
                {
                    Grid.SetRow(TitleBar, 1);
                }

                partTitleMenuBarPanel.Children.Add(TitleBar);
            }

            if (MenuBar != null && !partTitleMenuBarPanel.Children.Contains(MenuBar))
            {
                Grid.SetRow(MenuBar, 2);
                partTitleMenuBarPanel.Children.Add(MenuBar);
            }

            // The toolbox, toolbar and status bar span five columns from column 0 of the main
            // grid, in rows 1, 2 and 7.
            if (ToolBoxPanel != null && !partMainPanel.Children.Contains(ToolBoxPanel))
            {
                Grid.SetRow(ToolBoxPanel, 1);
                Grid.SetColumn(ToolBoxPanel, 0);
                Grid.SetColumnSpan(ToolBoxPanel, 5);
                partMainPanel.Children.Add(ToolBoxPanel);
            }

            if (ToolBarPanel != null && !partMainPanel.Children.Contains(ToolBarPanel))
            {
                Grid.SetRow(ToolBarPanel, 2);
                Grid.SetColumn(ToolBarPanel, 0);
                Grid.SetColumnSpan(ToolBarPanel, 5);
                partMainPanel.Children.Add(ToolBarPanel);
            }

            if (StatusBarPanel != null && !partMainPanel.Children.Contains(StatusBarPanel))
            {
                Grid.SetRow(StatusBarPanel, 7);
                Grid.SetColumn(StatusBarPanel, 0);
                Grid.SetColumnSpan(StatusBarPanel, 5);
                partMainPanel.Children.Add(StatusBarPanel);
            }
        }

        /// <summary>
        /// Removes the bars from the grids without clearing their bindings, so AttachMainParts can
        /// put the same elements back; excludeStatusBarPanel leaves the status bar in place.
        /// </summary>
        public void DetachMainParts(bool excludeStatusBarPanel = false)
        {
            if (partTitleMenuBarPanel != null)
            {
                if (TitleBar != null && partTitleMenuBarPanel.Children.Contains(TitleBar))
                {
                    partTitleMenuBarPanel.Children.Remove(TitleBar);
                }
                if (MenuBar != null && partTitleMenuBarPanel.Children.Contains(MenuBar))
                {
                    partTitleMenuBarPanel.Children.Remove(MenuBar);
                }
            }

            if (partMainPanel != null)
            {
                if (ToolBoxPanel != null && partMainPanel.Children.Contains(ToolBoxPanel))
                {
                    partMainPanel.Children.Remove(ToolBoxPanel);
                }
                if (ToolBarPanel != null && partMainPanel.Children.Contains(ToolBarPanel))
                {
                    partMainPanel.Children.Remove(ToolBarPanel);
                }
                if (!excludeStatusBarPanel && StatusBarPanel != null && partMainPanel.Children.Contains(StatusBarPanel))
                {
                    partMainPanel.Children.Remove(StatusBarPanel);
                }

            }
        }




        /// <summary>
        /// Raises FocusedOnEditingView when leaving the minimized state, and records every
        /// non-maximized state in OldWindowState.
        /// </summary>
        protected override void OnStateChanged(EventArgs e)
        {
            base.OnStateChanged(e);

            // Trace: Normal to Minimized records Minimized; Minimized to Normal raises the event.
            // Going from Minimized straight to Maximized also raises it but keeps OldWindowState
            // at Minimized, so the next change raises it again.
            if (OldWindowState == WindowState.Minimized && FocusedOnEditingView != null)
            {
                FocusedOnEditingView(this, null);
            }

            if (WindowState != WindowState.Maximized)
            {
                OldWindowState = WindowState;
            }


        }

        /// <summary>
        /// A user close on a live window is cancelled and turned into NotifyClose; the close goes
        /// through only when isReadyClose was set or the native window no longer exists.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            IsClosing = true;
            // The input forwarding handler is detached before the cancel decision, so it stays
            // detached even when this close is cancelled.
            InputManager.Current.PostProcessInput -= InputManager_PostProcessInput;
            //닫힘 버튼 클릭 이벤트에서 시작한 경우, CancelEventArgs.Cancle 이 true 로 설정됩니다.
            if (GetHandle(false) != IntPtr.Zero && !this.isReadyClose)
            {
                // Cancel is set before NotifyClose is raised, so a handler that closes the window
                // right away re-enters OnClosing with its own arguments.
                e.Cancel = true;
                OnNotifyClose(this);
            }
            else
            {
                //Frame Manager 에서 호출되거나, Frame manager 에서 Window 닫을 준비가 완료되어 OnNofityClose 이벤트를 발생시키지 않았을 때.
                isReadyClose = false;
                base.OnClosing(e);
            }
            IsClosing = false;
        }

        protected override void OnClosed(EventArgs e)
        {
            // WPF Closed 호출 이전 Hook 을 해제해 주지 않으면 Closed 이벤트 이후 발생되는 WndProc 호출에 대해 ObjectDisposedException 오류 발생.
            if (sourceHook != null)
            {
                IntPtr handle = GetHandle(true);
                HwndSource winSource = HwndSource.FromHwnd(handle);
                if (winSource != null)
                {
                    winSource.RemoveHook(sourceHook);
                }
                sourceHook = null;
            }

            base.OnClosed(e);
        }

        /// <summary>
        /// Raises NotifyClose with this window as sender and empty arguments; nothing happens when
        /// no handler is attached.
        /// </summary>
        private void OnNotifyClose(FrameWindowImpl frameWindowImpl)
        {
            EventHandler handle = NotifyClose;
            if (handle != null)
            {
                handle(frameWindowImpl, new EventArgs());
            }
        }

        /// <summary>
        /// A text drag leaving the window is rejected through the same rule as drag-over.
        /// </summary>
        protected override void OnPreviewDragLeave(DragEventArgs e)
        {
            base.OnPreviewDragLeave(e);

            CancelDragDropText(e);
        }

        /// <summary>
        /// Static change callback of IsFullScreenProperty; it forwards the old and new values to
        /// IsFullScreenChanged subscribers.
        /// </summary>
        private static void OnFullScreenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FrameWindowImpl frame = (FrameWindowImpl)d;
            var handle = frame.IsFullScreenChanged;
            if (handle != null)
            {
                handle(frame, e);
            }
        }

        /// <summary>
        /// Moving the frame leaves open popups at their old screen position, so error tooltips and
        /// compatibility-window tooltips are closed on each move.
        /// </summary>
        void FrameWindowImpl_LocationChanged(object sender, EventArgs e)
        {
            CheckToolTipClosed();

            if (Engine.FrameSite.CurrentFrame != null && Engine.CompatManager.IsCompatWindow(Engine.FrameSite.CurrentFrame))
            {
                Engine.CompatManager.CloseAllToolTip(Engine.FrameSite.CurrentFrame);
            }
        }

        /// <summary>
        /// Besides closing tooltips like LocationChanged, passes the size change to the workspace
        /// manager so workspaces resize with the frame.
        /// </summary>
        void FrameWindowImpl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            CheckToolTipClosed();

            if (Engine.FrameSite.CurrentFrame != null && Engine.CompatManager.IsCompatWindow(Engine.FrameSite.CurrentFrame))
            {
                Engine.CompatManager.CloseAllToolTip(Engine.FrameSite.CurrentFrame);
            }

            #region [WS Auto Resize]
            m_Workspacemanager.ResizeWorkspace(e);
            #endregion
        }

        /// <summary>
        /// Installs WindowProc on the window's HwndSource once; OnClosed removes it.
        /// </summary>
        void FrameWindowImpl_SourceInitialized(object sender, EventArgs e)
        {
            if (sourceHook == null)
            {
                sourceHook = new HwndSourceHook(WindowProc);
                IntPtr handle = GetHandle(true);
                HwndSource.FromHwnd(handle).AddHook(sourceHook);
            }
        }

        /// <summary>
        /// Switches the minimum window size between frame and launcher values from the skin
        /// dictionary, defaulting to 300 by 200; Hidden matches neither branch and keeps the
        /// current minimums. Subscribers are notified afterwards.
        /// </summary>
        void partLauncherHolder_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var handle = LauncherVisibilityChanged;
            if (partLauncherHolder.Visibility == Visibility.Collapsed)
            {
                this.MinWidth = Engine.SkinManager.Dic.Contains("_FrameWindow.MinWidth") ? (double)Engine.SkinManager.Dic["_FrameWindow.MinWidth"] : 300.0;
                this.MinHeight = Engine.SkinManager.Dic.Contains("_FrameWindow.MinHeight") ? (double)Engine.SkinManager.Dic["_FrameWindow.MinHeight"] : 200.0;
            }
            else if (partLauncherHolder.Visibility == Visibility.Visible)
            {
                this.MinWidth = Engine.SkinManager.Dic.Contains("_Launcher.MinWidth") ? (double)Engine.SkinManager.Dic["_Launcher.MinWidth"] : 300.0;
                this.MinHeight = Engine.SkinManager.Dic.Contains("_Launcher.MinHeight") ? (double)Engine.SkinManager.Dic["_Launcher.MinHeight"] : 200.0;
            }

            if (handle != null)
            {
                handle(this, e);
            }
        }

        /// <summary>
        /// Clearing the message collapses the notification panel.
        /// </summary>
        void partNotificationClose_Click(object sender, RoutedEventArgs e)
        {
            NotificationMessage = null;
        }

        /// <summary>
        /// The action is run and then cleared, so a second press without a new action only
        /// dismisses the notification.
        /// </summary>
        private void partNotificationButton_Commanding(object sender, EventArgs e)
        {
            if (NotificationAction != null)
            {
                NotificationAction();
                NotificationAction = null;
            }

            NotificationMessage = null;
        }

        /// <summary>
        /// Any key restarts the user-input timer; in full screen, Escape closes an open frame popup
        /// and consumes the key, and a Windows key installs the keyboard hook that blocks Win+arrow
        /// combinations.
        /// </summary>
        void FrameWindowImpl_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {

            Engine.LogManager.RestartUserInputCheckingTimer();

            if (IsFullScreen)
            {
                // FramePopup is dereferenced here, so it must be assigned before full screen is
                // used.
                if (e.Key == Key.Escape && FramePopup.IsOpen)
                {
                    ToggleFramePopup();
                    e.Handled = true;
                }
                else if (e.Key == Key.LWin || e.Key == Key.RWin)
                {
                    SetWinKeyHook();
                }
            }
        }

        void FrameWindowImpl_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            Engine.LogManager.RestartUserInputCheckingTimer();
        }

        /// <summary>
        /// Moves the preview line by the workspace's current drag delta relative to the start
        /// offset; for example, an offset of 246 and a delta of 30 put the line at X 276.
        /// </summary>
        void Workspacemanager_EdgeDrag(object sender, MouseEventArgs e)
        {
            Talretec.Controls.Views.Workspace workspace = sender as Talretec.Controls.Views.Workspace;

            workspaceEdgeDragPosition.X = workspaceOffset + workspace.GetDelta();
        }

        /// <summary>
        /// Aligns the preview line with the dragged edge, shows it, and records its starting offset
        /// in the line's own coordinates.
        /// </summary>
        void Workspacemanager_EdgeDragStart(object sender, MouseEventArgs e)
        {
            Talretec.Controls.Views.Workspace workspace = sender as Talretec.Controls.Views.Workspace;

            //preview Row, Column 정보의 Align 설정
            if (workspace.IsLeftDocking())
            {
                partWorkspaceEdgeDragBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            }
            else
            {
                partWorkspaceEdgeDragBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            }

            //preview Display
            partWorkspaceEdgeDragBorder.Visibility = Visibility.Visible;

            // Both layouts are updated so the line's Width and the workspace's ActualWidth and
            // position are current before the point is translated.
            partWorkspaceEdgeDragBorder.UpdateLayout();
            workspace.GetNativeImpl().UpdateLayout();

            Point point = new Point(0, 0);
            //LeftDocking Workspace 리사이징 시에만, MainPanel 왼쪽측 시작지점 + width - Border width 만큼 이동
            if (workspace.IsLeftDocking())
            {
                // For a left-docked workspace the start is its right edge minus the line width;
                // for example, ActualWidth 250 and a 4-unit line give the point (246, 0). A
                // right-docked workspace starts from its origin.
                point = new Point(workspace.GetNativeImpl().ActualWidth - partWorkspaceEdgeDragBorder.Width, 0);
            }
            Point translatePoint = workspace.GetNativeImpl().TranslatePoint(point, partWorkspaceEdgeDragBorder);

            workspaceOffset = translatePoint.X;
            workspaceEdgeDragPosition.X = workspaceOffset;
        }

        /// <summary>
        /// Hides the line and resets the shared transform so the next drag starts from a clean
        /// offset.
        /// </summary>
        void Workspacemanager_EdgeDragEnd(object sender, MouseEventArgs e)
        {
            partWorkspaceEdgeDragBorder.Visibility = Visibility.Collapsed;

            workspaceEdgeDragPosition.X = 0;
        }

        /// <summary>
        /// While a modal loop is running on this thread, every drag is refused; text payloads are
        /// also refused by CancelDragDropText.
        /// </summary>
        void FrameWindowImpl_PreviewDragOver(object sender, DragEventArgs e)
        {
            if (ComponentDispatcher.IsThreadModal)
            {
                e.Effects = DragDropEffects.None;
                e.Handled = true;
            }

            CancelDragDropText(e);
        }

        /// <summary>
        /// Refuses drops of string data while a mouse button is held, marking the event handled so
        /// nothing below accepts it.
        /// </summary>
        private void CancelDragDropText(DragEventArgs e)
        {
            if (MouseUtil.IsMouseButtonDown() == true && e.Data.GetData(typeof(string)) is string)
            {
                e.Effects = DragDropEffects.None;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Must be called before the window sizes, changes OLE mode or is disposed; it subscribes
        /// the three edge-drag events that drive the preview line.
        /// </summary>
        public void SetWorkspaceManager(Controls.Manager.WorkspaceManager workspaceManager)
        {
            m_Workspacemanager = workspaceManager;

            m_Workspacemanager.EdgeDrag += Workspacemanager_EdgeDrag;
            m_Workspacemanager.EdgeDragStart += Workspacemanager_EdgeDragStart;
            m_Workspacemanager.EdgeDragEnd += Workspacemanager_EdgeDragEnd;
        }

        /// <summary>
        /// The first non-zero handle is cached. With ensureHandle false, a window whose native
        /// handle does not exist yet gets IntPtr.Zero and nothing is created; OnClosing relies on
        /// this to tell whether a native window exists.
        /// </summary>
        public IntPtr GetHandle(bool ensureHandle = true)
        {
            if (windowHandle == IntPtr.Zero)
            {
                windowHandle = new WindowInteropHelper(this).Handle;

                if (windowHandle == IntPtr.Zero && ensureHandle)
                {
                    windowHandle = new WindowInteropHelper(this).EnsureHandle();
                }
            }

            return windowHandle;
        }

        /// <summary>
        /// Flips the expanded flag, shows or hides the toolbox that is visible in the current mode,
        /// saves the new state with RecentManager and returns it.
        /// </summary>
        public bool ToggleToolPanel()
        {
            ToolPanelIsExpanded = !ToolPanelIsExpanded;

            if (this.IsFullScreen)
            {
                AnimateToolBox(FramePopup.ToolBoxPanel, ToolPanelIsExpanded);
            }
            else
            {
                AnimateToolBox(ToolBoxPanel, ToolPanelIsExpanded);
            }

            Engine.RecentManager.SetToolBoxPanelVisibility(ToolPanelIsExpanded);
            return ToolPanelIsExpanded;
        }

        /// <summary>
        /// Same as ToggleToolPanel but with an explicit target state, and without saving the state
        /// through RecentManager.
        /// </summary>
        public void ShowToolBoxPanel(bool visible)
        {
            if (visible)
            {
                ToolPanelIsExpanded = true;
            }
            else
            {
                ToolPanelIsExpanded = false;
            }

            if (this.IsFullScreen)
            {
                AnimateToolBox(FramePopup.ToolBoxPanel, visible);
            }
            else
            {
                AnimateToolBox(ToolBoxPanel, visible);
            }
        }

        /// <summary>
        /// Raises FocusedOnEditingView with the given arguments when anyone is subscribed.
        /// </summary>
        public void FocusEditingView(RoutedEventArgs args)
        {
            if (FocusedOnEditingView != null)
            {
                FocusedOnEditingView(this, args);
            }
        }

        /// <summary>
        /// Raises CloseDoc with this window as sender and null arguments.
        /// </summary>
        public void DocumentClose()
        {
            if (CloseDoc != null)
            {
                CloseDoc(this, null);
            }
        }

        public void Minimize()
        {
            this.WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// Returns to Normal from either the minimized or the maximized state.
        /// </summary>
        public void Normalize()
        {
            if (this.WindowState == WindowState.Minimized)
            {
                this.WindowState = WindowState.Normal;
            }
            this.WindowState = WindowState.Normal;
        }

        public void RestoreState()
        {
            this.WindowState = WindowState.Normal;
        }

        public void Maximize()
        {
            this.WindowState = WindowState.Maximized;
        }

        //N2 등에서 시스템 버튼을 제거 하면서, Maximix Button 을 통해 최대화를 토글하던 기능이 동작하지 않음...
        public void ToggleWindowState()
        {
            // Toggles only between Maximized and Normal; a minimized window is left unchanged.
            if (this.WindowState == WindowState.Maximized)
            {
                this.WindowState = WindowState.Normal;
            }
            else if (this.WindowState == WindowState.Normal)
            {
                this.WindowState = WindowState.Maximized;
            }
        }

        /// <summary>
        /// Closes an open popup; otherwise places it at the window's top-left, or at the work
        /// area's top-left when maximized, sized to the window width without the crop margins.
        /// </summary>
        public void ToggleFramePopup()
        {
            if (FramePopup.IsOpen)
            {
                FramePopup.IsOpen = false;
            }
            else
            {
                double leftOffset = 0;
                double topOffset = 0;
                if (this.WindowState == WindowState.Maximized)
                {
                    System.Windows.Rect rect = CoordinateUtil.GetWorkingRect(this);
                    leftOffset = rect.Left;
                    topOffset = rect.Top;
                    // For example, a maximized ActualWidth of 1936 with left and right crop of 8
                    // gives a popup width of 1920, so the popup covers only the visible part of
                    // the window.
                    FramePopup.Width = this.ActualWidth - MaximizeCropThickness.Left - MaximizeCropThickness.Right;
                }
                else
                {
                    leftOffset = this.Left;
                    topOffset = this.Top;
                    FramePopup.Width = this.ActualWidth - MaximizeCropThickness.Left - MaximizeCropThickness.Right;
                }

                FramePopup.HorizontalOffset = leftOffset;
                FramePopup.VerticalOffset = topOffset;
                FramePopup.IsOpen = true;
                // StaysOpen is turned off after opening, so a click outside the popup closes it.
                FramePopup.StaysOpen = false;
            }
        }

        /// <summary>
        /// Acts only in full screen with a popup assigned; opening is decided by IsShow, closing
        /// below by IsOpen.
        /// </summary>
        public void OpenFramePopup()
        {
            if (IsFullScreen && FramePopup != null && !FramePopup.IsShow)
            {
                this.ToggleFramePopup();
            }
        }

        public void CloseFramePopup()
        {
            if (IsFullScreen && FramePopup != null && FramePopup.IsOpen)
            {
                this.ToggleFramePopup();
            }
        }

        /// <summary>
        /// Entering in-place mode removes the chrome and, for a MenuBarImpl menu bar, hides its
        /// fold and close-document buttons; leaving shows those buttons again but does not restore
        /// a chrome.
        /// </summary>
        public void SetOleInPlace(bool set)
        {
            this.IsOleInPlaceServer = set;
            if (set)
            {
                WindowChrome.SetWindowChrome(this, null);
            }

            if (this.MenuBar is MenuBarImpl)
            {
                if (set)
                {
                    ((MenuBarImpl)this.MenuBar).FoldVisibility = Visibility.Collapsed;
                    ((MenuBarImpl)this.MenuBar).CloseDocVisibility = Visibility.Collapsed;
                }
                else
                {
                    ((MenuBarImpl)this.MenuBar).FoldVisibility = Visibility.Visible;
                    ((MenuBarImpl)this.MenuBar).CloseDocVisibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Reads the MINMAXINFO the system passes with WM_GETMINMAXINFO; a maximize position at or
        /// left of and above the screen origin means the window overhangs, and that overhang
        /// becomes the crop on all four sides.
        /// </summary>
        private void SetMaximizeCropThickness(IntPtr hwnd, IntPtr lParam)
        {
            MINMAXINFO mmi = (MINMAXINFO)Marshal.PtrToStructure(lParam, typeof(MINMAXINFO));

            // For example, ptMaxPosition (-8, -8) makes each side the absolute DIP value of 8
            // pixels, while (0, 5) fails the test and leaves the thickness at zero.
            if (mmi.ptMaxPosition.x <= 0 && mmi.ptMaxPosition.y <= 0)
            {
                this.MaximizeCropThickness = new Thickness(
                    Math.Abs(CoordinateUtil.PixelToDip(mmi.ptMaxPosition.x, true)),
                    Math.Abs(CoordinateUtil.PixelToDip(mmi.ptMaxPosition.y, false)),
                    Math.Abs(CoordinateUtil.PixelToDip(mmi.ptMaxPosition.x, true)),
                    Math.Abs(CoordinateUtil.PixelToDip(mmi.ptMaxPosition.y, false))
                );
            }

            // Set even when the thickness was left unchanged, so the measurement is not retried on
            // later messages.
            this.InitMaximizeCropThickness = true;
        }

        /// <summary>
        /// Sets the chrome's resize border and caption height for the given state; with no chrome
        /// it does nothing, and a title bar that has not been measured leaves the caption
        /// unchanged.
        /// </summary>
        public void SetChromeCaptionHeight(WindowState windowState)
        {
            WindowChrome windowChrome = WindowChrome.GetWindowChrome(this);
            if (windowChrome != null)
            {
                if (windowState == WindowState.Maximized)
                {
                    windowChrome.ResizeBorderThickness = new Thickness(0, 0, 0, 0);

                    // Full-screen and embedding styles get no caption area; otherwise the caption
                    // matches the title bar's measured height.
                    if (IsFullScreen || IsEmbeddingStyle)
                    {
                        windowChrome.CaptionHeight = 0;
                    }
                    else if (TitleBar != null && TitleBar.ActualHeight > 0)
                    {
                        //윈도우 창 높이 : TitleBar.ActualHeight + MaximizeCropThickness.Top + ResizeBorder.Top
                        //WindowChrome 의 CaptionHeight 값은 ResizBorder 영역을 포함 하지 않는 것 같습니다.
                        //그리고, RoundCorner 를 제거하려면 CaptionHIeght 의 값을 전체 윈도우 높이로 설정해야 하는 것 같습니다..
                        windowChrome.CaptionHeight = TitleBar.ActualHeight;
                    }
                }
                else
                {
                    windowChrome.ResizeBorderThickness = new Thickness(0, 0, 0, 0);

                    if (this.IsResizable == true)
                    {
                        windowChrome.ResizeBorderThickness = new Thickness(7, 7, 7, 7);
                    }


                    if (TitleBar != null && TitleBar.ActualHeight != 0)
                    {
                        // Example: a 32-unit title bar, a crop top of 8 and a resize border of 7
                        // that PixelToDip returns as 7 give a caption of 33. A result of zero or
                        // less keeps the previous caption.
                        if (TitleBar.ActualHeight + this.MaximizeCropThickness.Top - CoordinateUtil.PixelToDip(windowChrome.ResizeBorderThickness.Top, false) > 0)
                        {
                            windowChrome.CaptionHeight =
                                TitleBar.ActualHeight + this.MaximizeCropThickness.Top - CoordinateUtil.PixelToDip(windowChrome.ResizeBorderThickness.Top, false);
                        }
                    }

                }
            }

        }

        /// <summary>
        /// Taskbar 무시할 지 설정
        /// </summary>
        public bool IgnoreTaskbarOnMaximize
        {
            // The getter is private; the setter ignores any change once the window has loaded,
            // because OnApplyTemplate and UnregisterEvent base their subscriptions on this value.
            private get { return ignoreTaskbarOnMaximize; }
            set
            {
                if (!this.IsLoaded)
                {
                    ignoreTaskbarOnMaximize = value;
                }
            }
        }

        /// <summary>
        /// Subscribed only when IgnoreTaskbarOnMaximize is set: the chrome is removed while
        /// maximized and the saved one restored on any other state.
        /// </summary>
        void FrameWindowImpl_StateChanged(object sender, EventArgs e)
        {
            if (this.WindowState == WindowState.Maximized)
            {
                prevMaximzeChrome = WindowChrome.GetWindowChrome(this);
                WindowChrome.SetWindowChrome(this, null);
            }
            else if (prevMaximzeChrome != null)
            {
                WindowChrome.SetWindowChrome(this, prevMaximzeChrome);
            }
        }

        /// <summary>
        /// Subscribed only when IgnoreTaskbarOnMaximize is set; a double click on the title grid
        /// while maximized restores the window.
        /// </summary>
        void PartTitleMenuBarPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.WindowState == WindowState.Maximized && e.ClickCount == 2)
            {
                this.Normalize();
            }
        }

        #region WinProc
        /// <summary>
        /// Hooked into the window's HwndSource; it first takes the crop measurement from
        /// WM_GETMINMAXINFO while that is still pending and the taskbar is not ignored, then lets
        /// WindowMessageProc decide the return value.
        /// </summary>
        private IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (!InitMaximizeCropThickness && !IgnoreTaskbarOnMaximize)
            {
                if (msg == NativeMethods.WM_GETMINMAXINFO)
                {
                    SetMaximizeCropThickness(hwnd, lParam);
                }
            }

            if (WindowMessageProc != null)
            {
                // The handled flag is passed by reference into the event arguments, and their
                // Result becomes the hook's return value.
                WindowMessageEventArgs windowMessageArgs = new WindowMessageEventArgs(hwnd, msg, wParam, lParam, ref handled);

                WindowMessageProc(this, windowMessageArgs);

                return new IntPtr(windowMessageArgs.Result);
            }
            else
            {
                // With no subscriber the hook returns zero and leaves the handled flag as it came.
                return new IntPtr(0);
            }
        }
        #endregion

        #region Control Helper

        /// <summary>
        /// Closes the error tooltip of the focused edit control, found through FindParent from that
        /// control.
        /// </summary>
        private void CheckToolTipClosed()
        {
            // Popup 이 열린 상태에서 Frame의 위치가 변경되면, Popup 의 위치는 변경되지 않고 Frame 상에서 표시되던 위치 유지함...
            // 강제로 Popup 을 닫지 않으면 Frame 위치 변경 시, Popup Child 표시된 위치에서 Mouse Over 등 오작동 코드 발생.
            if (Keyboard.FocusedElement is EditImplBase)
            {
                IErrorToolTip errorToolTip = ((EditImplBase)Keyboard.FocusedElement).FindParent<IErrorToolTip>();
                if (errorToolTip != null)
                {
                    errorToolTip.CloseToolTip();
                }
            }
        }

        #endregion

        #region VisualMethods

        /// <summary>
        /// Does nothing without a Launcher; before the template is applied the request is stored in
        /// launcherVisibility, and afterwards the holder is shown directly, which raises the
        /// minimum-size handler.
        /// </summary>
        public void ShowLauncher()
        {
            if (this.Launcher == null)
                return;

            if (partLauncherHolder == null)
            {
                launcherVisibility = Visibility.Visible;
            }
            else if (partLauncherHolder.Visibility != Visibility.Visible)
            {
                partLauncherHolder.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Mirror of ShowLauncher: stores Collapsed before the template exists, otherwise collapses
        /// the holder.
        /// </summary>
        public void CloseLauncher()
        {
            if (this.Launcher == null)
                return;

            if (partLauncherHolder == null)
            {
                launcherVisibility = Visibility.Collapsed;
            }
            else if (partLauncherHolder.Visibility != Visibility.Collapsed)
            {
                partLauncherHolder.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Reports the pending visibility before the template exists and the holder's visibility
        /// afterwards; false whenever no Launcher is set.
        /// </summary>
        public bool IsShowLauncher()
        {
            if (this.Launcher == null)
                return false;

            if (partLauncherHolder == null)
            {
                return launcherVisibility == Visibility.Visible;
            }
            else
            {
                return partLauncherHolder.Visibility == Visibility.Visible;
            }
        }

        /// <summary>
        /// Gives the element a ScaleTransform as its LayoutTransform if it has none, then shows or
        /// collapses it according to expand.
        /// </summary>
        private void AnimateToolBox(FrameworkElement element, bool expand)
        {
            if (!(element.LayoutTransform is ScaleTransform))
            {
                element.LayoutTransform = new ScaleTransform();
            }

            ScaleTransform transform = (ScaleTransform)element.LayoutTransform;

            if (expand)
            {
                element.Visibility = Visibility.Visible;
            }
            else
            {
                element.Visibility = Visibility.Collapsed;
            }
        }

        #endregion

        #region Mouse Event Propagation for OleServer

        /// <summary>
        /// Forwards unhandled WPF mouse move, down and up events to the native child window hosted
        /// under the pointer in the current frame's center panel, after a series of checks that
        /// each end the process early.
        /// </summary>
        private void InputManager_PostProcessInput(object sender, ProcessInputEventArgs e)
        {
            // If not handled, pass into out-of-place window
            InputEventArgs inputArgs = e.StagingItem.Input;

            if (inputArgs.RoutedEvent != Mouse.MouseMoveEvent && inputArgs.RoutedEvent != Mouse.MouseDownEvent && inputArgs.RoutedEvent != Mouse.MouseUpEvent)
            {
                return;
            }

            if (inputArgs.Handled)
            {
                return;
            }

            // A FramePostProcessInput subscriber can take over the event by marking it handled,
            // which ends forwarding here.
            if (FramePostProcessInput != null)
            {
                //이 콜백에서 이벤트 발생해서 정상일 경우 진행 중지
                FramePostProcessInput(sender, inputArgs);
                if (inputArgs.Handled)
                {
                    return;
                }
            }

            if (Engine == null || disposed) { return; }

            // Only the frame that is current, active and backed by this window forwards input, so
            // other frames ignore the shared global event.
            if (Engine.FrameSite.CurrentFrame == null || !Engine.FrameSite.CurrentFrame.IsActive || Engine.FrameSite.CurrentFrame.GetNativeImpl() != this)
            {
                return;
            }

            if (IsShowLauncher())
            {
                return;
            }

            FrameworkElement originalSource = inputArgs.OriginalSource as FrameworkElement;
            // Forwarding continues only when OriginalSource is null, a MenuBarImpl, a ContextMenu,
            // a Popup, or an element whose parent is a Popup; any other source returns here.
            if (inputArgs.OriginalSource != null && !(originalSource is MenuBarImpl) && !(originalSource is System.Windows.Controls.ContextMenu) && !(originalSource is System.Windows.Controls.Primitives.Popup))
            {
                if (originalSource == null || !(originalSource.Parent is System.Windows.Controls.Primitives.Popup))
                {
                    return;
                }
            }

            FrameworkElement uiElement = Engine.FrameSite.CurrentFrame.CenterPanel as FrameworkElement;
            if (uiElement == null)
            {
                return;
            }

            if (PresentationSource.FromVisual(uiElement) == null)
            {
                return;
            }

            Point point = Mouse.GetPosition(uiElement);
            Point screenPoint = CoordinateUtil.GetScreenPoint(uiElement, point);

            // Points over a floating workspace, a floating popup or a DialogImpl belong to WPF
            // content above the native window and are not forwarded.
            if (Engine.FrameSite.CurrentFrame.WorkspaceManager.IsFloatingWorkspace(screenPoint))
            {
                return;
            }

            if (Engine.FloatingPopupManager.IsFloatingPopup(screenPoint))
            {
                return;
            }

            FrameworkElement fe = Mouse.DirectlyOver as FrameworkElement;
            if (fe != null && fe.FindParent<DialogImpl>() != null)
            {
                return;
            }

            // While the mouse is captured, moves stay with the capturing WPF element; only button
            // events are forwarded.
            if (Mouse.Captured != null && inputArgs.RoutedEvent == Control.MouseMoveEvent)
            {
                return;
            }

            // Find element on point
            hitTestResultList.Clear();

            if (hitTestFilterCallback == null)
            {
                hitTestFilterCallback = new HitTestFilterCallback(HitTestFilterInvisible);
            }
            if (hitTestCallback == null)
            {
                hitTestCallback = new HitTestResultCallback(HitTestCallback);
            }

            // Hit-tests the center panel at the pointer, skipping invisible subtrees, and collects
            // every result into hitTestResultList.
            VisualTreeHelper.HitTest(uiElement, hitTestFilterCallback, hitTestCallback, new PointHitTestParameters(point));

            foreach (HitTestResult hitTestResult in hitTestResultList)
            {
                // The first result with an HwndHost found by FindChild is used; after one message
                // is sent the method returns.
                if (hitTestResult.VisualHit.FindChild<HwndHost>() == null)
                {
                    continue;
                }

                HwndHost hwndHost = hitTestResult.VisualHit.FindChild<HwndHost>();
                if (hwndHost != null)
                {
                    int msg = 0;

                    if (inputArgs.RoutedEvent == Mouse.MouseMoveEvent)
                    {
                        // A move is not forwarded while the left or right button is held and a
                        // context menu is open.
                        if (!(Mouse.RightButton == System.Windows.Input.MouseButtonState.Pressed && Engine.ContextMenuManager.IsOpenedContextMenu(false))
                            && !(Mouse.LeftButton == System.Windows.Input.MouseButtonState.Pressed && Engine.ContextMenuManager.IsOpenedContextMenu(false)))
                        {
                            msg = (int)NativeMethods.WM.MOUSEMOVE;
                        }
                    }
                    else if (inputArgs.RoutedEvent == Mouse.MouseDownEvent)
                    {
                        if (((MouseButtonEventArgs)inputArgs).ChangedButton == System.Windows.Input.MouseButton.Left)
                        {
                            msg = (int)NativeMethods.WM.LBUTTONDOWN;
                        }
                        else if (((MouseButtonEventArgs)inputArgs).ChangedButton == System.Windows.Input.MouseButton.Right)
                        {
                            msg = (int)NativeMethods.WM.RBUTTONDOWN;
                        }
                    }
                    else if (inputArgs.RoutedEvent == Mouse.MouseUpEvent)
                    {
                        if (((MouseButtonEventArgs)inputArgs).ChangedButton == System.Windows.Input.MouseButton.Left)
                        {
                            msg = (int)NativeMethods.WM.LBUTTONUP;
                        }
                        else if (((MouseButtonEventArgs)inputArgs).ChangedButton == System.Windows.Input.MouseButton.Right)
                        {
                            msg = (int)NativeMethods.WM.RBUTTONUP;
                        }
                    }

                    // Buttons other than left and right leave msg at zero and end the loop without
                    // sending anything.
                    if (msg == 0)
                    {
                        break;
                    }

                    // The position is taken relative to the HwndHost and converted to pixels,
                    // because native mouse messages carry client coordinates in pixels.
                    Point hwndHostPoint = Mouse.GetPosition(hwndHost);
                    hwndHostPoint.X = CoordinateUtil.DipToPixel(hwndHostPoint.X, true);
                    hwndHostPoint.Y = CoordinateUtil.DipToPixel(hwndHostPoint.Y, false);

                    IntPtr tempHwnd = hwndHost.Handle;

                    System.Drawing.Point startPoint = new System.Drawing.Point();
                    startPoint.X = (int)hwndHostPoint.X;
                    startPoint.Y = (int)hwndHostPoint.Y;
                    // Converted to screen coordinates only to find, through WindowFromPoint, the
                    // native window actually under the pointer.
                    NativeMethods.ClientToScreen(tempHwnd, ref startPoint);

                    IntPtr realTargetHWND = NativeMethods.WindowFromPoint(startPoint);
                    if (realTargetHWND != IntPtr.Zero && PostProcessInputWnd != null)
                    {
                        PostProcessInpuArgs ppia = new PostProcessInpuArgs(realTargetHWND, false);
                        PostProcessInputWnd(this, ppia);
                        if (ppia.Result)
                        {
                            tempHwnd = realTargetHWND;
                        }
                    }
                    // Button presses are preceded by WM_MOUSEACTIVATE, sent to the same target
                    // window.
                    if (msg == (int)NativeMethods.WM.LBUTTONDOWN || msg == (int)NativeMethods.WM.RBUTTONDOWN)
                    {
                        NativeMethods.SendMessage(tempHwnd, (UInt32)NativeMethods.WM.MOUSEACTIVATE, IntPtr.Zero, IntPtr.Zero);
                    }

                    // lParam packs Y in the high word and X in the low word; for example, X 300
                    // and Y 200 give (200 << 16) | 300 = 13107500.
                    NativeMethods.SendMessage(tempHwnd, (UInt32)msg, IntPtr.Zero, (IntPtr)(((int)hwndHostPoint.Y) << 16 | (((int)hwndHostPoint.X) & 0xFFFF)));

                    return;
                }
            }
        }

        /// <summary>
        /// Filter for the center-panel hit test: invisible elements are skipped with their
        /// subtrees, and visible elements that refuse hit tests are skipped themselves while their
        /// children are still tested. A visual that is neither a UIElement nor a UIElement3D is
        /// treated as invisible.
        /// </summary>
        private HitTestFilterBehavior HitTestFilterInvisible(DependencyObject potentialHitTestTarget)
        {
            // Test for element's visibility before the call to test for IsHitTestVisible, since visibility is
            // inherited and Visibility is a much cheaper property than IsHitTestVisible.
            bool isVisible = false;
            bool isHitTestVisible = false;

            UIElement element = potentialHitTestTarget as UIElement;

            if (element != null)
            {
                isVisible = element.IsVisible;
                if (isVisible)
                {
                    isHitTestVisible = element.IsHitTestVisible;
                }
            }
            else
            {
                UIElement3D ele3D = potentialHitTestTarget as UIElement3D;

                if (ele3D != null)
                {
                    isVisible = ele3D.IsVisible;
                    if (isVisible)
                    {
                        isHitTestVisible = ele3D.IsHitTestVisible;
                    }
                }
            }

            if (isVisible)
            {
                if (!isHitTestVisible)
                {
                    // Skip all descendents -- this element is relatively cheap, but its descendents
                    // may not be.  Continue with siblings.
                    return HitTestFilterBehavior.ContinueSkipSelf;
                }

                // This element is visible and hittest visible; continue on to children.
                return HitTestFilterBehavior.Continue;
            }

            // Skip this whole subtree - this element is invisible so its descendents are as well.
            // Don't continue with siblings!  They're probably Popups or other things that have
            // Visibility.Visible and are not descendents of this element.
            return HitTestFilterBehavior.ContinueSkipSelfAndChildren;
        }

        /// <summary>
        /// Records each hit and asks the hit test to keep going, so all results at the point are
        /// collected.
        /// </summary>
        private HitTestResultBehavior HitTestCallback(HitTestResult result)
        {
            hitTestResultList.Add(result);
            return HitTestResultBehavior.Continue;
        }
        #endregion

        #region 윈도우 HotKey 무효화

        /// <summary>
        /// Holding the delegate in a field keeps it alive while the native hook refers to it;
        /// otherwise the garbage collector could reclaim it during the hook's lifetime.
        /// </summary>
        private event NativeMethods.HookProc hookProc;
        /// <summary>
        /// Low-level keyboard hook installed while a Windows key is held in full screen: it
        /// swallows Win+arrow key-downs and removes itself when a Windows key is released.
        /// </summary>
        private IntPtr KeyboardHookProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            // A negative nCode means the message must be passed on untouched, so only non-negative
            // codes are examined.
            if (nCode >= 0)
            {
                //KeyDown
                if ((int)wParam == (int)NativeMethods.WM.KEYDOWN)
                {
                    if (Keyboard.IsKeyDown(Key.LWin) || Keyboard.IsKeyDown(Key.RWin))
                    {
                        // The first int of the low-level hook's KBDLLHOOKSTRUCT is the virtual-key
                        // code, which is converted to a WPF Key and compared with the four arrow
                        // keys.
                        if (KeyInterop.KeyFromVirtualKey(System.Runtime.InteropServices.Marshal.ReadInt32(lParam)) == Key.Left ||
                            KeyInterop.KeyFromVirtualKey(System.Runtime.InteropServices.Marshal.ReadInt32(lParam)) == Key.Right ||
                            KeyInterop.KeyFromVirtualKey(System.Runtime.InteropServices.Marshal.ReadInt32(lParam)) == Key.Up ||
                            KeyInterop.KeyFromVirtualKey(System.Runtime.InteropServices.Marshal.ReadInt32(lParam)) == Key.Down)
                        {
                            // A non-zero return stops the key from going further, so the Win+arrow
                            // combination never reaches the system.
                            return new IntPtr(1);//예외 핸들링 됨을 알림
                        }
                    }
                }
                //KeyUp
                else if ((int)wParam == (int)NativeMethods.WM.KEYUP)
                {
                    Key key = KeyInterop.KeyFromVirtualKey(System.Runtime.InteropServices.Marshal.ReadInt32(lParam));
                    if (key == Key.LWin || key == Key.RWin)
                    {
                        SetWinKeyUnHook();
                    }
                }

            }

            // Any key not swallowed above is passed to the next hook in the chain.
            return NativeMethods.CallNextHookEx(hookId, nCode, wParam, lParam);
        }

        /// <summary>
        /// Installs a system-wide low-level keyboard hook once; while hookId is non-zero, repeated
        /// calls from repeated Windows key presses add nothing.
        /// </summary>
        public void SetWinKeyHook()
        {

            if (hookProc == null)
            {
                hookProc = KeyboardHookProc;
            }
            using (Process curProcess = Process.GetCurrentProcess())
            using (ProcessModule curModule = curProcess.MainModule)
            {

                if (hookId == IntPtr.Zero)
                {
                    // Thread id 0 with the main module's handle installs the hook for every thread
                    // on the desktop, as low-level keyboard hooks require.
                    hookId = NativeMethods.SetWindowsHookEx((int)NativeMethods.WH.WH_KEYBOARD_LL, hookProc,
                        NativeMethods.GetModuleHandle(curModule.ModuleName), 0);
                }
            }
        }

        /// <summary>
        /// Removes the hook if installed and resets hookId so SetWinKeyHook can install it again;
        /// called on Windows key release and on Dispose.
        /// </summary>
        private void SetWinKeyUnHook()
        {
            if (hookId != IntPtr.Zero)
            {
                NativeMethods.UnhookWindowsHookEx(hookId);
                hookId = IntPtr.Zero;
            }
        }

        #endregion

    }
}
