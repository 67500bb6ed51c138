/*
 * Turns a colour picked on the shading button into the parameter set the base button actor
 * applies. The colour becomes a colour set nested under item 536 of a new outer set. The base is
 * built with the shading colour frame property and an empty string.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

using Talretec.Foundation.Interface;




using Hword.Util;


namespace Hword.Actor.Format
{
    /// <summary>
    /// 排版中字体颜色ColorButton对应Actor
    /// </summary>
    internal class TextShadingActor : HwordColorButtonActor
    {

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public TextShadingActor()
            : base(HwordDefine.Default.FrameProperty.PROPERTY_SHADE_COLOR, "")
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
            set.SetItemSet(536, theSet);
            // The nested set is disposed here once it is attached, and only the outer set is
            // returned.
            theSet.Dispose();
            theSet = null;
            return set;
        }
        #endregion

    }
}
