/*
 * Hosts the native equation view window inside WPF. The constructor asks AppProxy to create the
 * native view and keeps its handle, and BuildWindowCore hands that handle to HwndHost. Size
 * changes become a single repaint on the next WPF render pass. Focus is pushed to the native view
 * whenever WPF gives the host keyboard focus or a mouse activation arrives while the host lacks
 * focus.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using Talretec.Controls;
using Talretec.Controls.Native;

namespace MathEditor.View
{
    internal class MathEditorViewHost : HwndHost
    {
        private bool IsNeedUpdate { get; set; }
        private IntPtr nativeViewHandle = IntPtr.Zero;
        public MathEditorViewHost()
        {
            if (MathEditorApp.Instance.AppProxy.CreateView())
            {
                nativeViewHandle = MathEditorApp.Instance.AppProxy.GetViewHandle();
            }

            SizeChanged += this_SizeChanged;

            IsNeedUpdate = false;
        }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            MathEditorApp.Instance.AppProxy.SetFocusMainView();
        }

        /// <summary>
        /// If the host window does not have focus, the mouse activation is consumed after taking
        /// focus and never reaches base.WndProc. If the window already has focus, the message
        /// passes through.
        /// </summary>
        protected override IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // WM_MOUSEACTIVATE 메시지가 오게 되면 Focus를 잡아준다
            if (msg == 33)
            {
                if( NativeMethods.GetFocus() != Handle )
                {
                    Focus();
                    handled = true;
                    return IntPtr.Zero;
                }
            }

            return base.WndProc(hwnd, msg, wParam, lParam, ref handled);
        }

        protected override HandleRef BuildWindowCore(HandleRef hwndParent)
        {
            CompositionTarget.Rendering += CompositionTarget_Rendering;
            return new HandleRef(this, nativeViewHandle);
        }
        private void this_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            IsNeedUpdate = true;
        }


        /// <summary>
        /// Runs once per rendered frame. Several SizeChanged events before one frame collapse into
        /// a single invalidation of the whole client area, without erasing the background.
        /// </summary>
        private void CompositionTarget_Rendering(object sender, EventArgs e)
        {
            if (nativeViewHandle != IntPtr.Zero && IsNeedUpdate)
            {
                NativeMethods.InvalidateRect(nativeViewHandle, IntPtr.Zero, false);

                // 무한 업데이트 방지
                IsNeedUpdate = false;
            }
        }

        /// <summary>
        /// Only the event hooks are removed here.
        /// </summary>
        protected override void DestroyWindowCore(HandleRef hwnd)
        {
            // 리소스 해제
            SizeChanged -= this_SizeChanged;
            CompositionTarget.Rendering -= CompositionTarget_Rendering;
        }
    }
}
