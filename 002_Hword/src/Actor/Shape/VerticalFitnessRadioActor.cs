using System.Windows.Controls;

using TalretecParameterSetModule;
using static HwordDefine.HwordCoreDef;
using static HwordAppModule.HwordDef;
using static HwordDefine.HwordVariantDef;

namespace Hword.Actor.Shape
{
    /// <summary>
    /// 수직 방향 맞춤 라디오 버튼에 대한 이벤트 처리
    /// </summary>
    internal class VerticalFitnessRadioActor : HwordSelectEditableActor
    {
        #region Override Functions(HwordSelectEditableActor)

        /// <summary>
        /// 라디오 버튼을 선택할 때 실행되는 이벤트
        /// </summary>
        /// <param name="groupIndex">그룹 인덱스</param>
        /// <param name="itemIndex">아이템 인덱스</param>
        /// <returns>파라미터 셋</returns>
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
	        TalretecParameterSet paraSet = new TalretecParameterSet((int)EHwordElementType.HwordNodeProp);

	        // This radio sets vertical alignment item 520 to 1 and anchor item 519 to 2, whatever
	        // item was clicked.
	        paraSet.SetInt(520, EHwordParameterType.PrmComboBox_Sel, 1);
	        paraSet.SetInt(519, EHwordParameterType.PrmComboBox_Sel, 2);
            return paraSet;
        }

        #endregion
    }

}
