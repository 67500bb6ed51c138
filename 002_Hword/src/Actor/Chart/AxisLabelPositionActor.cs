/*
 * Applies an axis-label position chosen in one of three combos to the matching axis.
 * OnGetGroupIndex turns the control id into group 0, 1 or 2. OnModifyIndex can rewrite the row
 * index by caption when the chart is 3D. OnGetParameterSet writes that index under key 0xA008 of a
 * drawingSet nested in the group's set. All three groups share this inner layout and differ only
 * in the middle set's id.
 */
using System.Text;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

using HwordApp;
using HwordAppModule;
using TalretecParameterSetModule;

namespace Hword.Actor.Chart
{
    class AxisLabelPositionActor : HwordSelectEditableActor
    {
        protected override int OnGetGroupIndex(string id)
        {
            // Any id other than these three returns -1.
            switch (id)
            {
                case "IDC_ValueAxisLabel":
                    return 0;
                case "IDC_CategoryAxisLabel":
                    return 1;
                case "IDC_DateAxisLabel":
                    return 2;
                default:
                    return -1;
            }
        }

        protected override void OnModifyIndex(Widget sender, string id, ref int groupIndex, ref int itemIndex)
        {
            // Each early return leaves groupIndex and itemIndex as they came in.
            if (sender == null)
            {
                return;
            }

            Combo combo = sender as Combo;
            if (combo == null)
            {
                return;
            }

            HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
            {
                return;
            }

            // For 3D charts the index is taken from the selected caption rather than the row. The
            // caption matching IDS_AxisLabelNext gives 0, and the one matching IDS_None gives 3,
            // so None shown as the second row becomes 3 rather than 1. Any other caption keeps the
            // incoming index.
            if (uiHelper.Is3DChart())
            {
                // 把下一个窗口和无对应位置
                if (combo.GetSelectedItem().Caption == HwordApp.StringManager.GetString("IDS_AxisLabelNext", false))
                {
                    itemIndex = (int)Position.AxisLabelNext;
                }
                else if (combo.GetSelectedItem().Caption == HwordApp.StringManager.GetString("IDS_None", false))
                {
                    itemIndex = (int)Position.None;
                }
            }
        }

        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            // -1 returns null; a groupIndex outside 0 to 2 still returns chartSet, but with no
            // child set.
            if (itemIndex == -1)
            {
                return null;
            }

            TalretecParameterSet chartSet = new TalretecParameterSet(SetId);
            if (groupIndex == 0)
            {
                TalretecParameterSet valueSet = new TalretecParameterSet(0xA006);
                TalretecParameterSet drawingSet = new TalretecParameterSet(0xA001);
                // itemIndex is written as is, so after the 3D remapping None is sent as 3.
                drawingSet.SetUInt(0xA008, 9, itemIndex);
                valueSet.SetItemSet(0xA001, drawingSet);
                chartSet.SetItemSet(0xA006, valueSet);
                drawingSet.Dispose();
                drawingSet = null;
                valueSet.Dispose();
                valueSet = null;
            }
            else if (groupIndex == 1)
            {
                TalretecParameterSet top3Set = new TalretecParameterSet(0xA007);
                TalretecParameterSet drawingSet = new TalretecParameterSet(0xA001);
                drawingSet.SetUInt(0xA008, 9, itemIndex);
                top3Set.SetItemSet(0xA001, drawingSet);
                chartSet.SetItemSet(0xA007, top3Set);
                drawingSet.Dispose();
                drawingSet = null;
                top3Set.Dispose();
                top3Set = null;
            }
            else if (groupIndex == 2)
            {
                TalretecParameterSet dateSet = new TalretecParameterSet(0xA008);
                TalretecParameterSet drawingSet = new TalretecParameterSet(0xA001);
                drawingSet.SetUInt(0xA008, 9, itemIndex);
                dateSet.SetItemSet(0xA001, drawingSet);
                chartSet.SetItemSet(0xA008, dateSet);
                drawingSet.Dispose();
                drawingSet = null;
                dateSet.Dispose();
                dateSet = null;
            }

            return chartSet;
        }

        /// <summary>
        /// 坐标轴标签的位置
        /// </summary>
        private enum Position
        {
            /// <summary>
            /// Values count up from 0, so AxisLabelHigh is 1, AxisLabelLow 2 and None 3.
            /// </summary>
            AxisLabelNext = 0,
            AxisLabelHigh,
            AxisLabelLow,
            None
        }
    }
}
