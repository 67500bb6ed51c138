/*
 * Lets the user map 30 fixed merge field names onto columns of the data source. Each row pairs a
 * localized field label with a combo listing the source's real column names, followed by a final
 * "not matched" entry. A row's choice is read from and written to the string at the same position
 * in the match-field array of the parameter set, and "not matched" is stored as an empty string.
 * On resize, each combo's minimum width is reset to its measured natural width.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;

namespace Hword.Dlg
{
    sealed class MatchFieldDlg : ParameterSetDlg
    {
        public enum ItemId
        {
            None = -1,
            ID_MatchFieldArray,
        }

        public enum SetId
        {
            Main,
        }

        public MatchFieldDlg(Engine engine) : base(engine, "hword_mailmerge_matchfield_dlg.xml")
        {
        }

        public event Func<TalretecParameterSetModule.TalretecParameterSet, TalretecParameterSetModule.TalretecParameterSet> ToEngineSet;
        public event Func<TalretecParameterSetModule.TalretecParameterSet, TalretecParameterSetModule.TalretecParameterSet> ToDlgSet;

        private bool disposed;
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                UnregisterEvent();
            }

            base.Dispose(disposing);
            this.disposed = true;
        }

        private void UnregisterEvent()
        {
            ToEngineSet.Dispose();
            ToDlgSet.Dispose();
        }

        /// <summary>
        /// One combo per row, in row order; OnSizeChanged walks this list.
        /// </summary>
        private List<Combo> matchFieldCombo;

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // Created before InitComponent, so the list is empty rather than null if the grid is
            // not found.
            this.matchFieldCombo = new List<Combo>();
            InitComponent();
        }

        private void InitComponent()
        {
            Grid matchFiledGrid = this.Find("IDC_GRID_MatchField", true) as Grid;
            if (matchFiledGrid != null)
            {
                // A single data source is shared as the item list of all 30 combos.
                DataSource dataSource = CreateFieldDataSource();

                // The row count is fixed, so the match-field array must hold at least 30 strings.
                // Label resources use a two-digit suffix: row 0 uses "_01" and row 29 uses "_30".
                int rowCount = 30;
                for (int i = 0; i < rowCount; ++i)
                {
                    matchFiledGrid.AddRow(-2);

                    Label fieldNameLabel = Label.Create(HwordApp.ControlEngine);
                    fieldNameLabel.Caption = HwordApp.StringManager.GetString(string.Format("IDS_Core_res_mailmerge_field_name_{0:D2}", i + 1));
                    fieldNameLabel.TextAlign = TextAlignment.Left;
                    fieldNameLabel.VertAlign = Talretec.Foundation.Interface.AttrType.VertAlign.Middle;
                    fieldNameLabel.Width = -1;
                    matchFiledGrid.Add(fieldNameLabel, i, 0);

                    Combo matchFieldCombo = Combo.Create(HwordApp.ControlEngine);
                    // The row index is stored as the combo's Id so that the change handler can
                    // find its array slot.
                    matchFieldCombo.Id = i.ToString();
                    matchFieldCombo.Width = -2;
                    matchFieldCombo.ContainerType = ContainerType.Popup;
                    matchFieldCombo.ItemsSource = dataSource;
                    matchFieldCombo.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Restore;
                    matchFieldCombo.Commanding += MatchFieldItem_Commanding;
                    matchFiledGrid.Add(matchFieldCombo, i, 1);

                    TalretecParameterSetModule.TalretecParameterArray fieldArray = this.Set.GetItemArray((int)ItemId.ID_MatchFieldArray);
                    int index = matchFieldCombo.FindString(fieldArray.GetString(i));
                    // A stored name that is empty or not in the list selects the last entry, "not
                    // matched". For example, "Email" with no such column gives FindString -1 and
                    // selects Count - 1.
                    matchFieldCombo.SelectedIndex = (index > -1) ? index : matchFieldCombo.Count - 1;

                    this.matchFieldCombo.Add(matchFieldCombo);
                }

                dataSource.Dispose();
            }
        }

        /// <summary>
        /// Measuring with infinite space gives the combo's natural width, which becomes its minimum
        /// so it does not shrink below its content.
        /// </summary>
        protected override void OnSizeChanged()
        {
            foreach (var comb in this.matchFieldCombo)
            {
                comb.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Restore;
                FrameworkElement frameworkElement = comb.GetNativeImpl();
                frameworkElement.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                double width = frameworkElement.DesiredSize.Width;
                comb.MinWidth = width;
            }
        }

        /// <summary>
        /// The "not matched" entry must stay last, because both InitComponent and the change
        /// handler identify it as Count - 1.
        /// </summary>
        private DataSource CreateFieldDataSource()
        {
            DataSource dataSource = new DataSource(HwordApp.ControlEngine);
            string[] fieldNames = HwordApp.Marker.GetAllMailMergeRealColumnNames();
            foreach (var fieldName in fieldNames)
            {
                Data data = new Data(fieldName);
                dataSource.Add(data);
            }

            dataSource.Add(new Data(HwordApp.StringManager.GetString("IDS_MAILMERGE_FIELD_NOT_MATCHED")));
            return dataSource;
        }

        /// <summary>
        /// Writes the row's choice back into the array and stores the array into the set again.
        /// </summary>
        private void MatchFieldItem_Commanding(object sender, EventArgs e)
        {
            Combo combo = sender as Combo;
            if (combo != null)
            {
                TalretecParameterSetModule.TalretecParameterArray fieldArray = Set.GetItemArray((int)ItemId.ID_MatchFieldArray);
                int index = int.Parse(combo.Id);
                if (combo.SelectedIndex == (combo.Count - 1))
                {
                    // "Not matched" is saved as an empty string, which InitComponent maps back to
                    // the last entry.
                    fieldArray.SetString(index, "");
                }
                else
                {
                    fieldArray.SetString(index, combo.Text);
                }
                Set.SetItemArray((int)ItemId.ID_MatchFieldArray, fieldArray);
            }
        }
    }
}
