/*
 * Shows arbitrary toolbar content inside a transparent WPF popup framed by ToolBarBorderImpl, with
 * a UI Automation peer that reports it as a toolbar named by its caption. Dragging the border's
 * caption raises CaptionDrag, which the popup turns into a new window origin and applies through
 * SetWindowPos in Move. The close button closes the popup and raises ClickedCloseButton. The
 * native handle comes lazily from the child's HwndSource and is cached until the popup closes or
 * is disposed, and SetContent and SetFontFamily forward to the border.
 */
using Talretec.Controls.Native;
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Automation.Peers;
using System.Windows.Interop;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Presents the toolbar to automation clients with the border's content as its single child.
    /// </summary>
    public class FloatingToolBarImplAutomationPeer : FrameworkElementAutomationPeer
    {
        public FloatingToolBarImplAutomationPeer(FloatingToolBarImpl owner)
            : base(owner)
        {

        }
        protected override string GetClassNameCore()
        {
            return "FloatingToolBarImpl";
        }
        /// <summary>
        /// Returns the caption, with null mapped to an empty string.
        /// </summary>
        protected override string GetNameCore()
        {
            return string.IsNullOrEmpty((Owner as FloatingToolBarImpl).Caption) ? string.Empty : (Owner as FloatingToolBarImpl).Caption;
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.ToolBar;
        }

        /// <summary>
        /// Returns null, meaning no children, when the border is gone or its content is not a
        /// UIElement; otherwise a one-item list with the peer that CreatePeerForElement returns for
        /// the content. Deeper elements are reached through that peer.
        /// </summary>
        protected override global::System.Collections.Generic.List<AutomationPeer> GetChildrenCore()
        {
            FloatingToolBarImpl toolBar = Owner as FloatingToolBarImpl;
            if (toolBar is null || toolBar.ToolBarBorder is null)
            {
                return null;
            }

            global::System.Collections.Generic.List<AutomationPeer> children = null;
            UIElement uIElement = toolBar.ToolBarBorder.Content as UIElement;
            if (uIElement is null)
            {
                return null;
            }

            var automationPeer = UIElementAutomationPeer.CreatePeerForElement(uIElement);
            if (automationPeer is not null)
            {
                children = new global::System.Collections.Generic.List<AutomationPeer> { automationPeer };
            }

            return children;
        }
    }

    public sealed class FloatingToolBarImpl : Popup, IDisposable
    {
        public ToolBarBorderImpl ToolBarBorder
        {
            get
            {
                return this.toolBarBorder;
            }
        }

        /// <summary>
        /// Created in the constructor and used as the popup's only child until Dispose sets both to
        /// null.
        /// </summary>
        private ToolBarBorderImpl toolBarBorder;
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(FloatingToolBarImpl), new PropertyMetadata(string.Empty));

        public event EventHandler ClickedCloseButton;

        /// <summary>
        /// Cached so that OnCreateAutomationPeer returns one peer per instance; Dispose drops it.
        /// </summary>
        private AutomationPeer automationPeer;

        public string Caption
        {
            get
            {
                return (string)GetValue(CaptionProperty);
            }
            set
            {
                SetValue(CaptionProperty, value);
                this.toolBarBorder.Caption = value;
            }
        }

        /// <summary>
        /// Forwards to the border; reads return Visible and writes are ignored when the border is
        /// null.
        /// </summary>
        public Visibility TitleVisibility
        {
            get
            {
                return this.toolBarBorder is null ? Visibility.Visible : this.toolBarBorder.TitleVisibility;
            }
            set
            {
                if (this.toolBarBorder is not null)
                {
                    this.toolBarBorder.TitleVisibility = value;
                }
            }
        }

        /// <summary>
        /// Same lazy lookup as the other floating popups: zero until the child is hosted in an
        /// HwndSource, then cached until OnClosed or Dispose resets it.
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

        static FloatingToolBarImpl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(FloatingToolBarImpl), new FrameworkPropertyMetadata(typeof(FloatingToolBarImpl)));
        }
        /// <summary>
        /// The engine argument is not used here; the handlers attached below are the ones
        /// UnregisterEvent removes.
        /// </summary>
        public FloatingToolBarImpl(Engine engine)
        {
            this.Placement = PlacementMode.Custom;
            this.PlacementRectangle = new Rect(0d, 0d, 0d, 0d);
            this.AllowsTransparency = true;
            this.toolBarBorder = new ToolBarBorderImpl();
            this.toolBarBorder.CaptionDrag += new EventHandler<WindowMoveEventArgs>(this.toolBarBorder_CaptionDrag);
            this.toolBarBorder.Close += new EventHandler(this.toolBarBorder_Close);
            this.Child = this.toolBarBorder;
        }
        private IntPtr hwnd = IntPtr.Zero;
        private bool disposed = false;

        public void Dispose()
        {
            this.Dispose(true);
        }
        /// <summary>
        /// Handlers are detached and the handle forgotten before the border is disposed and removed
        /// from the popup; the popup is not closed here.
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

                this.hwnd = IntPtr.Zero;
                if (null != this.toolBarBorder)
                {
                    this.toolBarBorder.Dispose();
                    this.toolBarBorder = null;
                    this.Child = null;
                }

                this.automationPeer = null;
            }

            this.disposed = true;
        }

        private void UnregisterEvent()
        {
            if (this.toolBarBorder is not null)
            {
                this.toolBarBorder.CaptionDrag -= new EventHandler<WindowMoveEventArgs>(this.toolBarBorder_CaptionDrag);
                this.toolBarBorder.Close -= new EventHandler(this.toolBarBorder_Close);
            }

            this.ClickedCloseButton.Dispose();
        }
        /// <summary>
        /// Returns the same peer on every call, so automation clients see one stable element.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (this.automationPeer is null)
            {
                this.automationPeer = new FloatingToolBarImplAutomationPeer(this);
            }

            return this.automationPeer;
        }
        /// <summary>
        /// Resetting the cache makes Hwnd resolve the handle again after the popup reopens.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            this.hwnd = IntPtr.Zero;

        }



        /// <summary>
        /// Same arithmetic as in FloatingPopupImpl. Example: window left 300, pointer at screen X
        /// 420 and HandleDownPoint X 410 give Move(310, …), so the window follows the pointer by
        /// 10.
        /// </summary>
        private void toolBarBorder_CaptionDrag(object sender, WindowMoveEventArgs e)
        {
            Point borderPoint = CoordinateUtil.GetScreenPoint(this.toolBarBorder, e.MouseEventData.GetPosition(this.toolBarBorder));

            if (this.Hwnd != IntPtr.Zero)
            {
                Rect popupRect = CoordinateUtil.GetWindowRect(this.Hwnd);
                double left = popupRect.Left + borderPoint.X - e.HandleDownPoint.X;
                double top = popupRect.Top + borderPoint.Y - e.HandleDownPoint.Y;

                this.Move(left, top);
            }
        }
        /// <summary>
        /// The popup is closed before listeners are told; e is the args the border passed, which it
        /// sends as null.
        /// </summary>
        private void toolBarBorder_Close(object sender, EventArgs e)
        {
            this.IsOpen = false;

            // 브릿지에 전달
            if (this.ClickedCloseButton != null)
            {
                this.ClickedCloseButton(this, e);
            }
        }

        /// <summary>
        /// DIPs are converted to device pixels and truncated to int; size, z-order and activation
        /// stay as they are, and nothing happens without a handle.
        /// </summary>
        public void Move(double dipX, double dipY)
        {
            if (this.Hwnd != IntPtr.Zero)
            {
                Point pixelPoint = CoordinateUtil.DipPointToPixelPoint(new Point(dipX, dipY));
                NativeMethods.SetWindowPos(this.Hwnd, IntPtr.Zero, (int)pixelPoint.X, (int)pixelPoint.Y, 0, 0, NativeMethods.SWP_NOSIZE | NativeMethods.SWP_NOZORDER | NativeMethods.SWP_NOACTIVATE);
            }
        }
        /// <summary>
        /// Unlike the menu and workspace popups, both position and size come from the native window
        /// rectangle returned by CoordinateUtil.
        /// </summary>
        public Rect GetRect()
        {
            if (this.Hwnd != IntPtr.Zero)
            {
                return CoordinateUtil.GetWindowRect(this.Hwnd);
            }
            else
            {
                return Rect.Empty;
            }
        }
        /// <summary>
        /// Shows without activation, and only once a handle exists.
        /// </summary>
        public void Show()
        {
            if (this.Hwnd != IntPtr.Zero)
            {
                //ULTRA 중단메뉴 클릭시 깜박이는 현상 없도록 
                NativeMethods.ShowWindow(this.hwnd, (int)NativeMethods.WindowShow.SW_SHOWNOACTIVATE);
            }
        }
        /// <summary>
        /// Hides the native window while IsOpen keeps its value.
        /// </summary>
        public void Hide()
        {
            if (this.Hwnd != IntPtr.Zero)
            {
                NativeMethods.ShowWindow(this.hwnd, (int)NativeMethods.WindowShow.SW_HIDE);
            }
        }
        /// <summary>
        /// Does the same as Show; no topmost flag is set.
        /// </summary>
        public void SetTopMost()
        {
            if (this.Hwnd != IntPtr.Zero)
            {
                //ULTRA 중단메뉴 클릭시 깜박이는 현상 없도록 
                NativeMethods.ShowWindow(this.hwnd, (int)NativeMethods.WindowShow.SW_SHOWNOACTIVATE);

            }
        }

        /// <summary>
        /// The new content is also what the automation peer reports as the toolbar's child.
        /// </summary>
        public void SetContent(FrameworkElement content)
        {
            this.toolBarBorder.Content = content;
        }
        public void SetFontFamily(FontFamily fontFamily)
        {
            this.toolBarBorder.FontFamily = fontFamily;
        }
    }
}
