/*
 * Reports the selected object's original width to a numeric edit box. It reads item 512 from the
 * nested parameter set 551 of the system set and returns it unconverted as (true, value), or
 * (false, 0) when the helper, set 551 or item 512 is missing.
 */
namespace Hword.Updater.Shape
{
    using TalretecParameterSetModule;
    using System.Collections.Generic;
    using System.Linq;
    using TalretecOfficeModule;
    using HwordAppModule;
    using HwordDefine;

    /// <summary>
    /// 개체 원본 너비 Updater 입니다.
    /// </summary>
    class ObjectOriginWidthUpdater : HwordNumberEditableUpdater
    {
        /// <summary>
        /// 값을 표시할 때 거치는 함수 입니다.
        /// </summary>
        /// <returns>값</returns>
        protected override KeyValuePair<bool, float> OnGetValue()
        {
            // The false seed is returned by Last() unless the true entry for item 512 is added
            // after it.
            Dictionary<bool, float> dictionaryValue = new Dictionary<bool, float>();
            dictionaryValue.Add(false, 0);

            HwordUIHelper helper = HwordFrame.GetUIHelper();
            if (helper == null)
            {
                return dictionaryValue.Last();
            }

            TalretecParameterSet set = helper.GetParameterSet(ParameterType.PARAMETER_TYPE_SYSTEM, -1, -1);
            if (set.ItemExist(551))
            {
                TalretecParameterSet actSet = set.GetItemSet(551);
                if (actSet == null)
                {
                    return dictionaryValue.Last();
                }

                if (actSet.ItemExist(512))
                {
                    // The raw float is returned as is, with none of the ConvertTwipToEmu step the
                    // distance updaters use.
                    float result = (float)actSet.GetFloat(512);
                    dictionaryValue.Add(true, result);
                }

                actSet.Dispose();
                actSet = null;
            }

            set.Dispose();
            set = null;

            return dictionaryValue.Last();
        }
    }
}
