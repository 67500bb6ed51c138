/*
 * Follows the same flow as AxisMajorTickActor, but for the minor-tick combos. OnGetGroupIndex maps
 * the three minor-tick ids to 0, 1 and 2. OnGetParameterSet writes the row index under key 0xA007
 * of drawingSet, nested in the group's set and then in a set with SetId. Only the returned
 * chartSet is left undisposed.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

using HwordApp;
using TalretecParameterSetModule;

namespace Hword.Actor.Chart
{
    class AxisMinorTickActor : HwordSelectEditableActor
    {
        protected override int OnGetGroupIndex(string id)
        {
            // Ids outside these three map to -1.
            switch (id)
            {
                case "IDC_ValueMinorTick":
                    return 0;
                case "IDC_CategoryMinorTick":
                    return 1;
                case "IDC_DateMinorTick":
                    return 2;
                default:
                    return -1;
            }
        }

        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            // -1 for either the group or the item returns null, and no set is built.
            if (groupIndex == -1 || itemIndex == -1)
            {
                return null;
            }

            TalretecParameterSet chartSet = new TalretecParameterSet(SetId);
            if (groupIndex == 0)
            {
                TalretecParameterSet valueSet = new TalretecParameterSet(0xA006);
                TalretecParameterSet drawingSet = new TalretecParameterSet(0xA001);
                // The row number goes through unchanged, so row 1 in the date combo writes 1 under
                // 0xA007 of the drawingSet inside dateSet.
                drawingSet.SetUInt(0xA007, 9, itemIndex);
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
                drawingSet.SetUInt(0xA007, 9, itemIndex);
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
                drawingSet.SetUInt(0xA007, 9, itemIndex);
                dateSet.SetItemSet(0xA001, drawingSet);
                chartSet.SetItemSet(0xA008, dateSet);
                drawingSet.Dispose();
                drawingSet = null;
                dateSet.Dispose();
                dateSet = null;          
            }

            return chartSet;
        }
    }
}
