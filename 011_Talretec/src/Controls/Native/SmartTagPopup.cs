/*
 * Extends a WPF Popup for smart tags: it reports its open state to the engine's SmartTagManager,
 * steers keyboard focus to the engine's current frame, and follows its parent window. OnOpened
 * finds the enclosing window, hooks its move and resize events to re-run Popup's non-public
 * UpdatePosition when IsAutoPosition is set, and applies the IsTopmost z-order. With IsAutoClosed,
 * it also starts a ClipboardViewer that closes the popup on any clipboard change. OnClosed unhooks
 * those events and disposes the viewer, so each open and close pair sets them up again.
 */
namespace Talretec.Controls.Native
{
    using System;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Interop;

    public class SmartTagPopup : Popup, IDisposable
    {
        private static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);
        private static readonly IntPtr HWND_NOTOPMOST = new IntPtr(-2);
        private static readonly IntPtr HWND_TOP = new IntPtr(0);
        private static readonly IntPtr HWND_BOTTOM = new IntPtr(1);

        private const uint TOPMOST_FLAGS = 1563;
        private const uint SWP_NOMOVE = 0x0002;
        private const uint SWP_NOZORDER = 0x0004;
        private const uint SWP_NOREDRAW = 0x0008;
        private const uint SWP_NOACTIVATE = 0x0010;
        private const uint SWP_NOSIZE = 0x0001;
        private const uint SWP_NOOWNERZORDER = 0x0200;
        private const uint SWP_NOSENDCHANGING = 0x0400;

        /// <summary>
        /// The window that contained the popup when it last opened. It is null before the first
        /// open, when there is no such window, and after Dispose.
        /// </summary>
        private Window parentWindow;
        private ClipboardViewer viewer;

        /// <summary>
        /// Each change re-applies the z-order through UpdateWindow. OnOpened applies it again,
        /// because the popup's native window may not exist yet when the value is set.
        /// </summary>
        public static readonly DependencyProperty IsTopmostProperty = DependencyProperty.Register("IsTopmost", typeof(bool), typeof(SmartTagPopup), new FrameworkPropertyMetadata(false, OnIsTopmostChanged));

        public bool IsTopmost
        {
            get { return (bool)GetValue(IsTopmostProperty); }
            set { SetValue(IsTopmostProperty, value); }
        }

        public bool IsAutoPosition { get; set; }

        /// <summary>
        /// Read only in OnOpened, so a change while the popup is open takes effect at the next
        /// open.
        /// </summary>
        public bool IsAutoClosed { get; set;}

        public Engine Engine { get; set; }
        public SmartTagImpl ParentImpl { get; set; }

        #region Dispose
        private bool disposedValue = false;

        /// <summary>
        /// Runs its body once: it disposes the clipboard viewer and drops the Engine, ParentImpl
        /// and parent window references.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    parentWindow = null;

                    if (viewer != null)
                    {
                        viewer.Dispose();
                        viewer = null;
                    }

                    this.Engine = null;
                    this.ParentImpl = null;
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
        #endregion

        public SmartTagPopup(Engine engine, SmartTagImpl parentImpl)
        {
            this.Engine = engine;
            this.ParentImpl = parentImpl;
        }

