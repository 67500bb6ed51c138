/*
 * Returns the selected row number as a marker value under key 0xA001 of markerStyleSet (0xA017).
 * markerStyleSet is nested in serSet (0xA009) and then in a set with SetId.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

using HwordApp;
using TalretecParameterSetModule;

namespace Hword.Actor.Chart
{
    class MarkerFormatActor : HwordSelectEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            // -1 returns null; every other row, for example 3, is written as is.
            if (itemIndex == -1)
            {
                return null;
            }

            TalretecParameterSet chartSet = new TalretecParameterSet(SetId);
            TalretecParameterSet serSet = new TalretecParameterSet(0xA009);
            TalretecParameterSet markerStyleSet = new TalretecParameterSet(0xA017);
            markerStyleSet.SetUInt(0xA001, 6, itemIndex);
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
