/*
 * Backs the alignment radio button. It reports index 0 when item 516 is 0, 1 or 2, the values that
 * enable the alignment combo and its relative-to combo, and -1 otherwise. Only wrapping in line
 * with text disables the button.
 */
using TalretecParameterSetModule;
using HwordAppModule;
using HwordDefine;

namespace Hword.Updater.Shape
{
    internal class HorizontalFitnessRadioUpdater : HwordSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {

            HwordAppModule.HwordUIHelper HwordHelper = HwordFrame.GetUIHelper();

            TalretecParameterSet parameterSet = HwordHelper.GetParameterSet(ParameterType.HWORD_OBJECT_PROP, -1, -1);
            int nIndex = -1;

            var horzPosType = parameterSet.GetInt(516);
            if (horzPosType == 0 || horzPosType == 1 || horzPosType == 2)
            {
                nIndex = 0;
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
