/*
 * Prompts for the write password of an open document. Choosing read-only switches the document to
 * read-only mode and closes the dialog. Otherwise the entered write password is checked against
 * the document before the dialog may close. A failed check shows an error and keeps the dialog
 * open for another try.
 */
using System.Text;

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
        class ConfirmWPasswordDlg : ConfirmRWPasswordDlg
        {
            private HwordDocProxy doc;
            /// <summary>
            /// Read only in OnOK. While it is false, a failed password check shows the mismatch
            /// message.
            /// </summary>
            private bool bIsNotMachedWritePassword;

            public ConfirmWPasswordDlg(HwordDocProxy doc, Engine engine)
                : base(engine)
            {
                OpenMode = false;


                /* 双状态按钮，is用作状态，Set设置的是初始值*/
                Set = new TalretecParameterSetModule.TalretecParameterSet();
                Set.SetUInt((uint)ItemId.IDC_WPassword, 9, 1);

                this.doc = doc;
                bIsNotMachedWritePassword = false;

               
                Set.SetUInt((uint)ItemId.IDC_ReadOnlyAllow, 9, 1);
                Set.SetString((uint)ItemId.IDC_NotAcceptRWPassword, HwordApp.StringManager.GetString("IDS_PasswordConfirm"));
                Set.SetUInt((uint)ItemId.IDC_SuggestReadOnly, 9, 1);
            }

            override protected void OnOK()
            {
                // A value of 1 in item 6 takes the read-only branch. Any other value, including 0,
                // takes the password branch.
                bool bIsReadOnly = (Set.GetUInt((uint)6) == 1) ? true : false;
                if (bIsReadOnly)  // 以只读方式打开
                {
                    doc.SetReadOnlyMode(true);
                }
                else // 以可以编辑的方式打开
                {
                    WPassword = (Find("IDC_WPassword") as ITalretecTextEditable).Text;

                    // A null or empty result from doc.Password counts as a mismatch. Returning
                    // here skips base.OnOK, so the dialog stays open.
                    if (string.IsNullOrEmpty(doc.Password(WPassword, (int)PasswordType.nptPassword)))
                    {
                        if (!bIsNotMachedWritePassword)
                        {
                            HwordApp.Framework.ErrorMessageUsingKey("IDS_NOTMATCHPASSWORD",
                                                                    "IDS_APP_TITLE");
                        }
                        return;
                    }
                }
                base.OnOK();
            }
     
        }
    }
}
