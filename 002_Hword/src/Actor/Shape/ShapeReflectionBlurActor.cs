/*
 * Sends a numeric editor's value as reflection blur for a non-frame selection in the active frame.
 * The run first passes the frame, preview and UI-helper checks. After that, a frame selection
 * sends nothing and returns false. Any other selection gets the value as a float under key 591 of
 * set 34, run with action 55621.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;
using Hword.Actor;
using HwordAppModule;
using HwordDefine;
using TalretecParameterSetModule;

namespace Hword.Actor.Shape
{
    class ShapeReflectionBlurActor : HwordFrameActor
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

            // If the sender is not a numeric editor, the value stays 0 and is still sent on the
            // non-frame path.
            double value = 0;
            if (args.Sender is ITalretecNumberEditable)
            {
                value = (args.Sender as ITalretecNumberEditable).Value;
            }
            HwordMarkerProxy markerProxy = frame.Marker;
            SelectionType selectionType = markerProxy.GetSelectionType();
            bool result = false;

            // No action is issued for a frame selection, so the result stays false.
            if (selectionType == SelectionType.SELECTION_FRAME)
            {
                result = false;
            }
            else
            {
                TalretecParameterSet parameter = new TalretecParameterSet(34);

                // The value is not scaled; for example, 8 is sent as 8.0f.
                parameter.SetFloat(591, 10, System.Convert.ToSingle(value));
                result = frame.ExecuteSetAction(55621, parameter);
                parameter.Dispose();
                parameter = null;
            }
            return result;
        }
    }
}
