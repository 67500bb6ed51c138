/*
 * Builds a four-level parameter set for image-fill transparency from a numeric value and returns
 * it to the caller instead of executing it here. The percentage goes to key 40961 of a 32773 set.
 * That set is nested under key 40962 of a 32782 set, then under key 40974 of a 32787 set, and
 * finally under key 40966 of the returned set.
 */
using System;
using TalretecParameterSetModule;
using Talretec.Controls;
using HslAppModule;

namespace Hsl.Actor.Shape
{
    /// <summary>
    /// 图片对象填充透明度命令响应类
    /// </summary>
    internal class FillImageTransparencyActor : HslNumberEditableActor
    {
        /// <summary>
        /// 获取参数集合函数
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        protected override TalretecParameterSet OnGetParameterSet(double param)
        {
            TalretecParameterSet bfmt = new TalretecParameterSet(this.SetId);

            TalretecParameterSet rect_palette = new TalretecParameterSet(32787);

            TalretecParameterSet picture_palette = new TalretecParameterSet(32782);

            TalretecParameterSet alpha_value = new TalretecParameterSet(32773);

            // param is a double, so 30 becomes 0.3f with no integer truncation.
            alpha_value.SetFloat(40961, 10, Convert.ToSingle(param / 100));

            picture_palette.SetItemSet(40962, alpha_value);

            rect_palette.SetItemSet(40974, picture_palette);

            bfmt.SetItemSet(40966, rect_palette);
            bfmt.SetUInt(40962, 6, 3);

            alpha_value.Dispose();
            alpha_value = null;

            picture_palette.Dispose();
            picture_palette = null;

            rect_palette.Dispose();
            rect_palette = null;

            return bfmt;
        }
    }
}
