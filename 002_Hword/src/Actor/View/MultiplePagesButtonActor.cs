/*
 * Follows the same flow as MirrorPageActor, but uses the row and column counts picked in the
 * RowCol widget. The zoom comes from ComputeZoomMultiPage for those counts, and item 514 receives
 * the column count.
 */
using System.Windows.Forms;


using Talretec.Controls;
using Talretec.Controls.Widgets;


using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;




namespace Hword.Actor.View
{
    /// <summary>
    /// 多版式Actor
    /// </summary>
    internal class MultiplePagesButtonActor : HwordFrameActor
    {

        #region 功能处理
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            base.OnRun(args);

            RowCol rowCol = args.Sender as RowCol;
            if (rowCol == null)
            {
                return false;
            }
            int col = rowCol.ColCount;
            int row = rowCol.RowCount;
            // A zero row or column count returns false before the frame is read or any zoom is
            // computed.
            if (col == 0 || row == 0)
            {
                return false;
            }

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }
            float zoom = ((HwordFrame)frame).FrameProxy.ComputeZoomMultiPage(rowCol.RowCount, rowCol.ColCount);

            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(41);
            set.SetUInt(512, 8, 4);
            set.SetFloat(513, 10, zoom);
            set.SetUInt(514, 8, col);


            bool bres = ((HwordFrame)frame).ExecuteSetAction(54018, set);
            set.Dispose();
            set = null;


            return true;
        }


        #endregion

    }
}
