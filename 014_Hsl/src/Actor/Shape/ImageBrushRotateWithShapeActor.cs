/*
 * Sends whether an image fill rotates with its shape. The Check's state goes to key 40973 of a
 * 32787 set, which is nested under key 40966 of a SetId set that also holds 40962 = 3. The current
 * frame then executes action 45448.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Hsl.Define;
using HslAppModule;
using TalretecParameterSetModule;

namespace Hsl.Actor.Shape
{
    /// <summary>
    /// 图片对象的填充与对象一起旋转
    /// </summary>
    class ImageBrushRotateWithShapeActor : HslFrameActor
    {
        /// <summary>
        /// 响应动作
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            var current = HslApp.Instance.Current;
            if (current == null)
                return false;

            var check = args.Sender as Check;
            if (check == null)
                return false;

            //构造参数
            var bfmt = new TalretecParameterSet(this.SetId);
            var rect_palette = new TalretecParameterSet(32787);
            // Checked writes 1 and unchecked writes 0, the reverse of SetTileStyleActor's mapping.
            rect_palette.SetUInt(40973, 6, check.IsChecked.Value ? 1 : 0);

            bfmt.SetItemSet(40966, rect_palette);
            bfmt.SetUInt(40962, 6, 3);

            var bRet = current.ExecuteSetAction(45448, bfmt);

            // Both sets are disposed only after ExecuteSetAction has returned.
            rect_palette.Dispose();
            rect_palette = null;

            bfmt.Dispose();
            bfmt = null;

            return bRet;
        }
    }
}
