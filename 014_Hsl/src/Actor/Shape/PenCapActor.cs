/*
 * Returns a set that carries the selected pen cap item's index unchanged under key 40964;
 * groupIndex is not used.
 */
using Talretec.Controls;
using Hsl.Define;
using HslAppModule;
using TalretecParameterSetModule;

namespace Hsl.Actor.Shape
{
    /// <summary>
    /// 线型端点响应类
    /// </summary>
    class PenCapActor : HslSelectEditableActor
    {
        /// <summary>
        /// 获取参数集合方法
        /// </summary>
        /// <param name="groupIndex"></param>
        /// <param name="itemIndex"></param>
        /// <returns></returns>
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            TalretecParameterSet bfmt = new TalretecParameterSet(this.SetId);          
            // Item 2, for example, writes 2 as is, unlike PenJoinActor, which remaps its index.
            bfmt.SetUInt(40964, 6, itemIndex);

            return bfmt;
        }
    }
}
