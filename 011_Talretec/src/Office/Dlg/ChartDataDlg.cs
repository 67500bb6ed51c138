/*
 * Edits a chart's data as a grid backed by a DataTable. Column 0 holds the category labels and
 * every further column is one series, filled from the parameter set's label and value arrays when
 * the dialog opens. Cell edits, added series, removed series and added categories are each raised
 * as events at once. The events carry zero-based series and category indexes that leave out the
 * label column. The table is the single working copy: OnOK flattens it back into items 2, 3 and 4
 * row by row, so the set changes only on OK, while listeners have already seen every edit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DataGridCellEditEndingEventArgs = System.Windows.Controls.DataGridCellEditEndingEventArgs;
using TextBox = System.Windows.Controls.TextBox;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;

namespace Talretec.Office.Dlg
{
    /// <summary>Cell edits of the chart data: one entry per changed cell.</summary>
    public class ChangeSeriesValueEventArgs : EventArgs
    {
        /// <summary>
        /// The four lists are parallel, so entry i of each describes one cell; the grid handler
        /// only ever adds a single entry.
        /// </summary>
        public List<int> RowIndexesList { get; private set; }
        public List<int> ColIndexesList { get; private set; }
        public List<ChartDataDlg.CellType> TypesList { get; private set; }
        public List<string> ValueList { get; private set; }

        public ChangeSeriesValueEventArgs()
        {
            RowIndexesList = new List<int>();
            ColIndexesList = new List<int>();
            TypesList = new List<ChartDataDlg.CellType>();
            ValueList = new List<string>();
        }
    }

    /// <summary>A category (row) added at Index with its name.</summary>
    public class ChangeCategoryEventArgs : EventArgs
    {
        public int Index { get; set; }
        public bool IsAddCategory { get; set; }
        public string CategoryString { get; set; }
    }

    /// <summary>A series (column) removed at Index; the remaining column labels.</summary>
    public class DelSeriesEventArgs : EventArgs
    {
        public int Index { get; set; }
        public List<string> ListColLabels { get; set; }
    }

    /// <summary>A series (column) added at Index with its name; the column labels after it.</summary>
    public class AddSeriesEventArgs : EventArgs
    {
        public int Index { get; set; }
        public string SeriesName { get; set; }
        public List<string> ListColLabels { get; set; }
    }

    /// <summary>
    /// The chart's data sheet: categories as rows (item 2, labels), series as columns (item 3,
    /// labels) and the values row by row (item 4); items 0 and 1 (chart and panel type) pass
    /// through. Edits are written back into the set and reported to the program as they happen.
    /// </summary>
    public class ChartDataDlg : ParameterSetDlg
    {
        public enum CellType
        {
            Number = 0,
            Text = 1
        }

        private const int ItemRowLabels = 2;
        private const int ItemColLabels = 3;
        private const int ItemValues = 4;

        /// <summary>
        /// Column 0 is the category label column and columns 1..n are series, so a series index is
        /// the column index minus one.
        /// </summary>
        private readonly DataTable table = new DataTable();

        public event EventHandler<ChangeSeriesValueEventArgs> ChangeSeriesValue;
        public event EventHandler<ChangeCategoryEventArgs> ChangeCategory;
        public event EventHandler<DelSeriesEventArgs> DelSeries;
        public event EventHandler<AddSeriesEventArgs> AddSeries;

        public ChartDataDlg(Talretec.Controls.Engine engine)
            : base(engine, "common_chart_data_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            if (Set == null)
            {
                // With an empty set the arrays below read as empty, and the grid starts with just
                // the label column and no rows.
                Set = new TalretecParameterSet(0);
            }

            List<string> rows = ReadStrings(ItemRowLabels);
            List<string> cols = ReadStrings(ItemColLabels);
            List<string> values = ReadStrings(ItemValues);

            table.Columns.Add(string.Empty);
            foreach (string col in cols)
            {
                table.Columns.Add(col);
            }
            for (int r = 0; r < rows.Count; ++r)
            {
                DataRow row = table.NewRow();
                row[0] = rows[r];
                for (int c = 0; c < cols.Count; ++c)
                {
                    // Values are stored row-major: with 3 series, the cell of category 2 and
                    // series 1 is value 2*3+1 = 7; values missing from the array become empty
                    // cells.
                    int index = r * cols.Count + c;
                    row[c + 1] = index < values.Count ? values[index] : string.Empty;
                }
                table.Rows.Add(row);
            }

            DataGrid grid = Find("IDC_ChartDataGrid", true) as DataGrid;
            if (grid != null)
            {
                grid.GetImpl().ItemsSource = table.DefaultView;
                grid.GetImpl().CellEditEnding += Grid_CellEditEnding;
            }

            Hook("IDC_AddSeries", OnAddSeries);
            Hook("IDC_DelSeries", OnDelSeries);
            Hook("IDC_AddCategory", OnAddCategory);
        }

        private void Hook(string id, Action action)
        {
            Button button = Find(id, true) as Button;
            if (button != null)
            {
                button.Commanding += (sender, e) => action();
            }
        }

        private void Grid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            TextBox box = e.EditingElement as TextBox;
            // DisplayIndex 0 is the label column and gives -1 here, so edits to category names are
            // not reported.
            int col = e.Column.DisplayIndex - 1;
            int row = e.Row.GetIndex();
            if (box == null || col < 0 || row < 0)
            {
                return;
            }

            double number;
            ChangeSeriesValueEventArgs args = new ChangeSeriesValueEventArgs();
            args.RowIndexesList.Add(row);
            args.ColIndexesList.Add(col);
            // The type depends on whether the text parses as a double: "12.5" is Number, while
            // "abc" or empty text is Text.
            args.TypesList.Add(double.TryParse(box.Text, out number) ? CellType.Number : CellType.Text);
            args.ValueList.Add(box.Text);
            ChangeSeriesValue?.Invoke(this, args);
        }

        private void OnAddSeries()
        {
            // Columns.Count still counts the label column, so with two series (three columns) the
            // new one is named "Series 3".
            string name = "Series " + table.Columns.Count;
            table.Columns.Add(name);
            // After the add the count is four, so Index 4 - 2 = 2 is the new series' zero-based
            // index.
            AddSeries?.Invoke(this, new AddSeriesEventArgs { Index = table.Columns.Count - 2, SeriesName = name, ListColLabels = ColLabels() });
        }

        private void OnDelSeries()
        {
            // Two columns means the label column and one series, so the last remaining series is
            // never removed.
            if (table.Columns.Count <= 2)
            {
                return;
            }

            table.Columns.RemoveAt(table.Columns.Count - 1);
            // Index is taken after removal: four columns become three, so Index 2 is the series
            // just removed.
            DelSeries?.Invoke(this, new DelSeriesEventArgs { Index = table.Columns.Count - 1, ListColLabels = ColLabels() });
        }

        private void OnAddCategory()
        {
            // Categories are numbered from 1: with three rows the new one is "Category 4" at Index
            // 3, and its value cells stay unset until edited, which Convert.ToString writes back
            // as empty strings on OK.
            string name = "Category " + (table.Rows.Count + 1);
            DataRow row = table.NewRow();
            row[0] = name;
            table.Rows.Add(row);
            ChangeCategory?.Invoke(this, new ChangeCategoryEventArgs { Index = table.Rows.Count - 1, IsAddCategory = true, CategoryString = name });
        }

        protected override void OnOK()
        {
            List<string> rows = new List<string>();
            List<string> values = new List<string>();
            // Cells are written in the same row-major order that OnInitDialog reads, so reopening
            // the dialog rebuilds the same grid.
            foreach (DataRow row in table.Rows)
            {
                rows.Add(Convert.ToString(row[0]));
                for (int c = 1; c < table.Columns.Count; ++c)
                {
                    values.Add(Convert.ToString(row[c]));
                }
            }

            WriteStrings(ItemRowLabels, rows);
            WriteStrings(ItemColLabels, ColLabels());
            WriteStrings(ItemValues, values);
            base.OnOK();
        }

        /// <summary>
        /// Series names in column order, skipping the label column by position.
        /// </summary>
        private List<string> ColLabels()
        {
            List<string> labels = new List<string>();
            for (int c = 1; c < table.Columns.Count; ++c)
            {
                labels.Add(table.Columns[c].ColumnName);
            }
            return labels;
        }

        private List<string> ReadStrings(long id)
        {
            List<string> result = new List<string>();
            // A missing item gives an empty list rather than an error.
            TalretecParameterArray array = Set.ItemExist(id) ? Set.GetItemArray(id) : null;
            for (int i = 0; array != null && i < array.GetCount(); ++i)
            {
                result.Add(array.GetString(i));
            }
            return result;
        }

        private void WriteStrings(long id, List<string> strings)
        {
            // Each write replaces the whole item with a new array sized to the list.
            TalretecParameterArray array = new TalretecParameterArray(strings.Count);
            for (int i = 0; i < strings.Count; ++i)
            {
                array.SetString(i, strings[i]);
            }
            Set.SetItemArray(id, array);
        }
    }
}
