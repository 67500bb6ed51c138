using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// The presentation program's document information: the document's path (item 4), the
    /// summary texts the user may edit (title, name, company, addresses, subject, ...) and the
    /// statistics (editing time, pages, words, characters), each widget named after its item; it
    /// opens on the tab item 65 names when the set has it (2 the statistics).
    /// Items the dialog does not show (passwords, hashes, editor information) go back untouched.
    /// </summary>
    public class DocInfoDlg_HShow : ParameterSetDlg
    {
        public enum ItemId
        {
            IDC_Title = 2,
            IDC_Path = 4,
            IDC_DocName = 5,
            IDC_Company = 13,
            IDC_Address = 14,
            IDC_HomePhone = 15,
            IDC_OfficePhone = 16,
            IDC_Fax = 17,
            IDC_Email = 18,
            IDC_Subject = 19,
            IDC_Priority = 20,
            IDC_Category = 21,
            IDC_Format = 22,
            IDC_ManageNumber = 23,
            IDC_EditTime = 27,
            IDC_Pages = 28,
            IDC_Words = 29,
            IDC_Chars = 30,
            IDC_ProjectName = 36,
            IDC_DocInfoTab = 65
        }

        private static readonly ItemId[] EditItems =
        {
            ItemId.IDC_Title, ItemId.IDC_DocName, ItemId.IDC_Company, ItemId.IDC_Address, ItemId.IDC_HomePhone,
            ItemId.IDC_OfficePhone, ItemId.IDC_Fax, ItemId.IDC_Email, ItemId.IDC_Subject, ItemId.IDC_Priority,
            ItemId.IDC_Category, ItemId.IDC_Format, ItemId.IDC_ManageNumber, ItemId.IDC_ProjectName
        };

        private static readonly ItemId[] CountItems =
        {
            ItemId.IDC_EditTime, ItemId.IDC_Pages, ItemId.IDC_Words, ItemId.IDC_Chars
        };

        public DocInfoDlg_HShow(Talretec.Controls.Engine engine)
            : base(engine, "hshow_doc_info_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            if (Set == null)
            {
                return;
            }

            Label path = Find(ItemId.IDC_Path.ToString(), true) as Label;
            if (path != null)
            {
                path.Caption = Set.GetString((long)ItemId.IDC_Path);
            }

            if (Set.ItemExist((long)ItemId.IDC_DocInfoTab))
            {
                Binder.BindSelect(Find(ItemId.IDC_DocInfoTab.ToString(), true) as Tab, Set, (long)ItemId.IDC_DocInfoTab, (long)TalretecParameterSetModule.TalretecTypeEnum.Int);
            }

            foreach (ItemId id in EditItems)
            {
                Binder.BindEdit(Find(id.ToString(), true) as ITalretecTextEditable, Set, (long)id);
            }

            foreach (ItemId id in CountItems)
            {
                Label label = Find(id.ToString(), true) as Label;
                if (label != null && Set.ItemExist((long)id))
                {
                    label.Caption = Set.GetUInt((long)id).ToString();
                }
            }
        }

        /// <summary>
        /// Takes the texts as they stand (an edit not left since its last change has not written
        /// them yet) and closes.
        /// </summary>
        protected override void OnOK()
        {
            if (Set != null)
            {
                foreach (ItemId id in EditItems)
                {
                    ITalretecTextEditable edit = Find(id.ToString(), true) as ITalretecTextEditable;
                    if (edit != null)
                    {
                        Set.SetString((long)id, edit.Text ?? string.Empty);
                    }
                }
            }

            base.OnOK();
        }
    }
}
