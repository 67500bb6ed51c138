/*
 * Hosts a native window inside WPF by delegating its creation to the OnBuildWindowCore subscriber.
 * The subscriber receives the parent handle and sets NativeHandle on the event args; that handle
 * is then wrapped and returned to WPF.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using Talretec.Controls.Widgets;

namespace Talretec.Controls.Native
{
    public sealed class HwndHostWidgetImpl : HwndHost, IEventLocker
    {

        public EventHandler<BuildWindowCoreEventArgs> OnBuildWindowCore;

        public HwndHostWidgetImpl(): base()
        {
        }

        #region Implementation of IEventLocker
        public bool IsEventLock { get; set; }
        #endregion

        protected override HandleRef BuildWindowCore(HandleRef hwndParent)
        {
            var argument = new BuildWindowCoreEventArgs(hwndParent);
            OnBuildWindowCore(this, argument);

            var ret = new HandleRef(this, argument.NativeHandle);

            // A zero handle is only written to the debug output; it is still returned.
            if (argument.NativeHandle == IntPtr.Zero)
            {
                Debug.WriteLine("HwndHostWidgetImpl.BuildWindowCore() Fail!");
            }
            return ret;
        }

        protected override void DestroyWindowCore(HandleRef hwnd)
        {
        }
    }
}
