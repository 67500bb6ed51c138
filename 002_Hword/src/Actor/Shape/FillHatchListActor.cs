/*
 * Maps the chosen entry of a fill-pattern list to an action on the active frame. The current
 * selection type decides both the action and the parameter layout. The constructor sets
 * ParameterType to PT. OnGetParameterSet sets ActionId as a side effect each time it builds
 * parameters, so the action follows the selection at that moment. A frame selection is handed to
 * the base class, and any other selection gets a nested set built here.
 */
using Talretec.Controls;
using HwordDefine;
using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Actor.Shape
{
    /// <summary>
    /// 图形文字-填充图案(选择表)
    /// </summary>
    internal class FillHatchListActor : HwordSelectEditableActor
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public FillHatchListActor()
            : base()
        {
            ParameterType = ParameterType.PT;
        }
        #endregion 构造函数

        #region HwordFrameActor 覆盖
        /// <summary>
        /// 合成转化消息数据参数
        /// </summary>
        /// <param name="groupIndex">选项分组Id</param>
        /// <param name="itemIndex">Item Id</param>
        /// <returns></returns>
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            // An item index of -1 returns null before the frame or the selection is consulted.
            if (itemIndex == -1)
            {
                return null;
            }

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return null;
            }

            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy markerProxy = activeFrame.Marker;
            SelectionType selectionType = markerProxy.GetSelectionType();

            if (selectionType == SelectionType.SELECTION_FRAME)
            {
                // For a frame selection, ActionId is switched to 55121 before the base class
                // builds the parameters, so the base sees the updated id.
                ActionId = 55121;
                return base.OnGetParameterSet(groupIndex, itemIndex);
            }
            else
            {
                ActionId = 55652;

                // The parameters are nested: inner set 110 holds the item index under key 516, and
                // inner set 110 is attached to outer set 34 under key 552. For example, choosing
                // entry 3 sends 3 inside the inner set.
                TalretecParameterSet parameter = new TalretecParameterSet(34);
                TalretecParameterSet parameterFill = new TalretecParameterSet(110);

                parameterFill.SetUInt(516, 6, itemIndex);
                parameter.SetItemSet(552, parameterFill);

                // Only the inner set is disposed here, once it has been attached. The outer set is
                // returned undisposed to the caller.
                parameterFill.Dispose();
                parameterFill = null;

                return parameter;
            }
        }
        #endregion HwordFrameActor 覆盖
    }
}
