/*
 * Embeds a browser window that already exists, reached through TalretecWebBrowserProxy, into the
 * WPF widget tree by handing its native handle to an HwndHostWidgetImpl. GetNativeImpl creates the
 * host lazily and hooks two events. When the host builds its window, the browser window is
 * reparented under the host's parent and given back as the host's handle. On later layout passes
 * the browser is resized to the host only when IsNeedUpdate has been set. Every path that touches
 * the browser first checks that the proxy is present and loaded, so an unloaded browser leaves the
 * widget empty.
 */
using System;
using System.Windows;
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;
using Talretec.Util;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// Shows an already created browser window inside the widget tree: the browser's own window
    /// is made a child of the host window that WPF gives the widget.
    /// </summary>
    public sealed class WebView : Widget
    {
        private HwndHostWidgetImpl impl;
        private TalretecWebBrowserProxy browserProxy;
        private bool disposed;

        private WebView(Engine engine)
            : base(engine)
        {
        }

        public static WebView Create(Engine engine, string id, TalretecWebBrowserProxy browserProxy)
        {
            // The constructor is private, so Create is the only way in; Init runs before the id
            // and the proxy are set.
            WebView view = new WebView(engine);
            view.Init();
            view.Id = id;
            view.browserProxy = browserProxy;
            return view;
        }

        /// <summary>
        /// Set when the holding window was resized while floating; the browser is sized to the
        /// host again on the next layout pass.
        /// </summary>
        public bool IsNeedUpdate { get; set; }

        /// <summary>
        /// Moves the browser window under another parent window.
        /// </summary>
        public void SetParent(IntPtr parentHandle)
        {
            IntPtr browserHandle = GetBrowserHandle();
            if (browserHandle != IntPtr.Zero && parentHandle != IntPtr.Zero)
                NativeMethods.SetParent(browserHandle, parentHandle);
        }

        /// <summary>
        /// Hides the browser window (before the pane is disposed).
        /// </summary>
        public void HideWindow()
        {
            if (this.browserProxy != null && this.browserProxy.IsLoaded())
                this.browserProxy.hideBrowser(this.browserProxy.browserObj);
        }

        /// <summary>
        /// Returns IntPtr.Zero when there is no proxy or it is not loaded, and callers treat that
        /// as having no browser window.
        /// </summary>
        private IntPtr GetBrowserHandle()
        {
            if (this.browserProxy == null || !this.browserProxy.IsLoaded())
                return IntPtr.Zero;

            return this.browserProxy.getBrowserHandle(this.browserProxy.browserObj);
        }

        public override bool IsSupportMnemonic
        {
            get { return false; }
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            // A WebView has no child views, so only its own id matches and descendant is not used.
            return this.Id == id ? this : null;
        }

        public override FrameworkElement GetNativeImpl()
        {
            if (this.impl == null)
            {
                this.impl = new HwndHostWidgetImpl();
                this.impl.OnBuildWindowCore += Impl_OnBuildWindowCore;
                this.impl.LayoutUpdated += Impl_LayoutUpdated;
            }

            return this.impl;
        }

        private void Impl_LayoutUpdated(object sender, EventArgs e)
        {
            // The flag stays set while the browser is not loaded yet, so the resize is retried on
            // a later layout pass.
            if (!this.IsNeedUpdate || this.browserProxy == null || !this.browserProxy.IsLoaded())
                return;

            this.IsNeedUpdate = false;
            Size size = this.impl.RenderSize;
            // The native browser window is sized in pixels, while RenderSize is in
            // device-independent units, so the host's size is converted before the resize.
            Rect pixels = CoordinateUtil.DipRectToPixelRect(new Rect(0, 0, size.Width, size.Height));
            this.browserProxy.resizeBrowser(this.browserProxy.browserObj, TalretecWebBrowserProxy.ToRECT(pixels));
        }

        private void Impl_OnBuildWindowCore(object sender, BuildWindowCoreEventArgs e)
        {
            if (this.browserProxy == null || !this.browserProxy.IsLoaded())
                return;

            IntPtr browserHandle = GetBrowserHandle();
            if (browserHandle == IntPtr.Zero)
                return;

            // Once the browser window is a child of the host's parent and set as NativeHandle, the
            // host adopts it as its own window; when this handler returns early, NativeHandle
            // stays unset.
            NativeMethods.SetParent(browserHandle, e.HwndParent.Handle);
            e.NativeHandle = browserHandle;
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
                return;

            if (disposing)
            {
                if (this.impl != null)
                {
                    // Handlers are removed before the host is disposed, so a late layout or build
                    // event cannot reach a widget being torn down.
                    this.impl.OnBuildWindowCore -= Impl_OnBuildWindowCore;
                    this.impl.LayoutUpdated -= Impl_LayoutUpdated;
                    this.impl.Dispose();
                    this.impl = null;
                }

                // Only the reference is dropped; the browser itself is not hidden or closed here,
                // and HideWindow is the separate call that hides it.
                this.browserProxy = null;
            }

            base.Dispose(disposing);
            this.disposed = true;
        }
    }
}
