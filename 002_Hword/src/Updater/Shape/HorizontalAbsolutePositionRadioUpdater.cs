/*
 * Backs the radio button for absolute horizontal positioning. The button reports index 0 when item
 * 516 is -1 and item 513 exists with value 0, which is the same test that enables the absolute
 * combo and spin box; otherwise it reports -1. Unlike those controls, the button stays enabled
 * unless the object wraps in line with text.
 */
using TalretecParameterSetModule;
using HwordAppModule;
using HwordDefine;

namespace Hword.Updater.Shape
{
    internal class HorizontalAbsolutePositionRadioUpdater : HwordSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {

            HwordAppModule.HwordUIHelper HwordHelper = HwordFrame.GetUIHelper();

            TalretecParameterSet parameterSet = HwordHelper.GetParameterSet(ParameterType.HWORD_OBJECT_PROP, -1, -1);
            int nIndex = -1;

            var horzPosType = parameterSet.GetInt(516);
            if (horzPosType == -1)
            {
                if (parameterSet.ItemExist(513))
                {
                    var isAbsoluteOffset = parameterSet.GetInt(513);
                    if (isAbsoluteOffset == 0)
                    {
                        nIndex = 0;
                    }
                }

            }

            parameterSet.Dispose();
            parameterSet = null;

            return nIndex;
        }

        protected override bool OnIsEnabled()
        {
            if (ObjectLayoutUpdaterUtil.IsWrapeTypeInLineText())
            {
                return false;
            }

            return true;
        }
    }
}
