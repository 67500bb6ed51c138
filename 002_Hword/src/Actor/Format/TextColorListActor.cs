/*
 * Turns a colour chosen in the text colour list into the parameter set the base picker actor
 * applies. The colour becomes a colour set nested under item 523, the same item the text colour
 * button uses. The base is built with the text colour frame property.
 */
using Talretec.Controls;



using Talretec.Controls.Widgets;



using Hword.Util;


namespace Hword.Actor.Format
{
    /// <summary>
    /// 排版中文字颜色ComBoList对应Actor
    /// </summary>
    internal class TextColorListActor : HwordColorPickerActor
    {

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public TextColorListActor()
            : base(HwordDefine.Default.FrameProperty.PROPERTY_TEXT_COLOR)
        {

        }
        #endregion

        #region 接口函数
        /// <summary>
        /// 将ColorInfo对象转换成ParameterSet对象的回调函数
        /// </summary>
        /// <param name="colorInfo">ColorInfo对象</param>
        /// <returns>ParameterSet对象</returns>
        protected override TalretecParameterSetModule.TalretecParameterSet OnToParameterSet(ColorInfo colorInfo)
        {
            TalretecParameterSetModule.TalretecParameterSet theSet = HwordParameterSetUtil.ToColorParameterSet(colorInfo);

            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(1);
            set.SetItemSet(523, theSet);
            // The nested set is disposed here once it is attached, and only the outer set is
            // returned.
            theSet.Dispose();
            theSet = null;
            return set;
        }
        #endregion
    }
}
