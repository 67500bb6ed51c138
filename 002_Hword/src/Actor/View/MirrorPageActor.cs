/*
 * Shows two pages side by side. It computes the zoom that fits one row of two pages, then runs
 * action 54018 with item 512 set to 4, item 513 set to that zoom and item 514 set to 2 columns.
 * ZoomDlgActor maps engine zoom type 4 to dialog widget index 9.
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
    internal class MirrorPageActor : HwordFrameActor
    {

        #region 功能处理
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            base.OnRun(args);


            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }
            float zoom = ((HwordFrame)frame).FrameProxy.ComputeZoomMultiPage(1 , 2);

            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(41);
            set.SetUInt(512, 8, 4);
            set.SetFloat(513, 10, zoom);
            set.SetUInt(514, 8, 2);


            bool bres = ((HwordFrame)frame).ExecuteSetAction(54018, set);
            set.Dispose();
            set = null;

            return true;
        }


        #endregion

    }
}
