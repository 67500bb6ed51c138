
using HwordAppModule;
using HwordDefine;


using TalretecParameterSetModule;
using static HwordDefine.HwordVariantDef;

namespace Hword.Actor.Shape
{
    /// <summary>
    /// 개체 속성의 오른쪽 거리를 제어할 수 있는 액터
    /// </summary>
    internal class ObjectDistanceRightActor : HwordNumberEditableActor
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
            // The spin value is in EMU and the property is stored in twips, so it is converted
            // before being set.
            parameterSet.SetFloat(P_HO_ETC_DISTRIGHT, EHwordParameterType.PrmUnit_Name, Util.HwordUnitConverter.ConvertEmuToTwip((float)value));

            return parameterSet;
        }

        #endregion
    }
}
