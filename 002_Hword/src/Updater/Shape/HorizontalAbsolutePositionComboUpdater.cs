/*
 * Drives a selection control for the selected object's anchor. The control is live only when the
 * object does not wrap in line with text and is positioned by absolute horizontal offset.
 * OnGetSelectedIndex first asks OnIsEnabled, then reads anchor item 515 and turns its AnchorValue
 * into a list index from 0 to 7. Every -1 return leaves nothing selected. Each method fetches its
 * own HWORD_OBJECT_PROP parameter set and disposes it before returning, so the two methods share
 * no state.
 */
using TalretecParameterSetModule;
using HwordAppModule;
using HwordDefine;

namespace Hword.Updater.Shape
{
    internal class HorizontalAbsolutePositionComboUpdater : HwordSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {

            // Checking enablement first keeps a disabled control from getting an index.
            // OnIsEnabled opens and disposes a separate parameter set of its own.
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

                // The switch turns the stored enum into a position in the control's list: for
                // example, ANCHOR_TEXT becomes 3 and ANCHOR_MARGIN_OUTSIDE becomes 7. A value with
                // no case falls through default and is returned unchanged as the index.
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
            bool bResult = false;

            // Enabled only when item 516, read here as horzPosType, is -1 and item 513 exists and
            // equals 0. When item 513 equals 1, the relative-position updaters are enabled
            // instead.
            var horzPosType = parameterSet.GetInt(516);
            if (horzPosType == -1)
            {
                if (parameterSet.ItemExist(513))
                {
                    var isAbsoluteOffset = parameterSet.GetInt(513);
                    if (isAbsoluteOffset == 0)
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
