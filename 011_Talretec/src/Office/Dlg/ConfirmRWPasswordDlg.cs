using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Asks for the password of a protected document while it is opened: the read password
    /// (needed to open it at all) or the write password (needed to edit it; the user may instead
    /// open it read-only). The set says which: IDC_WPassword 0 asks for the read password, 1 for
    /// the write password; without that item <see cref="OpenMode"/> decides.
    /// On OK the typed password is written to item <see cref="ItemId.RPasswordValue"/> (read) or
    /// <see cref="ItemId.WPasswordValue"/> (write), where the actor's converter carries it to the
    /// engine; a document opened read-only has IDC_ReadOnly 1 and no password.
    /// </summary>
    public class ConfirmRWPasswordDlg : ParameterSetDlg
    {
        public enum ItemId
        {
            /// <summary>The read password typed (text), written on OK.</summary>
            RPasswordValue = 0,

            /// <summary>The write password typed (text), written on OK.</summary>
            WPasswordValue = 1,

            /// <summary>1: the password given before did not match; the message is shown in red.</summary>
            IDC_PasswordMismatch = 2,

            /// <summary>0 asks for the read password, 1 for the write password.</summary>
            IDC_WPassword = 3,

            /// <summary>The text shown above the password box (the program's name or a prompt).</summary>
            IDC_NotAcceptRWPassword = 4,

            /// <summary>1: the document may be opened read-only instead (the read-only button is enabled).</summary>
            IDC_ReadOnlyAllow = 5,

            /// <summary>The read-only choice, kept current while the dialog is open: 1 opens read-only.</summary>
            IDC_ReadOnly = 6,

            /// <summary>1: the read-only button is offered at all.</summary>
            IDC_SuggestReadOnly = 7
        }

        /// <summary>
        /// True while a document is being opened for reading (the read password is asked); used
        /// when the set does not say which password is asked.
        /// </summary>
        public bool OpenMode { get; set; }

        /// <summary>The read password; a derived dialog may fill it before calling base.OnOK.</summary>
        public string RPassword { get; set; }

        /// <summary>The write password; a derived dialog may fill it before calling base.OnOK.</summary>
        public string WPassword { get; set; }

        public ConfirmRWPasswordDlg(Talretec.Controls.Engine engine)
            : base(engine, "common_confirm_rw_password_dlg.xml")
        {
            OpenMode = true;
        }

        /// <summary>
        /// Whether the write password is asked (otherwise the read password).
        /// </summary>
        public bool IsWriteMode
        {
            get
            {
                if (Set != null && Set.ItemExist((long)ItemId.IDC_WPassword))
                {
                    return Set.GetInt((long)ItemId.IDC_WPassword) != 0;
                }

                return !OpenMode;
            }
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            bool writeMode = IsWriteMode;
            SetVisible("IDC_RPassword", !writeMode);
            SetVisible("IDC_WPassword", writeMode);

            if (Set == null)
            {
                return;
            }

            Label message = Find("IDC_NotAcceptRWPassword", true) as Label;
            if (message != null && Set.ItemExist((long)ItemId.IDC_NotAcceptRWPassword))
            {
                message.Caption = Set.GetString((long)ItemId.IDC_NotAcceptRWPassword);
            }

            SetVisible("IDC_PasswordMismatch", Set.GetInt((long)ItemId.IDC_PasswordMismatch) != 0);

            Check readOnly = Find("IDC_ReadOnly", true) as Check;
            if (readOnly != null)
            {
                SetVisible("IDC_ReadOnly", Set.GetInt((long)ItemId.IDC_SuggestReadOnly) != 0);
                readOnly.IsEnabled = writeMode && Set.GetInt((long)ItemId.IDC_ReadOnlyAllow) != 0;
                if (!Set.ItemExist((long)ItemId.IDC_ReadOnly))
                {
                    Set.SetUInt((long)ItemId.IDC_ReadOnly, (long)TalretecTypeEnum.UInt8, 0);
                }
                Binder.BindCheck(readOnly, Set, (long)ItemId.IDC_ReadOnly, false);
            }
        }

        /// <summary>
        /// Writes the password asked into the set (unless the document is opened read-only) and
        /// closes the dialog. A password a derived dialog has already put into RPassword or
        /// WPassword is taken as it is; otherwise it is read from the password box.
        /// </summary>
        protected override void OnOK()
        {
            if (Set == null)
            {
                Set = new TalretecParameterSet();
            }

            bool readOnly = Set.GetInt((long)ItemId.IDC_ReadOnly) != 0;
            if (!readOnly)
            {
                if (IsWriteMode)
                {
                    if (WPassword == null)
                    {
                        WPassword = GetText("IDC_WPassword");
                    }
                    Set.SetString((long)ItemId.WPasswordValue, WPassword ?? string.Empty);
                }
                else
                {
                    if (RPassword == null)
                    {
                        RPassword = GetText("IDC_RPassword");
                    }
                    Set.SetString((long)ItemId.RPasswordValue, RPassword ?? string.Empty);
                }
            }

            base.OnOK();
        }

        private string GetText(string id)
        {
            ITalretecTextEditable edit = Find(id, true) as ITalretecTextEditable;
            return edit == null ? null : edit.Text;
        }

        private void SetVisible(string id, bool visible)
        {
            Talretec.Controls.Views.View view = Find(id, true) as Talretec.Controls.Views.View;
            if (view != null)
            {
                view.Visibility = visible ? AttrType.Visibility.Visible : AttrType.Visibility.Collapsed;
            }
        }
    }
}
