/*
 * Converts a combo box position into the value the frame expects for the legend position.
 * OnModifyIndex reorders the item index, and OnGetParameterSet writes the index under key 40961 in
 * sub-set 40970, inside the SetId set.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HslAppModule;
using TalretecOfficeModule;
using TalretecParameterSetModule;

namespace Hsl.Actor.Chart
{
    class LegendPositionActor : HslSelectEditableActor
    {
        protected override void OnModifyIndex(Widget sender, string id, ref int groupIndex, ref int itemIndex)
        {
            // Remaps the item index through the ref parameter: 0 becomes 3, 1 becomes 0, 2 becomes
            // 1, 3 becomes 2, and 4 stays 4. Any other index passes through unchanged. For
            // example, choosing the first item sends 3.
            switch (itemIndex)
            {
                case 0:
                    itemIndex = 3;
                    break;
                case 1:
                    itemIndex = 0;
                    break;
                case 2:
                    itemIndex = 1;
                    break;
                case 3:
                    itemIndex = 2;
                    break;
                case 4:
                    itemIndex = 4;
                    break;
                default:
                    break;
            }
        }

        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            // An itemIndex of -1 yields null instead of a set.
            if (-1 == itemIndex)
            {
                return null;
            }

            TalretecParameterSet set = new TalretecParameterSet(SetId);
            TalretecParameterSet subSet = new TalretecParameterSet(40970);
            subSet.SetUInt(40961, 9, itemIndex);
            set.SetItemSet(40970, subSet);
            // The sub-set is disposed once attached. The returned set is not disposed here, so
            // disposing it is left to the caller.
            subSet.Dispose();
            return set;
        }
    }
}
