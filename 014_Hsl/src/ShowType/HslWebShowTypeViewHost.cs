/*
 * Hosts a natively created show window inside WPF. When WPF builds the hosted window, the owning
 * frame runs the show with the stored mode and the WPF parent handle, and the handle it returns
 * becomes the hosted child. A size change only sets a flag. The per-frame render callback turns
 * that flag into one repaint request, so several resizes within one frame cause a single
 * invalidation. Both handlers are detached when WPF destroys the hosted window.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Windows.Media;
using System.Runtime.InteropServices;
using Talretec.Controls.Native;
using Talretec.Controls.Views;

namespace Hsl.ShowType
{
    public sealed class HslWebShowTypeViewHost : HwndHost
    {
        IntPtr m_HslViewHandle = IntPtr.Zero;
        HslFrame m_Frame;
        private bool IsNeedUpdate { get; set; }
        int slideShowMode;

        public HslWebShowTypeViewHost(int showMode, HslFrame owner)
        {
            this.slideShowMode = showMode;
            this.m_Frame = owner;
            this.SizeChanged += this_SizeChanged;
            IsNeedUpdate = false;
        }
        public void DestroyView()
        {
        }
        protected override HandleRef BuildWindowCore(HandleRef hwndParent)
        {
            if (m_Frame != null)
            {
                // The height of a caption plus a frame border is passed in pixels together with
                // the parent handle.
                int captionHeight = SystemInformation.CaptionHeight + SystemInformation.FrameBorderSize.Height;
                m_HslViewHandle = m_Frame.ExecuteRunShow(this.slideShowMode, hwndParent.Handle, captionHeight);
            }
            else
            {
                // With no owner frame, a zero handle is returned and the render callback never
                // repaints.
                m_HslViewHandle = IntPtr.Zero;
            }
            // The render hook is attached only once a hosted window exists, and DestroyWindowCore
            // removes it.
            CompositionTarget.Rendering += CompositionTarget_Rendering;
            return new HandleRef(this, m_HslViewHandle);
        }

        void this_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            IsNeedUpdate = true;
        }

        void CompositionTarget_Rendering(object sender, EventArgs e)
        {
            if (m_HslViewHandle != IntPtr.Zero && IsNeedUpdate)
            {
                NativeMethods.InvalidateRect(m_HslViewHandle, IntPtr.Zero, false);
                IsNeedUpdate = false;
            }
        }

        protected override void DestroyWindowCore(HandleRef hwnd)
        {
            this.SizeChanged -= this_SizeChanged;
            CompositionTarget.Rendering -= CompositionTarget_Rendering;
            this.DestroyView();
        }
    }
}
