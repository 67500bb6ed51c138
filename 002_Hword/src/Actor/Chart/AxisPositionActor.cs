/*
 * Turns the chosen axis position into a flag: 1 for the first row and 0 otherwise. The flag is
 * stored directly in top3Set under 0xA007 for group 0, or in dateSet under 0xA00D for group 1,
 * within a set with SetId.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

using HwordApp;
using TalretecParameterSetModule;

namespace Hword.Actor.Chart
{
    class AxisPositionActor : HwordSelectEditableActor
    {
        protected override int OnGetGroupIndex(string id)
        {
            switch (id)
            {
                case "IDC_CategoryAxisPosition":
                    return 0;
                case "IDC_DateAxisPosition":
                    return 1;
                default:
                    return -1;
            }
        }

        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            // An item of -1 returns null; a group other than 0 or 1, including -1, yields chartSet
            // with no child set.
            if (itemIndex == -1)
            {
                return null;
            }

            TalretecParameterSet chartSet = new TalretecParameterSet(SetId);

            int pitch = 0;
            // Rows 1, 2 and beyond all give 0, so only row 0 differs.
            if (itemIndex == 0)
            {
                pitch = 1;  // 顶端
            }
            if (groupIndex == 0)
            {
                TalretecParameterSet top3Set = new TalretecParameterSet(0xA007);
                top3Set.SetUInt(0xA007, 9, pitch);
                chartSet.SetItemSet(0xA007, top3Set);
                top3Set.Dispose();
                top3Set = null;
            }
            else if (groupIndex == 1)
            {
                TalretecParameterSet dateSet = new TalretecParameterSet(0xA008);
                dateSet.SetUInt(0xA00D, 9, pitch);
                chartSet.SetItemSet(0xA008, dateSet);
                dateSet.Dispose();
                dateSet = null;
            }

            return chartSet;
        }
    }
}
