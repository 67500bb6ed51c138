/*
 * Writes a major tick-mark choice from one of three combos into the chosen axis. OnGetGroupIndex
 * maps the control id to 0, 1 or 2. OnGetParameterSet stores the row index under key 0xA006 of
 * drawingSet (0xA001), which sits in valueSet (0xA006), top3Set (0xA007) or dateSet (0xA008)
 * according to the group, inside a set with SetId. Only that outer set is returned undisposed.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

using HwordApp;
using TalretecParameterSetModule;

namespace Hword.Actor.Chart
{
    class AxisMajorTickActor : HwordSelectEditableActor
    {
        protected override int OnGetGroupIndex(string id)
        {
            // Any other id yields -1, which OnGetParameterSet turns into null.
            switch (id)
            {
                case "IDC_ValueMajorTick":
                    return 0;
                case "IDC_CategoryMajorTick":
                    return 1;
                case "IDC_DateMajorTick":
                    return 2;
                default:
                    return -1;
            }
        }

        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            // A -1 in either index returns null, so an unrecognised control id builds no set.
            if (groupIndex == -1 || itemIndex == -1)
            {
                return null;
            }

            TalretecParameterSet chartSet = new TalretecParameterSet(SetId);
            if (groupIndex == 0)
            {
                TalretecParameterSet valueSet = new TalretecParameterSet(0xA006);
                TalretecParameterSet drawingSet = new TalretecParameterSet(0xA001);
                // No mapping is applied and the combo row number itself is the value, so row 2
                // sends 2.
                drawingSet.SetUInt(0xA006, 9, itemIndex);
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
                drawingSet.SetUInt(0xA006, 9, itemIndex);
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
                drawingSet.SetUInt(0xA006, 9, itemIndex);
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
