/*
 * Deletes the clipboard entry that is selected in the Clipboard widget, which is the second
 * element of args.AddedDatas. It returns false when nothing is selected.
 */
using System.Collections.Generic;
using TalretecOfficeModule;
using Talretec.Controls;
using Talretec.Office.Controls.Widgets;

namespace Hword.Actor
{
    class ClipboardDeleteActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            int nPos = (((IList<object>)args.AddedDatas)[1] as Clipboard).SelectedIndex;
            if (nPos == -1)
            {
                return false;
            }

            ClipboardManagerProxy.GetInstance().DeleteItem(nPos);
            return true;
        }
    }
}
