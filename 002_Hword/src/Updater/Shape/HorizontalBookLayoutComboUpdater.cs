/*
 * Fills the combo for the book-layout horizontal choice. The combo is live only when item 516
 * holds 3 or 4 and the object does not wrap in line with text. OnGetSelectedIndex checks
 * OnIsEnabled, then maps the raw item 516 value to a list position. Each method opens and disposes
 * its own parameter set.
 */
using TalretecParameterSetModule;
using HwordAppModule;
using HwordDefine;

namespace Hword.Updater.Shape
{
    internal class HorizontalBookLayoutComboUpdater : HwordSelectEditableUpdater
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
                // Only two raw values have cases: 3 becomes 0 and 4 becomes 1. Any other value
                // passes through default unchanged, although OnIsEnabled has already required 3 or
                // 4 on its own read of the item.
                switch (nIndex)
                {
                    case 3:
                        nIndex = 0;
                        break;
                    case 4:
                        nIndex = 1;
                        break;
                    default:
                        break;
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


            HwordAppModule.HwordUIHelper HwordHelper = HwordFrame.GetUIHelper();

            TalretecParameterSet parameterSet = HwordHelper.GetParameterSet(ParameterType.HWORD_OBJECT_PROP, -1, -1);
            bool bResult = false;

            var horzPosType = parameterSet.GetInt(516);
            if (horzPosType == 3 || horzPosType == 4)
            {
                bResult = true;
            }

            parameterSet.Dispose();
            parameterSet = null;

            return bResult;

        }
    }
}
