/*
 * Backs the book-layout radio button. It reports index 0 when item 516 is 3 or 4, the values that
 * enable the book-layout combo and relative-to combo, and -1 otherwise. The button is disabled
 * only when the object wraps in line with text.
 */
using TalretecParameterSetModule;
using HwordAppModule;
using HwordDefine;

namespace Hword.Updater.Shape
{
    internal class HorizontalBookLayoutRadioUpdater : HwordSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {

            HwordAppModule.HwordUIHelper HwordHelper = HwordFrame.GetUIHelper();

            TalretecParameterSet parameterSet = HwordHelper.GetParameterSet(ParameterType.HWORD_OBJECT_PROP, -1, -1);
            int nIndex = -1;

            var horzPosType = parameterSet.GetInt(516);
            if (horzPosType == 3 || horzPosType == 4)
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
