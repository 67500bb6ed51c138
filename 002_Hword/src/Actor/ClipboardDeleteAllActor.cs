/*
 * Asks for confirmation through a warning message and clears every stored clipboard item only when
 * the answer is 6. The run counts as handled whatever the answer is.
 */
using TalretecOfficeModule;
using Talretec.Controls;
using TalretecParameterSetModule;

namespace Hword.Actor
{
    class ClipboardDeleteAllActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {    // '모두 지우시겠습니까?' 물어보고
            int nRet = ((Talretec.Controls.Framework)HwordApp.Framework).WarningMessageUsingKey("IDS_CLIPBOARD_DELETE_ALL_QUESTION", "IDS_Clipboard", 4);
            if (nRet == 6)
             {    //  '예' 버튼이면 모두 삭제
                ClipboardManagerProxy.GetInstance().DeleteAllItems();
            }

            return true;
        }
    }
}
