/*
 * Maps the horizontal book-layout reference combo to an anchor value and packs it into a new
 * node-property parameter set under P_HO_SHPDLG_RELATIVEFROM; the group index is not read.
 */
using HwordAppModule;
using HwordDefine;

using TalretecParameterSetModule;
using static HwordDefine.HwordCoreDef;
using static HwordDefine.HwordVariantDef;

namespace Hword.Actor.Shape
{
    /// <summary>
    /// 수평 방향 책으로 콤보박스에 대한 이벤트처리
    /// </summary>
    internal class HorizontalBookLayoutRelativeToActor : HwordSelectEditableActor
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
            // The mapping has two entries: 0 gives margin, 1 gives page, and any other index keeps
            // this margin default.
            AnchorValue value = AnchorValue.ANCHOR_MARGIN;
            switch (itemIndex)
            {
                case 0:
                    value = AnchorValue.ANCHOR_MARGIN;
                    break;
                case 1:
                    value = AnchorValue.ANCHOR_PAGE;
                    break;
            }
            // Index 1 therefore stores (int)ANCHOR_PAGE, the same value the longer horizontal
            // combos send for their item 1, because all of them write this key.
            paraset.SetInt(P_HO_SHPDLG_RELATIVEFROM, EHwordParameterType.PrmComboBox_Sel, (int)value);
            return paraset;
        }

        #endregion

    }

}
