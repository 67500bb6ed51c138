/*
 * Feeds a numeric edit box with one distance value of the selected object, taken from item 539 of
 * the system parameter set. OnGetValue returns (true, value) after ConvertTwipToEmu, or (false, 0)
 * when the helper or the item is missing. OnIsEnable reads item 537 as a WrapType and enables the
 * box for SQUARE, TIGHT and THROUGH. The top and bottom distance updaters accept TOP_AND_BOTTOM
 * instead.
 */
namespace Hword.Updater.Shape
{
    using TalretecParameterSetModule;
    using System.Collections.Generic;
    using System.Linq;
    using Talretec.Controls.Widgets;
    using TalretecOfficeModule;
    using HwordAppModule;
    using HwordDefine;
    using Hword.Util;

    /// <summary>
    /// 개체 좌측 여백 Updater 입니다.
    /// </summary>
    class ObjectDistanceLeftUpdater : HwordNumberEditableUpdater
    {
        /// <summary>
        /// 값을 표시할 때 거치는 함수 입니다.
        /// </summary>
        /// <returns>값</returns>
        protected override KeyValuePair<bool, float> OnGetValue()
        {
            // The (false, 0) seed is what Last() returns unless a (true, value) entry is added
            // after it; the two keys can never collide.
            Dictionary<bool, float> dictionaryValue = new Dictionary<bool, float>();
            dictionaryValue.Add(false, 0);

            HwordUIHelper helper = HwordFrame.GetUIHelper();
            if (helper == null)
            {
                return dictionaryValue.Last();
            }

            TalretecParameterSet set = helper.GetParameterSet(ParameterType.PARAMETER_TYPE_SYSTEM, -1, -1);
            if (set.ItemExist(539))
            {
                float result = (float)set.GetFloat(539);
                dictionaryValue.Add(true, HwordUnitConverter.ConvertTwipToEmu(result));
            }

            set.Dispose();
            set = null;

            return dictionaryValue.Last();
        }

        /// <summary>
        /// 활성화 여부를 반환합니다.
        /// </summary>
        protected override bool OnIsEnable()
        {
            HwordUIHelper helper = HwordFrame.GetUIHelper();
            TalretecParameterSet set = helper.GetParameterSet(ParameterType.PARAMETER_TYPE_SYSTEM, -1, -1);
            bool isEnabled = false;

            int type = (int)set.GetUInt(537);
            HwordCoreDef.WrapType wrapType = (HwordCoreDef.WrapType)type;
            // Example: a stored TOP_AND_BOTTOM matches none of the three types, so this box is
            // disabled while the top and bottom boxes stay enabled.
            if ((wrapType == HwordCoreDef.WrapType.WRAP_TYPE_SQUARE) || (wrapType == HwordCoreDef.WrapType.WRAP_TYPE_TIGHT) || 
                (wrapType == HwordCoreDef.WrapType.WRAP_TYPE_THROUGH))
            {
                isEnabled = true;
            }
            else
            {
                isEnabled = false;
            }

            set.Dispose();
            set = null;
            return isEnabled;
        }
    }
}
