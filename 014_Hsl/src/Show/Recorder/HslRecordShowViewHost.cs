/*
 * Embeds the native slide show window in WPF by having the owner frame create it as a child of the
 * host's parent window. After a size change it invalidates that native window once, on the next
 * WPF render pass, so the window repaints at its new size.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Windows.Media;
using Talretec.Controls.Native;


namespace Hsl.Show.Recorder
{
    public sealed class HslRecordShowViewHost : HwndHost
    {
        /// <summary>
        /// Set by SizeChanged and cleared once the next rendered frame has invalidated the window,
        /// so several resizes between frames cause one repaint.
        /// </summary>
        private bool IsNeedUpdate { get; set; }

        private IntPtr m_HslViewHandle = IntPtr.Zero;

        private HslFrame ownerFrame;

        private int showMode;

        public HslRecordShowViewHost(int showMode, HslFrame owner)
        {
            this.showMode = showMode;
            this.ownerFrame = owner;
            this.SizeChanged += new System.Windows.SizeChangedEventHandler(this_SizeChanged);
            IsNeedUpdate = false;
        }

        public void DestroyView()
        {
        }

        protected override HandleRef BuildWindowCore(HandleRef hwndParent)
        {
            if (ownerFrame != null)
            {
                // Passes the show mode, the parent handle and the system caption height to the
                // owner, which returns the native window handle.
                m_HslViewHandle = ownerFrame.ExecuteRunShow(showMode, hwndParent.Handle, System.Windows.Forms.SystemInformation.CaptionHeight);
            }
            else
            {
                m_HslViewHandle = IntPtr.Zero;
            }
            if (m_HslViewHandle != IntPtr.Zero)
            {
                // The per-frame hook is attached only for a real handle; with no owner, the host
                // returns a zero handle and never hooks rendering.
                CompositionTarget.Rendering += CompositionTarget_Rendering;
            }
            return new HandleRef(this, m_HslViewHandle);
        }

        protected override void DestroyWindowCore(HandleRef hwnd)
        {
            // Removes both subscriptions, so the static Rendering event no longer references this
            // host.
            this.SizeChanged -= this_SizeChanged;
            CompositionTarget.Rendering -= CompositionTarget_Rendering;

            DestroyView();
        }

        private void this_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            IsNeedUpdate = true;
        }

        private void CompositionTarget_Rendering(object sender, EventArgs e)
        {
            if (m_HslViewHandle != IntPtr.Zero)
            {
                if (IsNeedUpdate)
                {
                    // A null rectangle marks the whole client area, and false keeps the background
                    // from being erased.
                    NativeMethods.InvalidateRect(m_HslViewHandle, IntPtr.Zero, false);
                    IsNeedUpdate = false;
                }
            }
        }
    }
}
