
using TalretecParameterSetModule;
using static HwordDefine.HwordCoreDef;
using static HwordDefine.HwordVariantDef;

namespace Hword.Actor.Shape
{
    /// <summary>
    /// 수평 방향 상대 위치 라디오 버튼에 대한 이벤트 처리
    /// </summary>
    internal class HorizontalRelativePositionRadioActor : HwordSelectEditableActor
    {
        #region Override Functions(HwordSelectEditableActor)

        /// <summary>
        /// 라디오 버튼이 실행되면 호출됨
        /// </summary>
        /// <param name="groupIndex">그룹 인덱스</param>
        /// <param name="itemIndex">아이템 인덱스</param>
        /// <returns>파라미터 셋</returns>
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            TalretecParameterSet paraSet = new TalretecParameterSet((int)EHwordElementType.HwordNodeProp);
            // Setting point-to on, relative-from to 3 and item 516 to -1 puts the object into
            // relative position mode.
            paraSet.SetInt(P_HO_SHPDLG_HORIZONTALPOINTTO , EHwordParameterType.PrmNU_CheckBox_Sel , (int)EHwordRunState.eTrueValue);
            paraSet.SetInt(P_HO_SHPDLG_RELATIVEFROM, EHwordParameterType.PrmComboBox_Sel, 3);
            paraSet.SetInt(516, EHwordParameterType.PrmComboBox_Sel, -1);
            return paraSet;
        }

        #endregion
    }

}
