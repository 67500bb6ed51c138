/*
 * Fills the relative-to combo for relative horizontal positioning. It is enabled when the object
 * does not wrap in line with text, item 516 is -1 and item 513 exists with value 1.
 * OnGetSelectedIndex calls OnIsEnabled first, then maps anchor item 515 onto a list of six
 * entries. Each method gets and disposes its own parameter set, and -1 means no selection.
 */
using TalretecParameterSetModule;
using HwordAppModule;
using HwordDefine;

namespace Hword.Updater.Shape
{
    internal class HorizontalRelativePositionComboUpdater : HwordSelectEditableUpdater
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

                // This list leaves out ANCHOR_COLUMN and ANCHOR_TEXT, so the margin-side anchors
                // sit two places lower than in the absolute combo: ANCHOR_MARGIN_LEFT is 2 here
                // but 4 there. Values with no case, including the two left out, come back as raw
                // enum values.
                switch ((HwordCoreDef.AnchorValue)nIndex)
                {
                    case HwordCoreDef.AnchorValue.ANCHOR_MARGIN:
                        nIndex = 0;
                        break;
                    case HwordCoreDef.AnchorValue.ANCHOR_PAGE:
                        nIndex = 1;
                        break;
                    case HwordCoreDef.AnchorValue.ANCHOR_MARGIN_LEFT:
                        nIndex = 2;
                        break;
                    case HwordCoreDef.AnchorValue.ANCHOR_MARGIN_RIGHT:
                        nIndex = 3;
                        break;
                    case HwordCoreDef.AnchorValue.ANCHOR_MARGIN_INSIDE:
                        nIndex = 4;
                        break;
                    case HwordCoreDef.AnchorValue.ANCHOR_MARGIN_OUTSIDE:
                        nIndex = 5;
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
            if (horzPosType == -1)
            {
                if (parameterSet.ItemExist(513))
                {
                    var isAbsoluteOffset = parameterSet.GetInt(513);
                    // Item 513 at 1 enables the relative controls; at 0 the absolute controls are
                    // enabled instead.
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
