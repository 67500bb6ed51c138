/*
 * Builds the set for the relative-width spin: the value times 1000 goes into item 527, so 0.25
 * becomes 250, and item 524 is set to 1. A nested set 112 with item 3 set to 1 is attached as item
 * 554.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;
using Hser = TalretecParameterSetModule;
using HDF_CD = HwordDefine.HwordCoreDef;

namespace Hword.Actor.Shape
{
	class ShapeRelativeWidthSpinActor : HwordNumberEditableActor
	{
		protected override Hser.TalretecParameterSet OnGetParameterSet(double value)
		{
			Hser.TalretecParameterSet paramSet = new Hser.TalretecParameterSet(34);
            paramSet.SetFloat(527, 10, (float)value*1000);
            paramSet.SetInt(524, 5, 1);

            Hser.TalretecParameterSet picSet = new Hser.TalretecParameterSet(112);
            picSet.SetInt(3, 5, 1);

            paramSet.SetItemSet(554, picSet);

			return paramSet;
		}
		
	}
}
