/*
 * Registers a hidden native window in the Win32 clipboard viewer chain and, each time the
 * clipboard content changes, closes the smart tag popup it was given and collapses that popup's
 * parent. ViewClipboard creates the handle, which raises WM_CREATE in WndProc, where the window
 * joins the chain. WndProc also passes change and chain-repair messages to the next viewer.
 * Dispose removes the window from the chain before destroying the handle.
 */
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using System;
using System.Windows.Forms;

namespace Talretec.Controls.Native
{
    internal class ClipboardViewer : NativeWindow, IDisposable
    {
        private const int WM_CREATE = 0x001;
        private const int WM_DRAWCLIPBOARD = 0x0308;
        private const int WM_CHANGECBCHAIN = 0x031D;

        private IntPtr nextViewer;
        private SmartTagPopup smartTag;

        public void ViewClipboard(SmartTagPopup smartTagPopup)
        {
            //get this window's handle
            this.CreateHandle(new CreateParams());

            // Assigned only after CreateHandle returns. Joining the chain makes Windows send
            // WM_DRAWCLIPBOARD to the new viewer at once, and because smartTag is still null then,
            // that first notice leaves the popup open.
            smartTag = smartTagPopup;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            switch (m.Msg)
            {
                case WM_CREATE:
                    // nextViewer is the window that came next in the chain before this one joined,
                    // or IntPtr.Zero when this is the only viewer.
                    nextViewer = NativeMethods.SetClipboardViewer(this.Handle);
                    break;

                case WM_DRAWCLIPBOARD:
                    if (nextViewer != IntPtr.Zero)
                        NativeMethods.SendMessage(nextViewer, WM_DRAWCLIPBOARD, m.WParam, m.LParam);
                    // process with clipboard.

                    if (smartTag != null)
                    {
                        smartTag.IsOpen = false;
                        smartTag.ParentImpl.Visibility = Talretec.Controls.Views.View.ToNativeVisibility(AttrType.Visibility.Collapsed);
                    }
                    break;

                case WM_CHANGECBCHAIN:
                    // When the removed window (wParam) is this window's direct successor, its own
                    // successor (lParam) takes its place. Otherwise the notice is passed further
                    // down the chain.
                    if (m.WParam == nextViewer)
                    {
                        nextViewer = m.LParam;
                        break;
                    }

                    if (nextViewer != IntPtr.Zero)
                        NativeMethods.SendMessage(nextViewer, WM_CHANGECBCHAIN, m.WParam, m.LParam);
                    break;
            }
        }

        #region IDisposable Members
        private void Dispose(bool disposing)
        {
            if (disposing)
                NativeMethods.ChangeClipboardChain(this.Handle, nextViewer);

            this.DestroyHandle();
        }

        ~ClipboardViewer()
        {
            Dispose(false);
        }
        #endregion
    }
}
