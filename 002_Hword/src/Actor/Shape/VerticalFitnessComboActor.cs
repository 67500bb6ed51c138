
using TalretecParameterSetModule;
using static HwordDefine.HwordCoreDef;
using static HwordDefine.HwordVariantDef;

namespace Hword.Actor.Shape
{
    /// <summary>
    /// 수직 방향 맞춤 콤보 박스에 대한 이벤트 처리
    /// </summary>
    internal class VerticalFitnessComboActor : HwordSelectEditableActor
    {
        #region Override Functions(HwordSelectEditableActor)

        /// <summary>
        /// 수직 방향 맞춤 콤보 박스에서 선택할 때 호출됨
        /// </summary>
        /// <param name="groupIndex">그룹 인덱스</param>
        /// <param name="itemIndex">아이템 인덱스</param>
        /// <returns>파라미터 셋</returns>
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            TalretecParameterSet paraset = new TalretecParameterSet((int)EHwordElementType.HwordNodeProp);

	        // Combo items 0 to 4 are stored one higher, as 1 to 5, in item 520; any other index
	        // passes through unchanged.
	        switch(itemIndex)
	        {
	        case 0:
		        itemIndex = 1;
		        break;
	        case 1:
		        itemIndex = 2;
		        break;
	        case 2:
		        itemIndex = 3;
		        break;
	        case 3:
		        itemIndex = 4;
		        break;
	        case 4:
		        itemIndex = 5;
		        break;
	        }

            paraset.SetInt(520, EHwordParameterType.PrmComboBox_Sel, itemIndex);

            return paraset;
        }

        #endregion
    }
}
