
/*
 * Maps the vertical absolute-position combo selection to an AnchorValue and returns it under
 * parameter 519 in a new node-property parameter set; only the item index is read.
 */
using TalretecParameterSetModule;
using static HwordDefine.HwordCoreDef;
using static HwordDefine.HwordVariantDef;

namespace Hword.Actor.Shape
{
    /// <summary>
    ///  수직 방향 절대 위치 콤보 박스에 대한 이벤트 처리
    /// </summary>
    internal class VerticalAbsolutePositionComboActor : HwordSelectEditableActor
    {
        #region Override Functions(HwordSelectEditableActor)

        /// <summary>
        /// 절대 위치 콤보 박스에서 선택할 경우 호출됨
        /// </summary>
        /// <param name="groupIndex">그룹 인덱스</param>
        /// <param name="itemIndex">아이템 인덱스</param>
        /// <returns>파라미터 셋</returns>
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            TalretecParameterSet paraset = new TalretecParameterSet((int)EHwordElementType.HwordNodeProp);
            // Used for item 0 and for any index outside 0 to 7.
            AnchorValue value = AnchorValue.ANCHOR_MARGIN;
            // Vertical order is margin, page, paragraph, line, then top, bottom, inside and
            // outside margin; item 3, for example, yields ANCHOR_LINE.
            switch (itemIndex)
            {
                case 0:
                    value = AnchorValue.ANCHOR_MARGIN;
                    break;
                case 1:
                    value = AnchorValue.ANCHOR_PAGE;
                    break;
                case 2:
                    value = AnchorValue.ANCHOR_PARAGRAPH;
                    break;
                case 3:
                    value = AnchorValue.ANCHOR_LINE;
                    break;
                case 4:
                    value = AnchorValue.ANCHOR_MARGIN_TOP;
                    break;
                case 5:
                    value = AnchorValue.ANCHOR_MARGIN_BOTTOM;
                    break;
                case 6:
                    value = AnchorValue.ANCHOR_MARGIN_INSIDE;
                    break;
                case 7:
                    value = AnchorValue.ANCHOR_MARGIN_OUTSIDE;
                    break;
            }

            // The horizontal combos write P_HO_SHPDLG_RELATIVEFROM, but the vertical anchor goes
            // under 519. The anchor's numeric value, rather than the index, is stored.
            paraset.SetInt(519, EHwordParameterType.PrmComboBox_Sel, (int)value);
            return paraset;
        }

        #endregion
    }

}
