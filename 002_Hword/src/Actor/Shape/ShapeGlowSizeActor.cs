/*
 * Applies the number from a numeric editor as the glow size of the current selection in the active
 * frame. OnRun returns false for a missing frame, for a preview command, and when the frame has no
 * UI helper. Otherwise it sends the value as a float. A frame selection sends it in set 32791
 * under key 40963 with action 55124. Any other selection sends it in set 34 under key 595 with
 * action 55622.
 */
using Talretec.Controls;
using Hword.Actor;
using Talretec.Foundation.Interface;
using HwordAppModule;
using HwordDefine;
using TalretecParameterSetModule;

namespace Hword.Actor.Shape
{
    /// <summary>
    /// 图形文字-发光大小选中项
    /// </summary>
    class ShapeGlowSizeActor : HwordFrameActor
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

            // 预览操作，不做响应
            if (CommandTypeUtil.IsPrevious(args.CommandType))
            {
                return false;
            }

            HwordUIHelper uiHelper = frame.FrameProxy.GetUIHelper();
            if (uiHelper == null)
            {
                return false;
            }

            // A sender that is not a numeric editor leaves the value at 0, and 0 is still sent.
            double value = 0;
            if (args.Sender is ITalretecNumberEditable)
            {
                value = (args.Sender as ITalretecNumberEditable).Value;
            }

            HwordMarkerProxy markerProxy = frame.Marker;
            SelectionType selectionType = markerProxy.GetSelectionType();

            bool result = false;

            // 贴接图文框设置消息
            if (selectionType == SelectionType.SELECTION_FRAME)
            {
                TalretecParameterSet parameter = new TalretecParameterSet(32791);

                // The value is passed through without scaling; for example, 5 is sent as 5.0f.
                parameter.SetFloat(40963, 10, System.Convert.ToSingle(value));
                result = frame.ExecuteSetAction(55124, parameter);

                parameter.Dispose();
                parameter = null;
            }
            else // 设置文字图形消息
            {
                TalretecParameterSet parameter = new TalretecParameterSet(34);

                // The non-frame path sends the same unscaled float, only under a different set,
                // key and action.
                parameter.SetFloat(595, 10, System.Convert.ToSingle(value));
                result = frame.ExecuteSetAction(55622, parameter);

                parameter.Dispose();
                parameter = null;
            }
            return result;
        }
        #endregion
    }
}
