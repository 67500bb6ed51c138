/*
 * Builds the set for the relative-height radio, always with item 529 set to 1. When the current
 * shape parameters already hold item 532 or 533, the matching item is also set, 532 to 1000 and
 * 533 to 1.
 */
using Hser = TalretecParameterSetModule;
using HAP = HwordAppModule;
using HDF_CD = HwordDefine.HwordCoreDef;

namespace Hword.Actor.Shape
{
	class ShapeRelativeHeightRadioActor : HwordSelectEditableActor
	{
        protected override Hser.TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            Hser.TalretecParameterSet parameterSet = new Hser.TalretecParameterSet(34);
            parameterSet.SetInt(529, 5, 1);

            HAP.HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            // With no UI helper or no current shape parameters, only item 529 is sent.
            if (uiHelper == null)
            {
                return parameterSet;
            }

            Hser.TalretecParameterSet parameterSetGet = uiHelper.GetParameterSet(
                HAP.ParameterType.PT_SHAPE, -1, -1);
            if (parameterSetGet == null)
            {
                return parameterSet;
            }

            // The spin actor writes its value times 1000 into item 532, so 1000 matches a spin
            // value of 1.
            if (parameterSetGet.ItemExist(532))
            {
                parameterSet.SetFloat(532, 10, 1000);
            }

            // 设置默认的总是选项是MOS_MARGIN
            if (parameterSetGet.ItemExist(533))
            {
                parameterSet.SetInt(
                    533,
                    5,
                    1);
            }
            return parameterSet;
        }
	}
}
