using System.Windows.Controls;

using TalretecParameterSetModule;
using static HwordDefine.HwordVariantDef;

namespace Hword.Actor.Shape
{
    /// <summary>
    /// 수평 방향  절대 위치 스핀 버튼에 대한 이벤트 처리
    /// </summary>
    internal class HorizontalAbsolutePositionSpinActor : HwordNumberEditableActor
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
            float emu = 0;
            // An empty spin gives NaN, which is sent as position 0 rather than as NaN.
            if (!(double.IsNaN(value)))
            {
                emu = (float)value;
            }
            paraSet.SetInt(P_HO_SHPDLG_HORIZONTALPOINTTO, EHwordParameterType.PrmNU_CheckBox_Sel, (int)EHwordRunState.eFalseValue);
            // Setting item 516 to -1 leaves alignment mode so that the absolute point takes
            // effect.
            paraSet.SetInt(516, EHwordParameterType.PrmComboBox_Sel, -1);
            // The spin value is in EMU and the position is stored in twips.
            paraSet.SetFloat(P_HO_SHPDLG_HORIZONTALPOINT, EHwordParameterType.PrmUnit_Name, Util.HwordUnitConverter.ConvertEmuToTwip(emu));

            return paraSet;
        }

        #endregion
    }
}
