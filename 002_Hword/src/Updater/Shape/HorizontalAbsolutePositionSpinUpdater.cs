/*
 * Supplies the number for the absolute horizontal offset box. OnGetValue returns a (has value,
 * value) pair. The pair is (false, 0) when the box is disabled, when no UI helper exists or when
 * item 514 is missing. Otherwise it is (true, offset), with the stored offset passed through
 * ConvertTwipToEmu. OnIsEnable applies the same rule as the absolute-position combo: item 516 at
 * -1 and item 513 at 0.
 */
using TalretecParameterSetModule;
using Hword.Util;
using HwordAppModule;
using HwordDefine;
using System.Collections.Generic;
using System.Linq;

namespace Hword.Updater.Shape
{
    internal class HorizontalAbsolutePositionSpinUpdater : HwordNumberEditableUpdater
    {
        protected override KeyValuePair<bool, float> OnGetValue()
        {
            // The dictionary starts with only the false pair, and the true pair is added only when
            // an offset is read. Last() returns the pair added last, so one return expression
            // covers both outcomes.
            var result = new Dictionary<bool, float>();
            result.Add(false, 0.0f);

            if (!OnIsEnable())
            {
                return result.Last();
            }

            HwordAppModule.HwordUIHelper HwordHelper = HwordFrame.GetUIHelper();
            if (HwordHelper is null)
            {
                return result.Last();
            }

            TalretecParameterSet parameterSet = HwordHelper.GetParameterSet(ParameterType.HWORD_OBJECT_PROP, -1, -1);

            if (parameterSet.ItemExist(514))
            {
                float fHorizontalOffset = parameterSet.GetFloat(514);
                result.Add(true, HwordUnitConverter.ConvertTwipToEmu(fHorizontalOffset));
            }

            parameterSet.Dispose();
            parameterSet = null;

            return result.Last();
        }

        protected override bool OnIsEnable()
        {
            if (ObjectLayoutUpdaterUtil.IsWrapeTypeInLineText())
            {
                return false;
            }

            HwordAppModule.HwordUIHelper HwordHelper = HwordFrame.GetUIHelper();

            TalretecParameterSet parameterSet = HwordHelper.GetParameterSet(ParameterType.HWORD_OBJECT_PROP, -1, -1);
            bool bResult = false;

            var horzPosType = parameterSet.GetInt(516);
            if (horzPosType == -1)
            {
                if (parameterSet.ItemExist(513))
                {
                    var isAbsoluteOffset = parameterSet.GetInt(513);
                    if (isAbsoluteOffset == 0)
                    {
                        bResult = true;
                    }
                }

            }

            parameterSet.Dispose();
            parameterSet = null;

            return bResult;
        }
    }
}
