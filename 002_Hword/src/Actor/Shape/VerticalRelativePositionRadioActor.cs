/*
 * Builds a fixed parameter set for a vertical-position radio option, regardless of which group or
 * item was chosen. Every call returns set 34 with 1 under key 517, 3 under key 519 and -1 under
 * key 520.
 */
using Talretec.Controls;
using HwordAppModule;
using HwordDefine;
using TalretecParameterSetModule;

namespace Hword.Actor.Shape
{
    /// <summary>
    /// 图形文字—垂直方式(是非选择)
    /// </summary>
    internal class VerticalRelativePositionRadioActor : HwordSelectEditableActor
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

            // These three values are constants, so both groupIndex and itemIndex have no effect on
            // what is sent.
            parameter.SetInt(517, 5, 1);
            parameter.SetInt(519, 5, 3);
            parameter.SetInt(520, 5, -1);
            return parameter;
        }
        #endregion
    }
}
