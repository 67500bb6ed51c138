using System.Windows.Controls;

using TalretecParameterSetModule;
using static HwordDefine.HwordVariantDef;

namespace Hword.Actor.Shape
{
    /// <summary>
    /// 수평 방향 상대 위치 스핀 버튼에 대한 이벤트 처리
    /// </summary>
    internal class HorizontalRelativePositionSpinActor : HwordNumberEditableActor
    {
        #region Override Functions

        /// <summary>
        /// 스핀 버튼 컨트롤의 값이 변경됨
        /// </summary>
        /// <param name="value">변경된 값</param>
        /// <returns>파라미터 셋</returns>
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSet paraSet = new TalretecParameterSet((int)EHwordElementType.HwordNodeProp);
            // The spin shows a percentage and the stored value is a fraction, so 25 becomes 0.25.
            paraSet.SetFloat(P_HO_SHPDLG_HORIZONTALPOINT, EHwordParameterType.PrmUnit_Name, double.IsNaN(value) ? 0f : (float)value / 100f);
            return paraSet;
        }

        #endregion
    }
}
