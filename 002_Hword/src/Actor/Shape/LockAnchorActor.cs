/*
 * Sends the state of a checkable control to the active frame as a single value. When the control
 * is checked, 1 is written under key 523 of a set made from the inherited SetId, and 0 is written
 * otherwise. That set is then run with the inherited ActionId, and OnRun reports the result of
 * that call.
 */
using Talretec.Controls;
using Hword.Actor;
using HwordDefine;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;

namespace Hword.Actor.Shape
{
    /// <summary>
    /// 图形文字-锁定参考标记选中项
    /// </summary>
    internal class LockAnchorActor : HwordFrameActor
    {
        #region HwordFrameActor 覆盖
        /// <summary>
        /// 单击按钮触发选中项修改当前文字属性消息
        /// </summary>
        /// <param name="args">运行事件数据参数</param>
        /// <returns></returns>
        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;

            if (frame == null)
            {
                return false;
            }

            // A missing frame or a sender that is not checkable ends the run with false before any
            // set is built.
            ITalretecCheckable checkable = args.Sender as ITalretecCheckable;

            if (checkable == null)
            {
                return false;
            }

            // 封装数据参数
            TalretecParameterSet parameterSet = new TalretecParameterSet(SetId);

            parameterSet.SetInt(523, 5, (bool)checkable.IsChecked == true ? 1 : 0);

            // 发送消息
            bool result = frame.ExecuteSetAction(ActionId, parameterSet);

            // Disposal happens after ExecuteSetAction, once the frame call is finished with the
            // set.
            parameterSet.Dispose();
            parameterSet = null;

            return result;
        }
        #endregion
    }
}
