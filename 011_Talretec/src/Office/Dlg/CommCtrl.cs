using TalretecOfficeModule;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// A document's link to the server it talks to (the engine's CommCtrlProxy). While a transfer
    /// runs the loading dialog is shown, and CommCtrlManager reports the program as communicating.
    /// </summary>
    public class CommCtrl
    {
        private bool isLoadingShown;

        public Talretec.Controls.Engine Engine { get; private set; }

        public CommCtrlProxy Proxy { get; private set; }

        public CommCtrl(Talretec.Controls.Engine engine, CommCtrlProxy commCtrlProxy)
        {
            Engine = engine;
            Proxy = commCtrlProxy;
        }

        /// <summary>
        /// Shows or hides the loading state of this link; the manager counts the links that show it.
        /// </summary>
        public virtual void ShowCommLoadingDlg(bool isShow)
        {
            if (isShow == isLoadingShown)
            {
                return;
            }

            isLoadingShown = isShow;
            CommCtrlManager.Instance.ChangeCommunicating(isShow);
        }
    }
}
