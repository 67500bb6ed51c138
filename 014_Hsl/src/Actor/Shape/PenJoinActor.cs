/*
 * Maps a selected pen join item to a stored value and returns it in a set under key 40965;
 * groupIndex is not used.
 */
using Talretec.Controls;
using Hsl.Define;
using HslAppModule;
using TalretecParameterSetModule;

namespace Hsl.Actor.Shape
{
    /// <summary>
    /// 线型角响应类
    /// </summary>
    class PenJoinActor : HslSelectEditableActor
    {
        /// <summary>
        /// 获得参数集合方法
        /// </summary>
        /// <param name="groupIndex"></param>
        /// <param name="itemIndex"></param>
        /// <returns></returns>
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            TalretecParameterSet bfmt = new TalretecParameterSet(this.SetId);

            // Item 0 stores 1, item 1 stores 2 and item 2 stores 0; any other index throws
            // IndexOutOfRangeException.
            int[] Join = new int[] { 1, 2, 0 };
            bfmt.SetUInt(40965, 6, Join[itemIndex]);
            return bfmt;
        }
    }
}
