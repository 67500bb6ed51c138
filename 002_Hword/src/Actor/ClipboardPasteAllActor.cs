/*
 * Executes this actor's frame action once for each stored clipboard entry, in index order, opening
 * each entry just before its action runs.
 */
using Hword;
using TalretecOfficeModule;
using Talretec.Controls;
using TalretecParameterSetModule;

namespace Hword.Actor
{
    class ClipboardPasteAllActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }

            int i, nCount;
            nCount = ClipboardManagerProxy.GetInstance().GetItemCount();

            if (nCount > 0)
            {
                // Each pass creates and disposes its own action and parameter set. With zero
                // entries the loop is skipped and the run still returns true.
                for (i = 0; i < nCount; i++)
                {
                    ClipboardManagerProxy.GetInstance().OpenItem(i);

                    TalretecAction Action = frame.CreateAction(ActionId);
                    TalretecParameterSet set = new TalretecParameterSet(Action.GetSetId());
                    Action.GetDefault(set);
                    set.SetUInt(517, 8, 1);
                    Action.Execute(set);
                    Action.Dispose();
                    set.Dispose();
                    set = null;
                }
            }
            return true;
        }
    }
}
