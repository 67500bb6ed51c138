/*
 * Binds the row and column counts of the new table to two spin widgets named after the enum
 * values. Each spin is limited to 1..99 and bound as an unsigned number. A default is written into
 * the set only when the caller gave no value, so counts passed in are shown unchanged.
 */
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// The presentation program's insert-table dialog: the number of rows (item 0) and columns
    /// (item 1) of the new table, each 1 to 99.
    /// </summary>
    public class InsertTableDlg_HShow : ParameterSetDlg
    {
        public enum ItemId
        {
            IDC_Rows = 0,
            IDC_Cols = 1
        }

        public InsertTableDlg_HShow(Talretec.Controls.Engine engine)
            : base(engine, "hshow_insert_table_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            if (Set == null)
            {
                Set = new TalretecParameterSet();
            }

            // Defaults are 2 rows by 5 columns.
            Bind(ItemId.IDC_Rows, 2);
            Bind(ItemId.IDC_Cols, 5);
        }

        private void Bind(ItemId id, int defaultCount)
        {
            // The enum name is the widget id; when the spin is missing, its item is left
            // untouched, default included.
            Spin spin = Find(id.ToString(), true) as Spin;
            if (spin == null)
            {
                return;
            }

            spin.Min = 1;
            spin.Max = 99;
            if (!Set.ItemExist((long)id))
            {
                Set.SetUInt((long)id, (long)TalretecTypeEnum.UInt, defaultCount);
            }
            Binder.BindNumberEdit(spin, Set, (long)id, (double)TalretecTypeEnum.UInt);
        }
    }
}
