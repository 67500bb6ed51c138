/*
 * Hosts a caption-bar panel that holds a vertical menu in a WPF popup, and moves and shows the
 * popup's native window directly through Win32 calls. The constructor builds the tree popup →
 * ToolBarBorderImpl → Menu and subscribes to the border's CaptionDrag and Close events. While the
 * left button is held on the border's caption, ToolBarBorderImpl captures the mouse and raises
 * CaptionDrag on each move. The popup turns those screen points into a new window origin and calls
 * Move, which converts DIPs to device pixels for SetWindowPos. The native handle is looked up
 * lazily from the child's HwndSource and cached in hwnd, and clicks or focus arriving in the popup
 * are redirected to the owning frame window.
 */
using Talretec.Controls.Native;
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Every native operation here (Move, Show, Hide, GetRect, SetTopMost) first goes through Hwnd
    /// and does nothing while no handle can be found.
    /// </summary>
    public sealed class FloatingPopupImpl : Popup, IDisposable
    {
        /// <summary>
        /// Owning frame window, used for FlowDirection at construction and as the focus target in
        /// the preview mouse and keyboard handlers; Dispose clears it, after which those handlers
        /// skip their work.
        /// </summary>
        private FrameWindowImpl frameWindowRef;
        /// <summary>
        /// Default is an empty string; only the CLR Caption setter copies the value on to the
        /// border, so a plain SetValue on this property leaves the border's title as it was.
        /// </summary>
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(FloatingPopupImpl), new PropertyMetadata(string.Empty));
        /// <summary>
        /// Menu created in the constructor and shown as the border's content.
        /// </summary>
        private Menu menu;

        private ToolBarBorderImpl partToolBarBorder;
        private bool disposed = false;
        /// <summary>
        /// Cached native window handle; zero means it has not been resolved yet or was cleared by
        /// ClosePopup or Dispose.
        /// </summary>
        private IntPtr hwnd = IntPtr.Zero;

        public string Caption
        {
            get
            {
                return (string)GetValue(CaptionProperty);
            }
            set
            {
                SetValue(CaptionProperty, value);
                // The border renders the title, so the value is copied to the border's own Caption
                // as well.
                partToolBarBorder.Caption = value;
            }
        }
        /// <summary>
        /// Forwards to the border: reads return null and writes are ignored when the border
        /// reference is null, as it is after Dispose.
        /// </summary>
        public FontFamily FontFamily
        {
            get
            {
                return partToolBarBorder is null ? null : partToolBarBorder.FontFamily;
            }
            set
            {
                if (partToolBarBorder is not null)
                {
                    partToolBarBorder.FontFamily = value;
                }
            }
        }

        public Menu Content
        {
            get
            {
                return menu;
            }
            set
            {
                menu = value;
            }
        }

        /// <summary>
        /// The handle exists only while the child is connected to an HwndSource, which happens once
        /// the popup is open; before that PresentationSource.FromVisual yields nothing and this
        /// returns zero. A handle that has been found is kept until ClosePopup or Dispose resets
        /// the field.
        /// </summary>
        public IntPtr Hwnd
        {
            get
            {
                if (hwnd == IntPtr.Zero && Child is not null)
                {
                    var source = PresentationSource.FromVisual(Child) as HwndSource;
                    if (source is not null)
                    {
                        hwnd = source.Handle;
                    }
                }

                return hwnd;
            }
        }

        /// <summary>
        /// Points the default style key at this type so that a theme style keyed by it is picked
        /// up.
        /// </summary>
        static FloatingPopupImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(FloatingPopupImpl), new FrameworkPropertyMetadata(typeof(FloatingPopupImpl)));
        }
        /// <summary>
        /// frameWindowImpl must not be null because its FlowDirection is read here, and the
        /// engine's skin dictionary must hold a SolidColorBrush under the key used below.
        /// </summary>
        public FloatingPopupImpl(Engine engine, FrameWindowImpl frameWindowImpl)
        {
            this.UseLayoutRounding = true;
            this.SnapsToDevicePixels = true;
            // The popup itself never takes focus; the preview focus handlers pass focus on to the
            // frame window.
            this.Focusable = false;
            this.frameWindowRef = frameWindowImpl;
            // Custom placement with an empty placement rectangle; the window is put in place
            // afterwards through Move.
            this.Placement = PlacementMode.Custom;
            this.PlacementRectangle = new Rect(0, 0, 0, 0);
            // Copies the frame window's reading direction so that the panel mirrors with it in
            // right-to-left layouts.
            this.FlowDirection = frameWindowImpl.FlowDirection;

            this.menu = new Menu();
            // Items stack vertically in a plain StackPanel, and IsMainMenu is turned off so this
            // menu does not respond to Alt or F10 the way a window's main menu does.
            var stackPanel = new FrameworkElementFactory(typeof(StackPanel));
            this.menu.IsMainMenu = false;
            this.menu.ItemsPanel = new ItemsPanelTemplate
            {
                VisualTree = stackPanel
            };
            this.menu.Background = new SolidColorBrush(Colors.White);
            // The final background comes from the skin dictionary; the explicit cast throws if
            // that entry is some other brush type.
            this.menu.Background = (SolidColorBrush)engine.SkinManager.Dic["Control.Background.Default"];
            this.partToolBarBorder = new ToolBarBorderImpl();

            if (partToolBarBorder is not null)
            {
                // The border's drag moves the popup and its close button closes it;
                // UnregisgerEvent removes these same two handlers.
                partToolBarBorder.CaptionDrag += new EventHandler<WindowMoveEventArgs>(this.toolBarBorder_CaptionDrag);
                partToolBarBorder.Close += new EventHandler(this.toolBarBorder_Close);
            }

            // The border is the popup's only child, so it is also the visual whose HwndSource Hwnd
            // looks up.
            this.partToolBarBorder.Content = this.menu;
            this.Child = this.partToolBarBorder;
        }

        /// <summary>
        /// Raised from OnPreviewMouseLeftButtonDown when a click arrives while keyboard focus is
        /// outside the popup, after the frame window has been focused.
        /// </summary>
        public event EventHandler Focused;

        /// <summary>
        /// Raised by ClosePopup after IsOpen is set to false; sender is the popup and the args are
        /// null.
        /// </summary>
        public event EventHandler Close;
        /// <summary>
        /// Raised each time IsOpen becomes true; handlers receive the property-change args as
        /// sender and null as args.
        /// </summary>
        public event RoutedEventHandler Openning;
        /// <summary>
        /// Only the managed cleanup path exists; the disposed flag makes any later call return at
        /// once.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
        }
        /// <summary>
        /// Handlers are detached before the border is disposed and dropped, because once the
        /// reference is null they can no longer be removed; the cached handle and frame window are
        /// cleared after that.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                this.UnregisgerEvent();

                if (this.partToolBarBorder is not null)
                {
                    this.partToolBarBorder.Dispose();
                    this.partToolBarBorder = null;
                }

                this.hwnd = IntPtr.Zero;
                this.frameWindowRef = null;
            }

            this.disposed = true;
        }

        /// <summary>
        /// New delegate instances can be used with -= because delegate removal matches on target
        /// and method, not on the instance.
        /// </summary>
        private void UnregisgerEvent()
        {
            if (this.partToolBarBorder is not null)
            {
                this.partToolBarBorder.CaptionDrag -= new EventHandler<WindowMoveEventArgs>(this.toolBarBorder_CaptionDrag);
                this.partToolBarBorder.Close -= new EventHandler(this.toolBarBorder_Close);
            }

            Focused.Dispose();
            Close.Dispose();
            Openning.Dispose();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }
        /// <summary>
        /// A click into the popup while it holds no keyboard focus sends focus to the frame window
        /// and then raises Focused with the mouse args. When focus is already inside the popup,
        /// nothing beyond the base handling runs.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);

            if (this.frameWindowRef is not null && !this.IsKeyboardFocusWithin)
            {
                this.frameWindowRef.Focus();
                if (this.Focused is not null)
                {
                    this.Focused(this, e);
                }
            }
        }

        /// <summary>
        /// Before an element inside the popup takes focus, the frame window is focused, unless it
        /// already has focus or focus is already within the popup. The incoming focus change is not
        /// marked handled.
        /// </summary>
        protected override void OnPreviewGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnPreviewGotKeyboardFocus(e);

            if (this.frameWindowRef is not null && !this.IsKeyboardFocusWithin && !this.frameWindowRef.IsKeyboardFocused)
            {
                this.frameWindowRef.Focus();
            }
        }

        /// <summary>
        /// Only the change of IsOpen to true raises Openning; closing raises nothing here.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            if (e.Property == Popup.IsOpenProperty && (bool)e.NewValue)
            {
                //IsOpen = true
                if (this.Openning != null)
                {
                    Openning(e, null);
                }
            }
        }
        /// <summary>
        /// Computes the new window origin from the current pointer position and the point carried
        /// in the args, which the border fills with its previous screen point. Example: window left
        /// 100, pointer now at screen X 250, HandleDownPoint X 240 gives left 110, a shift equal to
        /// the pointer's movement.
        /// </summary>
        private void toolBarBorder_CaptionDrag(object sender, WindowMoveEventArgs e)
        {
            Point borderPoint = CoordinateUtil.GetScreenPoint(this.partToolBarBorder, e.MouseEventData.GetPosition(this.partToolBarBorder));

            // Drags that arrive before a native handle exists are ignored.
            if (this.Hwnd != IntPtr.Zero)
            {
                Rect popupRect = CoordinateUtil.GetWindowRect(this.Hwnd);

                double left = popupRect.Left + borderPoint.X - e.HandleDownPoint.X;
                double top = popupRect.Top + borderPoint.Y - e.HandleDownPoint.Y;
                this.Move(left, top);
            }
        }
        private void toolBarBorder_Close(object sender, EventArgs e)
        {
            ClosePopup();
        }
        /// <summary>
        /// Used for the border's close button and open to other callers; it closes the popup and
        /// then notifies Close listeners.
        /// </summary>
        public void ClosePopup()
        {
            this.IsOpen = false;
            // Clearing the cache makes Hwnd look the handle up again once the popup is reopened.
            this.hwnd = IntPtr.Zero;
            if (this.Close is not null)
            {
                this.Close(this, null);
            }
        }
        /// <summary>
        /// With true, the target is the centre of the caption element's screen rectangle: left 100,
        /// top 50, width 80, height 20 gives (140, 60) in DIPs. With false, the point stays at (0,
        /// 0) and the cursor goes wherever that origin converts to.
        /// </summary>
        public void MoveCursorPos(bool isMoveCursor)
        {
            Point screenPoint = new Point();
            if (isMoveCursor == true)
            {
                Rect window = CoordinateUtil.GetScreenRect(partToolBarBorder.captionLabel);
                screenPoint.Offset(window.Left + (window.Width / 2), window.Top + (window.Height / 2));

            }
            Point pixelPoint = CoordinateUtil.DipPointToPixelPoint(screenPoint);
            // The int casts truncate fractional pixel coordinates.
            NativeMethods.SetCursorPos((int)pixelPoint.X, (int)pixelPoint.Y);
        }
        /// <summary>
        /// The numbers are in DIPs and are converted to device pixels before the native call. Only
        /// the position changes; the size is kept. Open colour picker theme popups are closed
        /// first so they do not float away from the panel.
        /// </summary>
        public void Move(double dipX, double dipY)
        {
            // Without a handle the call is ignored; the int casts below drop fractional pixels.
            if (this.Hwnd != IntPtr.Zero)
            {
                HideColorPickerPopup();
                Point pixelPoint = CoordinateUtil.DipPointToPixelPoint(new Point(dipX, dipY));
                // Z-order and activation are left unchanged as well, so dragging does not take
                // activation away from the frame window.
                NativeMethods.SetWindowPos(this.Hwnd, IntPtr.Zero, (int)pixelPoint.X, (int)pixelPoint.Y, 0, 0, NativeMethods.SWP_NOSIZE | NativeMethods.SWP_NOZORDER | NativeMethods.SWP_NOACTIVATE);
            }
        }
        /// <summary>
        /// Takes the position from the native window but the size from the popup's WPF layout size
        /// (ActualWidth, ActualHeight); returns Rect.Empty when no handle exists.
        /// </summary>
        public Rect GetRect()
        {
            if (this.Hwnd != IntPtr.Zero)
            {
                Rect windowRect = CoordinateUtil.GetWindowRect(this.Hwnd);
                return new Rect(windowRect.Left, windowRect.Top, this.ActualWidth, this.ActualHeight);
            }
            else
            {
                return Rect.Empty;
            }
        }
        /// <summary>
        /// Shows the native window without activating it; the Hwnd check fills the field that the
        /// call then uses.
        /// </summary>
        public void Show()
        {
            if (Hwnd != IntPtr.Zero)
            {
                NativeMethods.ShowWindow(hwnd, (int)NativeMethods.WindowShow.SW_SHOWNOACTIVATE);
            }
        }
        /// <summary>
        /// Closes any open palette theme popup first, then hides the native window; IsOpen keeps
        /// its value, so Show can bring the window back.
        /// </summary>
        public void Hide()
        {
            if (Hwnd != IntPtr.Zero)
            {
                HideColorPickerPopup();
                NativeMethods.ShowWindow(hwnd, (int)NativeMethods.WindowShow.SW_HIDE);
            }
        }
        /// <summary>
        /// Does the same as Show: it shows the window without activation and sets no topmost flag.
        /// </summary>
        public void SetTopMost()
        {
            if (this.Hwnd != IntPtr.Zero)
            {
                NativeMethods.ShowWindow(this.hwnd, (int)NativeMethods.WindowShow.SW_SHOWNOACTIVATE);
            }
        }

        /// <summary>
        /// Searches the popup's visual tree for a ColorPickerDefaultPaletteImpl and asks it to
        /// close its theme popup; nothing happens if none is found.
        /// </summary>
        private void HideColorPickerPopup()
        {

            var colorPickerDefaultPalette = Util.FindChildByType<ColorPickerDefaultPaletteImpl>(this);
            if (colorPickerDefaultPalette is not null)
            {
                (colorPickerDefaultPalette as ColorPickerDefaultPaletteImpl).CloseThemePopup();
            }
        }
    }

    /// <summary>
    /// Caption bar container for the floating windows. A press on the caption element (not on the
    /// close button) captures the mouse, each captured move raises CaptionDrag, and the close
    /// button raises Close. OnApplyTemplate must have run before any mouse handler, because they
    /// use captionLabel and closeButton without null checks.
    /// </summary>
    [TemplatePart(Name = "PART_Caption", Type = typeof(FrameworkElement))]
    [TemplatePart(Name = "PART_Close", Type = typeof(Button))]
    public sealed class ToolBarBorderImpl : ContentControl, IDisposable
    {
        /// <summary>
        /// Template element found in OnApplyTemplate; hovering it, but not the close button, is
        /// what lets a press start a drag. FloatingPopupImpl also reads it to centre the cursor.
        /// </summary>
        public FrameworkElement captionLabel;
        /// <summary>
        /// Screen point of the previous press or captured move; each CaptionDrag carries it and
        /// then it is replaced by the current point, so each event covers one step of movement.
        /// </summary>
        private Point lastMousePoint;
        private Button closeButton;
        /// <summary>
        /// Default is an empty string; Dispose sets it to null.
        /// </summary>
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(ToolBarBorderImpl), new PropertyMetadata(string.Empty));
        /// <summary>
        /// Defaults to Visible; this class only stores it, for use by its template.
        /// </summary>
        public static readonly DependencyProperty TitleVisibilityProperty = DependencyProperty.Register("TitleVisibility", typeof(Visibility), typeof(ToolBarBorderImpl), new PropertyMetadata(Visibility.Visible));
        private bool disposed = false;

        public string Caption
        {
            get
            {
                return (string)GetValue(CaptionProperty);
            }
            set
            {
                SetValue(CaptionProperty, value);
            }
        }

        public Visibility TitleVisibility
        {
            get
            {
                return (Visibility)GetValue(TitleVisibilityProperty);
            }
            set
            {
                SetValue(TitleVisibilityProperty, value);
            }
        }

        public event EventHandler<WindowMoveEventArgs> CaptionDrag;
        public event EventHandler Close;

        static ToolBarBorderImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ToolBarBorderImpl), new FrameworkPropertyMetadata(typeof(ToolBarBorderImpl)));
        }
        public void Dispose()
        {
            this.Dispose(true);
        }
        /// <summary>
        /// The Click handler is removed before closeButton is cleared, since the reference is
        /// needed to detach it.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }
            if (disposing)
            {
                this.UnregisterEvent();
                this.captionLabel = null;
                this.closeButton = null;
                this.Caption = null;
            }
            this.disposed = true;
        }
        /// <summary>
        /// The close button handler is detached only when the template was applied and the button
        /// was found.
        /// </summary>
        private void UnregisterEvent()
        {
            if (this.closeButton is not null)
            {
                this.closeButton.Click -= this.closeButton_Click;
            }
            this.CaptionDrag.Dispose();
            this.Close.Dispose();
        }

        /// <summary>
        /// The template must contain a Button named PART_Close; otherwise the cast yields null and
        /// the subscription throws.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.captionLabel = this.GetTemplateChild("PART_TitleBar") as FrameworkElement;

            this.closeButton = this.GetTemplateChild("PART_Close") as Button;

            this.closeButton.Click += this.closeButton_Click;
        }
        /// <summary>
        /// Starts a drag only for a press on the caption element outside the close button. The
        /// cursor becomes SizeAll, the screen point is saved as the start point and the mouse is
        /// captured, so moves keep arriving even when the pointer leaves the border. Any other
        /// press resets the cursor and starts nothing.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            if (e.LeftButton != MouseButtonState.Pressed)
            {
                this.Cursor = null;
                return;
            }

            if (this.captionLabel.IsMouseOver && !this.closeButton.IsMouseOver)
            {
                this.Cursor = System.Windows.Input.Cursors.SizeAll;
            }
            else
            {
                this.Cursor = null;
                return;
            }

            this.lastMousePoint = CoordinateUtil.GetScreenPoint(this, e.GetPosition(this));
            this.CaptureMouse();
        }
        /// <summary>
        /// Applies the same checks as a press, so a pointer that enters with the left button
        /// already held over the caption is treated as the start of a drag and captures the mouse.
        /// </summary>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);

            if (e.LeftButton != MouseButtonState.Pressed)
            {
                this.Cursor = null;
                return;
            }

            if (this.captionLabel.IsMouseOver && !this.closeButton.IsMouseOver)
            {
                this.Cursor = System.Windows.Input.Cursors.SizeAll;
            }
            else
            {
                this.Cursor = null;
                return;
            }

            this.lastMousePoint = CoordinateUtil.GetScreenPoint(this, e.GetPosition(this));
            this.CaptureMouse();
        }
        /// <summary>
        /// Lets outside code start a drag without the caption hit test; only the button state is
        /// checked before the start point is saved and the mouse is captured.
        /// </summary>
        public void MouseDrag(MouseButtonEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                this.Cursor = null;
                return;
            }

            this.Cursor = System.Windows.Input.Cursors.SizeAll;

            this.lastMousePoint = CoordinateUtil.GetScreenPoint(this, e.GetPosition(this));
            this.CaptureMouse();
        }
        /// <summary>
        /// Without capture, this only updates the hover cursor. With capture, it raises CaptionDrag
        /// with the previous point and the current mouse args, then stores the current point.
        /// Example: press at screen X 200, move to 205, and the event carries 200 while the handler
        /// reads 205 from the args, so the window shifts by 5.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (!this.IsMouseCaptured)
            {
                if (this.captionLabel.IsMouseOver && !this.closeButton.IsMouseOver)
                {
                    this.Cursor = Cursors.SizeAll;
                }
                else
                {
                    this.Cursor = null;
                }

                return;
            }

            // Taken before CaptionDrag is raised, because the handler moves the window that this
            // element lives in.
            Point screenPoint = CoordinateUtil.GetScreenPoint(this, e.GetPosition(this));

            if (this.CaptionDrag != null)
            {
                this.CaptionDrag(this, new WindowMoveEventArgs(this.lastMousePoint, e));
            }

            this.lastMousePoint = screenPoint;
        }
        /// <summary>
        /// Releasing capture ends the drag: OnMouseMove then only updates the hover cursor. The
        /// cursor itself is not reset here.
        /// </summary>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);

            if (this.IsMouseCaptured)
            {
                this.ReleaseMouseCapture();
            }
        }
        /// <summary>
        /// Forwards the click as Close, with the button as sender and null args.
        /// </summary>
        private void closeButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.Close != null)
            {
                Close(sender, null);
            }
        }
    }
}
