/*
 * Applies a numeric editor's value as shadow transparency to the active frame's selection,
 * encoding it differently for the two paths. A missing frame, a preview command or a missing UI
 * helper returns false. A frame selection sends a scaled float with an inner-shadow flag in set
 * 32790 with action 55123. Any other selection sends a complemented double under key 585 of set 34
 * with action 55620.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;
using Hword.Actor;
using HwordAppModule;
using HwordDefine;
using TalretecParameterSetModule;


namespace Hword.Actor.Shape
{
    /// <summary>
    /// 图形文字-阴影透明度选中项
    /// </summary>
    class ShapeShadowTransparencyActor : HwordFrameActor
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

            // If the sender is not a numeric editor, the value stays 0. That gives 0.0f on the
            // frame path and 100 on the other path.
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
                // The flag is 1 only when the UI helper reports an inner shadow.
                bool bInner = false;
                if (uiHelper.ContainsInnerShadow())
                {
                    bInner = true;
                }

                TalretecParameterSet parameter = new TalretecParameterSet(32790);

                parameter.SetUInt(40961, 6, bInner == true ? 1 : 0);
                // The frame path divides by 100; for example, 25 becomes 0.25f under key 40962.
                parameter.SetFloat(40962, 10, System.Convert.ToSingle((double)value / 100));
                result = frame.ExecuteSetAction(55123, parameter);

                parameter.Dispose();
                parameter = null;
            }
            else // 设置文字图形消息
            {
                TalretecParameterSet parameter = new TalretecParameterSet(34);


                // The non-frame path sends 100 minus the rounded value. With banker's rounding,
                // 24.6 gives 75 and 24.5 gives 76.
                parameter.SetDouble(585, 11, (100 - System.Math.Round(value)));
                result = frame.ExecuteSetAction(55620, parameter);

                parameter.Dispose();
                parameter = null;
            }
            return result;
        }
    }
}
