/*
 * Holds two soft-edge actors that pick their action by the active frame's selection type.
 * ShapeSoftEdgeListActor applies the preset chosen in a list, and ShapeSoftEdgeNoneActor picks
 * which cancel action id to use.
 */
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using Hword.Util;
using HwordAppModule;
using HwordDefine.Default;


namespace Hword.Actor.Shape
{
    class ShapeSoftEdgeListActor : HwordFrameActor
    {

        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }

            Talretec.Controls.Widgets.List list = args.Sender as Talretec.Controls.Widgets.List;
            if (list == null)
            {
                return false;
            }

            int selectedIndex = list.SelectedIndex;
            // A negative index means no list entry is selected, and returns false before anything
            // runs.
            if (selectedIndex < 0)
            {
                return false;
            }

            bool isExecute = false;
            HwordMarkerProxy marker = frame.Marker;
            SelectionType type = marker.GetSelectionType();
            // Inline objects use the inline soft-edge preset action and other selection types use
            // the page one. The selected index is passed as the item, so the first entry sends 0.
            if (type == SelectionType.kSelectionInlineObject)
            {
                isExecute = HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame.FrameProxy, (int)TalretecInlineActionSet.kMotionSoftEdgePreset, 0, selectedIndex);
            }
            else
            {
                isExecute = HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame.FrameProxy, (int)TalretecPageActionSet.kMotionSoftEdgePreset, 0, selectedIndex);
            }
            return isExecute;
        }
    }

    class ShapeSoftEdgeNoneActor : HwordActor
    {
        protected override int OnGetActionId(HwordCommand command)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return -1;
            }

            HwordMarkerProxy marker = frame.Marker;
            SelectionType type = marker.GetSelectionType();
            // Unlike the bevel cancel actor, both branches set ActionId: inline objects get the
            // inline cancel action and all others get the page cancel action. Without an active
            // frame it returns -1 and leaves ActionId alone.
            if (type == SelectionType.kSelectionInlineObject)
            {
                ActionId = (int)TalretecInlineActionSet.kMotionSoftEdgeCancel;
            }
            else
            {
                ActionId = (int)TalretecPageActionSet.kMotionSoftEdgeCancel;
            }

            return ActionId;
        }
    }
}
