/*
 * Inserts a table sized by a row/column picker. After the base OnRun, it reads the picker's column
 * and row counts and rejects a zero in either one. It then sends the counts to the active frame as
 * engine action 54361, in a new set built with id 23.
 */
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hword.Actor.Table
{
    // 插入表格（行列）
    [HwordActorType(HwordActorType.Frame, HwordCommand = HwordDefine.ActionID.ACTION_TABLE_ADDTABLE_ROWCOL)]
    internal class InsertTableRowColActor : HwordFrameActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            // The base result is not used; this method decides the outcome on its own.
            base.OnRun(args);

            RowCol box = args.Sender as RowCol;
            if (box == null)
            {
                return false;
            }

            int nCol = box.ColCount;
            int nRow = box.RowCount;
            // For example, a 3-column, 0-row pick gives nRow 0, so no table is inserted.
            if ((nCol==0)||(nRow==0))
            {
                return false;
            }

            // 获取当前分区
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }

            TalretecParameterSetModule.TalretecParameterSet sendSet =
                new TalretecParameterSetModule.TalretecParameterSet(23);
            sendSet.SetInt(512,5,nCol);
            sendSet.SetInt(513,5,nRow);
                                // Item 514 is always sent as -1, alongside the column count in 512
                                // and the row count in 513.
                                sendSet.SetInt(514,5,-1);            
            bool result = frame.ExecuteSetAction(54361, sendSet);
            // The result is captured before the set is disposed, so it can still be returned.
            sendSet.Dispose();
            sendSet = null;

            return result;
        }
    }
}
