
using TalretecParameterSetModule;
using static HwordDefine.HwordVariantDef;

namespace Hword.Actor.Shape
{
    /// <summary>
    /// 글상자 속성의 위쪽 여백을 제어할 수 있는 액터
    /// </summary>
    internal class TextBoxMarginTopActor : HwordNumberEditableActor
    {
        #region Override Functions(HwordNumberEditableActor)

        /// <summary>
        /// 액터에서 사용할 파라미터 셋을 생성하여 가져온다
        /// </summary>
        /// <param name="value">입력된 값</param>
        /// <returns>파라미터 셋</returns>
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSet paramSet = new TalretecParameterSet((int)EHwordElementType.HwordNodeProp);
            TalretecParameterSet paramSetChild = new TalretecParameterSet((int)EHwordElementType.HwordTextBox);
            // The EMU spin value is converted to twips and nested under the all-box item of a text
            // box set.
            paramSetChild.SetFloat(P_HO_BOX_TOPINSET, EHwordParameterType.PrmUnit_Name, Util.HwordUnitConverter.ConvertEmuToTwip((float)value));
	        paramSet.SetItemSet(P_HO_BOX_ALL, paramSetChild);
            // The child set is disposed once it is attached, and the caller receives only the
            // parent set.
            paramSetChild.Dispose();
            paramSetChild = null;
            
            return paramSet;
        }

        #endregion
    }

}
