/*
 * Applies a numeric editor's value as shadow skew to the active frame's selection. A missing frame
 * or a missing UI helper returns false. Preview commands are not filtered here, so they are
 * applied like any other command. A frame selection sends a float with an inner-shadow flag in set
 * 32790 with action 55123. Any other selection sends an integer under key 580 of set 34 with
 * action 55620.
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
    /// 图形文字-阴影倾斜选中项
    /// </summary>
    class ShapeShadowSkewActor : HwordFrameActor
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
            // A sender that is not a numeric editor leaves the skew at 0, which is still sent.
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

                parameter.SetUInt(40961, 6, bInner == true ? 1 : 0);
                // On the frame path, the skew keeps its fraction and is sent as a float under key
                // 40968.
                parameter.SetFloat(40968, 10, System.Convert.ToSingle(value));
                result = frame.ExecuteSetAction(55123, parameter);

                parameter.Dispose();
                parameter = null;
            }
            else // 设置文字图形消息
            {
                TalretecParameterSet parameter = new TalretecParameterSet(34);

                // Convert.ToInt32 rounds to the nearest integer, with ties going to the even one.
                // For example, 2.6 gives 3, 2.5 gives 2 and 3.5 gives 4.
                parameter.SetInt(580, 9, System.Convert.ToInt32(value));
                result = frame.ExecuteSetAction(55620, parameter);

                parameter.Dispose();
                parameter = null;
            }

            return result;
        }
    }
}
