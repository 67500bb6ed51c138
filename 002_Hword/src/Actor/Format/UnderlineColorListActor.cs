/*
 * Applies an underline colour from the picker by nesting the colour set under item 521. After the
 * base run, text with no underline gets a solid underline through action 54554, so the colour has
 * a line to show on.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;


using Hword.Util;


namespace Hword.Actor.Format
{
    /// <summary>
    /// 排版中下划线颜色ComBoList对应Actor
    /// </summary>
    internal class UnderlineColorListActor : HwordColorPickerActor
    {

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public UnderlineColorListActor()
            : base(HwordDefine.Default.FrameProperty.PROPERTY_UNDERLINE_COLOR)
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
            set.SetItemSet(521, theSet);
            theSet.Dispose();
            theSet = null;
            return set;

        }

        protected override bool OnRun(RunEventArgs args)
        {
            // The base run comes first. Its result is returned as it is when there is no helper or
            // an underline already exists.
            bool bRes = base.OnRun(args);

            HwordAppModule.HwordUIHelper helper = HwordFrame.GetUIHelper();
            if (helper == null)
            {
                return bRes;
            }

            HwordAppModule.UnderLineType index = helper.GetCurrentUnderlineIndex();


            //如果得到的下划线类型是无，则将下划线类型设为直线，以便颜色效果显示
            if (index == HwordAppModule.UnderLineType.None)
            {
                TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(1);
                set.SetInt(520, 4, (int)HwordAppModule.UnderLineType.Solid);

                // When this extra action runs, its result replaces the base result, so a failed
                // underline step returns false even if the colour was applied.
                bRes = HwordFrameManager.Instance.ActiveFrame.ExecuteSetAction(54554, set);
                set.Dispose();
                set = null;
            }

            return bRes;
        }
        #endregion

    }
}
