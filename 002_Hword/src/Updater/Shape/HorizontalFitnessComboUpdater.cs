/*
 * Fills the horizontal alignment combo, which is enabled when the object does not wrap in line
 * with text and item 516 is 0, 1 or 2. Here the stored value is itself the list position.
 * OnGetSelectedIndex returns item 516 as read, or -1 when the control is disabled or the item is
 * absent.
 */
using TalretecParameterSetModule;
using HwordAppModule;
using HwordDefine;

namespace Hword.Updater.Shape
{
    internal class HorizontalFitnessComboUpdater : HwordSelectEditableUpdater
    { 
        protected override int OnGetSelectedIndex(string id)
        {
            if (!OnIsEnabled())
            {
                return -1;
            }

            HwordAppModule.HwordUIHelper HwordHelper = HwordFrame.GetUIHelper();

            TalretecParameterSet parameterSet = HwordHelper.GetParameterSet(ParameterType.HWORD_OBJECT_PROP, -1, -1);
            int nIndex = -1;

            if (parameterSet.ItemExist(516))
            {
                nIndex = parameterSet.GetInt(516);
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

            HwordAppModule.HwordUIHelper HwordHelper = HwordFrame.GetUIHelper();

            TalretecParameterSet parameterSet = HwordHelper.GetParameterSet(ParameterType.HWORD_OBJECT_PROP, -1, -1);
            bool bResult = false;

            // Values 3 and 4 enable the book-layout controls and -1 enables the position controls
            // instead, so none of those values enables this combo.
            var horzPosType = parameterSet.GetInt(516);
            if (horzPosType == 0 || horzPosType == 1 || horzPosType == 2)
            {
                bResult = true;
            }

            parameterSet.Dispose();
            parameterSet = null;

            return bResult;

        }
    }
}
