using System.Windows.Controls;

using TalretecParameterSetModule;
using static HwordDefine.HwordCoreDef;
using static HwordAppModule.HwordDef;
using static HwordDefine.HwordVariantDef;

namespace Hword.Actor.Shape
{
    /// <summary>
    /// 수평 방향 맞춤 라디오 버튼에 대한 이벤트 처리
    /// </summary>
    internal class HorizontalFitnessRadioActor : HwordSelectEditableActor
    {
        #region Override Functions(HwordSelectEditableActor)

        /// <summary>
        /// 라디오 버튼이 실행되면 호출됨
        /// </summary>
        /// <param name="groupIndex">그룹 인덱스</param>
        /// <param name="itemIndex">아이템 인덱스</param>
        /// <returns>파라미터 셋</returns>
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            TalretecParameterSet paraSet = new TalretecParameterSet((int)EHwordElementType.HwordNodeProp);
            // Choosing this radio resets both the alignment item 516 and the relative-from item to
            // their first entries, whatever item was clicked.
            paraSet.SetInt(516, EHwordParameterType.PrmComboBox_Sel, 0);
            paraSet.SetInt(P_HO_SHPDLG_RELATIVEFROM, EHwordParameterType.PrmComboBox_Sel, 0);
            return paraSet;
        }

        #endregion
    }

}
