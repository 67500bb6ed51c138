/*
 * Inserts a text box template picked from a list by passing the selected index to the frame widget
 * helper as item index with group 0 and ActionId as the control id. No active frame, a non-List
 * sender, a list without an Id, or no selection returns false.
 */
using Talretec.Controls.Widgets;
using HwordAppModule;
using System.Collections.Generic;

namespace Hword.Actor
{
    class InsertTextBoxTemplateActor : HwordFrameActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }
            List list = args.Sender as List;
            if (list == null || list.Id == null)
            {
                return false;
            }
            int index = list.SelectedIndex;
            if (index < 0)
            {
                return false;
            }

            return HwordAppModule.HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(
                frame.FrameProxy, ActionId, 0, index);
        }

    }
}
