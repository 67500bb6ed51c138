/*
 * Hosts a native presenter view inside WPF by subclassing HwndHost, with all native work reached
 * through one HslPresenterViewProxy. BuildWindowCore asks the proxy to create the native window
 * and hooks the per-frame rendering event. SizeChanged only raises a flag, and the next rendering
 * frame turns that flag into a single InvalidateRect on the native handle. The public methods
 * forward to the proxy and return false, null or 100 once the proxy has been destroyed.
 * DestroyWindowCore and Dispose both tear down through the same null-and-clear pattern, so the
 * native view is destroyed once.
 */
using Talretec.Controls.Native;
using HslAppModule;
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

namespace Hsl.Presenter
{
    public sealed class HslPresenterViewHost : HwndHost
    {
        /// <summary>
        /// Set to null right after Destroy and Dispose; every forwarding method checks for null, so
        /// calls made after teardown do nothing.
        /// </summary>
        private HslPresenterViewProxy ViewProxy;
        /// <summary>
        /// The same style value is passed to InitNativeView at creation and to Destroy at teardown.
        /// </summary>
        private int m_ViewStyle;

        /// <summary>
        /// Stays zero until BuildWindowCore runs, and the rendering handler skips invalidation
        /// while it is zero.
        /// </summary>
        private IntPtr m_HslViewHandle = IntPtr.Zero;

        /// <summary>
        /// Set by every resize and cleared after one invalidation, so several resizes between two
        /// frames cause only one repaint.
        /// </summary>
        private bool IsNeedUpdate { get; set; }
        private bool disposed;

        public HslPresenterViewHost(HslPresenterProxy presenterProxy, int viewStyle, IHslViewScrollSiteCli viewScrollSite)
        {
            ViewProxy = new HslPresenterViewProxy(presenterProxy, viewStyle, viewScrollSite);
            m_ViewStyle = viewStyle;

            SizeChanged += new SizeChangedEventHandler(this_SizeChanged);
            IsNeedUpdate = false;
        }

        /// <summary>
        /// The disposed flag makes repeated calls no-ops; the proxy is released only on the managed
        /// path, but base.Dispose runs in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing && (null != ViewProxy))
                {
                    ViewProxy.Destroy(m_ViewStyle);
                    ViewProxy.Dispose();
                    ViewProxy = null;
                }
                base.Dispose(disposing);
                disposed = true;
            }
        }

        /// <summary>
        /// Clearing ViewProxy makes this idempotent: DestroyWindowCore and Dispose can both reach
        /// it, and only the first call destroys the native view.
        /// </summary>
        public void DestroyView()
        {
            if (null != ViewProxy)
            {
                ViewProxy.Destroy(m_ViewStyle);
                ViewProxy.Dispose();
                ViewProxy = null;
            }
        }
        public int GetViewStyle()
        {
            return m_ViewStyle;
        }
        
        public void SetFocus()
        {
            if (ViewProxy != null)
                ViewProxy.SetFocus();
        }

        public bool IsSupportScroll(int bar)
        {
            return (ViewProxy != null && ViewProxy.IsSupportScroll(bar));
        }

        public void OnScroll(int bar, int commandType, int pos)
        {
            if (ViewProxy != null)
                ViewProxy.OnScroll(bar, commandType, pos);
        }

        public void ChangePage(int pageIndex)
        {
            if (ViewProxy != null)
                ViewProxy.ChangePage(pageIndex);
        }

        public bool IsNullPage()
        {
            return (ViewProxy != null && ViewProxy.IsNullPage());
        }

        public bool IsTransitionDelay()
        {
            return (ViewProxy != null && ViewProxy.IsTransitionDelay());
        }

        public string GetTimerTitle()
        {
            return ViewProxy != null ? ViewProxy.GetTimerTitle() : null;
        }

        public string GetCurrentTimeString()
        {
            return ViewProxy != null ? ViewProxy.GetCurrentTimeString() : null;
        }

        public string GetTransitionTimeString()
        {
            return ViewProxy != null ? ViewProxy.GetTransitionTimeString() : null;
        }

        public string GetPresentationTimeString()
        {
            return ViewProxy != null ? ViewProxy.GetPresentationTimeString() : null;
        }

        public string GetPresentationSlide()
        {
            return ViewProxy != null ? ViewProxy.GetPresentationSlide() : null;
        }
        public string GetTotalPageCount()
        {
            return ViewProxy != null ? ViewProxy.GetTotalPageCount() : null;
        }

        public void SetZoomIn()
        {
            if (ViewProxy != null)
                ViewProxy.SetZoomIn();
        }

        public void SetZoomOut()
        {
            if (ViewProxy != null)
                ViewProxy.SetZoomOut();
        }

        public void SetZoomValue(int zoom)
        {
            if (ViewProxy != null)
                ViewProxy.SetZoomValue(zoom);
        }

        /// <summary>
        /// 100 is returned as the zoom value when no proxy exists.
        /// </summary>
        public int GetZoomValue()
        {
            return ViewProxy != null ? ViewProxy.GetZoomValue() : 100;
        }

        /// <summary>
        /// Needs a live ViewProxy, so this must run before DestroyView; the Rendering subscription
        /// made here is removed in DestroyWindowCore.
        /// </summary>
        protected override HandleRef BuildWindowCore(HandleRef hwndParent)
        {
            m_HslViewHandle = ViewProxy.InitNativeView(m_ViewStyle, hwndParent.Handle, 0, 0);
            CompositionTarget.Rendering += CompositionTarget_Rendering;
            return new HandleRef(this, m_HslViewHandle);
        }

        void this_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            IsNeedUpdate = true;
        }

        /// <summary>
        /// Runs once per WPF frame and repaints without erasing the background, which is the final
        /// false argument.
        /// </summary>
        void CompositionTarget_Rendering(object sender, EventArgs e)
        {
            if (m_HslViewHandle != IntPtr.Zero && IsNeedUpdate)
            {
                NativeMethods.InvalidateRect(m_HslViewHandle, IntPtr.Zero, false);
                IsNeedUpdate = false;
            }
        }

        /// <summary>
        /// The handlers are unhooked first so no repaint is requested for a view that is being
        /// destroyed; removing with a new delegate works because delegates compare by target and
        /// method.
        /// </summary>
        protected override void DestroyWindowCore(HandleRef hwnd)
        {
            this.SizeChanged -= new SizeChangedEventHandler(this_SizeChanged);
            CompositionTarget.Rendering -= CompositionTarget_Rendering;

            DestroyView();
        }
    }
}
