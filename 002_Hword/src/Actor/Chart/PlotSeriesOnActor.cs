/*
 * Turns the selected row into a flag, 1 for row 0 and 0 for every other row. It is returned as an
 * int under key 0xA018 of serSet (0xA009), inside a set with SetId; -1 returns null.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

using HwordApp;
using TalretecParameterSetModule;

namespace Hword.Actor.Chart
{
    class PlotSeriesOnActor : HwordSelectEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            if (itemIndex == -1)
            {
                return null;
            }

            int iUse2 = 0;
            if (itemIndex == 0)
            {
                iUse2 = 1;
            }

            TalretecParameterSet chartSet = new TalretecParameterSet(SetId);

            TalretecParameterSet serSet = new TalretecParameterSet(0xA009);
            serSet.SetInt(0xA018, 9, iUse2);
            chartSet.SetItemSet(0xA009, serSet);

            serSet.Dispose();
            serSet = null;
            return chartSet;
        }
    }
}
