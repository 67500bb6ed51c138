/*
 * Opens the clipboard entry selected in the sending list control and then executes this actor's
 * frame action. The run fails early when args, the active frame, an editable-list sender or a
 * selection (index -1) is missing.
 */
using TalretecOfficeModule;
using Talretec.Controls;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;

namespace Hword.Actor
{
    class ClipboardListActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }

            ITalretecSelectEditable list = args.Sender as ITalretecSelectEditable;
            if (list == null)
            {
                return false;
            }
            int nPos = (list as ITalretecSelectable).SelectedIndex;
            if (nPos == -1)
            {
                return false;
            }

            ClipboardManagerProxy.GetInstance().OpenItem(nPos);

            // The action is filled with its defaults, gets item 517 set, and runs once. Both the
            // action and the set are disposed right after.
            TalretecAction Action = frame.CreateAction(ActionId);
            TalretecParameterSet set = new TalretecParameterSet(Action.GetSetId());
            Action.GetDefault(set);
            set.SetUInt(517, 8, 1);
            Action.Execute(set);
            Action.Dispose();
            set.Dispose();
            set = null;

            return true;
        }
    }
}
