/*
 * Chart commands from list, combo, checkbox and dialog controls become engine actions on the
 * active frame. The list actors map a control id to a group index, and their OnGetParameterSet
 * overrides pack that group with the chosen item index into an insert-chart-type parameter set for
 * the base actor to run. ChartDataDlgActor pairs its dialog fields with engine items, and its
 * handlers turn series and category edits into cell, label, add-column and delete-column actions.
 * The legend actors wrap their value in a nested location subset. Handlers that build and run a
 * set themselves dispose it, with its arrays or subsets, once ExecuteSetAction returns.
 */
using System;
using System.Linq;

using Talretec.Controls;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using HwordAppModule;
using Talretec.Controls.Views;
using Talretec.Office.Dlg;

namespace Hword.Actor.Chart
{
    // 차트-차트종류
    class InsertChartListActor : HwordSelectEditableActor
    {
        /// <summary>
        /// Runs the base selection handling first, and opens the "ChartDataDlg" actor by name only
        /// when that succeeds, so a chart type chosen here is followed by the data editing dialog.
        /// The method returns true whether or not the base run succeeded.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (base.OnRun(args))
            {
                HwordApp.ActorManager.Run("ChartDataDlg");
            }
            return true;
        }

        protected override int OnGetGroupIndex(string id)
        {
            if ("IDC_HorizBarChart" == id)
            {
                return 0;
            }
            else if ("IDC_VertBarChart" == id)
            {
                return 1;
            }
            else if ("IDC_LineChart" == id)
            {
                return 2;
            }
            else if ("IDC_PieChart" == id)
            {
                return 3;
            }
            else if ("IDC_ScatterChart" == id)
            {
                return 4;
            }
            else if ("IDC_EtcChart" == id)
            {
                return 5;
            }
            return -1;
        }

        /// <summary>
        /// Builds a new HWP_SET_INSERT_CHART_TYPE set holding both indices as unsigned ints, owned
        /// by the caller. An item index of -1 means nothing is selected and gives null. Example:
        /// the third entry of the pie group arrives as group 3, item 2, and the set carries
        /// ICT_GROUP_INDEX 3 and ICT_ITEM_INDEX 2.
        /// </summary>
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            if (itemIndex == -1)
            {
                return null;
            }

            TalretecParameterSet set = new TalretecParameterSet((int)WdcSetIDNameSpace.HWP_SET_INSERT_CHART_TYPE);

            set.SetUInt((int)WdcParameterSetItem.ICT_GROUP_INDEX, (int)TalretecParamType.HPT_UINT, groupIndex);
            set.SetUInt((int)WdcParameterSetItem.ICT_ITEM_INDEX, (int)TalretecParamType.HPT_UINT, itemIndex);

