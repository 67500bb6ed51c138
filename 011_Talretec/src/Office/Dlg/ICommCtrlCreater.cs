using System;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// The program's side of the server links: it creates the links of its current document and
    /// opens, closes and reports on the Netffice session.
    /// </summary>
    public interface ICommCtrlCreater
    {
        CommCtrl CretaeCommCtrl();

        CommCtrl CretaeCommCtrl(IntPtr hwndParent);

        void LauncherNetfficeOpen();

        void LauncherNetfficeClose();

        void MsgCommunicatingNetfficeLogin();

        void MsgCommunicatingNetfficeLogout();
    }
}
