/*
 * Dialog built for a DLL add-in. It is never cached, it owns the TalretecDialogBase paired with
 * it, and it disposes itself and that object as soon as it closes.
 */
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using System.Xml;
using TalretecDispatcher = System.Windows.Threading.Dispatcher;
using TalretecEngine = Talretec.Controls.Engine;
namespace Talretec.Foundation.UI.Addin
{
    /// <summary>
    /// Dll 애드인용 다이얼로그
    /// </summary>
    internal class DllAddinDialog : Dialog
    {
        #region Private Field
        private bool disposed;
        #endregion Private Field

        #region Internal Property
        /// <summary>
        /// Set by DllAddinAdapter.LoadDialog when a matching class is found; it may stay null.
        /// </summary>
        public TalretecDialogBase DialogBase { get; set; }                                                                               
        #endregion Internal Property

        #region Ctor / Dtor

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="engine"></param>
        /// <param name="dialogNode"></param>
        public DllAddinDialog(TalretecEngine engine, XmlNode dialogNode)
            : base(engine, dialogNode)
        {
            // IsCacheable is off for every instance, and OnClosed disposes the dialog, so each
            // instance ends its life when it closes.
            IsCacheable = false;
        }

        /// <summary>
        /// 소멸자
        /// </summary>
        /// <param name="disposing">소멸 컨텐츠</param>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {   
                return;
            }
            if (disposing)
            {
                // DialogBase is disposed before the base dialog and then cleared, so a repeated
                // Dispose finds nothing to release.
                if (DialogBase != null)
                {
                    DialogBase.Dispose();
                    DialogBase = null;
                }
            }
            base.Dispose(disposing);
            disposed = true;
        }

        /// <summary>
        /// 다이얼로그가 닫히면 자원을 해제한다.
        /// </summary>
        protected override void OnClosed()
        {
            base.OnClosed();
            // Base close handling runs first; then the dialog and its DialogBase are disposed.
            Dispose();
        }
        #endregion Ctor / Dtor
    }
}
