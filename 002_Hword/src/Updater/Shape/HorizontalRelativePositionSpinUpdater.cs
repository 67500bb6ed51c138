/*
 * Supplies the number for the relative horizontal offset box. The box is enabled when the object
 * does not wrap in line with text, item 516 is -1 and item 513 equals 1. OnGetValue returns
 * (false, 0) when the box is disabled, when there is no UI helper or when item 514 is absent.
 * Otherwise it returns (true, scaled offset).
 */
using TalretecParameterSetModule;
using HwordAppModule;
using HwordDefine;
using System.Collections.Generic;
using System.Linq;

namespace Hword.Updater.Shape
{
    internal class HorizontalRelativePositionSpinUpdater : HwordNumberEditableUpdater
    {
        protected override KeyValuePair<bool, float> OnGetValue()
        {
            // The false pair is the fallback. Last() yields the true pair only if it was added,
            // since it is then the last entry.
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
                // The stored value is multiplied by 100 instead of going through the twip
                // conversion the absolute box uses: 0.35 is shown as 35.
                result.Add(true, fHorizontalOffset * 100);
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
                    if (isAbsoluteOffset == 1)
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
