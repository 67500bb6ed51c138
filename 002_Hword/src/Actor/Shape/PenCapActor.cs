/*
 * Applies a line cap style chosen from a list. Both overrides check the selection type. A shape
 * selection gets the recent line set with the item written in, plus the outline action; other
 * selections get the bare index and the line cap action.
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
    internal class PenCapActor : HwordSelectEditableActor
    {
        protected override ParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy marker = frame.Marker;
            SelectionType type = marker.GetSelectionType();
            HwordUIHelper helper = frame.FrameProxy.GetUIHelper();
            if (type == SelectionType.SEL_SHAPE)
            {
                // The recent line set is reused, with the item index written under key 40964 where
                // the compound list actor writes key 40962; if there is no recent set, null is
                // returned.
                ParameterSet parameterSet = helper.GetParameterSet(ParameterType.TYPE_LINE_RECENT, -1, -1);
                if (parameterSet == null)
                {
                    return null;
                }
                parameterSet.SetUInt(40964, talretecCoreParameterSet.UINT32, (uint)itemIndex);
                return parameterSet;
            }

            ParameterSet ret = new ParameterSet(talretecColorParameterSet.PARASET_TERM);
            // For non-shape selections, the bare index goes under key 513.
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
                // This case must match the shape case above, because the outline action receives
                // the reused recent line set.
                return talretecShapeApp.ACTION_ID_SET_OUTLINE_PARAMETERSET;
            }
            return talretecShapeApp.ACTION_ID_LINE_CAP;
        }
        #region 构造函数
        public PenCapActor() { }
        #endregion
    }

}
