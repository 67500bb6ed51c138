/*
 * Security dialog that loads its own layout and, in Init, makes the active show view's window the
 * owner of its native window.
 */
using LanneliaApp = Hsl.HslApp;
using LanneliaFrame = Hsl.HslFrame;
namespace Lannelia.Dlg
{
    public class DocSecurityDlg_HShow : Talretec.Office.Dlg.DocSecurityDlg
    {
        public DocSecurityDlg_HShow(Talretec.Controls.Engine engine)
            : base(engine, "hshow_doc_security_dlg.xml")
        {
        }

        public void Init()
        {
            LanneliaFrame frame = LanneliaApp.Instance.Current;
            var native = this.GetNativeImpl() as Talretec.Controls.Native.DialogImpl;
            var pView = frame.FrameProxy.GetActiveShowView();
            // Ownership is set only when a view handle exists; a zero handle leaves the dialog
            // unowned.
            if (pView!=System.IntPtr.Zero)
            {
                var attachedWindow = new System.Windows.Interop.WindowInteropHelper(native);
                attachedWindow.Owner = pView;
            }
        }
    }
}
