/*
 * Shows a message window whose look comes from a control template and whose buttons, optional
 * don't-ask-again check box and closing logic are built here. The constructor creates the button
 * row and check box as engine widgets, one button per caption. OnApplyTemplate then places their
 * native controls into the template's host parts and starts the optional auto-close timer. Each
 * way of closing (a button, Escape, the close part, the timer) first stores a MessageBox.Result,
 * which is read afterwards through Result together with IsDontAgain. Keyboard handlers provide
 * Return, Escape, mnemonic letters and arrow-key focus movement, and the window is placed when its
 * native source is created.
 */
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// OnApplyTemplate looks up these parts by name; the two panel parts must be ContentControls
    /// because their Content is assigned.
    /// </summary>
    [TemplatePart(Name = "PART_Close", Type = typeof(TitleButtonImpl))]
    [TemplatePart(Name = "PART_Message", Type = typeof(TextBlock))]
    [TemplatePart(Name = "PART_ButtonPanel", Type = typeof(ContentControl))]
    [TemplatePart(Name = "PART_DontAgainPanel", Type = typeof(ContentControl))]
    public class MessageBoxImpl : Window, IDisposable
    {
        /// <summary>
        /// Nothing in this class reads Message or IconImage except Dispose, which sets both to
        /// null.
        /// </summary>
        public static readonly DependencyProperty MessageProperty = DependencyProperty.Register("Message", typeof(String), typeof(MessageBoxImpl), new PropertyMetadata(null));
        public static readonly DependencyProperty IconImageProperty = DependencyProperty.Register("IconImage", typeof(ImageSource), typeof(MessageBoxImpl), new PropertyMetadata(null));
        /// <summary>
        /// Stays false unless the constructor receives a non-empty don't-again caption.
        /// </summary>
        public static readonly DependencyProperty IsShowDontAgainProperty = DependencyProperty.Register("IsShowDontAgain", typeof(bool), typeof(MessageBoxImpl), new PropertyMetadata(false));

        #region Field, Property

        /// <summary>
        /// Win32 key-down message id, sent once to the window's own handle after its source is
        /// initialized.
        /// </summary>
        private const int WM_KEYDOWN = 0x0100;

        private AutomationPeer automationPeer;
        public TitleButtonImpl partClose;
        public FrameworkElement partMessage;
        public Linear partButtonPanel;
        public Linear partDontAgainPanel;
        public Check partCheck;
        /// <summary>
        /// Set just before each Close call made by this class. If the window closes any other way,
        /// the field keeps its default value.
        /// </summary>
        private MessageBox.Result result;
        private bool disposed;
        /// <summary>
        /// Reflection handle to WPF's non-public static KeyboardNavigation.AlwaysShowFocusVisual,
        /// looked up on Loaded when there is at least one button; null means the flag is not being
        /// driven. Because the property is static, turning it on applies to the whole application
        /// until it is turned off.
        /// </summary>
        private PropertyInfo alwaysShowFocusVisual;

        public Engine Engine { get; private set; }

        public MessageBox.Result Result
        {
            get { return result; }
        }

        public String Message
        {
            get { return (String)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }

        public ImageSource IconImage
        {
            get { return (ImageSource)GetValue(IconImageProperty); }
            set { SetValue(IconImageProperty, value); }
        }

        public bool IsShowDontAgain
        {
            get { return (bool)GetValue(IsShowDontAgainProperty); }
            set { SetValue(IsShowDontAgainProperty, value); }
        }

        /// <summary>
        /// True only when the check box was checked (IsChecked == true) at its last Commanding
        /// event; null or false give false.
        /// </summary>
        public bool IsDontAgain { get; private set; }
        /// <summary>
        /// Number of seconds before the box closes by itself; 0 means no timer is created.
        /// </summary>
        private int AutoCloseSecond { get; set; }
        private MessageBox.ButtonStyle ButtonStyle { get; set; }
        private DispatcherTimer Timer { get; set; }

        /// <summary>
        /// A rectangle with non-zero width and height makes OnSourceInitialized re-center the box
        /// against Engine.Owner. Its position is never read here.
        /// </summary>
        public Rect OwnerRect { get; set; }
        #endregion

        #region Constructor
        static MessageBoxImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MessageBoxImpl), new FrameworkPropertyMetadata(typeof(MessageBoxImpl)));
        }

        /// <summary>
        /// buttonStyle decides both the mnemonic suffixes and the result each button position
        /// returns. buttonCaptions gives one button per entry, in order, and a null array gives no
        /// buttons. The panels are created here, before any template exists, so that
        /// OnApplyTemplate can host their native controls.
        /// </summary>
        public MessageBoxImpl(Engine engine, MessageBox.ButtonStyle buttonStyle, string dontAgainCaption, int autoCloseSecond, params String[] buttonCaptions)
        {
            this.Engine = engine;

            IsDontAgain = false;
            WindowStyle = WindowStyle.SingleBorderWindow;
            ResizeMode = ResizeMode.NoResize;
            AutoCloseSecond = autoCloseSecond;
            ButtonStyle = buttonStyle;

            partButtonPanel = Linear.Create(this.Engine);
            partButtonPanel.Vert = false;

            InitButtons(buttonStyle, buttonCaptions);

            partDontAgainPanel = Linear.Create(this.Engine);
            // With a null or empty caption there is no check box, partCheck stays null, and the
            // panel is hosted empty.
            if (!String.IsNullOrEmpty(dontAgainCaption))
            {
                IsShowDontAgain = true;

                partCheck = Check.Create(this.Engine);
                partCheck.ContainerType = ContainerType.MessageBox;
                // MessageBoxImpl_KeyDown toggles the check box when the pressed key's name equals
                // this mnemonic.
                partCheck.Mnemonic = "X";
                partCheck.Caption = dontAgainCaption;
                partCheck.Commanding += partCheck_Commanding;
                partDontAgainPanel.Add(partCheck);
            }

            // Each handler hooked here is unhooked again by UnregisterEvent during Dispose.
            SourceInitialized += MessageBoxImpl_SourceInitialized;
            Loaded += MessageBoxImpl_Loaded;
            Unloaded += MessageBoxImpl_Unloaded;
            PreviewGotKeyboardFocus += MessageBoxImpl_PreviewGotKeyboardFocus;
            KeyDown += MessageBoxImpl_KeyDown;
            PreviewKeyDown += MessageBoxImpl_PreviewKeyDown;
        }
        #endregion

        #region [IDisposable 멤버]
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Runs its body only once, guarded by disposed. It releases the widgets and the timer but
        /// never calls Close.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                this.UnregisterEvent();

                this.Engine = null;

                if (partCheck != null)
                {
                    partCheck.Dispose();
                    partCheck = null;
                }

                if (partClose != null)
                {
                    partClose.Dispose();
                    partClose = null;
                }

                if (partButtonPanel != null)
                {
                    partButtonPanel.Dispose();
                    partButtonPanel = null;
                }

                if (partDontAgainPanel != null)
                {
                    partDontAgainPanel.Dispose();
                    partDontAgainPanel = null;
                }

                // The timer is stopped as well as dropped, so a pending Tick cannot call Close on
                // a disposed box.
                if (Timer != null)
                    Timer.Stop();

                partMessage = null;

                automationPeer = null;
                Timer = null;
                Message = null;
                IconImage = null;
            }

            disposed = true;
        }

        private void UnregisterEvent()
        {
            if (partCheck != null)
                partCheck.Commanding -= partCheck_Commanding;

            SourceInitialized -= MessageBoxImpl_SourceInitialized;
            Loaded -= MessageBoxImpl_Loaded;
            Unloaded -= MessageBoxImpl_Unloaded;
            this.PreviewGotKeyboardFocus -= MessageBoxImpl_PreviewGotKeyboardFocus;
            this.KeyDown -= MessageBoxImpl_KeyDown;
            this.PreviewKeyDown -= MessageBoxImpl_PreviewKeyDown;
        }
        #endregion

        #region Override
        /// <summary>
        /// Wires the close part and puts each panel's native control into its host. Only after that
        /// does it start the auto-close timer, so the countdown begins when the template is
        /// applied, not at construction.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            partClose = GetTemplateChild("PART_Close") as TitleButtonImpl;
            partClose.Click += partClose_Click;

            partMessage = GetTemplateChild("PART_Message") as FrameworkElement;

            ContentControl ButtonPanelHost = GetTemplateChild("PART_ButtonPanel") as ContentControl;
            ButtonPanelHost.Content = partButtonPanel.GetNativeImpl();

            ContentControl DontAgainPanelHost = GetTemplateChild("PART_DontAgainPanel") as ContentControl;
            DontAgainPanelHost.Content = partDontAgainPanel.GetNativeImpl();

            if (AutoCloseSecond != 0)
            {
                Timer = new DispatcherTimer();
                // Example: AutoCloseSecond 5 gives a 00:00:05 interval. The first Tick closes the
                // box, so it fires at most once.
                Timer.Interval = new TimeSpan(0, 0, AutoCloseSecond);
                Timer.Tick += timer_Tick;
                Timer.Start();
            }
        }

        /// <summary>
        /// base.OnSourceInitialized raises the SourceInitialized event, so
        /// MessageBoxImpl_SourceInitialized centers the box first. The code below then changes the
        /// native style and, for a non-empty OwnerRect, overrides that position.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            var hwnd = new WindowInteropHelper(this).Handle;
            var windowStyle = NativeMethods.GetWindowLong(hwnd, NativeMethods.GWL_STYLE);
            // Clearing WS_SYSMENU, WS_MAXIMIZEBOX and WS_MINIMIZEBOX from the native style removes
            // the system menu and its caption buttons.
            windowStyle = windowStyle & ~NativeMethods.WS_SYSMENU & ~NativeMethods.WS_MAXIMIZEBOX & ~NativeMethods.WS_MINIMIZEBOX;
            NativeMethods.SetWindowLong(hwnd, NativeMethods.GWL_STYLE, windowStyle);

            // The box is centered on Engine.Owner. A rectangle of its Width and Height at that
            // point is passed to CoordinateUtil.AdjustMonitorsRect, and the adjusted top-left
            // becomes the final position. If either side of OwnerRect is 0, this step is skipped.
            if (OwnerRect.Width != 0 && OwnerRect.Height != 0)
            {
                Point pos = CoordinateUtil.CalcToCenter(this, Engine.Owner);
                Rect rt = new Rect(pos, new Size(this.Width, this.Height));
                Rect adjust = CoordinateUtil.AdjustMonitorsRect(rt);
                this.Left = adjust.Left;
                this.Top = adjust.Top;
            }
        }

        /// <summary>
        /// Activation and deactivation switch the static focus-visual flag on and off, so focus
        /// rectangles are forced only while this box is the active window.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);

            if (alwaysShowFocusVisual != null)
            {
                alwaysShowFocusVisual.SetValue(null, true, null);
            }
        }

        protected override void OnDeactivated(EventArgs e)
        {
            base.OnDeactivated(e);

            if (alwaysShowFocusVisual != null)
            {
                alwaysShowFocusVisual.SetValue(null, false, null);
            }
        }

        /// <summary>
        /// Stopping the timer here covers closes from buttons, Escape or the close part, so no Tick
        /// can arrive once closing has started.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            if (Timer != null)
                Timer.Stop();

            Timer = null;
        }
        #endregion

        #region Event Handler
        /// <summary>
        /// Auto-close uses the result of button position 0 for the style: Ok gives Ok, YesNo gives
        /// Yes, and AbortRetryIgnore gives Abort.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            result = GetButtonResult(ButtonStyle, 0);

            if (Timer != null)
                Timer.Stop();

            Timer = null;
            Close();
        }

        private void MessageBoxImpl_SourceInitialized(object sender, EventArgs e)
        {
            // With no Owner and an all-zero OwnerRect, the box is centered on a monitor. With any
            // owner, or with a non-zero side in OwnerRect, it is centered with
            // CoordinateUtil.MoveToCenter.
            if (Owner == null && OwnerRect.Width == 0 && OwnerRect.Height == 0)
            {
                CoordinateUtil.MoveToMonitorCenter(this);
            }
            else
            {
                CoordinateUtil.MoveToCenter(this);
            }

            IntPtr hWnd = new WindowInteropHelper(this).Handle;
            if (hWnd != IntPtr.Zero)
            {
                // Sends a WM_KEYDOWN with zero wParam and lParam straight into the window's own
                // message handling. This is skipped while there is no native handle.
                NativeMethods.SendMessage(hWnd, WM_KEYDOWN, IntPtr.Zero, IntPtr.Zero);
            }
        }

        /// <summary>
        /// With at least one button, it forces focus rectangles on and gives keyboard focus to the
        /// first button's native control, so an immediate Return triggers that button through
        /// MessageBoxImpl_KeyDown.
        /// </summary>
        private void MessageBoxImpl_Loaded(object sender, RoutedEventArgs e)
        {
            if (partButtonPanel.Count > 0)
            {
                alwaysShowFocusVisual = typeof(KeyboardNavigation).GetProperty("AlwaysShowFocusVisual", BindingFlags.Static | BindingFlags.NonPublic);
                if (alwaysShowFocusVisual != null)
                {
                    alwaysShowFocusVisual.SetValue(null, true, null);
                }

                (partButtonPanel.GetAt(0) as View).GetNativeImpl().Focus();
            }

            // Marks Loaded as handled and plays the information system sound each time the box
            // loads, whether or not it has buttons.
            e.Handled = true;

            SystemSounds.Play(SystemSounds.Type.Information);
        }

        /// <summary>
        /// Turns the static flag off and drops the reflection handle, so later Activated and
        /// Deactivated calls leave the flag alone.
        /// </summary>
        private void MessageBoxImpl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (alwaysShowFocusVisual != null)
            {
                alwaysShowFocusVisual.SetValue(null, false, null);
                alwaysShowFocusVisual = null;
            }
        }

        /// <summary>
        /// Handling the preview event cancels focus moving to the window itself, so keyboard focus
        /// stays on a button or the check box.
        /// </summary>
        private void MessageBoxImpl_PreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (e.NewFocus == this)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Return fires only the button whose native control has focus, so with focus on the check
        /// box, Return does nothing. Escape cancels. Any other key is compared by its Key name with
        /// each button's Mnemonic and the check box's Mnemonic; for example, Key.Y matches a
        /// mnemonic of Y.
        /// </summary>
        private void MessageBoxImpl_KeyDown(object sender, KeyEventArgs e)
        {
            Key key = e.GetRealKey();
            if (key == Key.Return)
            {
                foreach (var widget in partButtonPanel.Children)
                {
                    var dbutton = widget as DialogButton;
                    if (dbutton != null && dbutton.GetNativeImpl().IsFocused)
                    {
                        dbutton.OccurCommanding();
                        break;
                    }
                }
            }
            else if (key == Key.Escape)
            {
                this.Cancel();
            }
            else
            {
                // 단축키 처리
                foreach (DialogButton button in partButtonPanel.Children)
                {
                    // The cast assumes every child is a DialogButton, which holds because
                    // InitButtons adds nothing else. If several buttons share a mnemonic, all of
                    // them fire.
                    if (button.Mnemonic != null && button.Mnemonic.Equals(key.ToString()))
                    {
                        button.OccurCommanding();
                        e.Handled = true;
                    }
                }

                // Pressing the check box's mnemonic flips IsChecked and moves focus to the check
                // box.
                if (partCheck != null && partCheck.Mnemonic != null && partCheck.Mnemonic.Equals(key.ToString()))
                {
                    partCheck.IsChecked = !partCheck.IsChecked;
                    partCheck.Focus();

                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Up and Down are always consumed. On a button they move focus left or right along the
        /// button row. On any other focused element, both keys move focus to the previous element.
        /// </summary>
        private void MessageBoxImpl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            Key key = e.GetRealKey();
            if (key == Key.Up || key == Key.Down)
            {
                FrameworkElement element = Keyboard.FocusedElement as FrameworkElement;

                // UP 키를 눌렀을 때, 맨위에 위치한 버튼이 아니면 이전 컨트롤로 Focus 이동
                // DOWN 키를 눌렀을 때, 맨아래 위치한 버튼이 아니면 다음 컨트롤로 Focus 이동

                if (element is DialogButtonImpl)
                {
                    if (key == Key.Up)
                    {
                        // UP 체크
                        element.MoveFocus(new TraversalRequest(FocusNavigationDirection.Left));
                    }
                    else
                    {
                        // DOWN 체크
                        element.MoveFocus(new TraversalRequest(FocusNavigationDirection.Right));
                    }
                }
                else
                {
                    element.MoveFocus(new TraversalRequest(FocusNavigationDirection.Previous));
                }

                e.Handled = true;
            }
        }

        /// <summary>
        /// The close part counts as Cancel, the same as Escape.
        /// </summary>
        private void partClose_Click(object sender, RoutedEventArgs e)
        {
            result = MessageBox.Result.Cancel;
            Close();
        }

        private void partCheck_Commanding(object sender, EventArgs e)
        {
            // Reads IsChecked at the moment Commanding fires; this handler is the only place that
            // sets IsDontAgain after construction.
            IsDontAgain = partCheck.IsChecked == true ? true : false;
        }
        #endregion

        #region AutomationPeer
        /// <summary>
        /// Creates the automation peer once and returns the same instance on later calls. Dispose
        /// drops the cached peer.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (automationPeer == null)
            {
                automationPeer = new MessageBoxImplAutomationPeer(this);
            }

            return automationPeer;
        }
        #endregion

        #region private method
        /// <summary>
        /// Stores Cancel as the result and closes. MessageBoxImpl_KeyDown calls this for Escape,
        /// and it is public, so other code can dismiss the box the same way.
        /// </summary>
        public void Cancel()
        {
            result = MessageBox.Result.Cancel;
            Close();
        }

        /// <summary>
        /// True when the caption contains a parenthesized access key of one letter or digit, as in
        /// Save(&amp;S). &amp;Save alone, or a null or empty caption, gives false.
        /// </summary>
        private bool IsExistMnemonic(string caption)
        {
            if (String.IsNullOrEmpty(caption))
            {
                return false;
            }

            return Regex.Match(caption, @"[(][&][a-zA-Z0-9][)]").Success;
        }

        /// <summary>
        /// For each caption, a caption without its own access key gets the style's mnemonic suffix
        /// for its position; for example, YesNoCancel appends the Y, N and C suffixes to positions
        /// 0, 1 and 2.
        /// </summary>
        private void InitButtons(MessageBox.ButtonStyle style, params string[] buttonCaptions)
        {
            if (buttonCaptions == null)
                return;

            String source = null;

            for (int i = 0; i < buttonCaptions.Length; i++)
            {
                DialogButton dbutton = DialogButton.Create(this.Engine);
                dbutton.ContainerType = ContainerType.DialogButton;

                source = buttonCaptions[i];

                // A caption that already carries an access key is used unchanged.
                if (IsExistMnemonic(source))
                {
                    dbutton.Caption = source;
                }
                else
                {
                    if (style == MessageBox.ButtonStyle.Ok)
                    {
                        dbutton.Caption = source + MessageBox.MnemonicY;
                    }
                    else if (style == MessageBox.ButtonStyle.OkCancel)
                    {
                        if (i == 0)
                        {
                            dbutton.Caption = source + MessageBox.MnemonicY;
                        }
                        else if (i == 1)
                        {
                            dbutton.Caption = source + MessageBox.MnemonicN;
                        }
                    }
                    else if (style == MessageBox.ButtonStyle.YesNo)
                    {
                        if (i == 0)
                        {
                            dbutton.Caption = source + MessageBox.MnemonicY;
                        }
                        else if (i == 1)
                        {
                            dbutton.Caption = source + MessageBox.MnemonicN;
                        }
                    }
                    else if (style == MessageBox.ButtonStyle.YesNoCancel)
                    {
                        if (i == 0)
                        {
                            dbutton.Caption = source + MessageBox.MnemonicY;
                        }
                        else if (i == 1)
                        {
                            dbutton.Caption = source + MessageBox.MnemonicN;
                        }
                        else if (i == 2)
                        {
                            dbutton.Caption = source + MessageBox.MnemonicC;
                        }
                    }
                    else if (style == MessageBox.ButtonStyle.YesNoAllCancel)
                    {
                        if (i == 0)
                        {
                            dbutton.Caption = source + MessageBox.MnemonicY;
                        }
                        else if (i == 1)
                        {
                            dbutton.Caption = source + MessageBox.MnemonicN;
                        }
                        else if (i == 2)
                        {
                            dbutton.Caption = source + MessageBox.MnemonicA;
                        }
                        else if (i == 3)
                        {
                            dbutton.Caption = source + MessageBox.MnemonicC;
                        }
                    }
                    else if (style == MessageBox.ButtonStyle.AbortRetryIgnore)
                    {
                        if (i == 0)
                        {
                            dbutton.Caption = source + MessageBox.MnemonicA;
                        }
                        else if (i == 1)
                        {
                            dbutton.Caption = source + MessageBox.MnemonicR;
                        }
                        else if (i == 2)
                        {
                            dbutton.Caption = source + MessageBox.MnemonicI;
                        }
                    }
                    else if (style == MessageBox.ButtonStyle.RetryCancel)
                    {
                        if (i == 0)
                        {
                            dbutton.Caption = source + MessageBox.MnemonicR;
                        }
                        else if (i == 1)
                        {
                            dbutton.Caption = source + MessageBox.MnemonicN;
                        }
                    }
                }

                // buttonResult is a fresh local on each pass, so each Commanding handler keeps the
                // result for its own position rather than the value from the last pass.
                MessageBox.Result buttonResult = GetButtonResult(style, i);
                dbutton.Commanding += delegate (object sender, EventArgs e)
                {
                    result = buttonResult;
                    Close();
                };

                partButtonPanel.Add(dbutton);
            }
        }

        /// <summary>
        /// Maps a button position to a result by style. A position beyond the style's buttons, or
        /// an unlisted style, gives None; for example, OkCancel with index 2 gives None.
        /// </summary>
        private MessageBox.Result GetButtonResult(MessageBox.ButtonStyle style, int buttonIndex)
        {
            if (style == MessageBox.ButtonStyle.Ok)
            {
                if (buttonIndex == 0)
                {
                    return MessageBox.Result.Ok;
                }
            }
            else if (style == MessageBox.ButtonStyle.OkCancel)
            {
                if (buttonIndex == 0)
                {
                    return MessageBox.Result.Ok;
                }
                else if (buttonIndex == 1)
                {
                    return MessageBox.Result.Cancel;
                }
            }
            else if (style == MessageBox.ButtonStyle.YesNo)
            {
                if (buttonIndex == 0)
                {
                    return MessageBox.Result.Yes;
                }
                else if (buttonIndex == 1)
                {
                    return MessageBox.Result.No;
                }
            }
            else if (style == MessageBox.ButtonStyle.YesNoCancel)
            {
                if (buttonIndex == 0)
                {
                    return MessageBox.Result.Yes;
                }
                else if (buttonIndex == 1)
                {
                    return MessageBox.Result.No;
                }
                else if (buttonIndex == 2)
                {
                    return MessageBox.Result.Cancel;
                }
            }
            else if (style == MessageBox.ButtonStyle.YesNoAllCancel)
            {
                if (buttonIndex == 0)
                {
                    return MessageBox.Result.Yes;
                }
                else if (buttonIndex == 1)
                {
                    return MessageBox.Result.No;
                }
                else if (buttonIndex == 2)
                {
                    return MessageBox.Result.All;
                }
                else if (buttonIndex == 3)
                {
                    return MessageBox.Result.Cancel;
                }
            }
            else if (style == MessageBox.ButtonStyle.AbortRetryIgnore)
            {
                if (buttonIndex == 0)
                {
                    return MessageBox.Result.Abort;
                }
                else if (buttonIndex == 1)
                {
                    return MessageBox.Result.Retry;
                }
                else if (buttonIndex == 2)
                {
                    return MessageBox.Result.Ignore;
                }
            }
            else if (style == MessageBox.ButtonStyle.RetryCancel)
            {
                if (buttonIndex == 0)
                {
                    return MessageBox.Result.Retry;
                }
                else if (buttonIndex == 1)
                {
                    return MessageBox.Result.Cancel;
                }
            }

            return MessageBox.Result.None;
        }
        #endregion
    }
}
