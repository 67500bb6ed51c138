using static HwordDefine.HwordVariantDef;
using TalretecParameterSetModule;

namespace Hword.Actor.Shape
{
    /// <summary>
    /// 개체 속성의 위쪽 거리를 제어할 수 있는 액터
    /// </summary>
    internal class ObjectDistanceTopActor : HwordNumberEditableActor
    {
        #region Override Functions(HwordNumberEditableActor)

		/// <summary>
		/// 액터에서 사용할 파라미터 셋을 생성하여 가져온다
		/// </summary>
		/// <param name="value">입력된 값</param>
		/// <returns>파라미터 셋</returns>
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSet parameterSet = new TalretecParameterSet(SetId);
            // The spin reports EMU while the top distance is stored in twips, hence the
            // conversion.
            parameterSet.SetFloat(P_HO_ETC_DISTTOP, EHwordParameterType.PrmUnit_Name, Util.HwordUnitConverter.ConvertEmuToTwip((float)value));

            return parameterSet;
        }

        #endregion
    }
}
