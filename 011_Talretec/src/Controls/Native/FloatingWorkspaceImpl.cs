/*
 * Hosts a workspace element in a WPF popup that is positioned and sized from outside, with an
 * automation peer that exposes the workspace as its only child under a random automation id per
 * peer. The popup's child is a WorkspaceBorder that wraps the workspace, and Workspace and
 * IsDragging forward to it. Move places the native window in device pixels, and Resize sets the
 * popup size, then sizes the workspace to the border's content rectangle before raising Resized.
 * Clicks and incoming keyboard focus move focus to the owning frame window while the popup holds
 * none.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using Talretec.Controls.Native;

namespace Talretec.Controls.Native
{
    public class FloatingWorkspaceImplAutomationPeer : FrameworkElementAutomationPeer
    {
        /// <summary>
        /// Generated once per peer; because the popup caches its peer, the automation id stays the
        /// same until Dispose drops the peer.
        /// </summary>
        public readonly string guid;
        public FloatingWorkspaceImplAutomationPeer(FloatingWorkspaceImpl owner)
            : base(owner)
        {
            this.guid = Guid.NewGuid().ToString();
        }
        protected override string GetAutomationIdCore()
        {
            return this.guid;
        }
        protected override string GetClassNameCore()
        {
            return "FloatingWorkspaceImpl";
        }
        protected override string GetNameCore()
        {
            return "FloatingWorkspace";
        }
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }
        /// <summary>
        /// Returns null when there is no workspace; otherwise a one-item list with the workspace's
        /// peer.
        /// </summary>
        protected override global::System.Collections.Generic.List<AutomationPeer> GetChildrenCore()
        {
            FloatingWorkspaceImpl floatingWorkspace = Owner as FloatingWorkspaceImpl;
            if (floatingWorkspace is null || floatingWorkspace.Workspace is null || floatingWorkspace.Workspace is null)
            {
                return null;
            }

            global::System.Collections.Generic.List<AutomationPeer> children = null;
            var automationPeer = UIElementAutomationPeer.CreatePeerForElement(floatingWorkspace.Workspace);
            if (automationPeer is not null)
            {
                children = new global::System.Collections.Generic.List<AutomationPeer> { automationPeer };
            }

            return children;
        }
    }

    public sealed class FloatingWorkspaceImpl : Popup, IDisposable
    {
        /// <summary>
        /// Focus target for clicks and focus changes inside the popup, and the source of
        /// FlowDirection at construction; Dispose clears it.
        /// </summary>
        private FrameWindowImpl frameWindowRef;
        private WorkspaceBorder workspaceBorder;
        private FrameworkElement workspace;
        private bool isDragging;
        /// <summary>
        /// The setter stores the element and places it inside the border; once the border is gone,
        /// only the field changes.
        /// </summary>
        public FrameworkElement Workspace
        {
            get
            {
                return this.workspace;
            }
            set
            {
                this.workspace = value;
                if (this.workspaceBorder is not null)
                {
                    this.workspaceBorder.Child = this.workspace;
                }
            }
        }
        /// <summary>
        /// The value is stored here and also copied to the border while it exists.
        /// </summary>
        public bool IsDragging
        {
            get
            {
                return this.isDragging;
            }
            set
            {
                this.isDragging = value;
                if (this.workspaceBorder is not null)
                {
                    this.workspaceBorder.IsDragging = this.isDragging;
                }
            }
        }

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
        /// Raised at the end of Resize with null args, after the popup and the workspace have both
        /// been sized.
        /// </summary>
        public event RoutedEventHandler Resized;

        static FloatingWorkspaceImpl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(FloatingWorkspaceImpl), new FrameworkPropertyMetadata(typeof(FloatingWorkspaceImpl)));
        }
        /// <summary>
        /// frameWindowImpl must not be null because its FlowDirection is read; the engine is passed
        /// to the border.
        /// </summary>
        public FloatingWorkspaceImpl(Engine engine, FrameWindowImpl frameWindowImpl)
        {
            this.frameWindowRef = frameWindowImpl;
            this.Placement = PlacementMode.Custom;
            this.PlacementRectangle = new Rect(0, 0, 0, 0);
            this.FlowDirection = frameWindowImpl.FlowDirection;

            this.workspaceBorder = new WorkspaceBorder(engine);
            this.Child = this.workspaceBorder;

        }

        private IntPtr hwnd = IntPtr.Zero;
        private bool disposed = false;

        public void Dispose()
        {
            this.Dispose(true);
        }
        /// <summary>
        /// Hide runs while the handle can still be resolved. The workspace reference is dropped,
        /// and the border is then disposed and removed from the popup.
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


                this.Hide();

                this.hwnd = IntPtr.Zero;

                this.workspace = null;

                this.frameWindowRef = null;

                if (null != this.workspaceBorder)
                {
                    this.workspaceBorder.Dispose();
                    this.workspaceBorder = null;
                    this.Child = null;
                }

                this.automationPeer = null;
            }

            this.disposed = true;
        }

        private void UnregisterEvent()
        {
            this.Resized.Dispose();
        }

        private AutomationPeer automationPeer;

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (this.automationPeer is null)
            {
                this.automationPeer = new FloatingWorkspaceImplAutomationPeer(this);
            }

            return this.automationPeer;
        }
        /// <summary>
        /// Moves focus to the frame window on a click while focus is outside the popup; unlike the
        /// menu popup, no event is raised.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);

            if (this.frameWindowRef is not null && !this.IsKeyboardFocusWithin)
            {
                this.frameWindowRef.Focus();
            }
        }
        protected override void OnPreviewGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnPreviewGotKeyboardFocus(e);

            if (this.frameWindowRef is not null && !this.IsKeyboardFocusWithin && !this.frameWindowRef.IsKeyboardFocused)
            {
                this.frameWindowRef.Focus();
            }
        }



        public void Move(double dipX, double dipY)
        {
            if (this.Hwnd != IntPtr.Zero)
            {
                Point pixelPoint = CoordinateUtil.DipPointToPixelPoint(new Point(dipX, dipY));
                Native.NativeMethods.SetWindowPos(this.Hwnd, IntPtr.Zero, (int)pixelPoint.X, (int)pixelPoint.Y, 0, 0, Native.NativeMethods.SWP_NOSIZE | Native.NativeMethods.SWP_NOZORDER | Native.NativeMethods.SWP_NOACTIVATE);
            }
        }
        /// <summary>
        /// Changes only the size, never the position. Workspace must be set first, since it is
        /// dereferenced. The popup takes the outer size and the workspace takes the inner size that
        /// GetContentRect derives from the same rectangle.
        /// </summary>
        public void Resize(Rect dipRect)
        {
            this.Width = dipRect.Width;
            this.Height = dipRect.Height;

            Rect workspaceContentRect = this.workspaceBorder.GetContentRect(dipRect);
            this.workspace.Width = workspaceContentRect.Width;
            this.workspace.Height = workspaceContentRect.Height;

            if (this.Resized != null)
            {
                this.Resized(this, null);
            }
        }
        /// <summary>
        /// Position comes from the native window and size from Width and Height, which stay NaN,
        /// the FrameworkElement default, until Resize has run.
        /// </summary>
        public Rect GetRect()
        {
            if (this.Hwnd != IntPtr.Zero)
            {
                Rect windowRect = CoordinateUtil.GetWindowRect(this.Hwnd);
                return new Rect(windowRect.Left, windowRect.Top, this.Width, this.Height);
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
        /// Does nothing while keyboard focus is inside the workspace; otherwise it shows the window
        /// without activation and sets no topmost flag.
        /// </summary>
        public void SetTopMost()
        {
            if (this.Workspace is not null && this.Workspace.IsKeyboardFocusWithin)
            {
                return;
            }
            //윈도우 겹처 있는데 이벤트 받은 윈도우만 TOP MOST 되지 않도록 해야하다.
            if (this.Hwnd != IntPtr.Zero)
            {
                NativeMethods.ShowWindow(this.hwnd, (int)NativeMethods.WindowShow.SW_SHOWNOACTIVATE);
            }
        }
    }
}
