using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Sets (or changes, or removes) the document's read and write passwords. Each password is
    /// typed twice; OK is refused while a pair differs (an empty password removes it). The four
    /// texts go back in items 0 to 3 for the actor's converter.
    /// </summary>
    public class RWPasswordDlg : ParameterSetDlg
    {
        public enum ItemId
        {
            /// <summary>The read password (text).</summary>
            IDC_RPassword = 0,

            /// <summary>The write password (text).</summary>
            IDC_WPassword = 1,

            /// <summary>The read password typed again (text).</summary>
            IDC_RPasswordConfirm = 2,

            /// <summary>The write password typed again (text).</summary>
            IDC_WPasswordConfirm = 3,

            /// <summary>1: the document has both passwords already (the dialog changes them).</summary>
            IDC_HasPassword = 4,

            /// <summary>The program's name, shown in the dialog's explanation.</summary>
            IDC_AppName = 5
        }

        private static readonly ItemId[] TextItems =
        {
            ItemId.IDC_RPassword, ItemId.IDC_WPassword, ItemId.IDC_RPasswordConfirm, ItemId.IDC_WPasswordConfirm
        };

        public RWPasswordDlg(Talretec.Controls.Engine engine)
            : base(engine, "common_rw_password_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            if (Set == null)
            {
                return;
            }

            foreach (ItemId id in TextItems)
            {
                Binder.BindEdit(Find(id.ToString(), true) as ITalretecTextEditable, Set, (long)id);
            }

            Label appName = Find("IDC_AppName", true) as Label;
            if (appName != null && Set.ItemExist((long)ItemId.IDC_AppName))
            {
                appName.Caption = Set.GetString((long)ItemId.IDC_AppName);
            }
        }

        protected override bool OnCheckValidateValue()
        {
            if (Set != null)
            {
                foreach (ItemId id in TextItems)
                {
                    ITalretecTextEditable edit = Find(id.ToString(), true) as ITalretecTextEditable;
                    if (edit != null)
                    {
                        Set.SetString((long)id, edit.Text ?? string.Empty);
                    }
                }
            }

            if (Set != null
                && (Set.GetString((long)ItemId.IDC_RPassword) != Set.GetString((long)ItemId.IDC_RPasswordConfirm)
                    || Set.GetString((long)ItemId.IDC_WPassword) != Set.GetString((long)ItemId.IDC_WPasswordConfirm)))
            {
                Engine.Framework.ErrorMessageUsingKey("IDS_NOTMATCHPASSWORD", "IDS_APP_TITLE");
                return false;
            }

            return base.OnCheckValidateValue();
        }
    }
}
