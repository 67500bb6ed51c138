using Talretec.Controls;
using Hsl.Define;
using HslAppModule;
using TalretecParameterSetModule;

namespace Hsl.Actor.Shape
{
    /// <summary>
    /// 线型后面箭头样式响应类
    /// </summary>
    class ArrowBeginStyleActor : HslSelectEditableActor
    {
        /// <summary>
        /// 参数集合方法
        /// </summary>
        /// <param name="groupIndex"></param>
        /// <param name="itemIndex"></param>
        /// <returns></returns>
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            // The four arrow actors differ only in their key, 40967 to 40970, and each sends the
            // raw item index, so each list's order must match the codes its key expects.
            TalretecParameterSet bfmt = new TalretecParameterSet(this.SetId);
            bfmt.SetUInt(40967, 6, itemIndex);
            return bfmt;
        }
    }

    /// <summary>
    /// 线型后面箭头大小响应类
    /// </summary>
    class ArrowBeginSizeActor : HslSelectEditableActor
    {
        /// <summary>
        /// 参数集合
        /// </summary>
        /// <param name="groupIndex"></param>
        /// <param name="itemIndex"></param>
        /// <returns></returns>
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            // The begin-arrow size goes under 40968, directly after the begin style.
            TalretecParameterSet bfmt = new TalretecParameterSet(this.SetId);
            bfmt.SetUInt(40968, 6, itemIndex);
            return bfmt;
        }
    }

    /// <summary>
    /// 线型前面箭头样式响应类
    /// </summary>
    class ArrowEndStyleActor : HslSelectEditableActor
    {
        /// <summary>
        /// 参数集合
        /// </summary>
        /// <param name="groupIndex"></param>
        /// <param name="itemIndex"></param>
        /// <returns></returns>
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            // The end-arrow style goes under 40969.
            TalretecParameterSet bfmt = new TalretecParameterSet(this.SetId);
            bfmt.SetUInt(40969, 6, itemIndex);
            return bfmt;
        }
    }

    /// <summary>
    /// 线型前面箭头大小响应类
    /// </summary>
    class ArrowEndSizeActor : HslSelectEditableActor
    {
        /// <summary>
        /// 参数集合
        /// </summary>
        /// <param name="groupIndex"></param>
        /// <param name="itemIndex"></param>
        /// <returns></returns>
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            // The end-arrow size goes under 40970.
            TalretecParameterSet bfmt = new TalretecParameterSet(this.SetId);
            bfmt.SetUInt(40970, 6, itemIndex);
            return bfmt;
        }
    }
}
