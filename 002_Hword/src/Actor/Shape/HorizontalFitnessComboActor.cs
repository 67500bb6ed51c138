using HwordAppModule;
using HwordDefine;

using TalretecParameterSetModule;
using static HwordDefine.HwordCoreDef;
using static HwordDefine.HwordVariantDef;

namespace Hword.Actor.Shape
{
    /// <summary>
    /// 수평 방향 맞춤 콤보 박스에 대한 이벤트 처리
    /// </summary>
    internal class HorizontalFitnessComboActor : HwordSelectEditableActor
    {
        #region Override Functions(HwordSelectEditableActor)

        /// <summary>
        /// 수평 방향 맞춤 콤보 박스에서 선택할 때 호출됨
        /// </summary>
        /// <param name="groupIndex">그룹 인덱스</param>
        /// <param name="itemIndex">아이템 인덱스</param>
        /// <returns>파라미터 셋</returns>
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            TalretecParameterSet paraset = new TalretecParameterSet((int)EHwordElementType.HwordNodeProp);
            // The combo index is written directly to item 516, so the combo order must match the
            // stored alignment values.
            paraset.SetInt(516, EHwordParameterType.PrmComboBox_Sel, itemIndex);
            return paraset;
        }

        #endregion
    }

}
