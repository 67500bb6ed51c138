/*
 * Wraps a native WPF dialog window (DialogImpl) in a widget-based dialog model. A main panel, a
 * quick-menu panel, a dialog-button panel and an optional ad panel are attached to the window, and
 * most properties simply forward to the lazily created window implementation. Show and ShowDialog
 * run OnInitDialog, which loads the layout once through the engine's dialog manager and restores
 * saved sizes from the recent manager according to DialogSerializeStyle; SaveDialog writes them
 * back while the window is closing. Window events are subscribed in GetImpl and routed to
 * protected virtual hooks such as OnLoaded, OnOK, OnCancel and OnClosed. Cacheable dialogs are
 * hidden instead of closed, and Dispose does nothing for them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;

using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

using AttrType = Talretec.Foundation.Interface.AttrType;
using static Talretec.Controls.Native.ExtensionMethods;

namespace Talretec.Controls.Views
{
    /// <summary>
    /// 对话框类
    /// </summary>
    public abstract class Dialog : View, ITalretecDialog, IMnemonicContainer, ICompatListener
    {
        /// <summary>
        /// Dialog处理DRM的Handler
        /// </summary>
        public delegate void DRMEventHandler(object sender, DRMEventArgs e);

        /// <summary>
        /// Signature of the Closed field; it is invoked from DoClosed with the dialog itself as its
        /// only argument, so handlers get no sender or event args.
        /// </summary>
        public delegate void DialogEventHandler(Dialog dlg);

        /// <summary>
        /// Size handed to WebViewAD.Create for the ad view; AdViewHeight also decides in
        /// impl_DefaultMeasured whether the dialog must grow to fit the ad.
        /// </summary>
        private const double AdViewWidth = 80;
        private const double AdViewHeight = 300;

        /// <summary>
        /// Bound by id in impl_Loaded ("IDC_Ok", "IDC_Cancel", "IDC_Hide") and given Commanding
        /// handlers there; UnregisterEvent detaches those handlers and Dispose clears the fields.
        /// </summary>
        private DialogButton okButton;
        private DialogButton cancelButton;
        private DialogButton hideButton;
        /// <summary>
        /// Created at most once, in impl_DefaultMeasured, and only for modal dialogs while ads are
        /// enabled.
        /// </summary>
        private WebViewAD adView;
        /// <summary>
        /// Tooltip that shows a widget's Desc in context-help mode; it is closed on deactivation,
        /// on a location change, on close and on a request from the window.
        /// </summary>
        private Talretec.Controls.Native.HelpToolTip descToolTip;
        /// <summary>
        /// Kept here as well as in the window, so the getter returns the last value set through
        /// Caption.
        /// </summary>
        private string caption;
        /// <summary>
        /// Set by Dispose; it stops a second disposal and makes impl_KeyDown ignore keys that
        /// arrive afterwards.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Public delegate fields rather than events. Closing is invoked from impl_Closing after
        /// OnClosing, and a handler may set Cancel; for cacheable dialogs that value decides
        /// whether the window is hidden.
        /// </summary>
        public CancelEventHandler Closing;
        /// <summary>
        /// Raised from DoClosed, so it fires both after a real window close and when a cacheable
        /// dialog is only hidden by OnOK or OnCancel.
        /// </summary>
        public DialogEventHandler Closed;
        public EventHandler StateChanged;

        #region 属性

        /// <summary>
        /// False until OnInitDialog finishes, including while the Initialized event runs.
        /// </summary>
        protected bool IsInit { get; set; }
        /// <summary>
        /// Makes the layout load and the tab hookup in OnInitDialog run only once per instance,
        /// which matters for cached dialogs that are shown again.
        /// </summary>
        private bool IsUxXmlLoaded { get; set; }

        /// <summary>
        /// 窗口是否有活性
        /// </summary>
        public bool IsActive
        {
            // GetImpl creates the window on first use, so reading any forwarding property is
            // enough to build the native window.
            get { return GetImpl().IsActive; }
        }

        /// <summary>
        /// 对话框XML 文件的路径
        /// </summary>
        public string UxXmlPath { get; private set; }

        /// <summary>
        /// 对话框节点
        /// </summary>
        public System.Xml.XmlNode DialogNode { get; private set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Caption
        {
            get { return caption; }
            // The window caption is updated at once; the value is also kept in the caption field.
            set { caption = value; GetImpl().Caption = caption; }
        }

        /// <summary>
        /// 获取/设置对话框宽度
        /// </summary>
        public double Width
        {
            get { return GetImpl().Width; }
            set { GetImpl().Width = value; }
        }

        /// <summary>
        /// 获取/设置对话框高度
        /// </summary>
        public double Height
        {
            get { return GetImpl().Height; }
            set { GetImpl().Height = value; }
        }

        /// <summary>
        /// 最小宽度
        /// </summary>
        public double MinWidth
        {
            get { return GetImpl().MinWidth; }
            set
            {
                // An explicit minimum turns off the window's own minimum-width calculation, so
                // values restored in OnInitDialog or impl_MoveToCentering are not recalculated.
                GetImpl().IsNeedCalcMinWidth = false;
                GetImpl().MinWidth = value;
            }
        }

        /// <summary>
        /// 最小高度
        /// </summary>
        public double MinHeight
        {
            get { return GetImpl().MinHeight; }
            set
            {
                // Same rule as MinWidth: setting a value disables automatic minimum-height
                // calculation.
                GetImpl().IsNeedCalcMinHeight = false;
                GetImpl().MinHeight = value;
            }
        }

        /// <summary>
        /// 최대 사이즈
        /// </summary>
        public double MaxWidth
        {
            get { return GetImpl().MaxWidth; }
            set
            {
                // Unlike MinWidth, this only forwards the value and changes no calculation flag.
                GetImpl().MaxWidth = value;
            }
        }
        public double DefaultWidth
        {
            set
            {
                // Write-only; zero or negative widths are ignored and the window's current default
                // is kept.
                if (value <= 0)
                {
                    return;
                }
                GetImpl().DefaultWidth = value;
            }
        }
        public double DefaultHeight
        {
            set
            {
                // Zero or negative heights are ignored, as for DefaultWidth.
                if (value <= 0)
                {
                    return;
                }
                GetImpl().DefaultHeight = value;
            }
        }
        /// <summary>
        /// x 좌표, 윈도우가 보이기 전에만 설정할 수 있음
        /// </summary>
        public double Left
        {
            get { return GetImpl().Left; }
            // Marks the position as forced before storing it; DoClosed clears IsForcedLeft so the
            // next showing is not forced unless Left is set again.
            set { GetImpl().IsForcedLeft = true; GetImpl().Left = value; }
        }

        /// <summary>
        /// y 좌표, 윈도우가 보이기 전에만 설정할 수 있음
        /// </summary>
        public double Top
        {
            get { return GetImpl().Top; }
            // Works like Left: IsForcedTop is set here and cleared by DoClosed.
            set { GetImpl().IsForcedTop = true; GetImpl().Top = value; }
        }

        /// <summary>
        /// 폰트 이름
        /// </summary>
        public FontFamily FontFamily
        {
            get { return GetImpl().FontFamily; }
            set
            {
                // A null font is ignored, so the window keeps its previous family.
                if (value != null)
                    GetImpl().FontFamily = value;
            }
        }

        /// <summary>
        /// 확인 - 취소를 하단에 배치할지 여부
        /// </summary>
        public bool IsBottomLayout
        {
            get { return GetImpl().IsBottomLayout; }
            set
            {
                // True lays the button panel out as a horizontal row aligned right; false makes it
                // a vertical column. The constructor assigns false, which already creates the
                // window and the button panel.
                GetImpl().IsBottomLayout = value;
                GetDlgButtonPanel().Vert = IsBottomLayout ? false : true;
                if (value == true)
                    GetDlgButtonPanel().HorizAlign = AttrType.HorizAlign.Right;
            }
        }

        /// <summary>
        /// FlowDirection
        /// </summary>
        public FlowDirection FlowDirection
        {
            get { return GetImpl().FlowDirection; }
            set { GetImpl().FlowDirection = value; }
        }

        /// <summary>
        /// Sheet 여부
        /// </summary>
        public bool IsSheet
        {
            get { return GetImpl().IsSheet; }
            set { GetImpl().IsSheet = value; }
        }

        /// <summary>
        /// 주 panel을 얻어내거나 설정
        /// </summary>
        public Panels.Panel MainPanel
        {
            // Returns the panel given to the setter or null; LoadDialog in OnInitDialog is one
            // place where it can be filled.
            get { return mainPanel; }
            set
            {
                // The old panel's children leave the mnemonic list before the panel is disposed,
                // so no mnemonic still points to a disposed widget.
                if (mainPanel != null)
                {
                    GetMnemonicItems().RemoveRange(mainPanel.Children);

                    mainPanel.Dispose();
                    mainPanel = null;
                }

                // The new value is dereferenced right away through Children, Parent and
                // GetNativeImpl, so it must not be null.
                mainPanel = value;

                //DialogButtonPanel의 MnemonicManager보다 MainPanel의 MnemonicManager에서 먼저 처리되도록 한다.
                GetMnemonicItems().AddRange(mainPanel.Children);

                mainPanel.Parent = this;

                // The panel's native element becomes the window content, replacing the old panel's
                // element.
                GetImpl().Content = mainPanel.GetNativeImpl();

                // Each assignment hooks the focus handler on the new panel's native element.
                mainPanel.GetNativeImpl().PreviewGotKeyboardFocus += new KeyboardFocusChangedEventHandler(mainPanel_PreviewGotKeyboardFocus);
            }
        }

        /// <summary>
        /// 배경 색 사용되지 않음
        /// </summary>
        public Color Background
        {
            // Reading assumes the window background is a SolidColorBrush; the setter always
            // installs one.
            get { return ((SolidColorBrush)GetImpl().Background).Color; }
            set { GetImpl().Background = new SolidColorBrush(value); }
        }

        /// <summary>
        /// 버튼패널 visibility
        /// </summary>
        public Visibility DialogButtonPanelVisibility
        {
            set
            {
                // Write-only; the value goes straight to the window.
                GetImpl().DialogButtonPanelVisibility = value;
            }
        }

        /// <summary>
        /// 도면 관리자를 사용할 지 여부
        /// </summary>
        public bool EnableMnemonic { get; set; }

        /// <summary>
        /// modeless 모드를 조사
        /// </summary>
        public bool IsModeless
        {
            // Set only by Show (true) and ShowDialog (false), so before either call it reflects
            // the window's default.
            get { return GetImpl().IsModeless; }
            private set { GetImpl().IsModeless = value; }
        }

        /// <summary>
        /// 窗口透明度是否支持
        /// </summary>
        public bool IsSupportOpacity
        {
            get
            {
                return GetImpl().IsSupportOpacity;
            }
            set
            {
                // Forwarded to the window; saved opacity is restored only for modeless dialogs in
                // impl_Loaded.
                GetImpl().IsSupportOpacity = value;
            }
        }

        /// <summary>
        /// 도움말 ID 얻어내거나 및 설정
        /// </summary>
        public string Help
        {
            get
            {
                return GetImpl().Help;
            }
            set
            {
                //ActiveX 기본값으로 사용불가능
                if (this.Engine.Framework.IsOption("DisableDialogHelp"))
                {
                    // With the framework option "DisableDialogHelp" on, any assigned help id is
                    // replaced by an empty string and the option also stops OnHelp from running.
                    GetImpl().Help = "";
                    return;
                }
                GetImpl().Help = value;
            }
        }

        /// <summary>
        /// 대화 상자 오른쪽 아래의 도움말 visibility
        /// </summary>
        public bool HelpVisibility
        {
            set
            {
                GetImpl().HelpVisibility = value;
            }
        }
        /// <summary>
        /// 상황 별 도움말 버튼 유무
        /// </summary>
        public bool HasContextHelp
        {
            get { return GetImpl().HasContextHelp; }
            set
            {
                //ActiveX 기본값으로 사용불가능
                if (this.Engine.Framework.IsOption("DisableContextHelp"))
                {
                    // With the framework option "DisableContextHelp" on, the context-help button
                    // stays off whatever value is assigned.
                    GetImpl().HasContextHelp = false;
                    return;
                }
                GetImpl().HasContextHelp = value;
            }
        }

        /// <summary>
        /// 현재 상황 별 도움말 모드
        /// </summary>
        public bool IsContextHelpMode
        {
            // Forwarded to the window; context help is then delivered through the ContextHelped
            // event to impl_ContextHelped.
            get { return GetImpl().IsContextHelpMode; }
            set { GetImpl().IsContextHelpMode = value; }
        }

        /// <summary>
        /// 핸들 보다
        /// </summary>
        /// <returns>핸들 번호</returns>
        public IntPtr GetHandle()
        {
            // Returns the native window handle from the window implementation; HideWindow and
            // ShowWindow skip their work when it is zero.
            return GetImpl().GetHandle();
        }

        /// <summary>
        /// 지금 모달리스(Show)를 보여주고 있는지 여부.
        /// </summary>
        public bool IsShow { get; set; }

        /// <summary>
        /// 사이즈 확장 가능 여부.
        /// </summary>
        public bool IsResizable
        {
            get { return GetImpl().IsResizable; }
            // Forwarded to the window; the constructor sets false, so dialogs are fixed-size
            // unless a subclass or loader enables resizing.
            set { GetImpl().IsResizeable = value; }
        }

        /// <summary>
        /// 대화 상자의 사이즈와 위치 직렬화 방식
        /// </summary>
        public DialogSerializeStyle DialogSerializeStyle { get; set; }

        /// <summary>
        /// 답변이 필요 없을 때 다이얼로그의 캐싱을 허용할지 여부
        /// </summary>
        public override bool IsCacheable
        {
            // Drives several paths: true makes OnOK and OnCancel hide, makes impl_Closing cancel
            // the real close, and makes Dispose do nothing.
            get { return GetImpl().IsCacheable; }
            set { GetImpl().IsCacheable = value; }
        }

        /// <summary>
        /// 대화 상자의 디폴트 탭 순서 설정
        /// </summary>
        /// 사용예 : DefaultTabStop="Page:/IDC_Tab1,Text:/IDC_Edit2"
        /// "대화 상자 아이디:/ 위젯 아이디, 대화 상자 아이디:/ 위젯 아이디, ..."
        /// '대화 아이디'는 System.Type.FullName이다.
        /// '위젯 아이디'는 ITalretecView::Id이다.
        /// 2개이상이면 왼쪽부터 순서대로 타입매칭을 한다.
        public string DefaultTabStop { get; set; }

        /// <summary>
        /// 获取设置窗口透明度
        /// </summary>
        public double Opacity
        {
            get
            {
                return GetImpl().Opacity;
            }
            set
            {
                GetImpl().Opacity = value;
            }
        }

        /// <summary>
        /// OnOK sets the window result to true and OnCancel to false for modal, non-cacheable
        /// dialogs; that ends ShowDialog.
        /// </summary>
        public System.Nullable<bool> DialogResult
        {
            get { return GetImpl().DialogResult; }
        }

        protected bool IsEnabledMnemonic
        {
            // Reads false once the manager is gone after Dispose; the setter is a no-op then.
            get { return mnemonicManager != null && mnemonicManager.IsEnabled; }
            set
            {
                if (mnemonicManager != null)
                {
                    mnemonicManager.IsEnabled = value;
                }
            }
        }
        /// <summary>
        /// 窗口是否最前
        /// </summary>
        public bool Topmost
        {
            get
            {
                // Forwarded to the window; BringToTop toggles the window's Topmost directly
                // instead.
                return GetImpl().Topmost;
            }
            set
            {
                GetImpl().Topmost = value;
            }
        }
        /// <summary>
        /// 광고 보일지 여부
        /// </summary>
        public bool ShowAdView { get; set; }

        #endregion

        #region 이벤트

        /// <summary>
        /// 透明度变化处理
        /// </summary>
        public event RoutedPropertyChangedEventHandler<double> OpacityChanged;

        /// <summary>
        /// DRM 이벤트 핸들러
        /// </summary>
        public event DRMEventHandler CheckDRMCommand;

        /// <summary>
        /// 초기화 이후 발생되는 이벤트
        /// </summary>
        public event EventHandler Initialized;
        #endregion

        #region 생성자, 소멸자, IDisposable

        /// <summary>
        /// Every assignment below except UxXmlPath forwards to the window, so the window
        /// implementation exists before the constructor ends.
        /// </summary>
        public Dialog(Engine engine, string uxXmlPath)
            : base(engine)
        {
            // Assigning this property creates the window through GetImpl and the button panel
            // through GetDlgButtonPanel.
            IsBottomLayout = false;
            EnableMnemonic = true;

            UxXmlPath = uxXmlPath;

            // The mnemonic manager is bound to this dialog and to its window; impl_KeyDown and
            // impl_KeyUp switch it on and off.
            mnemonicManager = new DlgMnemonicManager(engine, this, this.GetImpl());

            // One tooltip per dialog, reused for every context-help request.
            descToolTip = new Talretec.Controls.Native.HelpToolTip(engine);

            IsInit = false;
            IsShow = false;
            IsResizable = false;
            ShowAdView = false;

            DialogSerializeStyle = DialogSerializeStyle.None;

            // impl is read directly here because GetImpl has already built it above. The short
            // type name becomes the key under which sizes, position and opacity are saved, so
            // classes with the same name in different namespaces share saved state.
            impl.DialogID = this.GetType().Name;
        }

        /// <summary>
        /// Same setup as the path-based constructor, but the layout comes from an XML node, so
        /// UxXmlPath stays null and the ad lookup in impl_DefaultMeasured compares an empty name.
        /// </summary>
        public Dialog(Engine engine, System.Xml.XmlNode dialogNode)
            : base(engine)
        {
            IsBottomLayout = false;
            EnableMnemonic = true;

            DialogNode = dialogNode;

            mnemonicManager = new DlgMnemonicManager(engine, this, this.GetImpl());

            descToolTip = new Talretec.Controls.Native.HelpToolTip(engine);

            IsInit = false;
            IsShow = false;
            IsResizable = false;
            ShowAdView = false;

            DialogSerializeStyle = DialogSerializeStyle.None;

            impl.DialogID = this.GetType().Name;
        }

        /// <summary>
        /// Disposed여부
        /// </summary>
        public bool IsDisposed { get { return disposed; } }

        /// <summary>
        /// For a cacheable dialog nothing is released and disposed stays false, so the instance can
        /// be shown again. Otherwise managed parts are released once, followed by the base cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (IsCacheable == false && !disposed)
            {
                if (disposing)
                {
                    // 이벤트 핸들러 해제
                    UnregisterEvent();

                    if (mainPanel != null)
                    {
                        mainPanel.Dispose();
                        mainPanel = null;
                    }

                    if (quickMenuPanel != null)
                    {
                        quickMenuPanel.Dispose();
                        quickMenuPanel = null;
                    }

                    if (dialogButtonPanel != null)
                    {
                        dialogButtonPanel.Dispose();
                        dialogButtonPanel = null;
                    }

                    // The buttons belong to the button panel disposed just above, so only the
                    // references are dropped here.
                    okButton = null;
                    cancelButton = null;
                    hideButton = null;

                    if (mnemonicManager != null)
                    {
                        mnemonicManager.Dispose();
                        mnemonicManager = null;
                    }

                    if (mnemonicItems != null)
                    {
                        mnemonicItems.Dispose();
                        mnemonicItems = null;
                    }

                    if (descToolTip != null)
                    {
                        // An open tooltip is closed before disposal so it does not stay on screen.
                        if (descToolTip.IsOpen)
                            descToolTip.IsOpen = false;

                        descToolTip.Dispose();
                        descToolTip = null;
                    }

                    UxXmlPath = null;
                    DialogNode = null;
                    caption = null;

                    if (checkingTargets != null)
                    {
                        checkingTargets.Clear();
                        checkingTargets = null;
                    }

                    DefaultTabStop = null;

                    // The window is disposed after the panels whose native elements it hosted.
                    if (impl != null)
                    {
                        impl.Dispose();
                        impl = null;
                    }

                    if (adView != null)
                    {
                        adView.Dispose();
                        adView = null;
                    }

                    if (adViewPanel != null)
                    {
                        adViewPanel.Dispose();
                        adViewPanel = null;
                    }
                }

                // The base cleanup runs whether or not disposing is true, as long as the dialog is
                // not cacheable and not yet disposed.
                base.Dispose(disposing);

                disposed = true;
            }
        }

        /// <summary>
        /// Mirrors the subscriptions made in GetImpl, impl_Loaded and the MainPanel setter.
        /// Removing a freshly built delegate works because delegates compare equal when target and
        /// method match.
        /// </summary>
        private void UnregisterEvent()
        {
            if (okButton != null)
                okButton.Commanding -= new EventHandler(okButton_Commanding);

            if (cancelButton != null)
                cancelButton.Commanding -= new EventHandler(cancelButton_Commanding);

            if (hideButton != null)
                hideButton.Commanding -= new EventHandler(hideButton_Commanding);


            if (mainPanel != null)
                mainPanel.GetNativeImpl().PreviewGotKeyboardFocus -= new KeyboardFocusChangedEventHandler(mainPanel_PreviewGotKeyboardFocus);

            if (impl != null)
            {
                impl.Loaded -= impl_Loaded;
                impl.ContentFocused -= impl_ContentFocused;
                impl.CloseButtonClicked -= impl_CloseButtonClicked;
                impl.Closing -= new System.ComponentModel.CancelEventHandler(impl_Closing);
                impl.Closed -= impl_Closed;
                impl.StateChanged -= impl_StateChanged;
                impl.Activated -= new EventHandler(impl_Activated);
                impl.KeyDown -= new KeyEventHandler(impl_KeyDown);
                impl.KeyUp -= new KeyEventHandler(impl_KeyUp);
                impl.Deactivated -= impl_Deactivated;
                impl.SizeChanged -= new SizeChangedEventHandler(impl_SizeChanged);
                impl.LocationChanged -= impl_LocationChanged;
                impl.Helped -= new RoutedEventHandler(impl_Helped);
                impl.ContextHelped -= new EventHandler<MouseButtonEventArgs>(impl_ContextHelped);
                impl.DefaultMeasured -= impl_DefaultMeasured;
                impl.RequestContextHelpClosing -= impl_RequestContextHelpClosing;
                impl.MoveToCentering -= impl_MoveToCentering;
                impl.OpacityChanged -= new RoutedPropertyChangedEventHandler<double>(impl_OpacityChanged);
            }
            Closing.Dispose();
            Closed.Dispose();
            StateChanged.Dispose();
            OpacityChanged.Dispose();
            Initialized.Dispose();

            // CheckDRMCommand는 Window.Close하면서 Dispose가 호출되기 전에 null이 되므로 Dispose 중 null은 Framework에서 작동하지 않는다.
            // 다른 곳에서 (예를 들면 DefaultViewDelegate) 이벤트를 등록할 때에는 Window.Close를 이용하여 닫지 말 것!
            CheckDRMCommand = null;
        }
        #endregion

        #region 메서드

        /// <summary>
        /// Searches in a fixed order and returns the first hit: main panel, quick menu, ad panel
        /// (only when the engine shows ads), then dialog buttons. An id used in two panels resolves
        /// to the earlier one; impl_Loaded relies on this to find IDC_Ok and the other buttons.
        /// </summary>
        public override ITalretecView Find(string id, bool descendant)
        {
            ITalretecView ret = null;
            if (mainPanel != null)
            {//MainPanel에 이벤트 감지완료하면 Quick Toolbar에 이벤트가 감지가 되지 않으므로 추가.
                ret = mainPanel.Find(id, descendant);

                if (ret != null)
                    return ret;

                // With ads on, the main panel itself can also be matched by its own id, not only
                // its descendants.
                if (this.Engine != null && this.Engine.IsShowAdView && mainPanel.Id == id)
                    return mainPanel;
            }

            // GetQuickMenuPanel creates the panel if it does not exist yet, so a search can build
            // it.
            ret = GetQuickMenuPanel().Find(id, descendant);
            if (ret != null)
                return ret;

            if (this.Engine != null && this.Engine.IsShowAdView)
            {
                ret = GetAdViewPanel().Find(id, descendant);
                if (ret != null)
                    return ret;
            }

            // The button panel is searched last; its result, possibly null, is returned as is.
            return GetDlgButtonPanel().Find(id, descendant);
        }

        /// <summary>
        /// Refreshes the widgets only while the dialog is visible and shown; impl_Loaded and
        /// impl_Activated call it with -1, and the flag is passed unchanged to each panel.
        /// </summary>
        public override void Update(int flag)
        {
            if (Visibility != AttrType.Visibility.Show)
                return;

            if (!IsShow)
                return;

            if (mainPanel != null) mainPanel.Update(flag);

            GetDlgButtonPanel().Update(flag);

            if (this.Engine != null && this.Engine.IsShowAdView)
                GetAdViewPanel().Update(flag);
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        /// <summary>
        /// 니모닉 아이템들을 얻어옴.
        /// </summary>
        public MnemonicItems GetMnemonicItems()
        {
            // Both overloads return the same collection, created on first use and shared by the
            // main panel, the quick menu and the dialog buttons.
            return GetMnemonicItems(true);
        }

        /// <summary>
        /// 니모닉 아이템들을 얻어옴.
        /// </summary>
        public MnemonicItems GetMnemonicItems(bool reset)
        {
            if (mnemonicItems == null)
                mnemonicItems = new MnemonicItems(true);

            return mnemonicItems;
        }

        /// <summary>
        /// Default compatibility answer for every option and widget; subclasses override it.
        /// </summary>
        public virtual bool IsCompat(string compatOption, Widget widget)
        {
            return true;
        }

        /// <summary>
        /// Default: checking proceeds only for a null or empty dialog id; for example "" gives true
        /// and "Page" gives false.
        /// </summary>
        public virtual bool IsProcessCompatChecking(string dlgId, Widget widget)
        {
            if (dlgId == null || dlgId.Length == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Called by Show and ShowDialog before the window appears. It loads the layout once,
        /// restores saved sizes and raises Initialized.
        /// </summary>
        protected virtual void OnInitDialog()
        {
            if (IsUxXmlLoaded == false)
            {
                // LoadDialog builds the widgets; the tab search below runs only after that,
                // because it looks through the loaded main panel.
                this.Engine.DlgManager.LoadDialog(this);
                IsUxXmlLoaded = true;

                // Only the first Tab found by FindTab gets the Commanding (help id) and CheckValid
                // (validation) handlers.
                Widgets.Tab tab = FindTab(this.MainPanel);
                if (tab != null)
                {
                    tab.Commanding += tab_Commanding;
                    tab.CheckValid += tab_ChangeTabItemChecked;
                }
            }

            // Modeless dialogs cannot use Once; the style becomes PositionOnly for the rest of
            // this instance's life.
            if (IsModeless && this.DialogSerializeStyle == DialogSerializeStyle.Once)
            {
                this.DialogSerializeStyle = DialogSerializeStyle.PositionOnly;
            }

            Size prevSize = new Size();
            Point prevPos = new Point();
            double prevMinWidth = 0;
            double prevMinHeight = 0;
            double serialWidth = 0;
            double serialHeight = 0;
            double serialMinWidth = 0;
            double serialMinHeight = 0;
            bool isSizeChanged = false;
            bool isLocationChanged = false;
            // Fills all ref values from saved data for this DialogID; when nothing is saved it
            // returns false and the window keeps its own layout.
            if (this.Engine.RecentManager.GetDlgSerialInfo(
                GetImpl().DialogID, ref prevPos, ref prevSize, ref prevMinWidth, ref prevMinHeight,
                ref serialWidth, ref serialHeight, ref serialMinWidth, ref serialMinHeight,
                ref isSizeChanged, ref isLocationChanged))
            {
                // sizeNotRestored is true when saved sizes were not applied; only when they were applied
                // is automatic sizing switched off so WPF does not resize over the restored
                // values.
                bool sizeNotRestored = false;
                // None and Dynamic restore no size here. Once and PositionOnly apply the
                // first-measure sizes only when all four are positive. PositionAndSize and
                // SizeOnly apply the last saved size without checks. For example, saved
                // first-measure values 400, 300, 200 and 0 fail the check under Once, so no size
                // is restored.
                switch (DialogSerializeStyle)
                {
                    case DialogSerializeStyle.None:
                        {
                            sizeNotRestored = true;
                        }
                        break;
                    case DialogSerializeStyle.Once:
                        {
                            if (IsValidSerializedInfo(serialWidth, serialHeight, serialMinWidth, serialMinHeight))
                            {
                                Width = serialWidth;
                                Height = serialHeight;
                                MinWidth = serialMinWidth;
                                MinHeight = serialMinHeight;
                            }
                            else
                            {
                                sizeNotRestored = true;
                            }
                        }
                        break;
                    case DialogSerializeStyle.PositionAndSize:
                        {
                            Width = prevSize.Width;
                            Height = prevSize.Height;
                            MinWidth = prevMinWidth;
                            MinHeight = prevMinHeight;
                        }
                        break;
                    case DialogSerializeStyle.SizeOnly:
                        {
                            Width = prevSize.Width;
                            Height = prevSize.Height;
                            MinWidth = prevMinWidth;
                            MinHeight = prevMinHeight;
                        }
                        break;
                    case DialogSerializeStyle.PositionOnly:
                        {
                            if (IsValidSerializedInfo(serialWidth, serialHeight, serialMinWidth, serialMinHeight))
                            {
                                Width = serialWidth;
                                Height = serialHeight;
                                MinWidth = serialMinWidth;
                                MinHeight = serialMinHeight;
                            }
                            else
                            {
                                sizeNotRestored = true;
                            }
                        }
                        break;
                    case DialogSerializeStyle.Dynamic:
                        {
                            sizeNotRestored = true;
                        }
                        break;
                }
                if (sizeNotRestored == false)
                {
                    GetImpl().IsDefaultMeasured = true;
                    GetImpl().SizeToContent = SizeToContent.Manual;
                }
                // The change flags are copied whatever the style; impl_MoveToCentering reads them
                // to decide whether to restore the saved position.
                impl.IsSizeChanged = isSizeChanged;
                impl.IsLocationChanged = isLocationChanged;
            }

            // Handlers run before IsInit becomes true, so they still see IsInit false.
            if (Initialized != null)
            {
                Initialized(this, EventArgs.Empty);
            }

            // 여기까지 진행했으면 화면 초기화가 완료된 상태이다.
            IsInit = true;
        }

        /// <summary>
        /// Runs when the window asks to center itself and applies the saved position and size in
        /// place of centering. The saved rectangle is first clamped to the monitors.
        /// </summary>
        private void impl_MoveToCentering(object sender, EventArgs e)
        {
            Size prevSize = new Size();
            Point prevPos = new Point();
            double prevMinWidth = 0;
            double prevMinHeight = 0;
            double serialWidth = 0;
            double serialHeight = 0;
            double serialMinWidth = 0;
            double serialMinHeight = 0;
            bool isSizeChanged = false;
            bool isLocationChanged = false;
            if (this.Engine.RecentManager.GetDlgSerialInfo(
                GetImpl().DialogID,
                ref prevPos, ref prevSize, ref prevMinWidth, ref prevMinHeight,
                ref serialWidth, ref serialHeight, ref serialMinWidth, ref serialMinHeight,
                ref isSizeChanged, ref isLocationChanged))
            {
                Rect rect = new Rect(prevPos, prevSize);
                rect = CoordinateUtil.AdjustMonitorsRect(rect); //多个显示器时,以防纠正放在其中一个处于看不到的区域

                // Size rules by style: PositionAndSize and SizeOnly take the clamped size. Dynamic
                // sets the saved minimums first and then the size. Once, PositionOnly and None
                // keep the current size.
                if (DialogSerializeStyle == DialogSerializeStyle.PositionAndSize || DialogSerializeStyle == DialogSerializeStyle.SizeOnly)
                {
                    Width = rect.Width;
                    Height = rect.Height;
                }
                else if (DialogSerializeStyle == DialogSerializeStyle.Dynamic)
                {
                    MinWidth = prevMinWidth;
                    MinHeight = prevMinHeight;
                    Width = rect.Width;
                    Height = rect.Height;
                }

                // The position is restored for PositionAndSize, PositionOnly and Dynamic, and only
                // when the saved data marked the size or location as changed. Setting Left and Top
                // also marks them as forced.
                if (DialogSerializeStyle == DialogSerializeStyle.PositionAndSize || DialogSerializeStyle == DialogSerializeStyle.PositionOnly || DialogSerializeStyle == DialogSerializeStyle.Dynamic)
                {
                    if (GetImpl().IsSizeChanged || GetImpl().IsLocationChanged)
                    {
                        Left = rect.Left;
                        Top = rect.Top;
                    }
                }
                if (DialogSerializeStyle == DialogSerializeStyle.Dynamic)
                {
                    // Dynamic dialogs recalculate their height after the saved size is applied.
                    UpdateHeight();
                }
            }
        }

        /// <summary>
        /// 확인 버튼 입력완료 버튼
        /// </summary>
        protected virtual bool OnCheckValidateValue()
        {
            // Validates the main panel's children; MainPanel must be set. OnOK and the tab's
            // CheckValid handler both depend on this result.
            return Util.CheckValidateValue(MainPanel.Children, true);
        }

        /// <summary>
        /// 실행 직전 여부 검사.
        /// </summary>
        /// <returns>대화창을 띄울지 여부</returns>
        protected virtual bool OnCheck()
        {//사용자의 자유에 의한 재정의
            // Returning false makes Show and ShowDialog close the dialog instead of showing it.
            return true;
        }

        /// <summary>
        /// Ok 버튼 클릭 시
        /// </summary>
        protected virtual void OnOK()
        {
            // A failed validation leaves the dialog open with nothing else done.
            if (!OnCheckValidateValue())
                return;

            // Three outcomes. A cacheable dialog is hidden and DoClosed is called directly,
            // because no real close happens and Closed must still fire. A modeless dialog closes
            // through the normal Closing and Closed path. A modal dialog sets DialogResult, which
            // ends ShowDialog.
            if (IsCacheable)
            {
                Hide();
                DoClosed();
            }
            else if (IsModeless)
                Close();
            else
                GetImpl().DialogResult = true;
        }

        /// <summary>
        /// 취소버튼이 클릭되었을 때의 기본 행동
        /// </summary>
        protected virtual void OnCancel()
        {
            // Same three paths as OnOK, but without validation, so Escape and the close button
            // always leave the dialog.
            if (IsCacheable)
            {
                Hide();
                DoClosed();
            }
            else if (IsModeless)
                Close();
            else
            {
                // Setting DialogResult is skipped when the window is not loaded or the dialog is
                // already disposed.
                if (GetImpl().IsLoaded && !IsDisposed)
                    GetImpl().DialogResult = false;
            }
        }

        /// <summary>
        /// 대화 상자가 닫히기 바로 전에 호출
        /// </summary>
        protected virtual void OnClosing()
        {
        }

        /// <summary>
        /// 대화 상자가 닫힌 후에 호출
        /// </summary>
        protected virtual void OnClosed()
        {
        }

        /// <summary>
        /// 대화 상자가 보여진 후에 호출 (화면이 띄워지기 직전에 호출)
        /// </summary>
        protected virtual void OnLoaded()
        {
        }

        /// <summary>
        /// 대화 상자가 활성화될 때 호출
        /// </summary>
        protected virtual void OnActivated()
        {
        }

        /// <summary>
        /// 대화 상자가 비활성화될 때 호출
        /// </summary>
        protected virtual void OnDeactivated()
        {
        }

        /// <summary>
        /// 대화 상자가 크기 변경된 후에 호출
        /// </summary>
        protected virtual void OnSizeChanged()
        {
        }

        /// <summary>
        /// 대화 상자가 위치 변경된 후에 호출
        /// </summary>
        protected virtual void OnLocationChanged()
        {
        }

        /// <summary>
        /// Help 버튼 이벤트 처리
        /// </summary>
        protected virtual void OnHelp()
        {
            //ActiveX 는 도움말 비사용가능
            if (this.Engine.Framework.IsOption("DisableDialogHelp"))
                return;
            // Shows help for the current Help id, which tab changes may have replaced through
            // ApplyTabHelp.
            HelpUtil.DoDlgHelp(this.Engine, Help, null, null);
        }
        #endregion

        #region 이벤트 핸들러

        private void okButton_Commanding(object sender, EventArgs e)
        {//DialogButton.PreviewKeyDown 호출 후 + Mnemonic으로 입력 시에도 호출 됨.
            // Every OK trigger ends up in OnOK, so a subclass override covers them all.
            OnOK();
        }

        private void cancelButton_Commanding(object sender, EventArgs e)
        {
            // Cancel button, Escape key and the window close button all reach OnCancel.
            OnCancel();
        }

        private void hideButton_Commanding(object sender, EventArgs e)
        {
            // Only hides the window: DoClosed is not called, so Closed is not raised and IsShow
            // stays true.
            Hide();
        }

        /// <summary>
        /// Window의 상태 변화.
        /// </summary>
        private void impl_StateChanged(object sender, EventArgs e)
        {
            // Relayed with the dialog as sender and the window's original args.
            if (StateChanged != null)
                StateChanged(this, e);
        }

        /// <summary>
        /// Window.Closing에서 호출. Closing되기 전 처리 명시.
        /// Cancel 프라퍼티로 종료 여부 반환 가능
        /// </summary>
        private void impl_Closing(object sender, CancelEventArgs e)
        {
            // The sizes are saved only if the window was loaded, so a dialog closed before it
            // appeared does not overwrite saved data.
            if (GetImpl().IsLoaded)
            {
                SaveDialog();
            }

            // Order: save, the subclass hook, then the public Closing handlers, which may set
            // Cancel.
            OnClosing();

            if (Closing != null)
                Closing(sender, e);

            // For cacheable dialogs the real close is always cancelled so the window survives for
            // reuse; it is hidden unless a handler cancelled. impl_Closed then never runs on this
            // path.
            if (IsCacheable)
            {
                if (e.Cancel == false)
                    Hide();

                e.Cancel = true;
            }
        }

        /// <summary>
        /// Saves under DialogID the current position, size and minimums, the first-measure sizes
        /// and the change flags; OnInitDialog and impl_MoveToCentering read these back.
        /// </summary>
        public void SaveDialog()
        {
            // Runs on the window before any coordinate is read for saving.
            GetImpl().SetOriginTrans();

            if (GetImpl().DialogID != null)
            {
                this.Engine.RecentManager.SetDlgSerialInfo(
                    GetImpl().DialogID,
                    new Point(Left, Top), new Size(Width, Height), MinWidth, MinHeight,
                    GetImpl().FirstMeasureInfo.Width, GetImpl().FirstMeasureInfo.Height, GetImpl().FirstMeasureInfo.MinWidth, GetImpl().FirstMeasureInfo.MinHeight,
                    GetImpl().IsSizeChanged, GetImpl().IsLocationChanged);
            }
            if (IsModeless)
            {
                // Only modeless dialogs save opacity, as text; impl_Loaded parses it back for
                // modeless dialogs only.
                this.Engine.RecentManager.SetDlgInfo(GetImpl().DialogID, "opacity", GetImpl().Opacity.ToString());
            }
        }
        /// <summary>
        /// 대화 상자에서 Close버튼이 눌렸을 때 호출.
        /// </summary>
        private void impl_CloseButtonClicked(object sender, EventArgs e)
        {
            // The title-bar close button behaves exactly like Cancel.
            OnCancel();
        }

        /// <summary>
        /// Window.Closed에서 호출. Closed되고 난 후 처리 명시.
        /// </summary>
        private void impl_Closed(object sender, EventArgs e)
        {
            // The ad panel is collapsed when ads are on; GetAdViewPanel creates it if needed.
            if (this.Engine != null && this.Engine.IsShowAdView)
                GetAdViewPanel().Visibility = AttrType.Visibility.Collapsed;

            DoClosed();
        }

        /// <summary>
        /// Shared by the real close and the cacheable hide in OnOK and OnCancel. It closes the
        /// tooltip, clears IsShow so the next Show runs full initialization, clears forced Left and
        /// Top, then calls OnClosed before the Closed handlers.
        /// </summary>
        private void DoClosed()
        {
            if (descToolTip != null && descToolTip.IsOpen == true)
            {
                descToolTip.IsOpen = false;
            }
            this.IsShow = false;

            GetImpl().IsForcedLeft = false;
            GetImpl().IsForcedTop = false;

            OnClosed();

            if (Closed != null)
                Closed(this);
        }
        /// <summary>
        /// Window이 포커스를 얻었을 때 발생하는 이벤트
        /// </summary>
        private void impl_Activated(object sender, EventArgs e)
        {
            // Each activation refreshes the widgets. A modeless dialog missing from the dialog
            // manager under its key name is registered again.
            Update(-1);
            if (this.IsModeless)
            {
                if (this.Engine.DlgManager.GetModeless(DlgManager.GetDlgKeyName(this)) == null)
                {
                    this.Engine.DlgManager.RegisterModeless(this);
                }
            }
            OnActivated();
        }

        /// <summary>
        /// Window이 Load됐을 때 화면 초기화.
        /// ITalretecView.Update() 호출.
        /// </summary>
        private void impl_Loaded(object sender, RoutedEventArgs e)
        {
            // The assignment happens inside the condition, so each button field is overwritten on
            // every Loaded, with null when the id is not found.
            if ((okButton = Find("IDC_Ok", false) as DialogButton) != null)
                okButton.Commanding += new EventHandler(okButton_Commanding);

            if ((cancelButton = Find("IDC_Cancel", false) as DialogButton) != null)
                cancelButton.Commanding += new EventHandler(cancelButton_Commanding);

            if ((hideButton = Find("IDC_Hide", false) as DialogButton) != null)
                hideButton.Commanding += new EventHandler(hideButton_Commanding);

            // Applies the help id of the tab page selected when the dialog opens.
            Widgets.Tab tab = FindTab(this.MainPanel);
            if (tab != null)
            {
                ApplyTabHelp(tab);
            }

            // Widgets are refreshed before OnLoaded so the subclass sees current values.
            Update(-1);
            OnLoaded();

            // The button mnemonics are fixed before the whole list is refreshed, so the "D"
            // assigned there is included.
            UpdateDlgButtonMnemonic();
            GetMnemonicItems().UpdateMnemonics(false);

            if (IsModeless)
            {
                // Restores the opacity SaveDialog stored for modeless dialogs; an empty or missing
                // value keeps the default.
                string opacityStr = this.Engine.RecentManager.GetDlgInfo(impl.DialogID, "opacity");
                if (!String.IsNullOrEmpty(opacityStr))
                {
                    GetImpl().Opacity = System.Double.Parse(opacityStr);
                }
            }
        }

        private void impl_ContentFocused(object sender, RoutedEventArgs e)
        {
            // Initial focus is set once the window reports that its content has focus.
            OnInitFocus();
        }

        /// <summary>
        /// Adds an ad view only when the dialog wants one, the engine shows ads, there is no ad yet
        /// and the dialog is modal. OnDefaultMeasured runs in every case.
        /// </summary>
        private void impl_DefaultMeasured(object sender, EventArgs e)
        {
            if (ShowAdView)
            {
                if (this.Engine != null && this.Engine.IsShowAdView)
                {
                    if (adView == null && !IsModeless)
                    {
                        // Called so the native handle exists; its result is not kept here and is
                        // fetched again for WebViewAD.Create.
                        GetHandle();

                        // The dialog grows by 15% when 60% of its height is below the ad height.
                        // Height 400: 240 < 300, so it becomes 460. Height 600: 360 is not below
                        // 300, so it is unchanged.
                        if (Height * 0.6 < AdViewHeight)
                            Height = Height + (Height * 0.15);

                        WebViewAD.AdType adType = WebViewAD.AdType.None;
                        string adId = string.Empty;
                        // The lowercased layout file name picks the ad type. Print dialogs get ids
                        // starting "IDC_PrintDlg_" and page-setup dialogs "IDC_PageSetupDlg_",
                        // each followed by the app name and version name.
                        string dlg = (UxXmlPath ?? string.Empty).ToLower();
                        if (dlg == "common_print_dlg_hwp.xml")
                        {
                            adType = WebViewAD.AdType.PrintDlgAdHwp;
                            adId = string.Format("IDC_PrintDlg_{0}_{1}", this.Engine.PathManager.AppName, this.Engine.PathManager.VersionName);
                        }
                        else if (dlg == "hwp_setup_paper_dlg.xml")
                        {
                            adType = WebViewAD.AdType.PageSetupDlgAdHwp;
                            adId = string.Format("IDC_PageSetupDlg_{0}_{1}", this.Engine.PathManager.AppName, this.Engine.PathManager.VersionName);
                        }
                        else if (dlg == "common_print_dlg_hword.xml")
                        {
                            adType = WebViewAD.AdType.PrintDlgAdHword;
                            adId = string.Format("IDC_PrintDlg_{0}_{1}", this.Engine.PathManager.AppName, this.Engine.PathManager.VersionName);
                        }
                        else if (dlg == "hword_page_setup_dlg.xml")
                        {
                            adType = WebViewAD.AdType.PageSetupDlgAdHword;
                            adId = string.Format("IDC_PageSetupDlg_{0}_{1}", this.Engine.PathManager.AppName, this.Engine.PathManager.VersionName);
                        }
                        else if (dlg == "common_print_dlg_hcell.xml")
                        {
                            adType = WebViewAD.AdType.PrintDlgAdHcell;
                            adId = string.Format("IDC_PrintDlg_{0}_{1}", this.Engine.PathManager.AppName, this.Engine.PathManager.VersionName);
                        }
                        else if (dlg == "hcell_page_setup_dlg.xml")
                        {
                            adType = WebViewAD.AdType.PageSetupDlgAdHcell;
                            adId = string.Format("IDC_PageSetupDlg_{0}_{1}", this.Engine.PathManager.AppName, this.Engine.PathManager.VersionName);
                        }
                        else if (dlg == "common_print_dlg_hshow.xml")
                        {
                            adType = WebViewAD.AdType.PrintDlgAdHshow;
                            adId = string.Format("IDC_PrintDlg_{0}_{1}", this.Engine.PathManager.AppName, this.Engine.PathManager.VersionName);
                        }
                        else if (dlg == "hshow_page_setup_dlg.xml")
                        {
                            adType = WebViewAD.AdType.PageSetupDlgAdHshow;
                            adId = string.Format("IDC_PageSetupDlg_{0}_{1}", this.Engine.PathManager.AppName, this.Engine.PathManager.VersionName);
                        }
                        else if (dlg == "common_print_dlg_hpdf.xml")
                        {
                            adType = WebViewAD.AdType.PrintDlgAdHpdf;
                            adId = string.Format("IDC_PrintDlg_{0}_{1}", this.Engine.PathManager.AppName, this.Engine.PathManager.VersionName);
                        }
                        // With no matching file name, adType stays None and adId stays empty, and
                        // the ad view is still created with those values.
                        adView = WebViewAD.Create(this.Engine, adId, GetAdViewPanel(), AdViewWidth, AdViewHeight, this.Engine.PathManager.GetAdUrl(adType, this.Engine.PathManager.AppName.ToLower()), GetHandle());
                    }
                }
            }
            // Hook for subclasses; called even when no ad was created.
            OnDefaultMeasured();
        }

        protected virtual void OnDefaultMeasured()
        { }

        private void impl_Deactivated(object sender, EventArgs e)
        {
            // Switching to another window closes any open context-help tooltip.
            if (descToolTip != null && descToolTip.IsOpen == true)
            {
                descToolTip.IsOpen = false;
            }

            OnDeactivated();
        }

        private void impl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            OnSizeChanged();
        }

        private void impl_LocationChanged(object sender, EventArgs e)
        {
            // Moving the window closes the tooltip, since it was placed relative to a widget's old
            // screen position.
            if (descToolTip != null && descToolTip.IsOpen == true)
            {
                descToolTip.IsOpen = false;
            }

            OnLocationChanged();
        }

        /// <summary>
        /// Order of handling: mnemonic keys under Alt, then dialog-button mnemonics without Alt,
        /// then Alt+F4, Ctrl+digit, Ctrl+Tab and the unmodified F1, F3, F4, Enter and Escape keys.
        /// Each step returns or stops once it handles the key.
        /// </summary>
        private void impl_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys may still arrive after disposal; the mnemonic manager is gone by then.
            if (disposed)
            {
                return;
            }

            ModifierKeys modifier = e.KeyboardDevice.Modifiers;
            // GetRealKey is an extension on the key args; its result is used for every comparison
            // below.
            Key key = e.GetRealKey();

            // Mnemonic mode is on only while EnableMnemonic is true, a physical Alt key is down
            // and Alt is the only modifier. Alt+S turns it on; Ctrl+Alt+S turns it off.
            if (EnableMnemonic && (Keyboard.IsKeyDown(Key.LeftAlt) || Keyboard.IsKeyDown(Key.RightAlt)) &&
                modifier == ModifierKeys.Alt)
            {
                mnemonicManager.IsEnabled = true;
            }
            else
                mnemonicManager.IsEnabled = false;

            if (mnemonicManager.IsEnabled)
            {
                // Mnemonic 키 처리
                // Mnemonic 키로 버튼을 누른 경우와 이벤트 핸들러에서 명시적
                // Mnemonic 키 처리를 명시한 경우는 Mnemonic으로 처리됨.
                e.Handled = mnemonicManager.ProcessMnemonicKey(key, null);

                // When no mnemonic matches, processing goes on, so Alt+F4 still reaches the close
                // branch.
                if (e.Handled)
                    return;
            }
            else
            {
                #region 입력 컨트롤에 포커스가 있을 때 다이얼로그 버튼의 Mnemonic 입력 무시
                // Without Alt, a plain key can trigger a dialog button whose mnemonic matches, but
                // not while focus is in an edit, password box, combo, list or list-view item, list
                // view, a submenu button, an open-submenu button or the rich-edit type matched by
                // its full name, where typed letters must reach the control.
                if (e.OriginalSource.ToString() != "Aldadex.Native.AldadexRichEditImpl" &&
                    (e.OriginalSource as EditImplBase == null) &&
                    (e.OriginalSource as System.Windows.Controls.PasswordBox == null) &&
                    (e.OriginalSource as ComboImpl == null) &&
                    (e.OriginalSource as ComboBoxItemImpl == null) &&
                    (e.OriginalSource as ListBoxItemImpl == null) &&
                     (!(e.OriginalSource is ButtonImpl) || (e.OriginalSource as ButtonImpl).ContainerType != ContainerType.Submenu) &&
                    (e.OriginalSource as ListViewImpl == null) &&
                    (e.OriginalSource as System.Windows.Controls.ListViewItem == null) &&
                    !((e.OriginalSource as ButtonImpl != null) && (e.OriginalSource as ButtonImpl).IsSubmenuOpen)
                )
                {
                    e.Handled = ProcessDialogButtonMnemonic(MnemonicManager.ToMnemonicChar(key));

                    if (e.Handled)
                        return;
                }
                #endregion
            }

            // Alt+F4 goes through Close, so a cacheable dialog is hidden rather than closed.
            if (modifier == ModifierKeys.Alt && key == Key.F4)
            {
                Close();
                e.Handled = true;
            }
            else if (modifier == ModifierKeys.Control &&
                ((key >= Key.D1 && key <= Key.D9) || (key >= Key.NumPad1 && key <= Key.NumPad9)))
            {
                // Ctrl+1 to Ctrl+9, on the main row or the numeric keypad, are passed to the first
                // tab for page switching; the key stays unhandled when there is no tab.
                Widgets.Tab tab = FindTab(this.MainPanel);

                if (tab != null)
                    e.Handled = tab.ProcessShortCut(key);
            }
            else if ((modifier & ModifierKeys.Control) == ModifierKeys.Control && (key == Key.Tab))
            {
                // Any modifier set that includes Control counts, so Ctrl+Shift+Tab also lands
                // here. The same args are raised again on the tab's native element, and the key is
                // marked handled even without a tab.
                Widgets.Tab tab = FindTab(this.MainPanel);

                if (tab != null)
                {
                    RoutedEventArgs tmpArgs = e;
                    tab.GetNativeImpl().RaiseEvent(tmpArgs);
                }

                e.Handled = true;
            }
            else if (modifier == ModifierKeys.None)
            {
                if (key == Key.F1)
                {
                    OnHelp();
                    e.Handled = true;
                }
                else if (key == Key.F3)
                {
                    // F3 checks and F4 unchecks every checkable widget: the list is rebuilt from
                    // the main panel, covering only the selected page of a tab, before CheckAll
                    // runs.
                    checkingTargets.Clear();
                    SearchIInputCheckKeyEventImpl(mainPanel);
                    CheckAll(true);
                    e.Handled = true;
                }
                else if (key == Key.F4)
                {
                    checkingTargets.Clear();
                    SearchIInputCheckKeyEventImpl(mainPanel);
                    CheckAll(false);
                    e.Handled = true;
                }
                else if (key == Key.Enter)
                {
                    // Enter fires the first button in the button panel flagged IsDefault, without
                    // checking visibility; with none, the key stays unhandled.
                    foreach (Widget widget in GetDlgButtonPanel().Children)
                    {
                        DialogButton button = widget as DialogButton;
                        if (button != null && button.IsDefault == true)
                        {
                            button.OccurCommanding();
                            e.Handled = true;
                            break;
                        }
                    }
                }
                else if (key == Key.Escape)
                {
                    // Escape works only with no modifier held, and takes the same path as the
                    // Cancel button.
                    OnCancel();
                    e.Handled = true;
                }
            }
        }

        private void impl_KeyUp(object sender, KeyEventArgs e)
        {
            // Mnemonic mode ends once both Alt keys are up; releasing another key while Alt is
            // held keeps it on.
            if (mnemonicManager.IsEnabled)
            {
                if (Keyboard.IsKeyDown(Key.LeftAlt) == false && Keyboard.IsKeyDown(Key.RightAlt) == false)
                {
                    mnemonicManager.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// 메인 패널에서 Focus가 Dialog Button Panel로 넘어가는걸 잡아서 Quick Toolbar로 넘어가게 한다.
        /// </summary>
        private void mainPanel_PreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Runs when keyboard focus enters the main panel from a dialog button. The old focus's
            // scope is given the default button's native element as its focused element, or null
            // when no button is default. The keyboard focus change itself is not cancelled.
            if (e.OldFocus != null && e.NewFocus != null && e.OldFocus as DialogButtonImpl != null)
            {
                if (e.OldFocus is DialogButtonImpl)
                {
                    foreach (Widget widget in GetDlgButtonPanel().Children)
                    {
                        DialogButton button = widget as DialogButton;
                        if (button != null && button.IsDefault == true)
                        {
                            FocusManager.SetFocusedElement(FocusManager.GetFocusScope((e.OldFocus as FrameworkElement)), button.GetNativeImpl());
                            return;
                        }
                    }
                    FocusManager.SetFocusedElement(FocusManager.GetFocusScope((e.OldFocus as FrameworkElement)), null);
                }
            }
        }

        private void tab_ChangeTabItemChecked(object sender, RoutedEventArgs e)
        {
            // A failed validation is reported back to the tab by marking the CheckValid event
            // handled.
            if (!OnCheckValidateValue())
            {
                e.Handled = true;
            }
        }

        private void tab_Commanding(object sender, EventArgs e)
        {
            // The sender is expected to be the tab that raised Commanding; ApplyTabHelp ignores
            // null.
            Widgets.Tab tab = sender as Widgets.Tab;
            ApplyTabHelp(tab);
        }

        /// <summary>
        /// Only a non-empty help id on the selected page replaces the dialog's Help; otherwise the
        /// previous id stays. The value goes through the Help setter, so "DisableDialogHelp" still
        /// blanks it.
        /// </summary>
        private void ApplyTabHelp(Widgets.Tab tab)
        {
            if (tab == null || tab.SelectedTabItem == null)
                return;

            if (String.IsNullOrEmpty(tab.SelectedTabItem.Help) == false)
            {
                Help = tab.SelectedTabItem.Help;
            }
        }

        private void impl_Helped(object sender, RoutedEventArgs e)
        {
            OnHelp();
        }

        /// <summary>
        /// 포커스 관련 이벤트 처리
        /// </summary>
        protected virtual void OnInitFocus()
        {
            // Nothing happens when the window has no content yet.
            if (GetImpl().Content != null)
            {
                #region DefaultTabStop 처리
                if (!String.IsNullOrEmpty(DefaultTabStop))
                {
                    char[] delimiters = { ',', ' ' };
                    // Split on commas and spaces, with empty parts dropped.
                    string[] names = DefaultTabStop.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
                    ITalretecView default_focus_target = null;

                    // With one name, the whole DefaultTabStop string is passed to Find rather than
                    // the split part.
                    if (names.Length == 1)
                        default_focus_target = Find(DefaultTabStop, true);
                    else if (2 <= names.Length)
                    {
                        // 기본 포커스 타겟을 찾음.
                        ITalretecView target = Find(names[0], true);

                        // 탭인 경우, 선택된 탭 인덱스 뒤쪽의 이름이 기본 타겟임.
                        if (target is Widgets.Tab)
                        {
                            var Tab = target as Widgets.Tab;
                            int default_index_from_tab = Tab.SelectedIndex;
                            // With two or more names, the first is looked up and must be a Tab. If
                            // its SelectedIndex is i, names[i + 1] is searched inside the tab,
                            // then in the whole dialog. For "IDC_Tab1,IDC_Edit1,IDC_Edit2" with
                            // page 1 selected, the target is IDC_Edit2. With no name for that
                            // page, no target is chosen.
                            if (0 <= default_index_from_tab && default_index_from_tab + 1 < names.Length)
                            {
                                default_focus_target = target.Find(names[default_index_from_tab + 1], true);
                                if (default_focus_target == null)
                                    default_focus_target = Find(names[default_index_from_tab + 1], true);
                            }
                        }
                    }
                    // List widgets get focus through their own Focus method; any other target
                    // moves focus to the first focusable element inside its native element.
                    if (default_focus_target != null && default_focus_target is Widgets.List)
                        (default_focus_target as Widgets.List).Focus();
                    else if (default_focus_target != null)
                        (default_focus_target as View).GetNativeImpl().MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
                }
                else
                #endregion
                    (GetImpl().Content as FrameworkElement).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));

                // EditImpl이 포커스를 가지고 있는 경우에는 모든 선택하도록 않하면
                // 포커스를 얻었을 때 커서때문에 보이지 안볼 수 있으므로
                IInputElement focused = FocusManager.GetFocusedElement(GetImpl());
                // A focused EditImpl gets its whole text selected after focus is placed.
                if (focused is Native.EditImpl)
                    (focused as Native.EditImpl).SelectAll();
            }
        }

        /// <summary>
        /// 기본 포커스 설정
        /// </summary>
        public void SetDefaultFocus()
        {
            // Delegates to the window; OnInitFocus is the path used when content receives focus.
            GetImpl().SetDefaultFocus();
        }

        /// <summary>
        /// 디폴트 버튼 갱신
        /// </summary>
        public void UpdateDefaultButton()
        {
            // Delegates the choice of default button to the window.
            GetImpl().UpdateDefaultButton();
        }

        private void impl_ContextHelped(object sender, MouseButtonEventArgs e)
        {
            // The click point is turned into screen coordinates because HitTest in this class and
            // in the panels works in screen space.
            Point windowRelative = e.GetPosition(GetImpl());
            Point screen = GetImpl().PointToScreen(windowRelative);

            // Handled is true only when a tooltip was actually shown.
            e.Handled = OnContextHelp(screen);
        }

        private bool OnContextHelp(Point screen)
        {
            // Any tooltip already open is closed first, so a click elsewhere dismisses it even if
            // no new one opens.
            if (descToolTip.IsOpen == true)
            {
                descToolTip.IsOpen = false;
            }

            // Buttons are hit-tested before the main panel; a widget without Desc gives false and
            // leaves the click unhandled.
            Widget subject = HitTest(screen) as Widget;
            if (subject == null || String.IsNullOrEmpty(subject.Desc))
                return false;

            if (!String.IsNullOrEmpty(subject.Desc))
            {
                descToolTip.Description = subject.Desc;

                // Group boxes, check boxes and radios anchor the tooltip to their caption or inner
                // button instead of the whole widget.
                if (subject is GroupBox)
                    descToolTip.PlacementTarget = ((subject as GroupBox).GetNativeImpl() as GroupBoxImpl).PartCaption;
                else if (subject is Check)
                    descToolTip.PlacementTarget = ((subject as Check).GetNativeImpl() as CheckImpl).InnerCheckButton;
                else if (subject is Radio)
                    descToolTip.PlacementTarget = ((subject as Radio).GetNativeImpl() as RadioImpl).InnerRadioButton;
                else
                    descToolTip.PlacementTarget = subject.GetNativeImpl();

                descToolTip.Placement = PlacementMode.Bottom;
                // The footer text comes from the string resource "IDS_HelpText".
                descToolTip.HelpText = this.Engine.StringManager.GetString("IDS_HelpText", ContainerType.HelpToolTip, false);

                descToolTip.IsOpen = true;
            }

            return true;
        }

        private void impl_RequestContextHelpClosing(object sender, RoutedEventArgs e)
        {
            // Handled only when a tooltip was actually open; otherwise the request passes on.
            if (descToolTip != null && descToolTip.IsOpen == true)
            {
                descToolTip.IsOpen = false;
                e.Handled = true;
                return;
            }
        }

        private void impl_OpacityChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (OpacityChanged != null)
            {
                // Relayed with the dialog as sender so subscribers see the dialog, not the window.
                OpacityChanged(this, e);
            }
        }

        private bool IsValidSerializedInfo(double serialWidth, double serialHeight, double serialMinWidth, double serialMinHeight)
        {
            // Sizes count as valid only when all four are strictly positive; for example a saved
            // minimum height of 0 rejects the whole set.
            if (0 < serialWidth && 0 < serialHeight && 0 < serialMinWidth && 0 < serialMinHeight)
            {
                return true;
            }

            return false;
        }
        #endregion

        #region UIHelper(장황한 구현 보관 부분)

        /// <summary>
        /// Created only by GetImpl.
        /// </summary>
        private Talretec.Controls.Native.DialogImpl impl;

        /// <summary>
        /// Creates the window on first use and attaches every window handler in one place;
        /// UnregisterEvent removes the same set.
        /// </summary>
        private Talretec.Controls.Native.DialogImpl GetImpl()
        {
            if (impl == null)
            {
                impl = new Talretec.Controls.Native.DialogImpl(this.Engine);

                impl.Loaded += new RoutedEventHandler(impl_Loaded);
                impl.ContentFocused += new RoutedEventHandler(impl_ContentFocused);
                impl.CloseButtonClicked += new EventHandler(impl_CloseButtonClicked);
                impl.Closing += new CancelEventHandler(impl_Closing);
                impl.Closed += new EventHandler(impl_Closed);
                impl.StateChanged += new EventHandler(impl_StateChanged);
                impl.Activated += new EventHandler(impl_Activated);
                impl.KeyDown += new KeyEventHandler(impl_KeyDown);
                impl.KeyUp += new KeyEventHandler(impl_KeyUp);
                impl.Deactivated += new EventHandler(impl_Deactivated);
                impl.SizeChanged += new SizeChangedEventHandler(impl_SizeChanged);
                impl.LocationChanged += new EventHandler(impl_LocationChanged);
                impl.Helped += new RoutedEventHandler(impl_Helped);
                impl.ContextHelped += new EventHandler<MouseButtonEventArgs>(impl_ContextHelped);
                impl.DefaultMeasured += new EventHandler(impl_DefaultMeasured);
                impl.RequestContextHelpClosing += impl_RequestContextHelpClosing;
                impl.MoveToCentering += impl_MoveToCentering;
                impl.OpacityChanged += new RoutedPropertyChangedEventHandler<double>(impl_OpacityChanged);
            }

            return impl;
        }

        private Panels.Panel mainPanel;

        /// <summary>
        /// 확인, 대화 상자명 사이의 빠른 실행 도구 모음 관련 윈도우
        /// </summary>
        private Panels.Linear quickMenuPanel;

        /// <summary>
        /// Created on first use as a horizontal row and attached to the window's quick-menu slot.
        /// </summary>
        public Panels.Linear GetQuickMenuPanel()
        {
            if (quickMenuPanel == null)
            {
                quickMenuPanel = Panels.Linear.Create(this.Engine);
                quickMenuPanel.Vert = false;

                GetImpl().QuickMenuPanel = quickMenuPanel.GetNativeImpl();
            }

            return quickMenuPanel;
        }

        // 확인 취소 버튼이 포함된 버튼패널
        private Panels.Linear dialogButtonPanel;

        /// <summary>
        /// Created on first use and attached to the window; IsBottomLayout decides its orientation.
        /// </summary>
        public Panels.Linear GetDlgButtonPanel()
        {
            if (dialogButtonPanel == null)
            {
                dialogButtonPanel = Panels.Linear.Create(this.Engine);

                GetImpl().DialogButtonPanel = dialogButtonPanel.GetNativeImpl();
            }

            return dialogButtonPanel;
        }

        // 광고페이지 컨테이너
        private Panels.Linear adViewPanel;

        /// <summary>
        /// Created on first use and attached to the window; its width is copied from the button
        /// panel at that moment only.
        /// </summary>
        public Panels.Linear GetAdViewPanel()
        {
            if (adViewPanel == null)
            {
                adViewPanel = Panels.Linear.Create(this.Engine);

                GetImpl().AdViewPanel = adViewPanel.GetNativeImpl();
                adViewPanel.Width = this.dialogButtonPanel.Width;
            }

            return adViewPanel;
        }

        /// <summary>
        /// 현재 위치에 해당되는 TalretecWidget을 찾아서 반환
        /// </summary>
        private ITalretecWidget HitTest(Point screen)
        {
            // Dialog buttons win over main-panel widgets at the same screen point.
            ITalretecWidget ret = GetDlgButtonPanel().HitTest(screen);
            if (ret != null)
                return ret;
            return mainPanel.HitTest(screen);
        }
        #endregion

        /// <summary>
        /// 다이얼로그에서 DRM 문서일때 명령어 실행을 체크하는 이벤트
        /// </summary>
        protected bool OnCheckDRMCommand(object sender)
        {
            // The event is copied to a local before the null check. With no handler the command is
            // allowed (true); otherwise the handler's Handled value is returned.
            DRMEventHandler CheckDRMCommandHandler = CheckDRMCommand;
            if (CheckDRMCommandHandler != null)
            {
                DRMEventArgs e = new DRMEventArgs();
                CheckDRMCommandHandler(sender, e);
                return e.Handled;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Depth-first search that returns the first Tab found, descending only through panels; a
        /// tab inside a non-panel widget such as a Border is not found.
        /// </summary>
        private static Widgets.Tab FindTab(View view)
        {
            if (view == null)
                return null;

            if (view is Panels.Panel && (view as Panels.Panel).Children != null)
            {
                foreach (Widget child in (view as Panels.Panel).Children)
                {
                    var tab = FindTab(child);
                    if (tab != null)
                        return tab;
                }
            }
            else if (view is Widgets.Tab)
                return view as Widgets.Tab;
            return null;
        }

        /// <summary>
        /// Reused list; F3 and F4 clear it and rebuild it before each CheckAll.
        /// </summary>
        private List<IInputCheckKeyEvent> checkingTargets = new List<IInputCheckKeyEvent>();

        /// <summary>
        /// The list is reversed in place, so widgets are set in reverse order of discovery; since
        /// it is rebuilt each time, the reversal does not build up.
        /// </summary>
        private void CheckAll(bool isChecked)
        {
            if (0 == checkingTargets.Count)
                return;

            // 최근이 인덱스 0 에 옴.
            checkingTargets.Reverse();

            foreach (IInputCheckKeyEvent iter in checkingTargets)
                iter.SetCheckState(isChecked);
        }

        /// <summary>
        /// Collects checkable targets recursively. A widget that implements the interface is added
        /// without descending further. Radio sub-panels, border content, expander children, the
        /// selected tab page and panel children are searched. Any other widget, or null, is
        /// skipped.
        /// </summary>
        private void SearchIInputCheckKeyEventImpl(View target)
        {
            if (target is IInputCheckKeyEvent)
            {
                checkingTargets.Add(target as IInputCheckKeyEvent);
            }
            else if (target is Widgets.Radio)
            {
                SearchIInputCheckKeyEventImpl((target as Widgets.Radio).SubPanel);
            }
            else if (target is Widgets.Border)
            {
                SearchIInputCheckKeyEventImpl((target as Widgets.Border).Content);
            }
            else if (target is Widgets.Expander)
            {
                SearchIInputCheckKeyEventImpl((target as Widgets.Expander).Child);
            }
            else if (target is Widgets.Tab)
            {
                var tab = target as Widgets.Tab;
                if (null != tab.SelectedTabItem && null != tab.SelectedTabItem.Panel &&
                    null != tab.SelectedTabItem.Panel.Children)
                {
                    foreach (View child in tab.SelectedTabItem.Panel.Children)
                        SearchIInputCheckKeyEventImpl(child);
                }
            }
            else if (target is Panels.Panel)
            {
                var panel = target as Panels.Panel;
                if (null != panel.Children)
                {
                    foreach (View child in panel.Children)
                        SearchIInputCheckKeyEventImpl(child);
                }
            }
        }

        /// <summary>
        /// Triggers the first visible DialogButton whose mnemonic string equals the key exactly; a
        /// null key, as when the key has no mnemonic character, matches nothing.
        /// </summary>
        private bool ProcessDialogButtonMnemonic(string key)
        {
            if (key == null)
                return false;

            if (GetDlgButtonPanel().Children != null)
            {
                foreach (Widget widget in GetDlgButtonPanel().Children)
                {
                    if (widget is DialogButton && widget.Visibility == AttrType.Visibility.Show)
                    {
                        DialogButton button = widget as DialogButton;

                        if (button.Mnemonic != null && button.Mnemonic == key)
                        {
                            button.DoMnemonic();
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        // 사용자가 언제든지 지우질 않고 한번만 생성됨.
        private MnemonicItems mnemonicItems = null;

        // 해당 다이얼로그에서 사용하는 니모닉매니져를 가짐.
        private DlgMnemonicManager mnemonicManager;

        #region Dialog 초기화

        /// <summary>
        /// 빠른 실행 메뉴 추가
        /// </summary>
        public void AddQuickMenu(Widget widget)
        {
            // A null widget is ignored; otherwise its mnemonic popup is offset and the widget
            // joins both the quick menu and the mnemonic list.
            if (widget == null)
                return;
            widget.GetMnemonicPopup().HorizontalOffset = -2;
            widget.GetMnemonicPopup().VerticalOffset = 4;
            GetQuickMenuPanel().Add(widget);
            GetMnemonicItems().Add(widget);
        }

        /// <summary>
        /// 대화 상자 픽스쳐 버튼
        /// </summary>
        public void AddDialogButton(Widget button)
        {
            // The width is adjusted when the button is added, so IsBottomLayout must be set before
            // buttons are added for the side-column width of -2 to apply.
            if (IsBottomLayout == false)
            { // 우측 정렬 시 크기 보정
                button.Width = -2;
            }

            GetDlgButtonPanel().Add(button);
            GetMnemonicItems().Add(button);
        }

        /// <summary>
        /// 대화 상자 버튼 Mnemonic 을 갱신
        /// </summary>
        private void UpdateDlgButtonMnemonic()
        {
            // Gives "D" to the first visible button whose mnemonic is null or already "D", unless
            // it is a cancel button; cancel buttons lose mnemonic support. For buttons Cancel, OK
            // and Apply, all without mnemonics, Cancel loses support, OK gets "D" and Apply is
            // left unchanged.
            bool hasDefault = false;

            foreach (Widget widget in GetDlgButtonPanel().Children)
            {
                if (!hasDefault && widget.Visibility == AttrType.Visibility.Show)
                {
                    if (widget.Mnemonic == null || widget.Mnemonic == "D")
                    {
                        if (widget.Id == "IDC_Cancel" || widget.Id == "IDCANCEL")
                        {
                            //Cancel에 D를 먹일 경우가 발생할 수 있다. 
                            widget.IsSupportMnemonic = false;
                        }
                        else
                        {
                            widget.Mnemonic = "D";
                            hasDefault = true;
                        }
                    }
                }
                else
                {
                    if (widget.Id != null)
                    {
                        if (widget.Id == "IDC_Cancel" || widget.Id == "IDCANCEL")
                        {
                            widget.IsSupportMnemonic = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 빠른 실행 메뉴 제거
        /// </summary>
        public void ClearQuickMenu()
        {
            // Clears the quick menu and removes its children from the mnemonic list.
            GetQuickMenuPanel().Clear();
            GetMnemonicItems().RemoveRange(GetQuickMenuPanel().Children);
        }

        /// <summary>
        /// 대화 상자 버튼 제거
        /// </summary>
        public void ClearDialogButton()
        {
            // Clears the dialog buttons and removes them from the mnemonic list.
            GetDlgButtonPanel().Clear();
            GetMnemonicItems().RemoveRange(GetDlgButtonPanel().Children);
        }
        #endregion

        #region Modeless

        /// <summary>
        /// Modeless 모드로 대화 상자 띄우기
        /// </summary>
        public void Show()
        {
            // IsShow의 초기값은 false이며 한번 열렸던 대화 상자가 닫히면 false로 다시 설정.
            if (IsShow)
            {//载入过
                // A dialog already shown is only re-owned, raised and activated; initialization is
                // not repeated.
                UpdateOwner();
                BringToTop();
                GetImpl().Activate();
                return;
            }

            // A failed OnCheck closes the dialog instead of showing it.
            if (!OnCheck())
            {
                Close();
                return;
            }

            // 아직 안열린 경우 메서드 시작점
            if (this.Engine.FrameSite.CurrentFrame != null
                && !this.Engine.FrameSite.CurrentFrame.IsEnableOleInPlaceDialog)
            {
                // Returns silently when the current frame does not allow in-place dialogs.
                return;
            }

            if (this.Engine.DlgManager.IsSubDlgMonitoring == true)
            {
                // Records that a sub-dialog was opened while the dialog manager is monitoring for
                // one.
                this.Engine.DlgManager.IsUsedSubDlg = true;
            }

            if (this.Engine != null && this.Engine.ActiveXMode == true)
            {
                WindowInteropHelper helper = new WindowInteropHelper(this.GetImpl());
                // The engine's owner window becomes the native owner of this window.
                helper.Owner = this.Engine.Owner;
            }

            // Must be set before OnInitDialog, which turns Once into PositionOnly only for
            // modeless dialogs.
            IsModeless = true;
            OnInitDialog();

            // IsShow is set before the window appears, so Update already runs during Loaded.
            IsShow = true;
            GetImpl().Show();
        }

        /// <summary>
        /// 모달 모드로 대화 상자 표시
        /// </summary>
        public System.Nullable<bool> ShowDialog()
        {
            if (!OnCheck())
            {
                Close();
                // A failed OnCheck closes the dialog and reports false.
                return false;
            }

            if (this.Engine.FrameSite.CurrentFrame != null
                && !this.Engine.FrameSite.CurrentFrame.IsEnableOleInPlaceDialog)
            {
                return false;
            }

            if (this.Engine.DlgManager.IsSubDlgMonitoring == true)
            {
                this.Engine.DlgManager.IsUsedSubDlg = true;
            }
            if (this.Engine != null && this.Engine.FrameSite != null && this.Engine.FrameSite.CurrentFrame != null)
            {
                WindowInteropHelper helperAtShow = new WindowInteropHelper(this.GetImpl());
                // Activates the current frame before the modal loop when the dialog has no owner,
                // the frame is visible but inactive and no system dialog is open for it.
                if (GetImpl().Owner == null && helperAtShow.Owner == IntPtr.Zero &&
                    !this.Engine.FrameSite.CurrentFrame.IsActive &&
                    this.Engine.FrameSite.GetSystemDialogHandle(this.Engine.FrameSite.CurrentFrame) == IntPtr.Zero &&
                    this.Engine.FrameSite.CurrentFrame.IsVisible())
                {
                    this.Engine.FrameSite.CurrentFrame.Activate();
                }
            }

            IntPtr owner = IntPtr.Zero;
            if (this.Engine != null && this.Engine.ActiveXMode == true)
            {
                // The owner is disabled for the whole modal loop and enabled again after
                // ShowDialog returns.
                WindowInteropHelper helper = new WindowInteropHelper(this.GetImpl());
                helper.Owner = this.Engine.Owner;
                owner = this.Engine.Owner;

                NativeMethods.EnableWindow(owner, false); //主窗体与当前窗口不处理消息,  false 可选
            }

            IsModeless = false;

            // Taken before OnInitDialog, which sets IsUxXmlLoaded. For a cacheable dialog shown a
            // second time it is false, so the saved window position is reset below.
            bool isFirstLoading = !IsCacheable || !IsUxXmlLoaded;

            OnInitDialog();

            IsShow = true;

            // Any window holding mouse capture is sent WM_CANCELMODE, which releases capture
            // before the modal loop starts.
            IntPtr cap = NativeMethods.GetCapture();
            if (cap != IntPtr.Zero)
            {
                NativeMethods.SendMessage(cap, (int)NativeMethods.WIN32MSG.WM_CANCELMODE, IntPtr.Zero, IntPtr.Zero);
            }

            if (!isFirstLoading)
            {
                GetImpl().ResetDlgPos();
            }

            System.Nullable<bool> result = false;
            // Any exception from the modal loop is swallowed and the result stays false.
            try
            {
                result = GetImpl().ShowDialog();
            }
            catch (System.Exception)
            {
            }

            if (this.Engine != null && this.Engine.ActiveXMode == true)
            {
                NativeMethods.EnableWindow(owner, true);

                // SetFocus에 있어서 AttachThreadInput호출로 쓰레드를 공유하도록 처리
                uint targetID = NativeMethods.GetWindowThreadProcessId(owner, IntPtr.Zero);
                // Focus is given back to the owner. When the owner belongs to another thread,
                // input is attached only for the SetFocus call and detached right after.
                uint thisID = NativeMethods.GetCurrentThreadId();
                if (targetID != thisID)
                {
                    try
                    {
                        if (NativeMethods.AttachThreadInput(targetID, thisID, true) == true)
                        {
                            NativeMethods.SetFocus(owner);

                            NativeMethods.AttachThreadInput(targetID, thisID, false);
                        }
                    }
                    catch
                    {
                    }
                }
            }

            // After a modal result, focus goes to the frame's system dialog if one exists.
            if (result.HasValue && this.Engine != null && this.Engine.FrameSite != null)
            {
                IntPtr systemDialogHandle = this.Engine.FrameSite.GetSystemDialogHandle(this.Engine.FrameSite.CurrentFrame);
                if (systemDialogHandle != IntPtr.Zero)
                {
                    NativeMethods.SetFocus(systemDialogHandle);
                }
            }
            return result;
        }

        /// <summary>
        /// 대화 상자가 닫을 때 혹은 호출될 때 호출
        /// </summary>
        public void Close()
        {
            // Goes through impl_Closing, so a cacheable dialog is hidden and not closed.
            GetImpl().Close();
        }

        /// <summary>
        /// 대화 상자 숨기기
        /// </summary>
        public void Hide()
        {
            // Hides without DoClosed: IsShow stays true and Closed is not raised.
            GetImpl().Hide();
        }

        //편집-IME-대소문자키 같은 키를 활성화하면 상태바의 상태가 변경되지 않는 문제 해결.
        protected void ShowWindow()
        {
            // Shows the native window without activating it; a zero handle means there is no
            // window yet, and nothing happens.
            IntPtr hWnd = GetHandle();

            if (IntPtr.Zero != hWnd)
                NativeMethods.ShowWindow(hWnd, 8); // SW_SHOWNA
        }
        //Hide가 Visiblity까지 바뀌는 문제를 해결,
        //DialogSerial이나 조절기의 Left/Top/Width/Height가 설정되는 문제를 해결하기 위해 직접핸들링.
        protected void HideWindow(bool isHideSync = false)
        {
            // Hides through the native handle without going through the window's Hide; isHideSync
            // picks the synchronous call over the asynchronous one.
            IntPtr hWnd = GetHandle();
            if (hWnd != IntPtr.Zero)
            {
                if (isHideSync)
                {
                    NativeMethods.ShowWindow(hWnd, (int)NativeMethods.SW_HIDE);
                }
                else
                {
                    NativeMethods.ShowWindowAsync(hWnd, (int)NativeMethods.SW_HIDE);
                }
            }
        }

        public void UpdateOwner()
        {
            if (this.Engine.FrameSite.CurrentFrame != null)
            {
                // The owner is the current frame's native element, or null when that element is
                // not a Window.
                GetImpl().Owner = this.Engine.FrameSite.CurrentFrame.GetNativeImpl() as Window;
            }
        }

        /// <summary>
        /// 윈도우창 맨 위로 설정
        /// </summary>
        public void BringToTop()
        {
            // Only modeless dialogs are raised. Topmost is switched on and reset through the
            // dispatcher, so the window comes to the front without staying topmost.
            if (!IsModeless)
                return;
            Window win = GetNativeImpl() as Window;
            win.Topmost = true;
            Application.Current.Dispatcher.BeginInvoke((Action)delegate()
            {
                win.Topmost = false;
            });
        }

        /// <summary>
        /// 소유자 창 설정
        /// </summary>
        /// <param name="ownerDialog"></param>
        public void SetOwner(Dialog ownerDialog)
        {
            // A null owner is ignored; otherwise the dialog is owned by that dialog's window and
            // starts centered on it.
            if (ownerDialog != null)
            {
                GetImpl().Owner = ownerDialog.GetImpl();
                GetImpl().WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
        }
        #endregion

        /// <summary>
        /// ex) 상황에 따라 대화창의 높이가 변하는 경우 대화창너비의 확장이 필요할 경우.
        /// </summary>
        public void UpdateHeight()
        {
            // Delegates the height recalculation to the window; impl_MoveToCentering calls it for
            // Dynamic dialogs.
            GetImpl().UpdateHeight();
        }

        public void UpdateSize()
        {
            // Delegates to the window's own size update.
            GetImpl().UpdateSize();
        }
    }
}
