/*
 * Handles a pick from a page-number list: it takes the active frame, the List that raised the
 * event and its selected index, and forwards the index to the frame's group-item handler under the
 * id 54308.
 */
using Talretec.Controls.Widgets;
using HwordDefine;
using System.Collections.Generic;

namespace Hword.Actor.Page
{
    class InsertPageNumTopActor : HwordSelectEditableActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return false;

            List list = args.Sender as List;
            if (list == null)
                return false;

            // A negative index means nothing is selected, so the run returns false, like the other
            // early exits, without calling the handler.
            int selectedIndex = list.SelectedIndex;
            if (selectedIndex < 0)
                return false;

            return HwordAppModule.HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame.FrameProxy, 54308,
                                0, selectedIndex, false);
        }
    }
}
