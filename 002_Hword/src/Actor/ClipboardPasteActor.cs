/*
 * Opens the clipboard entry selected in the Clipboard widget, which is the second element of
 * args.AddedDatas. It then executes this actor's frame action with default values plus item 517,
 * and fails without an active frame or a selection.
 */
using System.Collections.Generic;
using Hword;
using TalretecOfficeModule;
using Talretec.Controls;
using Talretec.Office.Controls.Widgets;
using TalretecParameterSetModule;

namespace Hword.Actor
{
    class ClipboardPasteActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }

            int nPos = (((IList<object>)args.AddedDatas)[1] as Clipboard).SelectedIndex;
            if (nPos == -1)
            {
                return false;
            }

            ClipboardManagerProxy.GetInstance().OpenItem(nPos);

            TalretecAction Action = frame.CreateAction(ActionId);
            TalretecParameterSet set = new TalretecParameterSet(Action.GetSetId());
            Action.GetDefault(set);
            set.SetUInt(517, 8, 1);
            Action.Execute(set);
            Action.Dispose();
            set.Dispose();
            set = null;


            // After the action runs, entry 0 is opened again, so the selected entry stays open
            // only while the action executes.
            ClipboardManagerProxy.GetInstance().OpenItem(0);

            return true;
        }
    }
}
