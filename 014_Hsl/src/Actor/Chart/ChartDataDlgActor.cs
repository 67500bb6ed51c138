/*
 * Bridges a chart-data dialog to the current frame. Four event handlers turn dialog edits into
 * parameter sets with id 12354 and run a distinct frame action for each: 45836 for cell values,
 * 45831 for categories, 45833 for deleting a series and 45832 for adding one. Each handler returns
 * silently when there is no current frame, and disposes its sets and arrays after the action. The
 * converter maps the dialog's fields to engine keys, and OnUpdateEngineSet clears the SetId
 * entries from the engine set.
 */
using Talretec.Controls;
using Talretec.Office.Dlg;
using HslAppModule;
using TalretecOfficeModule;
using TalretecParameterSetModule;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Hsl.Actor.Chart
{
    class ChartDataDlgActor : HslDlgActor
    {
        private const int BubblePanelType = 2;
        private const int ScatterPanelType = 8;

        /// <summary>
        /// Packs every changed cell into four parallel arrays of equal length. Position i in each
        /// array describes the same cell: its row, its column, its type as an int, and its new
        /// text.
        /// </summary>
        private void ChartDataDlgActor_ChangeSeriesValue(object sender, ChangeSeriesValueEventArgs args)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (null == frame)
            {
                return;
            }

            TalretecParameterSet para1 = new TalretecParameterSet(12354);
            TalretecParameterArray para1Row = new TalretecParameterArray(28678);
            TalretecParameterArray para1Col = new TalretecParameterArray(28677);
            TalretecParameterArray para1Index = new TalretecParameterArray(28680);
            TalretecParameterArray para1Text = new TalretecParameterArray(28676);

            // All four arrays take ValueList.Count as their length. RowIndexesList, ColIndexesList
            // and TypesList must each hold at least that many entries, or the loop throws
            // ArgumentOutOfRangeException.
            para1Row.SetCount(args.ValueList.Count);
            para1Col.SetCount(args.ValueList.Count);
            para1Index.SetCount(args.ValueList.Count);
            para1Text.SetCount(args.ValueList.Count);
            // For example, two edited cells fill positions 0 and 1 of every array. Row i, column
            // i, type i and text i then form one cell edit.
            for (int i = 0; i < args.ValueList.Count; i++)
            {
                para1Row.SetInt(i, 5, args.RowIndexesList[i]);
                para1Col.SetInt(i, 5, args.ColIndexesList[i]);
                para1Index.SetInt(i, 5, (int)args.TypesList[i]);
                para1Text.SetString(i, args.ValueList[i]);
            }

            para1.SetItemArray(28678, para1Row);
            para1.SetItemArray(28677, para1Col);
            para1.SetItemArray(28680, para1Index);
            para1.SetItemArray(28676, para1Text);

            // The action's result is ignored, because the handler returns nothing.
            frame.ExecuteSetAction(45836, para1);
            para1Row.Dispose();
            para1Col.Dispose();
            para1Index.Dispose();
            para1Text.Dispose();
            para1.Dispose();
        }

        /// <summary>
        /// Sends one category change. The index goes under 28678, and IsAddCategory goes under
        /// 28680 as 1 for adding and 0 otherwise.
        /// </summary>
        private void ChartDataDlgActor_ChangeCategory(object sender, ChangeCategoryEventArgs args)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (null == frame)
            {
                return;
            }

            TalretecParameterSet para = new TalretecParameterSet(12354);
            para.SetInt(28678, 4, args.Index);
            para.SetInt(28680, 4, Convert.ToInt32(args.IsAddCategory));

            // The category text is written only when adding, so a removal carries just the index
            // and the flag.
            if (args.IsAddCategory)
            {
                para.SetString(28679, args.CategoryString);
            }

            frame.ExecuteSetAction(45831, para);
            para.Dispose();
        }

        /// <summary>
        /// Sends the index of the removed series under 28677, together with the column labels the
        /// dialog lists, under key 28675.
        /// </summary>
        private void ChartDataDlgActor_DelSeries(object sender, DelSeriesEventArgs args)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (null == frame)
            {
                return;
            }

            TalretecParameterSet para = new TalretecParameterSet(12354);
            para.SetInt(28677, 4, args.Index);

            // The labels are copied in list order, so position i in the array holds
            // ListColLabels[i].
            TalretecParameterArray colLabels = new TalretecParameterArray(args.ListColLabels.Count);
            for (int i = 0; i < args.ListColLabels.Count; i++)
            {
                colLabels.SetString(i, args.ListColLabels[i]);
            }
            para.SetItemArray(28675, colLabels);

            frame.ExecuteSetAction(45833, para);
            colLabels.Dispose();
            para.Dispose();
        }

        /// <summary>
        /// Sends the index and name of the new series, along with the dialog's column labels under
        /// key 28675, to action 45832.
        /// </summary>
        private void ChartDataDlgActor_AddSeries(object sender, AddSeriesEventArgs args)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (null == frame)
            {
                return;
            }

            TalretecParameterSet para = new TalretecParameterSet(12354);
            para.SetInt(28677, 4, args.Index);
            para.SetString(28679, args.SeriesName);

            TalretecParameterArray colLabels = new TalretecParameterArray(args.ListColLabels.Count);
            for (int i = 0; i < args.ListColLabels.Count; i++)
            {
                colLabels.SetString(i, args.ListColLabels[i]);
            }
            para.SetItemArray(28675, colLabels);

            frame.ExecuteSetAction(45832, para);
            colLabels.Dispose();
            para.Dispose();
        }

        /// <summary>
        /// Maps five dialog fields, numbered 0 to 4, to engine keys 28672 through 28676 in the same
        /// order, and converts them in both directions. Fields 0 and 1 are declared with 4, and
        /// fields 2 to 4 with 32769.
        /// </summary>
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            ParameterSetConverter converter = new ParameterSetConverter(0, SetId);
            converter.Add(0, 4, 28672, 4, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Both);
            converter.Add(1, 4, 28673, 4, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Both);
            converter.Add(2, 32769, 28674, 32769, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Both);
            converter.Add(3, 32769, 28675, 32769, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Both);
            converter.Add(4, 32769, 28676, 32769, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Both);
            return converter;
        }

        /// <summary>
        /// Removes every entry stored under SetId from the engine set.
        /// </summary>
        protected override void OnUpdateEngineSet(TalretecParameterSet engineSet)
        {
            engineSet.RemoveAll(SetId);
        }
    }
}