            return set;
        }
    }

    // 차트-차트 몇가지
    class ChangeChartListActor : HwordSelectEditableActor
    {
        /// <summary>
        /// Same id-to-group table as InsertChartListActor, written as a switch; both fill
        /// ICT_GROUP_INDEX of the same set type, so the two tables must list the same ids with the
        /// same numbers or insert and change would address different groups.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            switch (id)
            {
                case "IDC_HorizBarChart":
                    return 0;
                case "IDC_VertBarChart":
                    return 1;
                case "IDC_LineChart":
                    return 2;
                case "IDC_PieChart":
                    return 3;
                case "IDC_ScatterChart":
                    return 4;
                case "IDC_EtcChart":
                    return 5;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Reuses the insert-chart-type set id and items, so changing an existing chart sends the
        /// same group and item pair as inserting one; -1 again yields null.
        /// </summary>
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            if (itemIndex == -1)
            {
                return null;
            }

            TalretecParameterSet set = new TalretecParameterSet((int)WdcSetIDNameSpace.HWP_SET_INSERT_CHART_TYPE);

            set.SetUInt((int)WdcParameterSetItem.ICT_GROUP_INDEX, (int)TalretecParamType.HPT_UINT, groupIndex);
            set.SetUInt((int)WdcParameterSetItem.ICT_ITEM_INDEX, (int)TalretecParamType.HPT_UINT, itemIndex);

            return set;
        }
    }

    // 차트-차트 몇가지
    class ChartSelectedComboActor : HwordSelectEditableActor
    {
        public ChartSelectedComboActor()
        {
            ParameterType = ParameterType.Null;
        }

        /// <summary>
        /// Handles a combo whose items carry their engine item index in Tag. Null args, no active
        /// frame, a sender that is not ITalretecSelectEditable, no selection or a null item each
        /// return false before any set exists. The cast to int requires Tag to hold a boxed int.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }

            ITalretecSelectEditable select = args.Sender as ITalretecSelectEditable;
            if (select == null)
            {
                return false;
            }

            if (select.SelectedIndex == -1)
            {
                return false;
            }

            ITalretecData data = select.GetItemAt(select.SelectedIndex);
            if (data == null)
            {
                return false;
            }

            // The group is fixed at 0 and the item comes from Tag, not from SelectedIndex, so list
            // order may differ from engine numbering: an entry shown third whose Tag is 7 sends
            // item 7.
            int groupIndex = 0;
            int itemIndex = (int)data.Tag;

            TalretecParameterSet set = OnGetParameterSet(groupIndex, itemIndex);

            // Runs the actor's own ActionId and returns the engine's result; the set is disposed
            // as soon as the call returns.
            bool result = frame.ExecuteSetAction(ActionId, set);
            set.Dispose();
            set = null;

            return result;
        }
    }

    // 차트-차트 배치
    class ChartLayoutListActor : HwordSelectEditableActor
    {
        /// <summary>
        /// Without an OnGetGroupIndex override the group index is whatever the base actor derives;
        /// the set has the same insert-chart-type shape as the other chart lists, and -1 yields
        /// null.
        /// </summary>
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            if (itemIndex == -1)
            {
                return null;
            }

            TalretecParameterSet set = new TalretecParameterSet((int)WdcSetIDNameSpace.HWP_SET_INSERT_CHART_TYPE);

            set.SetUInt((int)WdcParameterSetItem.ICT_GROUP_INDEX, (int)TalretecParamType.HPT_UINT, groupIndex);
            set.SetUInt((int)WdcParameterSetItem.ICT_ITEM_INDEX, (int)TalretecParamType.HPT_UINT, itemIndex);

            return set;
        }
    }

    // 차트-계열 색상
    class ChartSeriesColorListActor : HwordSelectEditableActor
    {
        public ChartSeriesColorListActor()
        {
        }

        /// <summary>
        /// "IDC_MixColor" selects group 0 and "IDC_SingleColor" group 1. Unlike the chart type
        /// tables, an unknown id falls back to 0 instead of -1, so it is treated as the mixed-color
        /// group.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {

            if (id == "IDC_MixColor")
            {
                return 0;
            }
            else if (id == "IDC_SingleColor")
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Sends the color mode with the chosen palette entry, for example single color entry 4 as
        /// group 1, item 4; -1 yields null.
        /// </summary>
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            if (itemIndex == -1)
            {
                return null;
            }

            TalretecParameterSet set = new TalretecParameterSet((int)WdcSetIDNameSpace.HWP_SET_INSERT_CHART_TYPE);

            set.SetUInt((int)WdcParameterSetItem.ICT_GROUP_INDEX, (int)TalretecParamType.HPT_UINT, groupIndex);
            set.SetUInt((int)WdcParameterSetItem.ICT_ITEM_INDEX, (int)TalretecParamType.HPT_UINT, itemIndex);

            return set;
        }
    }

    // 차트-차트 스타일
    class ChartStyleListActor : HwordSelectEditableActor
    {
    }

    // 데이터편집 대화상자 열기
    class ChartDataDlgActor : HwordDlgActor
    {
        private const int BubblePanelType = 2;
        private const int ScatterPanelType = 8;

        protected override void OnUpdateEngineSet(TalretecParameterSet engineSet)
        {
        }

        /// <summary>
        /// Sends a batch of cell edits. Entry i of RowIndexesList, ColIndexesList, TypesList and
        /// ValueList together describe one cell, and ValueList.Count sizes all four arrays, so the
        /// other lists must be at least that long. Example: edits (row 1, column 2, "10") and (row
        /// 3, column 1, "x") give four arrays of length 2 with the first edit at index 0. Nothing
        /// is built without an active frame.
        /// </summary>
        void ChartDataDlgActor_ChangeSeriesValue(object sender, ChangeSeriesValueEventArgs args)
        {
            HwordFrame hwordFrame = HwordFrameManager.Instance.ActiveFrame;
            if (hwordFrame == null)
            {
                return;
            }

            //sender -> ChartDataDlg
            //args -> RowIndexList, ColIndexList, ValueList, chartType, Set에 담아서 작업

            TalretecParameterSet set = new TalretecParameterSet((int)WdcSetIDNameSpace.HWP_SET_CHANGE_CELL_DATA_IN_CHART_TABLE);
            TalretecParameterArray rowIndexesPara = new TalretecParameterArray((int)ParameterChangeCellDataInTable.DATA_ROW_INDEXES);
            TalretecParameterArray colIndexesPara = new TalretecParameterArray((int)ParameterChangeCellDataInTable.DATA_COL_INDEXES);
            TalretecParameterArray valuePara = new TalretecParameterArray((int)ParameterChangeCellDataInTable.DATA_VALUES);
            TalretecParameterArray typesPara = new TalretecParameterArray((int)ParameterChangeCellDataInTable.DATA_TYPES);

            rowIndexesPara.SetCount(args.ValueList.Count);
            colIndexesPara.SetCount(args.ValueList.Count);
            typesPara.SetCount(args.ValueList.Count);
            valuePara.SetCount(args.ValueList.Count);

            // Indices and the type enum go in as HPT_INT values, while cell values stay strings.
            for (int i = 0; i < args.ValueList.Count; ++i)
            {
                rowIndexesPara.SetInt(i, (int)TalretecParamType.HPT_INT, args.RowIndexesList[i]);
                colIndexesPara.SetInt(i, (int)TalretecParamType.HPT_INT, args.ColIndexesList[i]);
                typesPara.SetInt(i, (int)TalretecParamType.HPT_INT, (int)args.TypesList[i]);
                valuePara.SetString(i, args.ValueList[i]);
            }

            set.SetItemArray((int)ParameterChangeCellDataInTable.DATA_ROW_INDEXES, rowIndexesPara);
            set.SetItemArray((int)ParameterChangeCellDataInTable.DATA_COL_INDEXES, colIndexesPara);
            set.SetItemArray((int)ParameterChangeCellDataInTable.DATA_TYPES, typesPara);
            set.SetItemArray((int)ParameterChangeCellDataInTable.DATA_VALUES, valuePara);

            hwordFrame.ExecuteSetAction(Convert.ToInt32(ActionIDNameSpace.HWPCMD_DoActionChangeCellDataInChartTable), set);

            rowIndexesPara.Dispose();
            rowIndexesPara = null;
            colIndexesPara.Dispose();
            colIndexesPara = null;
            valuePara.Dispose();
            valuePara = null;
            typesPara.Dispose();
            typesPara = null;
            set.Dispose();
            set = null;
        }

        /// <summary>
        /// args.Index is sent as KIND_CHANGE_ITEM and IsAddCategory as a 0 or 1 flag in
        /// IS_CELL_TYPE_STRING_ITEM, both HPT_I4, under the chart-table cell-data set id but run as
        /// HWPCMD_DoActionChangeRowOrColLabel.
        /// </summary>
        void ChartDataDlgActor_ChangeCategory(object sender, ChangeCategoryEventArgs args)
        {
            HwordFrame hwordFrame = HwordFrameManager.Instance.ActiveFrame;
            if (hwordFrame == null)
            {
                return;
            }

            TalretecParameterSet set = new TalretecParameterSet((int)WdcSetIDNameSpace.HWP_SET_CHANGE_CELL_DATA_IN_CHART_TABLE);

            set.SetInt((int)ParameterChangeRowOrColLabel.KIND_CHANGE_ITEM, (int)TalretecParamType.HPT_I4, args.Index);
            set.SetInt((int)ParameterChangeRowOrColLabel.IS_CELL_TYPE_STRING_ITEM, (int)TalretecParamType.HPT_I4, Convert.ToInt32(args.IsAddCategory));
            // The label text is attached only when a category is added; otherwise the set carries
            // just the kind and a flag of 0.
            if (args.IsAddCategory)
            {
                set.SetString((int)ParameterChangeRowOrColLabel.LABEL_STRING_ITEM, args.CategoryString);
            }

            hwordFrame.ExecuteSetAction(Convert.ToInt32(ActionIDNameSpace.HWPCMD_DoActionChangeRowOrColLabel), set);

            set.Dispose();
            set = null;
        }

        /// <summary>
        /// args.Index goes into KIND_ADD_DEL_TYPE and ListColLabels is copied in order into
        /// COL_LABEL_ARRAY_ITEM, so three labels fill indices 0, 1 and 2; the action is
        /// HWPCMD_DoActionDelCol.
        /// </summary>
        void ChartDataDlgActor_DelSeries(object sender, DelSeriesEventArgs args)
        {
            HwordFrame hwordFrame = HwordFrameManager.Instance.ActiveFrame;
            if (hwordFrame == null)
            {
                return;
            }

            TalretecParameterSet set = new TalretecParameterSet((int)WdcSetIDNameSpace.HWP_SET_CHANGE_CELL_DATA_IN_CHART_TABLE);

            set.SetInt((int)ParameterAddOrDelRow.KIND_ADD_DEL_TYPE, (int)TalretecParamType.HPT_I4, args.Index);

            TalretecParameterArray arrayLabelList = new TalretecParameterArray(args.ListColLabels.Count);

            for (int i = 0; i < args.ListColLabels.Count; ++i)
            {
                arrayLabelList.SetString(i, args.ListColLabels[i]);
            }

            set.SetItemArray((int)ParameterAddOrDelRow.COL_LABEL_ARRAY_ITEM, arrayLabelList);

            hwordFrame.ExecuteSetAction(Convert.ToInt32(ActionIDNameSpace.HWPCMD_DoActionDelCol), set);

            arrayLabelList.Dispose();
            arrayLabelList = null;
            set.Dispose();
            set = null;
        }

        /// <summary>
        /// Builds the same set as DelSeries plus the new series name in LABEL_STRING_ITEM, run as
        /// HWPCMD_DoActionAddCol; an empty ListColLabels gives an empty label array.
        /// </summary>
        void ChartDataDlgActor_AddSeries(object sender, AddSeriesEventArgs args)
        {
            HwordFrame hwordFrame = HwordFrameManager.Instance.ActiveFrame;
            if (hwordFrame == null)
            {
                return;
            }

            TalretecParameterSet set = new TalretecParameterSet((int)WdcSetIDNameSpace.HWP_SET_CHANGE_CELL_DATA_IN_CHART_TABLE);

            set.SetInt((int)ParameterAddOrDelRow.KIND_ADD_DEL_TYPE, (int)TalretecParamType.HPT_I4, args.Index);

            set.SetString((int)ParameterAddOrDelRow.LABEL_STRING_ITEM, args.SeriesName);

            TalretecParameterArray arrayLabelList = new TalretecParameterArray(args.ListColLabels.Count);

            for (int i = 0; i < args.ListColLabels.Count; ++i)
            {
                arrayLabelList.SetString(i, args.ListColLabels[i]);
            }

            set.SetItemArray((int)ParameterAddOrDelRow.COL_LABEL_ARRAY_ITEM, arrayLabelList);

            hwordFrame.ExecuteSetAction(Convert.ToInt32(ActionIDNameSpace.HWPCMD_DoActionAddCol), set);

            arrayLabelList.Dispose();
            arrayLabelList = null;
            set.Dispose();
            set = null;
        }

        /// <summary>
        /// Pairs five dialog items with engine items: WdcSetContantsEdit1 and 2 carry the row and
        /// column add types as HPT_I4, and Edit3, 4 and 5 carry the row array, column array and
        /// value type array as HPT_ARRAY. Each pair keeps one type on both sides and uses the false
        /// flag and ConvSync.
        /// </summary>
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            ParameterSetConverter converter = new ParameterSetConverter(Convert.ToInt32(ConvertOption.ConvertOptionIdle), SetId);

            converter.Add(Convert.ToInt32(ConvertOption.WdcSetContantsEdit1), (int)TalretecParamType.HPT_I4,
                (int)WdcParameterSetItem.ICT_ROW_ADD_TYPE, (int)TalretecParamType.HPT_I4, false, ParameterSetConverter.ConvertDir.ConvSync);
            converter.Add(Convert.ToInt32(ConvertOption.WdcSetContantsEdit2), (int)TalretecParamType.HPT_I4,
                (int)WdcParameterSetItem.ICT_COL_ADD_TYPE, (int)TalretecParamType.HPT_I4, false, ParameterSetConverter.ConvertDir.ConvSync);

            converter.Add(Convert.ToInt32(ConvertOption.WdcSetContantsEdit3), (int)TalretecParamType.HPT_ARRAY,
                (int)WdcParameterSetItem.ICT_ROW_ARRAY, (int)TalretecParamType.HPT_ARRAY, false, ParameterSetConverter.ConvertDir.ConvSync);
            converter.Add(Convert.ToInt32(ConvertOption.WdcSetContantsEdit4), (int)TalretecParamType.HPT_ARRAY,
                (int)WdcParameterSetItem.ICT_COL_ARRAY, (int)TalretecParamType.HPT_ARRAY, false, ParameterSetConverter.ConvertDir.ConvSync);

            converter.Add(Convert.ToInt32(ConvertOption.WdcSetContantsEdit5),  (int)TalretecParamType.HPT_ARRAY,
                (int)WdcParameterSetItem.ICT_VALUE_TYPE_ARRAY, (int)TalretecParamType.HPT_ARRAY, false, ParameterSetConverter.ConvertDir.ConvSync);
           
            return converter;
        }
    }

    class ChartShapeStyleListActor : HwordSelectEditableActor
    {
        /// <summary>
        /// Picks a shape style through the frame widget helper with HWPCMD_DoActionTOShapeStyle
        /// instead of a parameter set. The group comes from the inherited OnGetGroupIndex; a group
        /// or item index of -1 returns false before the helper runs, and after the helper call the
        /// method returns true.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame hwordFrame = HwordFrameManager.Instance.ActiveFrame;
            if (hwordFrame == null)
            {
                return false;
            }

            ITalretecSelectEditable select = args.Sender as ITalretecSelectEditable;

            if (select == null)
            {
                return false;
            }

            int groupIndex = OnGetGroupIndex(select.Id);
            if (groupIndex == -1)
            {
                return false;
            }
            int itemIndex = select.SelectedIndex;
            if (itemIndex == -1)
            {
                return false;
            }

            bool result = HwordAppModule.HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(hwordFrame.FrameProxy, (int)ActionIDNameSpace.HWPCMD_DoActionTOShapeStyle, groupIndex, itemIndex);

            return true;
        }
    }

    class ChartOutlineColorListActor : HwordColorPickerActor
    {
        /// <summary>
        /// Hands the outline color frame property to the color picker base, which does the work.
        /// </summary>
        public ChartOutlineColorListActor()
            : base(HwordDefine.Default.FrameProperty.PROPERTY_OUTLINE_COLOR)
        {
        }
    }

    // 차트-3차원 회전
    class Chart3DRotationDlgActor : ObjectPropertyWorkspaceBaseActor
    {
        /// <summary>
        /// Opens the object property workspace at tab index 1 in the "IDC_ChartRotation3D" zone.
        /// </summary>
        public Chart3DRotationDlgActor()
        {
            TabIndex = 1;
            ZoneId = "IDC_ChartRotation3D";
        }
    }

    // 범례 표시 위치.
    class LegendPositionActor : HwordSelectEditableActor
    {
        /// <summary>
        /// The list shows none, left, top, bottom, right at positions 0 to 4, while the engine
        /// codes are left 0, top 1, bottom 2, none 3, right 4; picking top (position 2) sends 1 and
        /// picking none (0) sends 3. Other values, -1 included, pass unchanged, and groupIndex is
        /// never touched.
        /// </summary>
        protected override void OnModifyIndex(Talretec.Controls.Widgets.Widget sender, string id, ref int groupIndex, ref int itemIndex)
        {
            switch (itemIndex)
            {
                case 0: // 위치없음
                    itemIndex = 3; // 없음
                    break;
                case 1: // 왼쪽
                    itemIndex = 0; // 왼쪽
                    break;
                case 2: // 위쪽
                    itemIndex = 1; // 위
                    break;
                case 3: // 아래쪽
                    itemIndex = 2; // 아래
                    break;
                case 4: // 오른쪽
                    itemIndex = 4; // 오른쪽
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The outer set uses the actor's SetId and holds a subset under
        /// WorkspaceLegendVisibleLocationSetItem carrying the remapped code as
        /// ChartLegendLocationType. The subset is disposed right after SetItemSet; only the outer
        /// set goes back to the caller, and -1 yields null.
        /// </summary>
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            if (itemIndex == -1)
            {
                return null;
            }
            TalretecParameterSet set = new TalretecParameterSet(SetId);
            TalretecParameterSet sSetLocationParameterSet = new TalretecParameterSet((int)WorkspaceLegendVisibleItems.WorkspaceLegendVisibleLocationSetItem);

            sSetLocationParameterSet.SetUInt((int)ChartLegendLocation.ChartLegendLocationType, (int)TalretecParamType.HPT_UINT, itemIndex);

            set.SetItemSet((int)WorkspaceLegendVisibleItems.WorkspaceLegendVisibleLocationSetItem, sSetLocationParameterSet);
            
            sSetLocationParameterSet.Dispose();
            sSetLocationParameterSet = null;

            return set;
        }
    }

    // 범례 표시 옵션- 차트 영역에 범례 겹치기
    class LegendOverlayActor : HwordFrameActor
    {
        /// <summary>
        /// No active frame, null args or a sender that is not ITalretecCheckable gives false. The
        /// check state is written as ChartOverlap 1 or 0 inside a subset stored under the same
        /// location item id LegendPositionActor uses, and the result of
        /// HWPCMD_DoActionLegendOverlay is returned.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame hwordFrame = HwordFrameManager.Instance.ActiveFrame;

            if (hwordFrame == null)
            {
                return false;
            }
            if (args == null)
            {
                return false;
            }
            ITalretecCheckable checkable = args.Sender as ITalretecCheckable;
            if (checkable == null)
            {
                return false;
            }

            bool? bChecked = checkable.IsChecked;
            TalretecParameterSet set = new TalretecParameterSet(SetId);
            TalretecParameterSet sSetOverlayParameterSet = new TalretecParameterSet((int)WorkspaceLegendVisibleItems.WorkspaceLegendVisibleLocationSetItem);

            sSetOverlayParameterSet.SetUInt((int)ChartLegendOverlap.ChartOverlap, (int)TalretecParamType.HPT_UINT, bChecked.Value ? 1 : 0);

            set.SetItemSet((int)WorkspaceLegendVisibleItems.WorkspaceLegendVisibleLocationSetItem, sSetOverlayParameterSet);
            sSetOverlayParameterSet.Dispose();
            sSetOverlayParameterSet = null;

            bool rst = hwordFrame.ExecuteSetAction(Convert.ToInt32(ActionIDNameSpace.HWPCMD_DoActionLegendOverlay), set);
            set.Dispose();
            set = null;

            return rst;
        }
    }
}
