/*
 * Maps a selected list row to a position value and nests it under key 0xA009 of drawingSet, inside
 * dateSet (0xA008), inside a set with SetId that is returned. The mapping matches
 * AxisCrossesCategoryActor; only the middle set differs.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

using HwordApp;
using TalretecParameterSetModule;

namespace Hword.Actor.Chart
{
    class AxisCrossesDateActor : HwordSelectEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            // -1 returns null without building any set.
            if (itemIndex == -1)
            {
                return null;
            }

            TalretecParameterSet chartSet = new TalretecParameterSet(SetId);
            TalretecParameterSet dateSet = new TalretecParameterSet(0xA008);

            // Row 0 gives 0 and row 1 gives 3; any other row, for example 4, gives 1.
            int position = 0;
            if (itemIndex == 0)
            {
                position = 0;
            }
            else if (itemIndex == 1)
            {
                position = 3;
            }
            else
            {
                position = 1;
            }

            TalretecParameterSet drawingSet = new TalretecParameterSet(0xA001);
            drawingSet.SetUInt(0xA009, 9, position);
            dateSet.SetItemSet(0xA001, drawingSet);
            chartSet.SetItemSet(0xA008, dateSet);

            drawingSet.Dispose();
            drawingSet = null;
            dateSet.Dispose();
            dateSet = null;
            return chartSet;
        }
    }
}
