/*
 * Handles the delete-cell option command. It reads integer item 512 from the incoming set and
 * dispatches on it. Value 1 opens the DeleteCellDlg actor. Values 2 to 4 each run one fixed engine
 * action on the active frame. The result of that call becomes the command's result.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using System.Windows;

namespace Hword.Actor.Table
{
    // 单元格编辑 - 删除单元格 - 对话框 处理
    [HwordActorType(HwordActorType.Frame, HwordCommand = HwordDefine.ActionID.DELETE_CELL_OPTION)]
    internal class DeleteCellOptionActor : HwordActor
    {
        protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
        {
            // 获取当前分区
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;

            // With no active frame, nothing is dispatched, not even the dialog for value 1.
            if (frame == null)
            {
                return false;
            }

            int nValue = set.GetInt(512);
            switch (nValue)
            {
                case 1:
                    {
                        return HwordApp.ActorManager.Run("DeleteCellDlg");
                    }
                    // 单元格整体上移
                case 2:
                    {
                        return frame.ExecuteAction(54815);
                    }
                    // 单元格整体左移
                case 3:
                    {
                        return frame.ExecuteAction(54813);
                    }
                    // 删除整行
                case 4:
                    {
                        return frame.ExecuteAction(54814);
                    }
            }
            // Values outside 1–4 have no case; for example, 0 or 5 falls through to here and
            // fails.
            return false;
        }
    }    
}
