using Talretec.Controls;




namespace Hword.Actor.Format
{
    /// <summary>
    /// 排版中字体颜色AutoColorButton对应Actor
    /// </summary>
    internal class TextColorAutoActor : HwordAutoColorButtonActor
    {

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public TextColorAutoActor()
            : base(HwordDefine.Default.FrameProperty.PROPERTY_TEXT_COLOR, HwordDefine.HwordSetId.HWORDSETID_CHAR_SHAPE.HWORDITID_CHAR_SHAPE_COLOR)
        {
        }
        #endregion


    }
}
