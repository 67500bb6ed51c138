/*
 * Maps the selected marker-type row to a fixed value and returns it under key 0xA001 of
 * markerStyleSet, inside serSet and a set with SetId. MarkerFormatActor fills the same key with
 * the row number itself.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

using HwordApp;
using TalretecParameterSetModule;

namespace Hword.Actor.Chart
{
    class MarkerTypesActor : HwordSelectEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            if (itemIndex == -1)
            {
                return null;
            }

            // Row 0 gives 11, row 1 gives 10 and row 2 gives 0; rows past 2 keep the default 0.
            int value = 0;
            if (itemIndex == 0)
            {
                value = 11;
            }
            else if (itemIndex == 1)
            {
                value = 10;
            }
            else if (itemIndex == 2)
            {
                value = 0;
            }

            TalretecParameterSet chartSet = new TalretecParameterSet(SetId);

            TalretecParameterSet serSet = new TalretecParameterSet(0xA009);
            TalretecParameterSet markerStyleSet = new TalretecParameterSet(0xA017);
            markerStyleSet.SetUInt(0xA001, 6, value);
            serSet.SetItemSet(0xA017, markerStyleSet);
            chartSet.SetItemSet(0xA009, serSet);

            markerStyleSet.Dispose();
            markerStyleSet = null;
            serSet.Dispose();
            serSet = null;
            return chartSet;
        }
    }
}