        #region DependencyChanged Event
        private static void OnIsTopmostChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            SmartTagPopup popupEx = (SmartTagPopup)obj;
            popupEx.UpdateWindow(popupEx.IsTopmost);
        }
        #endregion

        #region Width Focus
        /// <summary>
        /// When focus is about to enter the popup from outside and the current frame's native
        /// control does not already hold it, the current frame is focused instead. Nothing happens
        /// without an Engine or a current frame.
        /// </summary>
        protected override void OnPreviewGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnPreviewGotKeyboardFocus(e);

            if (this.Engine != null && this.Engine.FrameSite.CurrentFrame != null && !this.IsKeyboardFocusWithin && !this.Engine.FrameSite.CurrentFrame.GetNativeImpl().IsKeyboardFocused)
            {
                this.Engine.FrameSite.CurrentFrame.Focus();
            }
        }

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            // The first click on an inactive parent only activates it and is consumed; the popup
            // sees clicks after that. parentWindow is set in OnOpened and is null when the popup
            // has no enclosing window or has been disposed; such a click is passed on as it is.
            if (parentWindow != null && !parentWindow.IsActive)
            {
                parentWindow.Activate();
                e.Handled = true;
            }

            base.OnPreviewMouseDown(e);
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);

            // After the base handling, a left click while the popup holds no keyboard focus moves
            // focus to the current frame.
            if (this.Engine != null && this.Engine.FrameSite.CurrentFrame != null && !this.IsKeyboardFocusWithin)
            {
                this.Engine.FrameSite.CurrentFrame.Focus();
            }
        }
        #endregion

        #region Override 
        /// <summary>
        /// Copies each IsOpen change into Engine.SmartTagManager.IsSmartTagOpen, so Engine must be
        /// set whenever the popup opens or closes.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            if (e.Property == SmartTagPopup.IsOpenProperty && (bool)e.NewValue)
            {
                this.Engine.SmartTagManager.IsSmartTagOpen = true;
            }
            else if (e.Property == SmartTagPopup.IsOpenProperty && !(bool)e.NewValue)
            {
                this.Engine.SmartTagManager.IsSmartTagOpen = false;
            }
        }

        protected override void OnOpened(EventArgs e)
        {
            // When Window.GetWindow returns null, no move or resize hooks are made and the z-order
            // is not applied here.
            this.parentWindow = Window.GetWindow(this);
            if (this.parentWindow != null)
            {
                this.parentWindow.LocationChanged += parentWindow_LocationChanged;
                this.parentWindow.SizeChanged += ParentWindow_SizeChanged;
                UpdateWindow(IsTopmost);
            }

            if (IsAutoClosed)
            {
                // At most one viewer exists per open, because OnClosed disposes it and resets the
                // field.
                if (viewer == null)
                {
                    viewer = new ClipboardViewer();
                    viewer.ViewClipboard(this);
                    
                }
            }

            base.OnOpened(e);
        }

        protected override void OnClosed(EventArgs e)
        {
            // Unhooks from the same window that was stored at opening, so handlers do not pile up
            // over repeated opens.
            if (this.parentWindow != null)
            {
                this.parentWindow.LocationChanged -= parentWindow_LocationChanged;
                this.parentWindow.SizeChanged -= ParentWindow_SizeChanged;
            }

            if (viewer != null)
            {
                viewer.Dispose();
                viewer = null;
            }

            base.OnClosed(e);
        }
        #endregion

        #region Alt Tab 후 Active 개체의 Position Update 요청
        // Reflection 방식 사용.
        private void parentWindow_LocationChanged(object sender, EventArgs e)
        {
            // Calls Popup's non-public UpdatePosition through reflection to recompute the
            // placement after the parent moves, but only while the popup is open and
            // IsAutoPosition is on. The size handler below does the same.
            if (this.IsOpen && this.IsAutoPosition)
            {
                Type type = typeof(Popup);
                MethodInfo method = type.GetMethod("UpdatePosition", BindingFlags.Instance | BindingFlags.NonPublic);
                method.Invoke(this, null);
            }
        }

        private void ParentWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (this.IsOpen && this.IsAutoPosition)
            {
                Type type = typeof(Popup);
                MethodInfo method = type.GetMethod("UpdatePosition", BindingFlags.Instance | BindingFlags.NonPublic);
                method.Invoke(this, null);
            }
        }
        #endregion

        #region Helper Method
        /// <summary>
        /// Works on the popup's own native window, found through the HwndSource of Child. If there
        /// is no source yet, or GetWindowRect fails, nothing changes. The window's current screen
        /// position is passed back unchanged.
        /// </summary>
        private void UpdateWindow(bool isTopmost)
        {
            HwndSource hwndSource = PresentationSource.FromVisual(this.Child) as HwndSource;
            if (hwndSource != null)
            {
                IntPtr handle = hwndSource.Handle;
                RECT rect;
                if (NativeMethods.GetWindowRect(handle, out rect))
                {
                    if (isTopmost)
                    {
                        NativeMethods.SetWindowPos(handle,
                            HWND_TOPMOST,
                            rect.left,
                            rect.top,
                            (int)this.Width,
                            (int)this.Height,
                            TOPMOST_FLAGS);
                    }
                    else
                    {
                        // Leaving topmost takes three calls in order: HWND_BOTTOM, then HWND_TOP,
                        // then HWND_NOTOPMOST, which leaves the window without the topmost style.
                        NativeMethods.SetWindowPos(handle,
                            HWND_BOTTOM,
                            rect.left,
                            rect.top,
                            (int)this.Width,
                            (int)this.Height,
                            TOPMOST_FLAGS);

                        NativeMethods.SetWindowPos(handle,
                            HWND_TOP,
                            rect.left,
                            rect.top,
                            (int)this.Width,
                            (int)this.Height,
                            TOPMOST_FLAGS);

                        NativeMethods.SetWindowPos(handle,
                            HWND_NOTOPMOST,
                            rect.left,
                            rect.top,
                            (int)this.Width,
                            (int)this.Height,
                            TOPMOST_FLAGS);
                    }
                }
            }
        }
        #endregion
    }
}
