/*
 * Runs the entry chosen in a custom-show list by adding the list's selected index to this actor's
 * ActionId and executing that action on the current frame. OnRun returns false on every path.
 */
using System.Collections.Generic;
using Hsl.Define;
using Hsl.Dlg;

namespace Hsl.Actor.SlideShow
{
    class CustomShowListActor : HslFrameActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (null == frame)
            {
                return false;
            }
            Talretec.Controls.Widgets.List list = args.Sender as Talretec.Controls.Widgets.List;
            if (null == list)
            {
                return false;
            }

            // With ActionId 100 and index 2 selected, action 102 runs.
            frame.ExecuteAction(ActionId + list.SelectedIndex);

            return false;
        }
    }

}
