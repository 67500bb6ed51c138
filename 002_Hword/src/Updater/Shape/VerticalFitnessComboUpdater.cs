/*
 * Fills the vertical alignment combo, which is enabled when the object does not wrap in line with
 * text and item 520 holds anything but -1. OnGetSelectedIndex checks enablement, then maps the
 * stored AlignmentValue_Y_TYPE onto a list of five positions. Each method acquires and disposes
 * its own parameter set, and -1 means nothing is selected.
 */
using TalretecParameterSetModule;
using HwordAppModule;
using HwordDefine;

namespace Hword.Updater.Shape
{
    internal class VerticalFitnessComboUpdater : HwordSelectEditableUpdater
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

            if (parameterSet.ItemExist(520))
            {
                nIndex = parameterSet.GetInt(520);
                // Top, center and bottom take 0 to 2, and inside and outside take 3 and 4; for
                // example, Y_ALIGN_INSIDE gives 3. Any other enum value passes through unchanged.
                switch ((AlignmentValue_Y_TYPE)nIndex)
                {
                    case AlignmentValue_Y_TYPE.Y_ALIGN_TOP:
                        nIndex = 0;
                       break;
                    case AlignmentValue_Y_TYPE.Y_ALIGN_CENTER:
                        nIndex = 1;
                        break;
                    case AlignmentValue_Y_TYPE.Y_ALIGN_BOTTOM:
                        nIndex = 2;
                        break;
                    case AlignmentValue_Y_TYPE.Y_ALIGN_INSIDE:
                        nIndex = 3;
                        break;
                    case AlignmentValue_Y_TYPE.Y_ALIGN_OUTSIDE:
                        nIndex = 4;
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

            var vertPosType = parameterSet.GetInt(520);
            // Any value other than -1 enables the combo, whether or not the switch has a case for
            // it.
            if (vertPosType != -1)
            {
                bResult = true;
            }

            parameterSet.Dispose();
            parameterSet = null;

            return bResult;
        }
    }
}
