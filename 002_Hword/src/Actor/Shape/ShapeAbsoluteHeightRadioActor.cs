/*
 * Builds the set for the absolute-height radio: set 34 with item 529 set to 0, whatever group or
 * item index is passed, where the relative radio sets 1.
 */
using Hser = TalretecParameterSetModule;
using HAP = HwordAppModule;
using HDF_CD = HwordDefine.HwordCoreDef;


namespace Hword.Actor.Shape
{
	class ShapeAbsoluteHeightRadioActor : HwordSelectEditableActor
	{
        protected override Hser.TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            Hser.TalretecParameterSet parameterSet = new Hser.TalretecParameterSet(34);
            parameterSet.SetInt(529, 5, 0);
     
            return parameterSet;
        }
	}
}
