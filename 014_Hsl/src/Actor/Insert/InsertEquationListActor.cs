/*
 * Returns null when both indexes are -1 and otherwise a new set holding itemIndex at item 16384;
 * groupIndex plays no other part.
 */
using TalretecParameterSetModule;
using Talretec.Controls.Widgets;

namespace Hsl.Actor.Insert
{
    class InsertEquationListActor : HslSelectEditableActor
	{
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            if (groupIndex == -1 && itemIndex == -1)
            {
                return null;
            }
            TalretecParameterSet talretecParameterSet = new TalretecParameterSet(base.SetId);
            talretecParameterSet.SetUInt(16384, 8, itemIndex);
            return talretecParameterSet;
        }
    }
}
