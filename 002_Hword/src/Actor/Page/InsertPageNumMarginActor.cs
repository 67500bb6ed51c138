using Talretec.Controls.Widgets;
using HwordDefine;
using System.Collections.Generic;

namespace Hword.Actor.Page
{
    /// <summary>
    /// Same handling as the top gallery, but for the margin page-number gallery, forwarding with
    /// group id 54310.
    /// </summary>
    class InsertPageNumMarginActor : HwordSelectEditableActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return false;

            List s = args.Sender as List;
            if (s == null)
                return false;

            int selectedIndex = s.SelectedIndex;
            // Without a selection there is nothing to insert, so a negative index ends the command
            // here.
            if (selectedIndex < 0)
                return false;

            return HwordAppModule.HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame.FrameProxy, 54310,
                                0, selectedIndex, false);
        }
    }
}
