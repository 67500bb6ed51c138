/*
 * Applies a line join style chosen from a list, with the same shape and non-shape split as the cap
 * and compound actors. For shapes, the item index is not sent directly but is translated into a
 * join enum value. For other selections, the raw index goes with the line join action.
 */
using Talretec.Controls;
using HwordAppModule;
using Talretec.Controls.Xaml;
using Talretec.Controls.Widgets;
using TalretecOfficeModule;
using Talretec.Foundation.Interface;
using ParameterSet = TalretecParameterSetModule.TalretecParameterSet;

namespace Hword.Actor.Shape
{
	internal class PenJoinActor : HwordSelectEditableActor
    {
        protected override ParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy marker = frame.Marker;
            SelectionType type = marker.GetSelectionType();
            HwordUIHelper helper = HwordFrame.GetUIHelper();
            if (type == SelectionType.SEL_SHAPE)
            {
                ParameterSet parameterSet = helper.GetParameterSet(ParameterType.TYPE_LINE_RECENT, -1, -1);
                if (parameterSet == null)
                {
                    return null;
                }
                // List positions map to join values in the order miter, round, bevel, so item 1
                // writes the round value; only items 0 to 2 have an entry.
                int[] typeArray = new int[] { (int)talretecEnumerateParameterSet.CONNECTORS.talretecCONNECTORS_MITER, (int)talretecEnumerateParameterSet.CONNECTORS.talretecCONNECTORS_ROUND, (int)talretecEnumerateParameterSet.CONNECTORS.talretecCONNECTORS_BEVEL };
                // The join value overwrites the join entry of the reused recent line set; if there
                // is no recent set, null is returned above.
                parameterSet.SetUInt(talretecColor.PARA_JOIN, talretecCoreParameterSet.UINT32, (uint)typeArray[itemIndex]);
                return parameterSet;
            }
            ParameterSet ret = new ParameterSet(talretecColorParameterSet.PARASET_TERM);
            // Non-shape selections send the raw item index under key 513 with the line join
            // action.
            ret.SetUInt(513, talretecCoreParameterSet.UINT32, (uint)itemIndex);
            return ret;
        }

        protected override int OnGetActionId(int groupIndex, int itemIndex)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy marker = frame.Marker;
            SelectionType type = marker.GetSelectionType();
            HwordUIHelper helper = HwordFrame.GetUIHelper();
            if (type == SelectionType.SEL_SHAPE)
            {
                return talretecShapeApp.ACTION_ID_SET_OUTLINE_PARAMETERSET;
            }
            return talretecShapeApp.ACTION_ID_LINE_JOIN;
        }
        #region 构造函数
        public PenJoinActor() { }
        #endregion
    }

}
