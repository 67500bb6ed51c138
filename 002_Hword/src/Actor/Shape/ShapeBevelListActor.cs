/*
 * Holds two bevel actors that read the selection type from the active frame's marker and treat an
 * inline object differently from other selections. ShapeBevelListActor applies the preset picked
 * in a list, and ShapeBevelTopNoneActor chooses the cancel action id.
 */
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using Hword.Util;
using HwordAppModule;
using HwordDefine.Default;


namespace Hword.Actor.Shape
{
    class ShapeBevelListActor : HwordFrameActor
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
            // An index below zero means no entry is selected, so nothing is applied.
            if (selectedIndex < 0)
            {
                return false;
            }

            bool isExecute = false;
            HwordMarkerProxy marker = frame.Marker;
            SelectionType type = marker.GetSelectionType();
            // Inline objects take the inline top-bevel preset and every other selection type takes
            // the page 3D bevel preset. The selected index is passed as the item with 0 as the
            // third argument, so the fourth entry sends 3.
            if (type == SelectionType.kSelectionInlineObject)
            {
                isExecute = HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame.FrameProxy, (int)TalretecInlineActionSet.kMotionTopBevelPreset, 0, selectedIndex);
            }
            else
            {
                isExecute = HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame.FrameProxy, (int)TalretecPageActionSet.kMotion3DBevelPreset, 0, selectedIndex);
            }
            return isExecute;
        }
    }

    class ShapeBevelTopNoneActor : HwordActor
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
            // For an inline object it returns -1 and leaves ActionId unchanged; otherwise it sets
            // ActionId to the page bevel cancel action and returns it.
            if (type == SelectionType.kSelectionInlineObject)
            {
                return -1;
            }
            else
            {
                ActionId = (int)TalretecPageActionSet.kMotionBevelCancel;
            }

            return ActionId;
        }
    }

}
