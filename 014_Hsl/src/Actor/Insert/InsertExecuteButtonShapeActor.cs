/*
 * Returns null when both indexes are -1; otherwise it writes 0 at item 28673 and nests, at 28672,
 * a set with id 12289 that holds 8 at item 28672 and itemIndex at 28673.
 */
using TalretecParameterSetModule;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Widgets;
using Hsl.Define;

namespace Hsl.Actor.Insert
{
    class InsertExecuteButtonShapeActor : HslSelectEditableActor
	{
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            if (groupIndex == -1 && itemIndex == -1)
            {
                return null;
            }
            
            TalretecParameterSet talretecParameterSet = new TalretecParameterSet(base.SetId);
            talretecParameterSet.SetUInt(28673, 6, 0);
            TalretecParameterSet buttonKindSet = new TalretecParameterSet(12289);
            buttonKindSet.SetUInt(28672, 9, 8);
            buttonKindSet.SetUInt(28673, 9, itemIndex);
            talretecParameterSet.SetItemSet(28672, buttonKindSet);
            return talretecParameterSet;
        }
    }
}
