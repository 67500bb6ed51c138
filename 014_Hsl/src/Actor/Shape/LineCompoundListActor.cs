/*
 * Turns a selection in a compound-line list into a parameter set: the selected item's index is
 * written unchanged to key 40962, and groupIndex is ignored.
 */
using Talretec.Controls;
using Hsl.Define;
using HslAppModule;
using TalretecParameterSetModule;

namespace Hsl.Actor.Shape
{
    /// <summary>
    /// 复合线响应类
    /// </summary>
    class LineCompoundListActor : HslSelectEditableActor
    {
        /// <summary>
        /// 获取指定GroupIndex和ItemIndex的参数
        /// </summary>
        /// <param name="groupIndex">组（CompoundList）下标</param>
        /// <param name="itemIndex">项（CompoundList)下标</param>
        /// <returns>参数</returns>
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            TalretecParameterSet bfmt = new TalretecParameterSet(this.SetId);
            // Item 0 writes 0; there is no remapping and no range check.
            bfmt.SetUInt(40962, 6, itemIndex);
            return bfmt;
        }
    }
}
