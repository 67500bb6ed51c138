/*
 * Dispatches the text-to-table option. With an active frame present, integer item 512 of the
 * incoming set picks which dialog actor runs: 1 runs InsertTableDlg and 2 runs TextToTableDlg.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using System.Windows;

namespace Hword.Actor.Table
{
    // 文本转表格
    [HwordActorType(HwordActorType.Frame, HwordCommand = HwordDefine.ActionID.TEXT_TO_TABLE_OPTION)]
    internal class TextToTableOptionDlgActor : HwordActor
    {
        protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
        {
            // 获取当前分区
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;

            if (frame == null)
            {
                return false;
            }
            // The chosen actor's result is returned as this command's result.
            int nValue = set.GetInt(512);
            switch (nValue)
            {
                case 1:
                    {
                        return HwordApp.ActorManager.Run("InsertTableDlg");
                    }
                case 2:
                    {
                        return HwordApp.ActorManager.Run("TextToTableDlg");
                    }
                // Any other value, such as 0 or 3, opens nothing.
                default:
                    return false;
            }            
        }
    }
}
