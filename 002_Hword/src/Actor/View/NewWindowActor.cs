/*
 * Opens another window on the active frame's document. It then refreshes caption titles for the
 * document read from the active frame again after the new window is created.
 */
using System.Windows.Forms;


using Talretec.Controls;
using Talretec.Controls.Widgets;

using Talretec.Foundation.UI;


namespace Hword.Actor.View
{
    /// <summary>
    /// 新窗口Actor
    /// </summary>
    internal class NewWindowActor : HwordFrameActor
    {

        #region 功能处理
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            // 建立一新窗口
            HwordFrameManager.Instance.CreateFrame(HwordFrameManager.Instance.ActiveFrame.Document);
            HwordFrameManager.Instance.UpdateCaptionTitle(HwordFrameManager.Instance.ActiveFrame.Document);

            return true;
        }


        #endregion

    }
}
