
using TalretecParameterSetModule;
using static HwordDefine.HwordCoreDef;
using static HwordDefine.HwordVariantDef;

namespace Hword.Actor.Shape
{
    /// <summary>
    /// 수평 방향 책으로 콤보박스에 대한 이벤트처리
    /// </summary>
    internal class HorizontalBookLayoutComboActor : HwordSelectEditableActor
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
            TalretecParameterSet paraset = new TalretecParameterSet((int)EHwordElementType.HwordNodeProp);

            // Book-layout items 0 and 1 are offset to 3 and 4 of item 516; any other index passes
            // through unchanged.
            switch (itemIndex)
            {
                case 0:
                    itemIndex = 3;
                    break;
                case 1:
                    itemIndex = 4;
                    break;
            }

            paraset.SetInt(516, EHwordParameterType.PrmComboBox_Sel, itemIndex);
            return paraset;
        }

        #endregion

    }

}
