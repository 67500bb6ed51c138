/*
 * Translates the selected entry of a vertical-position combo into an anchor value for the shape.
 * OnGetParameterSet maps item indices 0 to 5 onto six AnchorValue members and returns the chosen
 * value as an int under key 519 of a new set 34. The group index is ignored.
 */
using Talretec.Controls;
using HwordDefine;
using TalretecParameterSetModule;

namespace Hword.Actor.Shape
{
    /// <summary>
    /// 图形文字-垂直方式(组合选择)
    /// </summary>
    internal class VerticalRelativePositionComboActor : HwordSelectEditableActor
    {
        #region HwordSelectEditableActor 覆盖
        /// <summary>
        /// 选择方式消息回调
        /// </summary>
        /// <param name="groupIndex">选项分组Id</param>
        /// <param name="itemIndex">Item Id</param>
        /// <returns></returns>
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            TalretecParameterSet parameter = new TalretecParameterSet(34);
            // ANCHOR_MARGIN is the starting value, so an index outside 0 to 5, such as -1 or 6,
            // sends the same value as index 0.
            HwordCoreDef.AnchorValue value = HwordCoreDef.AnchorValue.ANCHOR_MARGIN;

            // The mapping is fixed by position: 0 margin, 1 page, 2 margin top, 3 margin bottom, 4
            // margin inside, 5 margin outside. Reordering the combo entries would change which
            // anchor each entry sends.
            switch (itemIndex)
            {
                case 0:
                    value = HwordCoreDef.AnchorValue.ANCHOR_MARGIN;
                    break;
                case 1:
                    value = HwordCoreDef.AnchorValue.ANCHOR_PAGE;
                    break;
                case 2:
                    value = HwordCoreDef.AnchorValue.ANCHOR_MARGIN_TOP;
                    break;
                case 3:
                    value = HwordCoreDef.AnchorValue.ANCHOR_MARGIN_BOTTOM;
                    break;
                case 4:
                    value = HwordCoreDef.AnchorValue.ANCHOR_MARGIN_INSIDE;
                    break;
                case 5:
                    value = HwordCoreDef.AnchorValue.ANCHOR_MARGIN_OUTSIDE;
                    break;
                default:
                    break;
            }

            // The enum is sent as its underlying int, so the numeric values of the AnchorValue
            // members are what reach the frame.
            parameter.SetInt(519, 5, (int)value);
            return parameter;
        }
        #endregion
    }
}
