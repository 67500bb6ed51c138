/*
 * Converts the selected row into a flag, 1 for row 0 and 0 for any other row. The flag is returned
 * under key 0xA005 of a set with id 0xA007, inside a fixed-id 0x803F set.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

using HwordApp;
using TalretecParameterSetModule;

namespace Hword.Actor.Chart
{
    class IntervalBetweenLablesActor : HwordSelectEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            // -1 returns null and builds nothing.
            if (itemIndex == -1)
            {
                return null;
            }

            TalretecParameterSet parentSet = new TalretecParameterSet(0x803F);
            TalretecParameterSet chartSet = new TalretecParameterSet(0xA007);
            int barZOrderPitch = 0;
            if (itemIndex == 0)
            {
                barZOrderPitch = 1;
            }
            chartSet.SetUInt(0xA005, 9, barZOrderPitch);
            parentSet.SetItemSet(0xA007, chartSet);

            chartSet.Dispose();
            chartSet = null;

            return parentSet;
        }
    }
}
