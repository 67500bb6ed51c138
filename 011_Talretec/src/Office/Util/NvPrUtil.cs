using System;
using TalretecParameterSetModule;

namespace Talretec.Office.Util
{
    /// <summary>
    /// Reads the flags of a shape's non-visual property set (locks such as the aspect ratio lock).
    /// </summary>
    public static class NvPrUtil
    {
        /// <summary>
        /// Whether the flag item is set; null when the set does not hold it (mixed or unknown).
        /// </summary>
        public static bool? GetCheck(TalretecParameterSet nvprSet, long id)
        {
            if (nvprSet == null || !nvprSet.ItemExist(id))
            {
                return null;
            }

            return nvprSet.GetInt(id) != 0;
        }

        public static bool? GetCheck(TalretecParameterSet nvprSet, System.Enum id)
        {
            return GetCheck(nvprSet, Convert.ToInt64(id));
        }
    }
}
