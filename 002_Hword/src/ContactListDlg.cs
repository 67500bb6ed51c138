/*
 * Shows the contacts found by a mail-merge search as a read-only grid and reports which one the
 * user selected. On init it styles the underlying WPF DataGrid and reads the packed search result
 * string from the parameter set. It then builds a three-column DataTable from that string and
 * binds the grid to the table's default view. Each parsed row also appends its entry ID to a list
 * kept in step with the table rows, so a selected row index maps back to an ID through
 * GetSelectedEndtryID. GetSelectedContact returns the first column of the selected row.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;


using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;

namespace Hword
{
    namespace Dlg
    {
        public class ContactListDlg : ParameterSetDlg
        {
            public enum SetId
            {
                SheetList = 0
            }

            public enum ItemId
            {
                expandInfo = 0,        //搜索出来的字符串
                filePath = 1,          //excel 文件路径
            }

            /// <summary>
            /// Set in OnInitDialog. Both Get methods read the selection from it, so they rely on
            /// OnInitDialog having run.
            /// </summary>
            private DataGrid dataGrid;
            private DataTable dataTable;
            private System.Windows.Media.Brush dataRangeBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(0x1E, 0x09, 0x91, 0x5C));
            private System.Windows.Media.Brush noDataRangeBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(0x00, 0xFF, 0xFF, 0xFF));
            private System.Windows.Media.Brush dataGridBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(0xFF, 0xB4, 0xB4, 0xB4));

            /// <summary>
            /// Entry IDs in the same order as the rows of dataTable, so index i of this list
            /// belongs to row i.
            /// </summary>
            private List<string> entryId;
            private string expandInfo;

            /// <summary>
            /// Guards Dispose so the base cleanup runs only on the first call.
            /// </summary>
            bool disposed;

            public ContactListDlg(Engine engine)
                : base(engine, "hword_mailmerge_contactslist_dlg.xml")
            {
                entryId = new List<string>();
            }

            protected override void Dispose(bool disposing)
            {
                if (disposed)
                {
                    return;
                }

                base.Dispose(disposing);

                disposed = true;
            }

            /// <summary>
            /// Adds three read-only columns with localized captions. FillRecord writes name, match
            /// count and location into positions 0, 1 and 2, so this order must match it. Always
            /// returns true.
            /// </summary>
            private bool FillHeader(DataTable dataTable)
            {
                List<string> columns = new List<string>();
                columns.Add(Engine.StringManager.GetString("IDS_Name"));
                columns.Add(Engine.StringManager.GetString("IDS_Count"));
                columns.Add(Engine.StringManager.GetString("IDS_LabelLocation"));

                int colCount = columns.Count;
                for (int col = 0; col < colCount; col++)
                {
                    string column = columns[col];
                    DataColumn dataColumn = new DataColumn(column);
                    dataColumn.ReadOnly = true;
                    dataTable.Columns.Add(dataColumn);
                }

                return true;

            }

            private bool FillRecord(DataTable dataTable)
            {
                //fill the record
                int start = 0;
                int end = 0;
                // The prefix up to and including the first ";" is skipped. If the string has no
                // ";" at all, start becomes -1 and then 0 below, the next search also fails, and
                // the loop never runs.
                end = start = expandInfo.IndexOf(";", start); //在前面一定要加上";" "{"检索关键词"}" 例如:检索“一”：IDC_MAILMERGE_CONTACTS_LIST:{"一"};;

                end = start += 1;

                end = expandInfo.IndexOf(";", start);
                while (end != -1)
                {
                    DataRow dataRow = dataTable.NewRow();

                    // Each record lies between two semicolons. The loop ends when no closing ";"
                    // remains, so any text after the last ";" is ignored.
                    string record = expandInfo.Substring(start, end - start);

                    int LastIndex = -1;
                    int LastIndex_01 = -1;
                    int LastIndex_02 = -1;

                    LastIndex = record.LastIndexOf(":");

                    // A record missing any expected separator ends the whole parse. Rows added
                    // before it are kept.
                    if (LastIndex == -1)
                        break;

                    LastIndex_01 = record.LastIndexOf(":", LastIndex - 1);
                    if (LastIndex_01 == -1)
                        break;

                    //分割：联系人，路径，条目匹配个数，条目ID

                    LastIndex_02 = record.LastIndexOf("\\", LastIndex_01 - 1);
                    if (LastIndex_02 == -1)
                        break;

                    // Example: for the record "xy\Dir\Bob:3:E1", LastIndex is 12, LastIndex_01 is
                    // 10 and LastIndex_02 is 6. That gives entryArea "Bob", matchCount "3",
                    // entryPath "\Dir" (read from index 2) and entryID "E1".
                    string entryArea = record.Substring(LastIndex_02 + 1, LastIndex_01 - (LastIndex_02 + 1));

                    string matchCount = record.Substring(LastIndex_01 + 1, LastIndex - (LastIndex_01 + 1));

                    // The path skips the first two characters of the record and stops before the
                    // backslash that precedes the name.
                    string entryPath = record.Substring(2, LastIndex_02 - 2);

                    string entryID = record.Substring(LastIndex + 1, record.Length - (LastIndex + 1));

                    //解决 路径之间有转义符 '\\'

                    int strIndex = -1;
                    strIndex = entryPath.IndexOf(@"\");
                    if (strIndex != -1)
                    {
                        // Every backslash is shown as "|", so the example path "\Dir" becomes
                        // "|Dir".
                        entryPath = entryPath.Replace(@"\", "|");
                    }

                    dataRow[0] = entryArea;
                    dataRow[1] = matchCount;
                    dataRow[2] = entryPath;

                    // Added in the same iteration as the row, so the list and the table stay
                    // index-aligned.
                    entryId.Add(entryID);

                    dataTable.Rows.Add(dataRow);

                    // The next record starts just after the ";" that closed this one.
                    start = end += 1;
                    end = expandInfo.IndexOf(";", end);
                }

                return true;
            }

            protected override void OnInitDialog()
            {
                base.OnInitDialog();

                dataGrid = this.Find("IDC_Grid") as DataGrid;
                (dataGrid.GetImpl() as System.Windows.Controls.DataGrid).HeadersVisibility =
                    System.Windows.Controls.DataGridHeadersVisibility.Column;
                (dataGrid.GetImpl() as System.Windows.Controls.DataGrid).HorizontalScrollBarVisibility =
                    System.Windows.Controls.ScrollBarVisibility.Visible;
                (dataGrid.GetImpl() as System.Windows.Controls.DataGrid).VerticalScrollBarVisibility =
                    System.Windows.Controls.ScrollBarVisibility.Visible;
                (dataGrid.GetImpl() as System.Windows.Controls.DataGrid).GridLinesVisibility =
                    System.Windows.Controls.DataGridGridLinesVisibility.None;
                (dataGrid.GetImpl() as System.Windows.Controls.DataGrid).SelectionMode =
                    System.Windows.Controls.DataGridSelectionMode.Extended;
                (dataGrid.GetImpl() as System.Windows.Controls.DataGrid).SelectionUnit =
                    System.Windows.Controls.DataGridSelectionUnit.FullRow;
                (dataGrid.GetImpl() as System.Windows.Controls.DataGrid).CanUserAddRows = false;
                (dataGrid.GetImpl() as System.Windows.Controls.DataGrid).EnableColumnVirtualization = true;
                (dataGrid.GetImpl() as System.Windows.Controls.DataGrid).EnableRowVirtualization = true;
                (dataGrid.GetImpl() as System.Windows.Controls.DataGrid).CanUserResizeRows = false;
                (dataGrid.GetImpl() as System.Windows.Controls.DataGrid).CanUserResizeColumns = true;
                (dataGrid.GetImpl() as System.Windows.Controls.DataGrid).CanUserReorderColumns = false;
                (dataGrid.GetImpl() as System.Windows.Controls.DataGrid).CanUserSortColumns = false;

                (dataGrid.GetImpl() as System.Windows.Controls.DataGrid).MinColumnWidth = 72; //网格最小宽度

                //get value from the paramemter set
                if (Set.ItemExist((uint)ItemId.expandInfo)) //expand infomation
                {
                    // When the item is absent, expandInfo keeps its null default.
                    expandInfo = Set.GetString((uint)ItemId.expandInfo);
                }

                dataTable = new DataTable();
                FillHeader(dataTable);
                FillRecord(dataTable);


                (dataGrid.GetImpl() as System.Windows.Controls.DataGrid).SelectedIndex = 0;

                (dataGrid.GetImpl() as System.Windows.Controls.DataGrid).ItemsSource = dataTable.DefaultView;
            }

            /// <summary>
            /// 得到选择的联系人信息 
            /// </summary>
            virtual public string GetSelectedContact()
            {
                string contact = "";

                // An index below zero means no selection and yields an empty string. Otherwise the
                // first (name) column of that row is returned.
                int index = (dataGrid.GetImpl() as System.Windows.Controls.DataGrid).SelectedIndex;

                if (index < 0)
                {
                    return contact;
                }
                DataRow dataRow = dataTable.Rows[index] as DataRow;
                if (dataRow != null)
                {
                    contact = dataRow[0].ToString();
                }
                return contact;
            }

            /// <summary>
            /// 得到选择的联系人信息的条目ID
            /// </summary>
            virtual public string GetSelectedEndtryID()
            {
                // The index is checked against the list bounds, so any index outside the parsed
                // entries yields an empty string.
                int index = (dataGrid.GetImpl() as System.Windows.Controls.DataGrid).SelectedIndex;
                string entryID = "";
                if (0 <= index && index < entryId.Count)
                {
                    entryID = entryId[index];
                }
                return entryID;
            }
        }
    }
}
