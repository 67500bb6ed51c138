/*
 * Hosts an engine-skinned WPF dialog window that hooks its templated title buttons, opacity slider
 * and dialog button panel, sizes itself from a root template part and places itself over its
 * owner. The constructor sets window defaults and subscribes to lifecycle events. OnApplyTemplate
 * then finds and hooks the parts, OnSourceInitialized performs the first default measure and
 * positioning, and MeasureOverride keeps the minimum sizes in step with the content. The root is
 * measured under different MeasureMode values set through Util.SetMeasureMode: DialogMin for
 * minimums, DialogDefault for the initial size and Normal afterwards, so each Measure is bracketed
 * by those calls. Modeless dialogs fade while inactive and come back on activation or hover, and
 * Dispose releases everything unless the dialog is cacheable.
 */
namespace Talretec.Controls.Native
{
	using System;
	using System.ComponentModel;
	using System.Reflection;
	using System.Windows;
	using System.Windows.Automation.Peers;
	using System.Windows.Controls;
	using System.Windows.Data;
	using System.Windows.Input;
	using System.Windows.Interop;
	using System.Windows.Shell;

	using Talretec.Foundation;
	using Talretec.Util;

	/// <summary>Interop for Dialog box
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "This warning will be 'fixed'at .NET framework 4.7.")]
	[TemplatePart(Name = "PART_ContextHelp", Type = typeof(TitleButtonImpl))]
	[TemplatePart(Name = "PART_Help", Type = typeof(TitleButtonImpl))]
	[TemplatePart(Name = "PART_Close", Type = typeof(TitleButtonImpl))]
	[TemplatePart(Name = "PART_Root", Type = typeof(FrameworkElement))]
	[TemplatePart(Name = "PART_Opacity", Type = typeof(SliderImpl))]
	public sealed class DialogImpl : Window, IDisposable
	{
		/// <summary>
		/// 系统菜单项
		/// </summary>
		public enum SystemMenu
		{
			/// <summary>
			/// 还原
			/// </summary>
			Restore,
			/// <summary>
			/// 移动
			/// </summary>
			Move,
			/// <summary>
			/// 大小
			/// </summary>
			Size,
			/// <summary>
			/// 最小化
			/// </summary>
			Minimize,
			/// <summary>
			/// 最大化
			/// </summary>
			Maximize
		}

        /// <summary>
        /// Template parts cached by OnApplyTemplate. Each stays null until the template is applied,
        /// or when the template lacks that part, so every use checks for null. Dispose disposes the
        /// three title buttons and the slider and then drops them.
        /// </summary>
        private TitleButtonImpl partContextHelp;
        private TitleButtonImpl partHelp;
        private TitleButtonImpl partClose;
        private SliderImpl partOpacity;

        /// <summary>
        /// Looked up under the name "PART_DialogButtonPanel". Its GotKeyboardFocus handler moves
        /// logical focus to the default button when the panel presenter itself takes focus.
        /// </summary>
        private ContentControl partDialogButtonPanel;

        /// <summary>
        /// Root element that all of the sizing code measures. MeasureOverride and
        /// UpdateHeight/UpdateSize return early while it is null, but OnSourceInitialized,
        /// ResetDialogMinHeight and ResetDialogHeight use it directly, so they need the template to
        /// be applied first.
        /// </summary>
        private FrameworkElement partRoot;

        /// <summary>
        /// Reflected handle to the non-public static AlwaysShowFocusVisual property of
        /// KeyboardNavigation. It is fetched each time the dialog becomes visible and cleared when
        /// it hides. While it is set, it is switched on when this dialog activates and off when it
        /// deactivates, so the flag follows this dialog's activation.
        /// </summary>
        private PropertyInfo alwaysShowFocusVisual;

        /// <summary>
        /// 说明
        /// </summary>
        public static readonly DependencyProperty IsBottomLayoutProperty =
            DependencyProperty.Register("IsBottomLayout", typeof(bool), typeof(DialogImpl), new PropertyMetadata(false));

        /// <summary>
        /// 说明
        /// </summary>
        public static readonly DependencyProperty QuickMenuPanelProperty =
            DependencyProperty.Register("QuickMenuPanel", typeof(FrameworkElement), typeof(DialogImpl), new PropertyMetadata(null));

        /// <summary>
        /// 说明
        /// </summary>
        public static readonly DependencyProperty DialogButtonPanelProperty =
            DependencyProperty.Register("DialogButtonPanel", typeof(FrameworkElement), typeof(DialogImpl), new PropertyMetadata(null));

        /// <summary>
        /// 对话框内容边距
        /// </summary>
        public static readonly DependencyProperty ContentMarginProperty =
            DependencyProperty.Register("ContentMargin", typeof(Thickness), typeof(DialogImpl), new PropertyMetadata(new Thickness(0, 0, 0, 0)));

        /// <summary>
        /// 说明
        /// </summary>
        public static readonly DependencyProperty IsSheetProperty =
            DependencyProperty.Register("IsSheet", typeof(bool), typeof(DialogImpl), new PropertyMetadata(false));

        /// <summary>
        /// 说明
        /// </summary>
        public static readonly DependencyProperty HelpProperty =
            DependencyProperty.Register("Help", typeof(string), typeof(DialogImpl), new PropertyMetadata(""));

        /// <summary>
        /// 说明
        /// </summary>
        public static readonly DependencyProperty HasContextHelpProperty =
            DependencyProperty.Register("HasContextHelp", typeof(bool), typeof(DialogImpl), new PropertyMetadata(false));

        /// <summary>
        /// Backing field for IsContextHelpMode. The property setter also switches the cursor, so
        /// assign through the property rather than this field.
        /// </summary>
        private bool isContextHelpMode = false;

        /// <summary>广告面板
        /// </summary>
        public static readonly DependencyProperty AdViewPanelProperty =
            DependencyProperty.Register("AdViewPanel", typeof(FrameworkElement), typeof(DialogImpl), new PropertyMetadata(null));

        /// <summary>说明
        /// </summary>
        public static readonly DependencyProperty IsResizeableProperty =
            DependencyProperty.Register("IsResizeable", typeof(bool), typeof(DialogImpl), new PropertyMetadata(false));

        /// <summary> 弹出窗体首次测量信息
        /// </summary>
        public FirstMeasureInfo FirstMeasureInfo;


        /// <summary>说明
        /// </summary>
        public static readonly DependencyProperty IsModelessProperty =
            DependencyProperty.Register("IsModeless", typeof(bool), typeof(DialogImpl), new PropertyMetadata(false));

        /// <summary>说明
        /// </summary>
        public static readonly DependencyProperty IsSupportOpacityProperty =
            DependencyProperty.Register("IsSupportOpacity", typeof(bool), typeof(DialogImpl), new PropertyMetadata(false));

        /// <summary>
        /// Cached so that OnCreateAutomationPeer hands out the same peer on every call. Dispose
        /// clears it.
        /// </summary>
        private AutomationPeer automationPeer;

        /// <summary>
        /// 関連ヘルプ
        /// </summary>
        public EventHandler<MouseButtonEventArgs> ContextHelped;

        /// <summary>
        /// Set by Dispose(bool) for a non-cacheable dialog, so the release steps run at most once.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Caption height saved from the WindowChrome just before Deactivated zeroes it.
        /// SetOriginTrans writes it back only when it is nonzero, so a chrome whose caption height
        /// was zero to begin with is left alone.
        /// </summary>
        private double captionHeight;

        /// <summary>
        /// True while a modeless dialog is shown at the faded 0.2 opacity. The Deactivated,
        /// MouseLeave, MouseEnter and SetOriginTrans handlers test it so that fading and restoring
        /// alternate, and the saved opacity is never overwritten with the faded value.
        /// </summary>
        private bool isTrans;

        /// <summary>
        /// 是否需要计算最小宽度
        /// </summary>
        public bool IsNeedCalcMinWidth = true;

        /// <summary>
        /// 是否需要计算最小高度
        /// </summary>
        public bool IsNeedCalcMinHeight = true;

        /// <summary>
        /// Opacity to restore after a fade. It is captured in OnApplyTemplate and again each time
        /// the dialog fades. Example: a dialog at 0.9 that fades stores 0.9 here, shows 0.2, and
        /// gets 0.9 back on activation.
        /// </summary>
        private double opacity = 1;

        /// <summary>
        /// 静态构造函数
        /// </summary>
        static DialogImpl()
        {
            // Points the default style key at this type, so the theme style and its template,
            // which supplies the PART_ elements, are applied to this window.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DialogImpl), new FrameworkPropertyMetadata(typeof(DialogImpl)));
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="engine">引擎</param>
        public DialogImpl(Engine engine)
        {
            // Kept for almost every later step: skin resources here, strings in OnApplyTemplate,
            // the frame site and compat manager in the size and location handlers, and
            // RecentManager when the layout is saved.
            this.Engine = engine;

            // Both factors, requested with true and with false, must exceed 1.1 before layout
            // rounding is turned off. Example: 1.25 and 1.25 turn it off, while 1.25 and 1.0 leave
            // it on.
            if (1.1 < CoordinateUtil.DpiFactor(true) &&
                1.1 < CoordinateUtil.DpiFactor(false))
            {   // UI 識別領域暫時障害対応
                this.UseLayoutRounding = false;
            }

            WindowStyle = WindowStyle.SingleBorderWindow;

            // Resizing starts disabled. Only the IsResizeable setter turns it on, and no code here
            // turns it back off.
            ResizeMode = ResizeMode.NoResize;

            // Owner becomes whichever application window is active at construction, or null. When
            // it is null, OnSourceInitialized links the HWND to the frame site's dialog handle
            // instead.
            Owner = FindOwner();
            // Replaces this window's resource dictionary with the engine's skin dictionary, which
            // the template and the styles resolve against.
            this.Resources = engine.SkinManager.Dic;

            // With a main window present, the position stays manual because ResetDlgPos computes
            // it from the engine owner. Without one, the window system centres the dialog on
            // screen.
            if (Application.Current.MainWindow != null)
            {
                WindowStartupLocation = WindowStartupLocation.Manual;
            }
            else
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }

            // Lets WPF size the window to its content until OnSourceInitialized switches to manual
            // sizing and applies the measured default size.
            this.SizeToContent = SizeToContent.WidthAndHeight;
            // These four handlers are removed again in UnregisterEvent. The Loaded handler also
            // detaches itself after its first run.
            this.Loaded += new RoutedEventHandler(DialogImpl_Loaded);
            this.SizeChanged += new SizeChangedEventHandler(DialogImpl_SizeChanged);
            this.LocationChanged += new EventHandler(DialogImpl_LocationChanged);
            this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(DialogImpl_IsVisibleChanged);
            // Set through the property so that the cursor starts as the arrow.
            this.IsContextHelpMode = false;
            // Minimums start at zero so that MeasureOverride can raise them from the DialogMin
            // measurement before the default measure happens.
            this.MinWidth = 0;
            this.MinHeight = 0;
            // While this is false, MeasureOverride computes the minimum sizes and
            // OnSourceInitialized runs the default measure.
            this.IsDefaultMeasured = false;
            // Not cacheable by default, so Dispose releases everything unless a caller sets
            // IsCacheable.
            this.IsCacheable = false;
        }

        #region Events
        /// <summary>
        /// ヘルプ
        /// </summary>
        public event RoutedEventHandler Helped;

        /// <summary>
        /// 関連ヘルプキャンセル
        /// </summary>
        public event RoutedEventHandler RequestContextHelpClosing;

        /// <summary>
        /// 中央へ移動
        /// </summary>
        public event EventHandler MoveToCentering;

        /// <summary>
        /// 内容フォーカス
        /// </summary>
        public event RoutedEventHandler ContentFocused;

        /// <summary>
        /// 閉じるボタンクリック
        /// </summary>
        public event EventHandler CloseButtonClicked;

        /// <summary>
        /// 既定測定完了
        /// </summary>
        public event EventHandler DefaultMeasured;

        /// <summary>
        /// 透明度変更
        /// </summary>
        public event RoutedPropertyChangedEventHandler<double> OpacityChanged;
        #endregion

        #region Properties
        /// <summary>
        /// 引擎
        /// </summary>
        private Engine Engine { get; set; }

        /// <summary>
        /// 関連ヘルプボタン
        /// </summary>
        public TitleButtonImpl PartContextHelpSite
        {
            get { return this.partContextHelp; }
        }

        /// <summary>
        /// ヘルプボタン
        /// </summary>
        public TitleButtonImpl PartHelpSite
        {
            get { return this.partHelp; }
        }

        /// <summary>
        /// 閉じるボタン
        /// </summary>
        public TitleButtonImpl PartCloseSite
        {
            get { return this.partClose; }
        }

        /// <summary>
        /// ダイアログボタンパネル
        /// </summary>
        public ContentControl PartDialogButtonPanel
        {
            get { return this.partDialogButtonPanel; }
        }

        /// <summary>
        /// 既定幅
        /// </summary>
        public double? DefaultWidth { private get; set; }

        /// <summary>
        /// 既定高さ
        /// </summary>
        public double? DefaultHeight { private get; set; }

        /// <summary>
        /// タイトル
        /// </summary>
        public string Caption
        {
            // Never returns null. A null Title reads as an empty string.
            get
            {
                if (this.Title == null)
                {
                    return string.Empty;
                }
                return this.Title;
            }
            set
            {
                this.Title = value;
            }
        }

        /// <summary>
        /// 说明
        /// </summary>
        public bool IsBottomLayout
        {
            get { return (bool)GetValue(IsBottomLayoutProperty); }
            set { SetValue(IsBottomLayoutProperty, value); }
        }

        /// <summary>
        /// 说明
        /// </summary>
        public FrameworkElement QuickMenuPanel
        {
            get { return (FrameworkElement)GetValue(QuickMenuPanelProperty); }
            set { SetValue(QuickMenuPanelProperty, value); }
        }

        /// <summary>
        /// 说明
        /// </summary>
        public FrameworkElement DialogButtonPanel
        {
            get { return (FrameworkElement)GetValue(DialogButtonPanelProperty); }
            set { SetValue(DialogButtonPanelProperty, value); }
        }

        /// <summary>
        /// 对话框内容边距
        /// </summary>
        public Thickness ContentMargin
        {
            get { return (Thickness)GetValue(ContentMarginProperty); }
            set { SetValue(ContentMarginProperty, value); }
        }

        /// <summary>
        /// 说明
        /// </summary>
        public bool IsSheet
        {
            get { return (bool)GetValue(IsSheetProperty); }
            set { SetValue(IsSheetProperty, value); }
        }

        /// <summary>
        /// 说明
        /// </summary>
        public string Help
        {
            get { return (string)GetValue(HelpProperty); }
            set { SetValue(HelpProperty, value); }
        }

        /// <summary>
        /// ヘルプボタンの表示
        /// </summary>
        public bool HelpVisibility
        {
            set
            {
                // This only has an effect once the template has supplied the help button. A value
                // set earlier is dropped, not stored. The same holds for
                // DialogButtonPanelVisibility and CloseButtonToolTip.
                if (this.partHelp != null)
                {
                    if (value)
                    {
                        this.partHelp.Visibility = Visibility.Visible;
                        return;
                    }
                    this.partHelp.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// 说明
        /// </summary>
        public bool HasContextHelp
        {
            get { return (bool)GetValue(HasContextHelpProperty); }
            set { SetValue(HasContextHelpProperty, value); }
        }

        /// <summary>
        /// 関連ヘルプモード
        /// </summary>
        public bool IsContextHelpMode
        {
            get
            {
                return this.isContextHelpMode;
            }
            set
            {
                this.isContextHelpMode = value;
                // The Help cursor shows that the next left click inside the dialog picks a target
                // for context help.
                if (this.IsContextHelpMode)
                {
                    this.Cursor = Cursors.Help;
                    return;
                }
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// ダイアログボタンパネルの表示
        /// </summary>
        public Visibility DialogButtonPanelVisibility
        {
            set
            {
                if (this.partDialogButtonPanel != null)
                {
                    this.partDialogButtonPanel.Visibility = value;
                }
            }
        }

        /// <summary>
        /// 閉じるボタンのツールチップ
        /// </summary>
        public string CloseButtonToolTip
        {
            set
            {
                if (this.partClose != null)
                {
                    this.partClose.ToolTip = value;
                }
            }
        }

        /// <summary>广告面板
        /// </summary>
        public UIElement AdViewPanel
        {
            get { return (UIElement)GetValue(AdViewPanelProperty); }
            set { SetValue(AdViewPanelProperty, value); }
        }

        /// <summary>说明
        /// </summary>
        public bool IsResizeable
        {
            get
            {
                return (bool)GetValue(IsResizeableProperty);
            }
            set
            {
                // Setting false leaves ResizeMode unchanged, so a dialog once made resizable stays
                // resizable at the window level.
                if (value)
                {
                    ResizeMode = ResizeMode.CanResize;
                }
                SetValue(IsResizeableProperty, value);
            }
        }

        /// <summary>
        /// 是否包含可变大小的控件
        /// </summary>
        private bool ContainResizeable { get; set; }

        /// <summary>
        /// 是否已完成默认测量
        /// </summary>
        public bool IsDefaultMeasured { get; set; }

        /// <summary>
        /// 是否强制指定左边位置
        /// </summary>
        public bool IsForcedLeft { private get; set; }

        /// <summary>
        /// 是否强制指定上边位置
        /// </summary>
        public bool IsForcedTop { private get; set; }

        /// <summary>
        /// 是否可缓存
        /// </summary>
        public bool IsCacheable { get; set; }

        /// <summary>
        /// 大小是否已改变
        /// </summary>
        public bool IsSizeChanged { get; set; }

        /// <summary>
        /// 位置是否已改变
        /// </summary>
        public bool IsLocationChanged { get; set; }

        /// <summary>
        /// 是否已显示
        /// </summary>
        public bool IsShown { get; set; }

        /// <summary>
        /// 对话框ID
        /// </summary>
        public string DialogID { get; set; }

        /// <summary>说明
        /// </summary>
        public bool IsModeless
        {
            get
            {
                return (bool)GetValue(IsModelessProperty);
            }
            set
            {
                SetValue(IsModelessProperty, value);
                // Modeless dialogs drop the standard border and allow transparency, which the fade
                // in the activation and mouse handlers uses. WPF accepts AllowsTransparency only
                // before the window is shown, so this must be set before Show.
                if (value)
                {
                    WindowStyle = WindowStyle.None;
                    AllowsTransparency = true;
                }
            }
        }

        /// <summary>说明
        /// </summary>
        public bool IsSupportOpacity
        {
            get
            {
                return (bool)GetValue(IsSupportOpacityProperty);
            }
            set
            {
                // Same window changes as IsModeless, but the fade handlers test only IsModeless,
                // so this alone does not enable fading.
                SetValue(IsSupportOpacityProperty, value);
                if (value)
                {
                    WindowStyle = WindowStyle.None;
                    AllowsTransparency = true;
                }
            }
        }

        /// <summary>
        /// 是否可变大小
        /// </summary>
        public bool IsResizable { get; set; }
        #endregion

        /// <summary>
        /// デストラクタ
        /// </summary>
        public void Dispose()
        {
            // A cacheable dialog ignores Dispose completely and keeps its handlers, parts and
            // bindings, so it can be shown again.
            if (!IsCacheable)
            {
                this.Dispose(true);
            }
        }

        /// <summary>
        /// 解放IDisposable对象，清除事件绑定
        /// </summary>
        /// <param name="disposing">是否正在释放，disposing为false时跳过</param>
        private void Dispose(bool disposing)
        {
            if (!IsCacheable)
            {
                // The release runs once. The disposed flag is set even when disposing is false, so
                // a later Dispose(true) on that instance does nothing.
                if (this.disposed == false &&
                    disposing == true)
                {
                    // Handlers come off first, while the part fields are still set, because
                    // UnregisterEvent needs them to detach the Click, ValueChanged and
                    // GotKeyboardFocus handlers.
                    this.UnregisterEvent();
                    // Bindings on the window are removed before the properties below are reset to
                    // empty values.
                    BindingOperations.ClearAllBindings(this);
                    this.Engine = null;
                    this.DefaultWidth = null;
                    this.DefaultHeight = null;
                    this.Caption = string.Empty;
                    this.alwaysShowFocusVisual = null;
                    this.DialogButtonPanel = null;
                    this.Help = null;
                    // The CloseButtonToolTip setter reaches partClose, so it has to run before
                    // partClose is disposed and cleared below.
                    this.CloseButtonToolTip = null;
                    this.Content = null;

                    // Each title button and the slider is disposed and then dropped. The null
                    // checks cover a template that lacked the part.
                    if (this.partContextHelp != null)
                    {
                        this.partContextHelp.Dispose();
                        this.partContextHelp = null;
                    }
                    if (this.partHelp != null)
                    {
                        this.partHelp.Dispose();
                        this.partHelp = null;
                    }
                    if (this.partClose != null)
                    {
                        this.partClose.Dispose();
                        this.partClose = null;
                    }
                    if (this.partOpacity != null)
                    {
                        this.partOpacity.Dispose();
                        this.partOpacity = null;
                    }
                    this.partRoot = null;
                    this.partDialogButtonPanel = null;
                    automationPeer = null;
                    if (this.AdViewPanel != null)
                    {
                        this.AdViewPanel = null;
                    }
                }
                disposed = true;
            }
        }

        /// <summary>
        /// 解绑事件
        /// </summary>
        private void UnregisterEvent()
        {
            // Removing with a newly created delegate works because delegate equality compares
            // target and method. Removing a handler that was never added, such as LayoutUpdated on
            // a dialog that was never reshown, does nothing.
            this.Loaded -= new RoutedEventHandler(DialogImpl_Loaded);
            this.SizeChanged -= new SizeChangedEventHandler(DialogImpl_SizeChanged);
            this.LocationChanged -= new EventHandler(DialogImpl_LocationChanged);
            this.IsVisibleChanged -= new DependencyPropertyChangedEventHandler(DialogImpl_IsVisibleChanged);
            this.LayoutUpdated -= new EventHandler(DialogImpl_LayoutUpdated);
            this.MouseLeave -= new MouseEventHandler(DialogImpl_MouseLeave);
            this.MouseEnter -= new MouseEventHandler(DialogImpl_MouseEnter);
            this.Activated -= new EventHandler(DialogImpl_Activated);
            this.Deactivated -= new EventHandler(DialogImpl_Deactivated);
            if (this.partContextHelp != null)
            {
                this.partContextHelp.Click -= new RoutedEventHandler(partContextHelp_Click);
            }
            if (this.partHelp != null)
            {
                this.partHelp.Click -= new RoutedEventHandler(partHelp_Click);
            }
            if (this.partClose != null)
            {
                this.partClose.Click -= new RoutedEventHandler(partClose_Click);
            }
            if (this.partOpacity != null)
            {
                this.partOpacity.ValueChanged -= new RoutedPropertyChangedEventHandler<double>(partOpacity_ValueChanged);
            }
            if (this.partDialogButtonPanel != null)
            {
                this.partDialogButtonPanel.GotKeyboardFocus -= new KeyboardFocusChangedEventHandler(partDialogButtonPanel_GotKeyboardFocus);
            }
            // Each event delegate is handed to a Dispose helper. ContextHelped is included even
            // though it is a public delegate field, not an event.
            this.Helped.Dispose();
            this.ContextHelped.Dispose();
            this.RequestContextHelpClosing.Dispose();
            this.MoveToCentering.Dispose();
            this.ContentFocused.Dispose();
            this.CloseButtonClicked.Dispose();
            this.DefaultMeasured.Dispose();
            this.OpacityChanged.Dispose();
        }

        /// <summary>OnCreateAutomationPeer
        /// </summary>
        /// <returns>return all of peer</returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // The peer is built on the first request and reused afterwards.
            if (automationPeer == null)
            {
                automationPeer = new DialogImplAutomationPeer(this);
            }
            return automationPeer;
        }

        #region Override Methods
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The window handle is used to reach the native system menu, from which the Maximize
            // and Minimize entries are removed by position.
            WindowInteropHelper interopTarget = new WindowInteropHelper(this);
            IntPtr menu = NativeMethods.GetSystemMenu(interopTarget.Handle, false);
            // Maximize (position 4) is removed before Minimize (position 3). If Minimize went
            // first, Maximize would shift down to position 3 and the second call would remove a
            // different entry.
            NativeMethods.RemoveMenu(menu, (int)SystemMenu.Maximize, MenuFlags.MF_BYPOSITION);
            NativeMethods.RemoveMenu(menu, (int)SystemMenu.Minimize, MenuFlags.MF_BYPOSITION);

            // Parts are fetched with as, so a part of the wrong type is treated like a missing
            // one.
            this.partRoot = this.GetTemplateChild("PART_Root") as FrameworkElement;

            this.partContextHelp = this.GetTemplateChild("PART_ContextHelp") as TitleButtonImpl;
            if (this.partContextHelp != null)
            {
                // Button captions are read from the engine's string table under the keys shown.
                this.partContextHelp.Caption = this.Engine.StringManager.GetString("IDS_QuickHelp");
                this.partContextHelp.Click += new RoutedEventHandler(partContextHelp_Click);
            }
            this.partHelp = this.GetTemplateChild("PART_Help") as TitleButtonImpl;
            if (this.partHelp != null)
            {
                this.partHelp.Caption = this.Engine.StringManager.GetString("IDS_Help");
                this.partHelp.Click += new RoutedEventHandler(partHelp_Click);
            }
            // Under the TalroTo option both help buttons stay collapsed whatever the template
            // shows.
            if (this.Engine != null && this.Engine.Framework != null && this.Engine.Framework.IsOption("TalroTo"))
            {
                if (this.partContextHelp != null)
                {
                    this.partContextHelp.Visibility = Visibility.Collapsed;
                }
                if (this.partHelp != null)
                {
                    this.partHelp.Visibility = Visibility.Collapsed;
                }
            }

            // The close button's Click is forwarded as CloseButtonClicked.
            this.partClose = this.GetTemplateChild("PART_Close") as TitleButtonImpl;
            if (this.partClose != null)
            {
                this.partClose.Click += new RoutedEventHandler(partClose_Click);
            }

            // The slider drives the opacity of modeless dialogs through partOpacity_ValueChanged.
            this.partOpacity = this.GetTemplateChild("PART_Opacity") as SliderImpl;
            if (this.partOpacity != null)
            {
                this.partOpacity.ValueChanged += new RoutedPropertyChangedEventHandler<double>(partOpacity_ValueChanged);
            }

            this.partDialogButtonPanel = this.GetTemplateChild("PART_DialogButtonPanel") as ContentControl;
            if (this.partDialogButtonPanel != null)
            {
                this.partDialogButtonPanel.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(partDialogButtonPanel_GotKeyboardFocus);
            }

            // The fade handlers are attached here rather than in the constructor, so they only run
            // once a template has been applied. UnregisterEvent removes them.
            this.MouseLeave += new MouseEventHandler(DialogImpl_MouseLeave);
            this.MouseEnter += new MouseEventHandler(DialogImpl_MouseEnter);
            this.Activated += new EventHandler(DialogImpl_Activated);
            this.Deactivated += new EventHandler(DialogImpl_Deactivated);

            // Seeds the restore value with the opacity the window has at template time.
            this.opacity = this.Opacity;
        }

        /// <summary>
        /// DialogImpl_Deactivated
        /// </summary>
        /// <param name="sender">引き出し元から引数</param>
        /// <param name="e">イベント情報</param>
        private void DialogImpl_Deactivated(object sender, EventArgs e)
        {
            // Fades a modeless dialog only if it is not already faded. The caption height is saved
            // and then zeroed, and the current opacity is saved before 0.2 is applied, so
            // SetOriginTrans can restore both on the next activation.
            if (this.IsModeless == true && this.isTrans == false)
            {
                WindowChrome chrome = WindowChrome.GetWindowChrome(this);
                captionHeight = chrome.CaptionHeight;
                chrome.CaptionHeight = 0;

                opacity = this.Opacity;

                this.Opacity = 0.2;
                this.isTrans = true;
            }
        }

        /// <summary>
        /// DialogImpl_Activated
        /// </summary>
        /// <param name="sender">引き出し元から引数</param>
        /// <param name="e">イベント情報</param>
        private void DialogImpl_Activated(object sender, EventArgs e)
        {
            // Activation always undoes both the fade and the zeroed caption height.
            this.SetOriginTrans();
        }

        /// <summary>
        /// DialogImpl_MouseEnter
        /// </summary>
        /// <param name="sender">引き出し元から引数</param>
        /// <param name="e">イベント情報</param>
        private void DialogImpl_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hovering over a faded modeless dialog that is still inactive restores the saved
            // opacity. The caption height stays at zero until the dialog is activated.
            if (this.IsModeless == true && this.IsActive == false && this.isTrans == true)
            {
                this.Opacity = opacity;
                this.isTrans = false;
            }
        }

        /// <summary>
        /// DialogImpl_MouseLeave
        /// </summary>
        /// <param name="sender">引き出し元から引数</param>
        /// <param name="e">イベント情報</param>
        private void DialogImpl_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving an inactive modeless dialog fades it again, saving the current opacity
            // first. A slider change made meanwhile is therefore kept.
            if (this.IsModeless == true && this.IsActive == false && this.isTrans == false)
            {
                opacity = this.Opacity;

                this.Opacity = 0.2;
                this.isTrans = true;
            }
        }

        /// <summary>
        /// SetOriginTrans
        /// </summary>
        public void SetOriginTrans()
        {
            // Applies only to modeless dialogs. The caption height is restored when a nonzero
            // value was saved, and the opacity only when the dialog is currently faded. It is
            // public, so callers can force the unfaded state.
            if (this.IsModeless == true)
            {
                WindowChrome chrome = WindowChrome.GetWindowChrome(this);
                if (this.captionHeight != 0)
                {
                    chrome.CaptionHeight = this.captionHeight;
                }
                if (this.isTrans == true)
                {
                    this.Opacity = opacity;
                    this.isTrans = false;
                }
            }
        }

        /// <summary>
        /// 窗体句柄初始化后触发
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            // Without a WPF owner, this HWND is passed to SetWindowLong with index -8 and the
            // handle the frame site reports for its current frame. This is skipped when either
            // handle is zero.
            if (this.Owner == null)
            {
                IntPtr hwnd = GetHandle();
                IntPtr sysHandle = Engine.FrameSite.GetSystemDialogHandle(Engine.FrameSite.CurrentFrame);
                if (hwnd != IntPtr.Zero && sysHandle != IntPtr.Zero)
                {
                    NativeMethods.SetWindowLong(hwnd, -8, sysHandle.ToInt32());
                }
            }

            IntPtr hWnd = GetHandle();
            // Reads this window's value at index -16 and writes it back with the four bits
            // 0x80000, 0x40000, 0x10000 and 0x20000 cleared, keeping every other bit.
            NativeMethods.SetWindowLong(hWnd, -16, NativeMethods.GetWindowLong(hWnd, -16) & ~0x80000 & ~0x40000 & ~0x10000 & ~0x20000);

            // Happens once. The root is measured with unlimited space in DialogDefault mode and
            // the window takes that size, but no less than DefaultWidth and DefaultHeight when
            // they are given.
            if (this.IsDefaultMeasured == false)
            {
                // Switches to manual sizing so the explicit Width and Height below govern the
                // window.
                this.SizeToContent = SizeToContent.Manual;

                Util.SetMeasureMode(partRoot, Widgets.MeasureMode.DialogDefault);
                partRoot.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

                // Set before Width and Height change, so any later MeasureOverride takes the
                // branch for an already measured dialog.
                this.IsDefaultMeasured = true;

                Size size = partRoot.DesiredSize;
                // Example: a desired size of 320 by 180 with DefaultWidth 400 and no DefaultHeight
                // gives a window of 400 by 180.
                double width = Math.Max(size.Width, this.DefaultWidth.HasValue ? this.DefaultWidth.Value : 0);
                double height = Math.Max(size.Height, this.DefaultHeight.HasValue ? this.DefaultHeight.Value : 0);
                // If the default height is below the MinHeight found in the DialogMin pass,
                // MinHeight is lowered to it so the window can take that height. Width has no
                // matching adjustment.
                if (height < this.MinHeight)
                {
                    this.MinHeight = height;
                }
                this.Width = width;
                this.Height = height;
            }

            // Positioning runs in Normal mode, and the root is then marked Completed.
            Util.SetMeasureMode(partRoot, Widgets.MeasureMode.Normal);
            ResetDlgPos();
            Util.SetMeasureMode(partRoot, Widgets.MeasureMode.Completed);

            // Tries to activate the dialog once it is sized and positioned.
            WindowUtil.TryActivate(this);
        }

        /// <summary>
        /// 窗体加载后触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DialogImpl_Loaded(object sender, RoutedEventArgs e)
        {
            // Decided once after load. MeasureOverride and the SizeChanged handler then use it to
            // recompute MinHeight whenever the width changes.
            this.ContainResizeable = Util.ContainResizeable(partRoot);
            // Detaches itself, so a cached dialog that is shown again does not repeat this.
            // IsVisibleChanged hooks LayoutUpdated to set the focus again in that case.
            this.Loaded -= new RoutedEventHandler(DialogImpl_Loaded);
            SetDefaultFocus();
        }

        /// <summary>
        /// 窗体区域更新完成后触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DialogImpl_LayoutUpdated(object sender, EventArgs e)
        {
            // A one-shot handler that removes itself, so focus is reset once per reshow and not on
            // every layout pass.
            this.LayoutUpdated -= new EventHandler(DialogImpl_LayoutUpdated);
            SetDefaultFocus();
        }

        /// <summary>
        /// 测量
        /// </summary>
        /// <param name="availableSize">大小</param>
        /// <returns>约束大小</returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            // Reports zero until the template supplies the root.
            if (this.partRoot == null)
            {
                return new Size(0, 0);
            }
            if (this.IsDefaultMeasured == false)
            {
                // Before the default measure, measuring the root in DialogMin mode within the
                // offered size yields the minimum width and height. Each is written only when its
                // IsNeedCalc flag is set.
                if (this.IsNeedCalcMinWidth || this.IsNeedCalcMinHeight)
                {
                    Util.SetMeasureMode(partRoot, Widgets.MeasureMode.DialogMin);
                    partRoot.Measure(availableSize);
                    if (this.IsNeedCalcMinWidth)
                    {
                        this.MinWidth = partRoot.DesiredSize.Width;
                    }
                    if (this.IsNeedCalcMinHeight)
                    {
                        this.MinHeight = partRoot.DesiredSize.Height;
                    }
                }
            }
            else
            {
                // After the default measure, a dialog with resizable content that is offered a
                // width different from its actual width recomputes MinHeight for that width and
                // reports a height of at least MinHeight. Example: at an offered width of 500 the
                // root wants 300 by 160 and MinHeight stays 200, so the result is 300 by 200.
                if (ContainResizeable && availableSize.Width != ActualWidth)
                {
                    ResetDialogMinHeight(availableSize.Width);
                    return new Size(partRoot.DesiredSize.Width, Math.Max(MinHeight, partRoot.DesiredSize.Height));
                }
                else
                {
                    // Otherwise the base Window measure runs, but its result is discarded and the
                    // root's desired size is returned.
                    base.MeasureOverride(availableSize);
                }
            }
            return partRoot.DesiredSize;
        }

        /// <summary>
        /// キーイベント
        /// </summary>
        /// <param name="e">引数</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Alt+F4 does not reach the base handler. It raises CloseButtonClicked with null
            // arguments, so closing goes through the same listeners as the close button, and
            // nothing happens when there are none.
            if ((e.KeyboardDevice.Modifiers == ModifierKeys.Alt) && (e.GetRealKey() == Key.F4))
            {
                if (this.CloseButtonClicked != null)
                {
                    this.CloseButtonClicked(this, null);
                }
            }
            else
            {
                base.OnKeyDown(e);
            }
        }

        /// <param name="e">引数</param>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Any key press asks listeners to close a context help that is showing.
            base.OnPreviewKeyDown(e);

            // 関連ヘルプをキャンセル
            this.OnRequestContextHelpClosing(e);
        }

        /// <param name="e">引数</param>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // A left click first closes any context help that is showing. In context help mode it
            // then requests help for the click through ContextHelped and leaves the mode, so each
            // press of the context help button serves one click.
            base.OnPreviewMouseLeftButtonDown(e);

            // 関連ヘルプをキャンセル
            this.OnRequestContextHelpClosing(e);

            // 関連ヘルプ表示
            if (this.IsContextHelpMode == true)
            {
                this.OnContextHelp(e);
                this.IsContextHelpMode = false;
            }
        }

        /// <param name="e">引数</param>
        protected override void OnPreviewMouseRightButtonDown(MouseButtonEventArgs e)
        {
            // A right click requests context help whether or not context help mode is on.
            base.OnPreviewMouseRightButtonDown(e);

            // 関連ヘルプをキャンセル
            this.OnRequestContextHelpClosing(e);

            // 関連ヘルプ表示
            this.OnContextHelp(e);
        }

        /// <summary>
        /// 関連ヘルプ
        /// </summary>
        /// <param name="e">引数</param>
        private void OnContextHelp(MouseButtonEventArgs e)
        {
            // Raised only when HasContextHelp is true. Listeners get the original mouse arguments,
            // so they can locate the clicked element.
            if (this.HasContextHelp == true)
            {
                EventHandler<MouseButtonEventArgs> contextHelped = this.ContextHelped;
                if (contextHelped != null)
                {
                    contextHelped(this, e);
                }
            }
        }

        /// <summary>
        /// 関連ヘルプキャンセル
        /// </summary>
        /// <param name="e">引数</param>
        private void OnRequestContextHelpClosing(RoutedEventArgs e)
        {
            // Gated by HasContextHelp in the same way as OnContextHelp.
            if (this.HasContextHelp == true)
            {
                RoutedEventHandler requestContextHelpClosing = this.RequestContextHelpClosing;
                if (requestContextHelpClosing != null)
                {
                    requestContextHelpClosing(this, e);
                }
            }
        }

        /// <summary>
        /// OnActivated
        /// </summary>
        /// <param name="e">For VS FxCop</param>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            // Paired with OnDeactivated, so the reflected flag is on only while this dialog is
            // active.
            if (alwaysShowFocusVisual != null)
            {
                alwaysShowFocusVisual.SetValue(null, true, null);
            }
        }

        /// <summary>
        /// OnContentRendered
        /// </summary>
        /// <param name="e">For VS FxCop</param>
        protected override void OnContentRendered(EventArgs e)
        {
            // Runs after the first render. It raises DefaultMeasured, starts the tracking of user
            // changes by setting IsShown, and records the rendered size and minimums in
            // FirstMeasureInfo, which UpdateHeight and UpdateSize pass to RecentManager.
            if (this.DefaultMeasured != null)
            {
                this.DefaultMeasured(this, EventArgs.Empty);
            }
            IsShown = true;
            FirstMeasureInfo.Width = this.Width;
            FirstMeasureInfo.Height = this.Height;
            FirstMeasureInfo.MinWidth = this.MinWidth;
            FirstMeasureInfo.MinHeight = this.MinHeight;
        }

        /// <summary>
        /// OnDeactivated
        /// </summary>
        /// <param name="e">For VS FxCop</param>
        protected override void OnDeactivated(EventArgs e)
        {
            base.OnDeactivated(e);
            if (alwaysShowFocusVisual != null)
            {
                alwaysShowFocusVisual.SetValue(null, false, null);
            }
        }

        /// <summary>
        /// OnClosing
        /// </summary>
        /// <param name="e">For VS FxCop</param>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // When a modeless dialog really closes, meaning no Closing handler cancelled it, focus
            // goes back to its owner.
            if (this.IsModeless)
            {
                if (this.Owner != null && e.Cancel == false)
                {
                    this.Owner.Focus();
                }
            }
        }
        #endregion

        #region Event Callbacks
        /// <summary>
        /// partDialogButtonPanel_GotKeyboardFocus
        /// </summary>
        /// <param name="sender">引き出し元から引数</param>
        /// <param name="e">引数</param>
        private void partDialogButtonPanel_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Ignored until the dialog has loaded. Logical focus in the content's focus scope is
            // cleared, and if the presenter named "DialogButtonPanel" took focus, the default
            // button is selected again.
            if (Content != null && this.IsLoaded == true)
            {
                FocusManager.SetFocusedElement(FocusManager.GetFocusScope(Content as FrameworkElement), null);
                if (e.NewFocus is ContentPresenter &&
                    ((FrameworkElement)e.NewFocus).Name == "DialogButtonPanel")
                {
                    this.UpdateDefaultButton();
                }
            }
        }

        /// <summary>
        /// DialogImpl_SizeChanged
        /// </summary>
        /// <param name="sender">引き出し元から引数</param>
        /// <param name="e">引数</param>
        private void DialogImpl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // These flags only ever turn on. Once shown, the first size change of a modeless or
            // resizable dialog sets IsSizeChanged. Sizing before the first render does not count
            // because IsShown is still false.
            if (IsShown && !IsSizeChanged)
            {
                if (IsModeless || IsResizeable)
                {
                    this.IsSizeChanged = true;
                }
            }
            // A width change on a dialog with resizable content recomputes MinHeight for the new
            // width.
            if (ContainResizeable)
            {
                ResetDialogMinHeight(e.NewSize.Width);
            }
            // Resizing closes the error tooltip of a focused spin control. When the current frame
            // is a compat window, it also closes all tooltips of that frame.
            this.CheckToolTipClosed();
            if (this.Engine.FrameSite.CurrentFrame != null &&
                this.Engine.CompatManager.IsCompatWindow(this.Engine.FrameSite.CurrentFrame))
            {
                this.Engine.CompatManager.CloseAllToolTip(this.Engine.FrameSite.CurrentFrame);
            }
        }

        /// <summary>
        /// DialogImpl_LocationChanged
        /// </summary>
        /// <param name="sender">引き出し元から引数</param>
        /// <param name="e">引数</param>
        private void DialogImpl_LocationChanged(object sender, EventArgs e)
        {
            // Tracked like IsSizeChanged: the first move after the first render of a modeless or
            // resizable dialog sets the flag, which UpdateHeight and UpdateSize report.
            if (IsShown && !IsLocationChanged)
            {
                if (IsModeless || IsResizeable)
                {
                    this.IsLocationChanged = true;
                }
            }
            // Moving closes the same tooltips as resizing does.
            this.CheckToolTipClosed();
            if (this.Engine.FrameSite.CurrentFrame != null &&
                this.Engine.CompatManager.IsCompatWindow(this.Engine.FrameSite.CurrentFrame))
            {
                this.Engine.CompatManager.CloseAllToolTip(this.Engine.FrameSite.CurrentFrame);
            }
        }

        /// <summary>
        /// DialogImpl_IsVisibleChanged
        /// </summary>
        /// <param name="sender">引き出し元から引数</param>
        /// <param name="e">引数</param>
        private void DialogImpl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                // Looked up again on every show, because hiding the dialog clears the reference.
                alwaysShowFocusVisual = typeof(KeyboardNavigation).GetProperty("AlwaysShowFocusVisual",
                        System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
                if (alwaysShowFocusVisual != null)
                {
                    alwaysShowFocusVisual.SetValue(null, true, null);
                }
                // A cached dialog shown again is already loaded, so Loaded does not fire. The
                // one-shot LayoutUpdated handler reruns SetDefaultFocus instead.
                if (IsCacheable && this.IsLoaded)
                {
                    this.LayoutUpdated += new EventHandler(DialogImpl_LayoutUpdated);
                }
            }
            else
            {
                if (alwaysShowFocusVisual != null)
                {
                    alwaysShowFocusVisual.SetValue(null, false, null);
                    alwaysShowFocusVisual = null;
                }
            }
        }

        /// <summary>
        /// IDC_QUICK_HELP_BTN 関連ヘルプ
        /// </summary>
        /// <param name="sender">引き出し元から引数</param>
        /// <param name="e">引数</param>
        private void partContextHelp_Click(object sender, RoutedEventArgs e)
        {
            // Toggles the mode, so pressing the button again cancels a pending context help.
            this.IsContextHelpMode = !this.IsContextHelpMode;
        }

        /// <summary>
        /// IDC_HELP_BUTTON ヘルプ
        /// </summary>
        /// <param name="sender">引き出し元から引数</param>
        /// <param name="e">引数</param>
        private void partHelp_Click(object sender, RoutedEventArgs e)
        {
            if (this.Helped != null)
            {
                this.Helped(this, e);
            }
        }

        /// <summary>
        /// IDC_CLOSE_BTN 閉じる
        /// </summary>
        /// <param name="sender">引き出し元から引数</param>
        /// <param name="e">引数</param>
        private void partClose_Click(object sender, RoutedEventArgs e)
        {
            if (CloseButtonClicked != null)
            {
                CloseButtonClicked(sender, e);
            }
        }

        /// <summary>
        /// IDC_OPACITY_SLIDER 透明度
        /// </summary>
        /// <param name="sender">引き出し元から引数</param>
        /// <param name="e">引数</param>
        private void partOpacity_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (this.IsModeless)
            {
                // The slider changes opacity only for modeless dialogs. The restore value is not
                // updated here; it is captured at the next fade.
                base.Opacity = e.NewValue;
                if (null != this.OpacityChanged)
                {
                    this.OpacityChanged(this, e);
                }
            }
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// グループボックスの初期フォーカス設定
        /// </summary>
        public void SetDefaultFocus()
        {
            // Selects the default button first, then lets ContentFocused listeners (given null
            // arguments) move focus into the content.
            this.UpdateDefaultButton();
            if (this.ContentFocused != null)
            {
                this.ContentFocused(this, null);
            }
        }

        /// <summary>
        /// 既定ボタンの有効性判定
        /// </summary>
        /// <returns>有効ならtrue</returns>
        public bool IsEnabledDefaultButton()
        {
            // Only a GridImpl panel is inspected. It returns true as soon as any DialogButtonImpl
            // child marked IsDefault has IsContentEnabled, so a disabled default button earlier in
            // Children does not stop the search. Any other panel gives false.
            if (this.DialogButtonPanel != null && this.DialogButtonPanel is GridImpl)
            {
                foreach (var b in (this.DialogButtonPanel as GridImpl).Children)
                {
                    DialogButtonImpl button = b as DialogButtonImpl;
                    if (button != null && button.IsDefault)
                    {
                        if (button.IsContentEnabled)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
		
        /// <summary>
        /// 既定ボタンの更新
        /// </summary>
        public void UpdateDefaultButton()
        {
            if (this.DialogButtonPanel != null)
            {
                if (this.DialogButtonPanel is GridImpl)
                {
                    // Two passes over Children in order. The first takes the first default button
                    // whether or not it is enabled, the second the first enabled button, and with
                    // neither the scope's focused element is cleared. Example: with Cancel
                    // (enabled) before OK (default, disabled), OK is chosen.
                    DependencyObject focusScope = FocusManager.GetFocusScope(DialogButtonPanel);

                    foreach (var b in (this.DialogButtonPanel as GridImpl).Children)
                    {
                        DialogButtonImpl button = b as DialogButtonImpl;
                        if (button != null)
                        {
                            if (button.IsDefault)
                            {
                                FocusManager.SetFocusedElement(focusScope, button);
                                return;
                            }
                        }
                    }

                    foreach (var b in (this.DialogButtonPanel as GridImpl).Children)
                    {
                        DialogButtonImpl button = b as DialogButtonImpl;
                        if (button != null)
                        {
                            if (button.IsEnabled)
                            {
                                FocusManager.SetFocusedElement(focusScope, button);
                                return;
                            }
                        }
                    }

                    FocusManager.SetFocusedElement(focusScope, null);
                }
            }
        }

        /// <summary>
        /// 是否需要关闭弹出框
        /// </summary>
        private void CheckToolTipClosed()
        {
            // Acts only when keyboard focus is on an EditImplBase. The error tooltips of an
            // enclosing SpinImpl and an enclosing SpinComboImpl are each closed independently.
            EditImplBase focusedElem = Keyboard.FocusedElement as EditImplBase;
            if (focusedElem != null)
            {
                SpinImpl spin = Util.FindParent<SpinImpl>(focusedElem);
                if (spin != null && spin.ErrorToolTip != null)
                {
                    spin.ErrorToolTip.IsOpen = false;
                }
                SpinComboImpl spinCombo = Util.FindParent<SpinComboImpl>(focusedElem);
                if (spinCombo != null && spinCombo.ErrorToolTip != null)
                {
                    spinCombo.ErrorToolTip.IsOpen = false;
                }
            }
        }

        /// <summary>
        /// 位置初始化
        /// </summary>
        public void ResetDlgPos()
        {
            // MoveToCentering is raised with null arguments even when both coordinates are forced.
            // Otherwise the dialog is centred on the engine owner and clamped to the monitors.
            // Only unforced coordinates are applied, but the adjusted width and height are always
            // applied. Example: with only the left forced, Left stays and Top is centred.
            if (this.MoveToCentering != null)
            {
                this.MoveToCentering(this, null);
            }
            if (this.IsForcedLeft && this.IsForcedTop)
            {
                return;
            }
            Point center = CoordinateUtil.CalcToCenter(this, this.Engine.Owner);
            Rect rect = new Rect(center, new System.Windows.Size(this.Width, this.Height));
            rect = CoordinateUtil.AdjustMonitorsRect(rect);
            if (!this.IsForcedLeft)
            {
                this.Left = rect.Left;
            }
            if (!this.IsForcedTop)
            {
                this.Top = rect.Top;
            }
            this.Width = rect.Width;
            this.Height = rect.Height;
        }

        /// <summary>
        /// ウィンドゥハンドル取得
        /// </summary>
        /// <returns>ウィンドウハンドル</returns>
        public IntPtr GetHandle()
        {
            // The handle is zero until the native window has been created.
            var interopHelper = new WindowInteropHelper(this);
            return interopHelper.Handle;
        }

        /// <summary>
        /// 非透過ダイアログに置き換えるウィンドウを探す
        /// </summary>
        /// <returns>ウィンドウオーナー</returns>
        public static Window FindOwner()
        {
            // Gives null without an application or a main window. Otherwise it returns the first
            // active window in Application.Windows order, or null when none is active.
            if (Application.Current == null)
            {
                return null;
            }

            if (Application.Current.MainWindow == null)
            {
                return null;
            }
            else
            {
                foreach (Window w in Application.Current.Windows)
                {
                    if (w.IsActive)
                    {
                        return w;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// ハンドルから対象ウィンドウを探す
        /// </summary>
        /// <param name="hwnd">ウィンドウハンドル</param>
        /// <returns>ウィンドウ</returns>
        public static Window FindWindow(IntPtr hwnd)
        {
            // Gives null for a zero handle, a missing application or main window, or no match.
            // Otherwise it returns the first application window whose handle equals hwnd.
            if (hwnd == IntPtr.Zero)
            {
                return null;
            }

            if (Application.Current == null)
            {
                return null;
            }

            if (Application.Current.MainWindow == null)
            {
                return null;
            }
            else
            {
                foreach (Window w in Application.Current.Windows)
                {
                    WindowInteropHelper helper = new WindowInteropHelper(w);
                    if (helper.Handle == hwnd)
                    {
                        return w;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// calcMinHeight by new Width
        /// </summary>
        /// <param name="newWidth">Width</param>
        private void ResetDialogMinHeight(double newWidth)
        {
            // Measures the root at the new width with unlimited height in DialogMin mode. Example
            // with MinHeight 150 and Height 200: a desired 120 sets MinHeight to 120, a desired
            // 180 sets it to 180, and a desired 240 sets both Height and MinHeight to 240. Normal
            // mode is restored at the end.
            Util.SetMeasureMode(partRoot, Widgets.MeasureMode.DialogMin);
            partRoot.Measure(new Size(newWidth, double.PositiveInfinity));

            if (partRoot.DesiredSize.Height < MinHeight)
            {
                MinHeight = partRoot.DesiredSize.Height;
            }
            else if (partRoot.DesiredSize.Height <= Height)
            {
                MinHeight = partRoot.DesiredSize.Height;
            }
            else
            {
                Height = partRoot.DesiredSize.Height;
                MinHeight = partRoot.DesiredSize.Height;
            }

            Util.SetMeasureMode(partRoot, Widgets.MeasureMode.Normal);
        }

        /// <summary>
        /// Dialog高度重新设置
        /// </summary>
        /// <param name="delta">变换值</param>
        /// <param name="changeHeight">是否更改高度，默认：是</param>
        /// <param name="changeMinHeight">是否更改最小高度，默认：是</param>
        public void ResetDialogHeight(double delta, bool changeHeight = true, bool changeMinHeight = true)
        {
            // 测量minHeight
            Util.SetMeasureMode(partRoot, Widgets.MeasureMode.DialogMin);
            // Measures at the current width with unlimited height in DialogMin mode, then returns
            // to Normal mode before the desired height is read.
            partRoot.Measure(new Size(Width, double.PositiveInfinity));
            Util.SetMeasureMode(partRoot, Widgets.MeasureMode.Normal);
            // 测量结果
            double desiredHeight = partRoot.DesiredSize.Height;

            // Heights are compared at five decimals, so tiny floating-point differences do not
            // flip the branch. Example of shrinking: MinHeight 200, desired 170, Height 250 and
            // delta -30 give MinHeight 170 and Height max(170, 220) = 220.
            if (Math.Round(desiredHeight, 5) < Math.Round(MinHeight, 5))
            {
                if (changeMinHeight)
                {
                    MinHeight = desiredHeight;
                }
                if (changeHeight)
                {
                    double oldHeight = Height;
                    // The new height is clamped so it never falls below MinHeight.
                    Height = Math.Max(MinHeight, Height + delta);
                    // diff == 0 表示子模板的测量变化已经被执行，否则子模板的测量变化可能无效，从而导致子模板错误
                    if (Math.Round(oldHeight, 5) == Math.Round(Height, 5))
                    {
                        partRoot.Measure(new Size(Width, Height));
                    }
                }
            }
            else
            {
                // Growing or equal branch: the height changes first, and MinHeight is raised only
                // if the desired height then fits. Example: MinHeight 150, desired 190, Height 180
                // and delta 20 give Height 200 and MinHeight 190. With delta 0, Height stays 180
                // and MinHeight stays 150.
                if (changeHeight)
                {
                    double oldHeight = Height;
                    Height = Math.Max(MinHeight, Height + delta);
                    if (Math.Round(oldHeight, 5) == Math.Round(Height, 5))
                    {
                        // As in the shrinking branch, the root is re-measured when the clamped
                        // height did not change.
                        partRoot.Measure(new Size(Width, Height));
                    }
                }
                if (changeMinHeight)
                {
                    if (Math.Round(desiredHeight, 5) <= Math.Round(Height, 5))
                    {
                        MinHeight = desiredHeight;
                    }
                }
            }
        }

        /// <summary>
        /// 窗口高度更新
        /// </summary>
        public void UpdateHeight()
        {
            if (partRoot == null)
            {
                return;
            }

            // The old MinHeight is kept, so the change passed on is the new desired height minus
            // it. Example: an old MinHeight of 150 and a desired 190 pass a delta of 40.
            // UpdateLayout runs first so pending layout changes are in place before measuring.
            double minHeight = MinHeight;
            Util.SetMeasureMode(partRoot, Widgets.MeasureMode.DialogMin);
            partRoot.UpdateLayout();
            partRoot.Measure(new Size(Width, double.PositiveInfinity));
            Util.SetMeasureMode(partRoot, Widgets.MeasureMode.Normal);

            double size = partRoot.DesiredSize.Height;
            ResetDialogHeight(size - minHeight);

            // The resulting position, size, minimums, first-render values and both change flags
            // are stored under DialogID.
            this.Engine.RecentManager.SetDlgSerialInfo(
                DialogID,
                new Point(Left, Top),
                new Size(this.Width, Height),
                MinWidth,
                MinHeight,
                FirstMeasureInfo.Width,
                FirstMeasureInfo.Height,
                FirstMeasureInfo.MinWidth,
                FirstMeasureInfo.MinHeight,
                IsSizeChanged,
                IsLocationChanged);
        }

        /// <summary>
        /// 窗口大小更新
        /// </summary>
        public void UpdateSize()
        {
            if (partRoot == null)
            {
                return;
            }
            // Reruns the default sizing of OnSourceInitialized without repositioning. The
            // DialogMin pass with content sizing and an invalidated measure comes first, then the
            // DialogDefault measure with unlimited space.
            this.IsDefaultMeasured = false;
            Util.SetMeasureMode(partRoot, Widgets.MeasureMode.DialogMin);
            this.SizeToContent = SizeToContent.WidthAndHeight;
            partRoot.InvalidateMeasure();

            this.SizeToContent = SizeToContent.Manual;

            Util.SetMeasureMode(partRoot, Widgets.MeasureMode.DialogDefault);
            partRoot.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

            this.IsDefaultMeasured = true;

            Size size = partRoot.DesiredSize;
            // The same rule as the first sizing: the larger of the desired size and
            // DefaultWidth/DefaultHeight, with MinHeight lowered if needed.
            double width = Math.Max(size.Width, this.DefaultWidth.HasValue ? this.DefaultWidth.Value : 0);
            double height = Math.Max(size.Height, this.DefaultHeight.HasValue ? this.DefaultHeight.Value : 0);
            if (height < this.MinHeight)
            {
                this.MinHeight = height;
            }
            this.Width = width;
            this.Height = height;
            Util.SetMeasureMode(partRoot, Widgets.MeasureMode.Normal);
            // The new layout is stored under DialogID before listeners hear of it.
            this.Engine.RecentManager.SetDlgSerialInfo(
                DialogID,
                new Point(Left, Top),
                new Size(this.Width, Height),
                MinWidth,
                MinHeight,
                FirstMeasureInfo.Width,
                FirstMeasureInfo.Height,
                FirstMeasureInfo.MinWidth,
                FirstMeasureInfo.MinHeight,
                IsSizeChanged,
                IsLocationChanged);
            // DefaultMeasured is raised again, so listeners react to the re-measure just as they
            // do after the first render.
            if (this.DefaultMeasured != null)
            {
                this.DefaultMeasured(this, EventArgs.Empty);
            }
        }
        #endregion
    }
}
