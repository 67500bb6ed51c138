/*
 * Supplies the underline-colour button. The base class is constructed with the underline-colour
 * frame property, and OnGetColorInfo converts the parameter set it receives to a ColorInfo through
 * HwordParameterSetUtil. It substitutes the ColorInfo made from 0 when the set is null or converts
 * to null.
 */
using Talretec.Foundation.UI;
using HC = Talretec.Controls;
using HwordAppModule;
using TalretecParameterSetModule;
using Hword.Util;

namespace Hword.Updater.Format
{
	/// <summary>
	/// 文字下划线颜色设置选项 Updater
	/// </summary>
	internal class UnderLineColorUpdater : HwordColorButtonUpdater
	{
		/// <summary>
		/// 构造函数
		/// </summary>
		public UnderLineColorUpdater()
      : base(HwordDefine.Default.FrameProperty.PROPERTY_UNDERLINE_COLOR)
		{
		}
        
    /// <summary>
    /// 根据参数集取得ColorInfo
    /// </summary>
    /// <param name="set">参数集</param>
    /// <returns>Talretec.Controls.Widgets.ColorInfo的实例</returns>
    protected override HC.Widgets.ColorInfo OnGetColorInfo(TalretecParameterSet set)
    {
      if (set == null)
      {
        return HwordParameterSetUtil.ToColorInfo(0);
      }

      HC.Widgets.ColorInfo color = HwordParameterSetUtil.ToColorInfo(set);
      if (color == null)
      {
        color = HwordParameterSetUtil.ToColorInfo(0);
      }
      return color;
    }
	} // class UnderLineColorUpdater

} // namespace Hword.Updater.Format
