/*
 * Lists the sheets of a mail merge data file in a grid so that one can be picked. The set supplies
 * the sheet names as one semicolon-separated string and the file's path. Each name becomes a row
 * showing the file's modification and creation times and the type "TABLE". Each name is also kept
 * in sheetName in the same order. GetSelectedSheetName maps the grid's selected row back to its
 * name through that list. This works because the grid cannot be sorted or reordered.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Media;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using System.Data;
using System.Collections.Generic;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using DataGrid = Talretec.Controls.Widgets.DataGrid;


namespace Hword.Dlg
{
    public class MailmergeSheetListDlg : ParameterSetDlg
    {
        public enum SetId
        {
            SheetList = 0,
        }

        public enum ItemId
        {
            expandInfo = 0,
            filePath,
        }

        // 成员变量
        DataGrid dataGrid;
        private string expandInfo;
        private string filePath;
        /// <summary>
        /// Parallel to the grid rows: entry i is the name shown in row i, without the trailing
        /// space the grid cell gets.
        /// </summary>
        private List<string> sheetName;

        public MailmergeSheetListDlg(Engine engine)
            : base(engine, "hword_mailmerge_sheetlist_dlg.xml")
        {
            sheetName = new List<string>();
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
        /// Five localized headers in a fixed order; FillRecord fills cells 0 to 4 by position, so
        /// the two orders must match.
        /// </summary>
        private bool FillHeader(DataTable dataTable)
        {
            List<string> headeName = new List<string>();
            headeName.Add(Engine.StringManager.GetString("IDS_Name"));
            headeName.Add(Engine.StringManager.GetString("IDS_Explanation"));
            headeName.Add(Engine.StringManager.GetString("IDS_ModifiedDate"));
            headeName.Add(Engine.StringManager.GetString("IDS_CreateDate"));
            headeName.Add(Engine.StringManager.GetString("IDS_ShapeWSType"));

            int count = headeName.Count;
            for (int i = 0; i < count; ++i)
            {
                string tempHeaderName = headeName[i];
                DataColumn dataColumn = new DataColumn(tempHeaderName);
                dataColumn.ReadOnly = true;
                dataTable.Columns.Add(dataColumn);
            }
            return true;
        }

        private bool FillRecord(DataTable dataTable)
        {
            // Times come from the whole file, so every sheet row shows the same dates. filePath
            // must be set, because the FileInfo constructor throws on null.
            FileInfo fileInfo = new FileInfo(filePath);
            DateTime crea = fileInfo.CreationTime;
            DateTime write = fileInfo.LastWriteTime;
            string creat = crea.ToString();
            string writ = write.ToString();

            int count = 0;
            int stringStart = 0;
            int stringEnd = 0;
            // Only names followed by ";" produce rows: "A;B;" and "A;B;C" both give rows A and B.
            // An empty segment, as in "A;;", gives a row with an empty name.
            stringEnd = expandInfo.IndexOf(";", stringEnd);
            while (stringEnd != -1)
            {
                DataRow dataRow = dataTable.NewRow();

                string sheetFirstName = expandInfo.Substring(stringStart, stringEnd - stringStart);
                sheetName.Add(sheetFirstName);

                dataRow[0] = sheetFirstName + " "; //{"表名",}
                dataRow[1] = " ";                //{"说明", }
                dataRow[2] = writ;               //{"修改日期", }
                dataRow[3] = creat;              //{"创建日期" }
                dataRow[4] = "TABLE";

                dataTable.Rows.Add(dataRow);

                // Moves the next name's start past the separator and searches on from there.
                stringStart = stringEnd + 1;
                stringEnd = expandInfo.IndexOf(";", stringEnd + 1);
            }
            return true;
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            dataGrid = this.Find("IDC_Grid", true) as DataGrid;
            dataGrid.GetImpl().HeadersVisibility = DataGridHeadersVisibility.Column;
            dataGrid.GetImpl().HorizontalScrollBarVisibility = ScrollBarVisibility.Visible;
            dataGrid.GetImpl().VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
            dataGrid.GetImpl().GridLinesVisibility = DataGridGridLinesVisibility.None;

            dataGrid.GetImpl().SelectionMode = DataGridSelectionMode.Extended;
            dataGrid.GetImpl().SelectionUnit = DataGridSelectionUnit.FullRow;

            dataGrid.GetImpl().CanUserAddRows = false;
            dataGrid.GetImpl().EnableColumnVirtualization = true;
            dataGrid.GetImpl().EnableRowVirtualization = true;

            dataGrid.GetImpl().CanUserResizeRows = false;
            dataGrid.GetImpl().CanUserResizeColumns = true;
            dataGrid.GetImpl().CanUserReorderColumns = false;
            dataGrid.GetImpl().CanUserSortColumns = false;
            dataGrid.GetImpl().MinColumnWidth = 72;

            // An absent item leaves the field null, and FillRecord then fails, so the caller must
            // supply both items.
            if (this.Set.ItemExist((int)ItemId.expandInfo))
            {
                this.expandInfo = this.Set.GetString((int)ItemId.expandInfo);
            }
            if (this.Set.ItemExist((int)ItemId.filePath))
            {
                this.filePath = this.Set.GetString((int)ItemId.filePath);
            }

            DataTable dataTable = new DataTable();
            FillHeader(dataTable);
            FillRecord(dataTable);
            dataGrid.GetImpl().SelectedIndex = 0;
            dataGrid.GetImpl().ItemsSource = dataTable.DefaultView;
        }

        /// <summary>
        /// Relies on row i matching sheetName[i]. A row must be selected, because with no selection
        /// the index is -1 and the list indexer throws.
        /// </summary>
        public virtual string GetSelectedSheetName()
        {
            int selectIndex = dataGrid.GetImpl().SelectedIndex;
            return sheetName[selectIndex];
        }
    }
}
