using System;
using System.Windows.Interop;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Office.Dlg;

namespace Hsl.Dlg
{
    /// <summary>
    /// The presentation program's document security dialog (command DocSecurityDlg, dialog name
    /// DocSecurityDlg_HShow): the common dialog on the program's own description file.
    /// </summary>
    internal class DocSecurityDlg_HShow : DocSecurityDlg
    {
        public DocSecurityDlg_HShow(Engine engine)
            : base(engine, "hshow_doc_security_dlg.xml")
        {
        }

        /// <summary>
        /// Owns the dialog by the active frame's window, so it stays above the document it
        /// applies to; without a frame window ownership is left unchanged.
        /// </summary>
        public void Init()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null || frame.FrameWindow == null)
            {
                return;
            }

            IntPtr owner = frame.FrameWindow.GetWindowHandle(false);
            DialogImpl dlgImpl = this.GetNativeImpl() as DialogImpl;
            if (owner != IntPtr.Zero && dlgImpl != null)
            {
                new WindowInteropHelper(dlgImpl).Owner = owner;
            }
        }
    }
}
