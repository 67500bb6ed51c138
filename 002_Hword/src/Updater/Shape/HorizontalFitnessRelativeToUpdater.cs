/*
 * Fills the relative-to combo that goes with horizontal alignment. It is enabled when the object
 * does not wrap in line with text and item 516 is 0, 1 or 2. OnGetSelectedIndex then reads anchor
 * item 515 and translates it into a list position from 0 to 7. Both methods fetch and dispose
 * their own HWORD_OBJECT_PROP parameter set. Any path that cannot produce an index returns -1,
 * including a disabled control and a missing item 515.
 */
using TalretecParameterSetModule;
using HwordAppModule;
using HwordDefine;

namespace Hword.Updater.Shape
{
    internal class HorizontalFitnessRelativeToUpdater : HwordSelectEditableUpdater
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
                
                // The mapping and order match the absolute-position combo: for example,
                // ANCHOR_COLUMN gives 2 and ANCHOR_MARGIN_LEFT gives 4. An anchor with no case is
                // returned unchanged as its raw enum value.
                switch ((HwordCoreDef.AnchorValue)nIndex)
                {
                    case HwordCoreDef.AnchorValue.ANCHOR_MARGIN:
                        nIndex = 0;
                        break;
                    case HwordCoreDef.AnchorValue.ANCHOR_PAGE:
                        nIndex = 1;
                        break;
                    case HwordCoreDef.AnchorValue.ANCHOR_COLUMN:
                        nIndex = 2;
                        break;
                    case HwordCoreDef.AnchorValue.ANCHOR_TEXT:
                        nIndex = 3;
                        break;
                    case HwordCoreDef.AnchorValue.ANCHOR_MARGIN_LEFT:
                        nIndex = 4;
                        break;
                    case HwordCoreDef.AnchorValue.ANCHOR_MARGIN_RIGHT:
                        nIndex = 5;
                        break;
                    case HwordCoreDef.AnchorValue.ANCHOR_MARGIN_INSIDE:
                        nIndex = 6;
                        break;
                    case HwordCoreDef.AnchorValue.ANCHOR_MARGIN_OUTSIDE:
                        nIndex = 7;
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
            // A null parameter set counts as disabled, so GetInt is never called on it here.
            if (parameterSet is null)
            {
                return false;
            }

            bool bResult = false;

            var horzPosType = parameterSet.GetInt(516);
            // Item 516 values of 3 and 4 (book layout) and -1 (position by offset) leave this
            // combo disabled.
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
