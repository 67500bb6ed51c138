/*
 * Applies a compound line style chosen from a list. Both overrides branch on the selection type in
 * the same way, so a parameter set and its action id come from the same case. A shape selection
 * edits the recent line set for the outline action, and other selections send the bare index for
 * the compound style action.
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
    internal class LineCompoundListActor : HwordSelectEditableActor
    {
        protected override ParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy marker = frame.Marker;
            SelectionType type = marker.GetSelectionType();
            HwordUIHelper helper = HwordFrame.GetUIHelper();
            if (type == SelectionType.SEL_SHAPE)
            {
                // The recent line set from the UI helper is reused, with the item index written
                // into it under key 40962; if there is no recent set, null is returned.
                ParameterSet parameterSet = helper.GetParameterSet(ParameterType.TYPE_LINE_RECENT, -1, -1);
                if (parameterSet == null)
                {
                    return null;
                }
                parameterSet.SetUInt(40962, talretecCoreParameterSet.UINT32, (uint)itemIndex);
                return parameterSet;
            }

            // Outside a shape selection, only the raw index is sent, under key 513.
            ParameterSet ret = new ParameterSet(talretecColorParameterSet.PARASET_TERM);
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
                // This case must match the shape case in OnGetParameterSet, because the outline
                // action receives the reused recent line set.
                return talretecShapeApp.ACTION_ID_SET_OUTLINE_PARAMETERSET;
            }

            return talretecShapeApp.ACTION_ID_LINE_CMPD_STYLE;
        }

        #region 构造函数
        public LineCompoundListActor() { }
        #endregion
    }

}
