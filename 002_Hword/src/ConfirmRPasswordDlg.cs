/*
 * Password prompt for opening a document for reading. It starts from a fresh parameter set and, on
 * OK, copies the typed read password into RPassword before the base dialog handles confirmation.
 */
using HwordAppModule;
using Talretec.Controls;


using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using Talretec.Office.Dlg;

namespace Hword
{
    namespace Dlg
    {
        class ConfirmRPasswordDlg : ConfirmRWPasswordDlg
        {
            public ConfirmRPasswordDlg(Engine engine)
                : base(engine)
            {
                OpenMode = true;

                Set = new TalretecParameterSetModule.TalretecParameterSet();
                Set.SetUInt((uint)ItemId.IDC_WPassword, 9, 0);
                Set.SetUInt((uint)ItemId.IDC_SuggestReadOnly, 9, 1);
            }

            override protected void OnOK()
            {
                // The cast result is used directly, so the layout must contain IDC_RPassword.
                RPassword = (Find("IDC_RPassword") as ITalretecTextEditable).Text;

                base.OnOK();
            }
        }
    }
}
