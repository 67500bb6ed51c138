/*
 * Builds the set for the relative-height spin: the value times 1000 goes into item 532, so 0.5
 * becomes 500, and item 529 is set to 1. A nested set 112 with item 4 set to 0 is attached as item
 * 554.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;
using Hser = TalretecParameterSetModule;
using HDF_CD = HwordDefine.HwordCoreDef;

namespace Hword.Actor.Shape
{
	class ShapeRelativeHeightSpinActor : HwordNumberEditableActor
	{
        protected override Hser.TalretecParameterSet OnGetParameterSet(double value)
        {
            Hser.TalretecParameterSet paramSet = new Hser.TalretecParameterSet(34);
            paramSet.SetFloat(532, 10, (float)value*1000);
            paramSet.SetInt(529, 5, 1);

            Hser.TalretecParameterSet picSet = new Hser.TalretecParameterSet(112);
            picSet.SetInt(4, 5, 0);

            paramSet.SetItemSet(554, picSet);
            return paramSet;
        }
	}
}
