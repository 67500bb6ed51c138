/*
 * Fills the relative-to combo of the book-layout choice. It is enabled under the same rule as the
 * book-layout combo: the object does not wrap in line with text and item 516 equals 3 or 4.
 * OnGetSelectedIndex then reads anchor item 515 and maps it to one of two list entries. Each
 * method opens and disposes its own parameter set.
 */
using TalretecParameterSetModule;
using HwordAppModule;
using HwordDefine;

namespace Hword.Updater.Shape
{
    internal class HorizontalBookLayoutRelativeToUpdater : HwordSelectEditableUpdater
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

            if (parameterSet.ItemExist(515))
            {
                nIndex = parameterSet.GetInt(515);
                // Only ANCHOR_MARGIN (to 0) and ANCHOR_PAGE (to 1) have cases in this list. Any
                // other anchor, such as ANCHOR_TEXT, comes back as its raw enum value. A missing
                // item 515 leaves -1.
                switch ((HwordCoreDef.AnchorValue)nIndex)
                {
                    case HwordCoreDef.AnchorValue.ANCHOR_MARGIN:
                        nIndex = 0;
                        break;
                    case HwordCoreDef.AnchorValue.ANCHOR_PAGE:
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
