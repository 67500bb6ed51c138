/*
 * Decides whether the selected object wraps in line with text: the answer is yes when item 537 of
 * the object property set, read as unsigned, equals 0. The position updaters report disabled
 * whenever this returns true. It opens and disposes its own parameter set.
 */
using TalretecParameterSetModule;
using HwordAppModule;
using HwordDefine;

namespace Hword.Updater.Shape
{
    static class ObjectLayoutUpdaterUtil
    {
        public static bool IsWrapeTypeInLineText()
        {
            var helper = HwordFrame.GetUIHelper();

            var param_set = helper.GetParameterSet(ParameterType.HWORD_OBJECT_PROP, -1, -1);

            bool result = false;

            var wrapType = param_set.GetUInt(537);

            if (wrapType == 0)
            {
                result = true;
            }

            param_set.Dispose();
            param_set = null;

            return result;
        }
    }
}
