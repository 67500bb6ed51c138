/*
 * Turns a spin control's number into a vertical-position value for the shape. The value goes as a
 * float under key 518 of a new set 34.
 */
using HwordDefine;
using TalretecParameterSetModule;

namespace Hword.Actor.Shape
{
    /// <summary>
    /// 图形文字-垂直方式(微调)
    /// </summary>
    internal class VerticalRelativePositionSpinActor : HwordNumberEditableActor
    {
        #region HwordNumberEditableActor 覆盖
        /// <summary>
        /// 选择方式消息回调
        /// </summary>
        /// <param name="value">当前编辑控件的数值</param>
        /// <returns></returns>
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSet parameter = new TalretecParameterSet(34);

            // NaN becomes 0. Other values are cast to float and then divided by 100; for example,
            // 250 is sent as 2.5f.
            parameter.SetFloat(518, 10, double.IsNaN(value) ? 0f : (float)value / 100);
            return parameter;
        }
        #endregion
    }
}
