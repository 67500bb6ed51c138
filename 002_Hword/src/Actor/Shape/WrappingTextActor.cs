using HwordAppModule;
using HwordDefine;
using TalretecParameterSetModule;
using static HwordDefine.HwordVariantDef;

namespace Hword.Actor.Shape
{
    /// <summary> 
    /// 글자 배치 방식 액터
    /// </summary>
    internal class WrappingTextActor : HwordSelectEditableActor
    {
        #region Override Functions(HwordSelectEditableActor)

        /// <summary>
        /// 선택되었을 때 RunActor로 전달할 파라미터를 생성시킨다
        /// </summary>
        /// <param name="groupIndex">선택된 콤보박스 그룹인덱스</param>
        /// <param name="itemIndex">선택된 콤보박스 아이템 인덱스</param>
        /// <returns>컨트롤이 선택되었을 때 실행시킬 커맨드 용 파라미터</returns>
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            TalretecParameterSet parameterSet = new TalretecParameterSet(SetId);
            // The combo item index is passed unchanged as the wrap type, so the combo's item order
            // must match the wrap type values.
            parameterSet.SetUInt(P_HO_WRA_WRAPTYPE, 9, itemIndex);
            return parameterSet;
        }

        #endregion

    }

}
