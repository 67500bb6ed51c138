using Talretec.Controls;
using Talretec.Controls.Widgets;

using Talretec.Foundation.UI;


namespace Hword.Actor.Format
{
    /// <summary>
    /// 排版中下划线颜色AutoColorButton对应Actor
    /// </summary>
    internal class UnderlineColorAutoActor : HwordAutoColorButtonActor
    {

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public UnderlineColorAutoActor()
            : base(HwordDefine.Default.FrameProperty.PROPERTY_UNDERLINE_COLOR, HwordDefine.HwordSetId.HWORDSETID_CHAR_SHAPE.HWORDITID_CHAR_SHAPE_UNDERLINE_COLOR)
        {

        }
        #endregion
    }
}
