/*
 * Reports the selected object's rotation angle to a number-editable control as a pair whose key
 * says whether an angle was found. A (false, 0) default is stored first, and a (true, angle) entry
 * is added only when the object-property set holds the rotation item; every return takes the last
 * entry.
 */
using System.Linq;
using System.Collections.Generic;
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{
    class ObjectRotationUpdater : HwordNumberEditableUpdater
    {
        protected override KeyValuePair<bool, float> OnGetValue()
        {
            Dictionary<bool, float> result = new Dictionary<bool, float>();
            result.Add(false, 0); // value是0度还是旋转一整圈，目前看最终结果是变化不大，这里设置为0度

            AppModule.HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
            {
                return result.Last<KeyValuePair<bool, float>>();
            }

            TalretecParameterSetModule.TalretecParameterSet set = uiHelper.GetParameterSet(AppModule.ParameterType.ObjectProperty, -1, -1);
            if (set == null)
            {
                return result.Last<KeyValuePair<bool, float>>();
            }
            if (set.ItemExist(ConstantParameters.PARAMID_POS_ROTATION))
            {
                System.Single angle = set.GetFloat(ConstantParameters.PARAMID_POS_ROTATION);
                // Keys are bool, so there are at most two entries and Last yields this one
                // whenever it is added; for example, a 90-degree rotation returns (true, 90).
                result.Add(true, angle);
            }

            set.Dispose();
            set = null;

            return result.Last<KeyValuePair<bool, float>>();
        }
    }
}
