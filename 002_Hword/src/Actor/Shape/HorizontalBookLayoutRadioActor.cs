
using TalretecParameterSetModule;
using static HwordDefine.HwordCoreDef;
using static HwordDefine.HwordVariantDef;

namespace Hword.Actor.Shape
{
    /// <summary>
    /// 수평 방향 책으로 라디오 버튼에 대한 이벤트 처리
    /// </summary>
    internal class HorizontalBookLayoutRadioActor : HwordSelectEditableActor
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
	        // This radio sets alignment item 516 to 3 and relative-from to 2, the same values the
	        // book-layout combo sends for its first item.
	        paraSet.SetInt(516, EHwordParameterType.PrmComboBox_Sel , 3);
	        paraSet.SetInt(P_HO_SHPDLG_RELATIVEFROM, EHwordParameterType.PrmComboBox_Sel , 2);
            return paraSet;
        }

        #endregion
    }
}
