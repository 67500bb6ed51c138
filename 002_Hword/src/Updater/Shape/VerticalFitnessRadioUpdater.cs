/*
 * Backs the vertical alignment radio button. It reports index 0 when item 520 is anything but -1,
 * the same test that enables the vertical combo, and -1 otherwise. Only wrapping in line with text
 * disables the button.
 */
using TalretecParameterSetModule;
using HwordAppModule;
using HwordDefine;

namespace Hword.Updater.Shape
{
    internal class VerticalFitnessRadioUpdater : HwordSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {

            HwordAppModule.HwordUIHelper HwordHelper = HwordFrame.GetUIHelper();

            TalretecParameterSet parameterSet = HwordHelper.GetParameterSet(ParameterType.HWORD_OBJECT_PROP, -1, -1);
            int nIndex = -1;

            var vertPosType = parameterSet.GetInt(520);
            if (vertPosType != -1)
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
