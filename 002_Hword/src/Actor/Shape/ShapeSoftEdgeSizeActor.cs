/*
 * Applies a numeric editor's value as soft-edge size to the active frame's selection. This actor
 * reads the selection type before checking for the UI helper. It then sends the value cast to
 * float, either in set 32792 under key 40961 with action 55125 for a frame selection, or in set 34
 * under key 597 with action 55623 for any other selection.
 */
using Hword.Actor;
using Talretec.Controls;
using Talretec.Foundation.Interface;
using HwordAppModule;
using HwordDefine;
using TalretecParameterSetModule;

namespace Hword.Actor.Shape
{
    /// <summary>
    /// 图形文字-软边选中项
    /// </summary>
    class ShapeSoftEdgeSizeActor : HwordFrameActor
    {
        #region HwordFrameActor 覆盖
        /// <summary>
        /// 单击按钮触发选中项修改当前文字属性消息
        /// </summary>
        /// <param name="args">运行事件数据参数</param>
        /// <returns></returns>
        protected override bool OnRun(RunEventArgs args)
        {
            // A null args ends the run before the frame is fetched.
            if (args == null)
            {
                return false;
            }

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;

            // 预览操作，不做响应
            if (CommandTypeUtil.IsPrevious(args.CommandType))
            {
                return false;
            }

            // 获取Marker
            HwordMarkerProxy markerProxy = frame.Marker;

            // 获取当前选择类型
            SelectionType selectionType = markerProxy.GetSelectionType();

            HwordUIHelper uiHelper = frame.FrameProxy.GetUIHelper();

            if (uiHelper == null)
            {
                return false;
            }

            // A sender that is not a numeric editor leaves the value at 0, which is still sent.
            double value = 0;

            if (args.Sender is ITalretecNumberEditable)
            {
                value = (args.Sender as ITalretecNumberEditable).Value;
            }

            bool result = false;

            // 浮动图文框设置消息
            if (selectionType == SelectionType.SELECTION_FRAME)
            {
                TalretecParameterSet parameter = new TalretecParameterSet(32792);

                // The value is cast directly to float without scaling; for example, 2.5 stays
                // 2.5f.
                parameter.SetFloat(40961, 10, (float)value);
                result = frame.ExecuteSetAction(55125, parameter);

                parameter.Dispose();
                parameter = null;
            }
            else // 设置文字图形消息
            {
                TalretecParameterSet parameter = new TalretecParameterSet(34);

                // The non-frame path uses the same unscaled float, only under key 597 and action
                // 55623.
                parameter.SetFloat(597, 10, (float)value);
                result = frame.ExecuteSetAction(55623, parameter);

                parameter.Dispose();
                parameter = null;
            }

            return result;
        }
        #endregion
    }
}
