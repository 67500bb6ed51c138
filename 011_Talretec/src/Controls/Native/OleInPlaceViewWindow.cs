using System;
using System.Windows;
using System.Windows.Interop;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Borderless window that holds the document view while the program edits an object in
    /// place for another application; the container places it by its handle.
    /// </summary>
    public sealed class OleInPlaceViewWindow : Window, IDisposable
    {
        public OleInPlaceViewWindow()
        {
            this.WindowStyle = WindowStyle.None;
            this.ResizeMode = ResizeMode.NoResize;
            this.ShowInTaskbar = false;
        }

        public IntPtr GetWindowHandle()
        {
            return new WindowInteropHelper(this).EnsureHandle();
        }

        /// <summary>
        /// Puts the document view into the window; null takes it out again.
        /// </summary>
        public void SetUIElement(UIElement element)
        {
            this.Content = element;
        }

        public FrameworkElement GetUIElement()
        {
            return this.Content as FrameworkElement;
        }

        /// <summary>
        /// Called by the frame window when in-place editing ends: the document view is handed
        /// back (taken out of the window) and the window is closed.
        /// </summary>
        public void Dispose()
        {
            this.Content = null;
            Close();
        }
    }
}
