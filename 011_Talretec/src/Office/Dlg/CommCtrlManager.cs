namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Keeps the program's ICommCtrlCreater and whether a server transfer is running, so that
    /// signing in or out waits until it ends (the user is told so instead).
    /// </summary>
    public sealed class CommCtrlManager
    {
        private static readonly CommCtrlManager instance = new CommCtrlManager();
        private int communicatingCount;

        public static CommCtrlManager Instance
        {
            get { return instance; }
        }

        public ICommCtrlCreater CommCtrlCreater { get; set; }

        private CommCtrlManager()
        {
        }

        public bool IsCommunicating()
        {
            return communicatingCount > 0;
        }

        public void MsgCommunicatingNetfficeLogin()
        {
            if (CommCtrlCreater != null)
            {
                CommCtrlCreater.MsgCommunicatingNetfficeLogin();
            }
        }

        public void MsgCommunicatingNetfficeLogout()
        {
            if (CommCtrlCreater != null)
            {
                CommCtrlCreater.MsgCommunicatingNetfficeLogout();
            }
        }

        internal void ChangeCommunicating(bool isStarted)
        {
            communicatingCount += isStarted ? 1 : -1;
            if (communicatingCount < 0)
            {
                communicatingCount = 0;
            }
        }
    }
}
