/*
 * Shows the mail merge recipient list as a read-only grid. OnInitDialog reads the Header array,
 * which holds column names, and the Records array, which holds rows of strings, from the dialog's
 * parameter set. It builds a DataTable from them with FillHeader and then FillRecord, and binds
 * the table's default view to the grid. Refresh rebuilds the whole table in the same way from a
 * newer parameter set. The sort button only raises onSort for a subscriber to act on.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Button = Talretec.Controls.Widgets.Button;
using DataGrid = Talretec.Controls.Widgets.DataGrid;

namespace Hword.Dlg
{
    public class EditRecipientListDlg : ParameterSetDlg
    {
        public enum SetId
        {
            Main = 0,
        }

        public enum ItemId
        {
            Header = 0,
            Records = 1,
            Type = 2,
            Query = 3,
        }

        // 变量
        private DataGrid dataGrid;
        /// <summary>
        /// Kept as fields so that Refresh can reuse the previous arrays when a new set lacks one of
        /// the items.
        /// </summary>
        private TalretecParameterArray Header;
        private TalretecParameterArray Records;

        public EditRecipientListDlg(Engine engine)
            : base(engine, "hword_mailmerge_recipients_dlg.xml")
        {
        }

        Brush dataRangeBrush = new SolidColorBrush(Color.FromArgb(30, 9, 145, 92));
        Brush noDataRangeBrush = new SolidColorBrush(Color.FromArgb(0, 255, 255, 255));
        Brush dataGridBrush = new SolidColorBrush(Color.FromArgb(255, 180, 180, 180));

        private bool disposed;

        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        /// <summary>
        /// Adds one read-only column per header entry, in array order, so record field j lands in
        /// column j. An empty name becomes "F" plus its one-based position, so entry 2 becomes
        /// "F3".
        /// </summary>
        private bool FillHeader(DataTable dataTable, TalretecParameterArray header)
        {
            int count = header.GetCount();
            for (int i = 0; i < count; ++i)
            {
                string headeName = header.GetString(i);
                if (string.IsNullOrEmpty(headeName))
                {
                    headeName = "F";
                    headeName += i + 1;
                }

                // 获取可用名称
                int appendNum = 1;
                string tempName = headeName;
                // Clashing names get a counter appended to the base name, starting at 1. Three
                // "Name" headers become "Name", "Name1" and "Name2".
                while (dataTable.Columns.Contains(tempName))
                {
                    tempName = headeName + appendNum;
                    ++appendNum;
                }
                headeName = tempName;

                DataColumn dataColumn = new DataColumn(headeName);
                dataColumn.ReadOnly = true;
                dataTable.Columns.Add(dataColumn);
            }
            return true;
        }

        /// <summary>
        /// Each record is an array of strings placed by position, so a record must not have more
        /// fields than there are header columns. A record with fewer fields leaves its trailing
        /// cells unset.
        /// </summary>
        private bool FillRecord(DataTable dataTable, TalretecParameterArray records)
        {
            int count = records.GetCount();
            for (int i = 0; i < count; ++i)
            {
                TalretecParameterArray record = records.GetItemArray(i);
                int columnCount = record.GetCount();
                DataRow dataRow = dataTable.NewRow();
                for (int j = 0; j < columnCount; ++j)
                {
                    string data = record.GetString(j);
                    // Empty values are shown as a single space rather than left blank.
                    if (string.IsNullOrEmpty(data))
                    {
                        data = " ";
                    }
                    dataRow[j] = data;
                }

                dataTable.Rows.Add(dataRow);
            }
            return true;
        }

        public event RoutedEventHandler onSort;
        /// <summary>
        /// Forwards the sort button click as onSort with null event args. Any reordering is left to
        /// the subscriber, which can then push new data through Refresh.
        /// </summary>
        private void sortButton_Commanding(object sender, EventArgs e)
        {
            onSort?.Invoke(this, null);
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            dataGrid = this.Find("IDC_Grid", true) as DataGrid;
            dataGrid.GetImpl().HeadersVisibility = DataGridHeadersVisibility.Column;
            dataGrid.GetImpl().HorizontalScrollBarVisibility = ScrollBarVisibility.Visible;
            dataGrid.GetImpl().VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
            dataGrid.GetImpl().GridLinesVisibility = DataGridGridLinesVisibility.None;


            // Row header 30 wide and a default column width of 72.
            dataGrid.GetImpl().RowHeaderWidth = 30;
            dataGrid.GetImpl().ColumnWidth = 72;

            dataGrid.GetImpl().SelectionMode = DataGridSelectionMode.Extended;
            dataGrid.GetImpl().SelectionUnit = DataGridSelectionUnit.FullRow;

            dataGrid.GetImpl().CanUserAddRows = false;
            dataGrid.GetImpl().EnableColumnVirtualization = true;
            dataGrid.GetImpl().EnableRowVirtualization = true;

            dataGrid.GetImpl().CanUserResizeRows = false;
            dataGrid.GetImpl().CanUserResizeColumns = true;
            dataGrid.GetImpl().CanUserReorderColumns = false;
            // Sorting, reordering and adding rows are switched off, so the grid always shows the
            // records in the order the set supplies them.
            dataGrid.GetImpl().CanUserSortColumns = false;

            // The items are read by their ItemId position in the main set.
            Header = this.Set.GetItemArray((int)ItemId.Header);
            Records = this.Set.GetItemArray((int)ItemId.Records);
            DataTable dataTable = new DataTable();
            FillHeader(dataTable, this.Header);
            FillRecord(dataTable, this.Records);
            dataGrid.GetImpl().ItemsSource = dataTable.DefaultView;

            Button sortButton = this.Find("IDC_Sort", true) as Button;
            if (sortButton != null)
            {
                sortButton.Commanding += sortButton_Commanding;
            }
        }

        /// <summary>
        /// Replaces only the arrays present in the new set and keeps the others, then builds a
        /// fresh DataTable instead of editing the bound one, and rebinds it.
        /// </summary>
        public void Refresh(TalretecParameterSetModule.TalretecParameterSet set)
        {
            if (set.ItemExist((int)ItemId.Header))
            {
                Header = set.GetItemArray((int)ItemId.Header);
            }
            if (set.ItemExist((int)ItemId.Records))
            {
                Records = set.GetItemArray((int)ItemId.Records);
            }
            DataTable dataTable = new DataTable();
            FillHeader(dataTable, this.Header);
            FillRecord(dataTable, this.Records);
            dataGrid.GetImpl().ItemsSource = dataTable.DefaultView;
        }

        /// <summary>
        /// OK takes the cancel path, so closing with OK goes through OnCancel.
        /// </summary>
        protected override void OnOK()
        {
            this.OnCancel();
        }
    }
}
