/*
 * Builds the set for the absolute-width radio: set 34 with item 524 set to 0 for any group and
 * item index.
 */
using Hser = TalretecParameterSetModule;
using HDF_CD = HwordDefine.HwordCoreDef;
using HAP = HwordAppModule;

namespace Hword.Actor.Shape
{
    class ShapeAbsoluteWidthRadioActor : HwordSelectEditableActor
    {
        protected override Hser.TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            Hser.TalretecParameterSet set = new Hser.TalretecParameterSet(34);
            set.SetInt(524, 5, 0);

            return set;
        }
    }
}
