/*
 * Applies a numeric editor's value as the shadow angle of the active frame's selection. This actor
 * checks for the UI helper before the preview check. A frame selection then sends set 32790 with
 * action 55123, carrying an inner-shadow flag and the angle. Any other selection sends the angle
 * under key 582 of set 34 with action 55620. Every early exit returns false.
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
    /// 图形文字-阴影角度选中项
    /// </summary>
    class ShapeShadowAngleActor : HwordFrameActor
    {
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

            HwordUIHelper uiHelper = frame.FrameProxy.GetUIHelper();
            if (uiHelper == null)
            {
                return false;
            }

            // 预览操作，不做响应
            if (CommandTypeUtil.IsPrevious(args.CommandType))
            {
                return false;
            }


            // A sender that is not a numeric editor leaves the angle at 0, and that 0 is still
            // sent.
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
                // The flag is 1 when the UI helper reports an inner shadow and 0 otherwise.
                bool bInner = false;
                if (uiHelper.ContainsInnerShadow())
                {
                    bInner = true;
                }

                TalretecParameterSet parameter = new TalretecParameterSet(32790);

                // The flag under key 40961 travels in the same set as the angle under key 40965.
                parameter.SetUInt(40961, 6, bInner == true ? 1 : 0);
                parameter.SetFloat(40965, 10, System.Convert.ToSingle(value));
                result = frame.ExecuteSetAction(55123, parameter);

                parameter.Dispose();
                parameter = null;
            }
            else // 设置文字图形消息
            {
                TalretecParameterSet parameter = new TalretecParameterSet(34);

                // The angle is sent unscaled as a float; for example, 45 becomes 45.0f.
                parameter.SetFloat(582, 10, System.Convert.ToSingle(value));
                result = frame.ExecuteSetAction(55620, parameter);

                parameter.Dispose();
                parameter = null;
            }

            return result;
        }
    }
}
