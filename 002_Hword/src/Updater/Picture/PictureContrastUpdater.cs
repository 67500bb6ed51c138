/*
 * Fills the contrast number box from the UI helper's common parameter set. When the CONTRAST item
 * is present, the box gets that value times 100 and leaves the don't-care state. Otherwise it is
 * set to don't-care.
 */
using System;
using Talretec.Foundation.UI;
using Talretec.Foundation.Interface;
using HC = Talretec.Controls;
using HwordAppModule;

namespace Hword.Updater.Picture
{
  /// <summary>
  /// 图片对比度数字框自动的更新器
  /// </summary>
  class PictureContrastUpdater : HwordUpdater
  {
    /// <summary>
    /// 更新数字框
    /// </summary>
    /// <param name="widget">ITalretecUI实例</param>
    /// <param name="flag">刷新目标标志</param>
    protected override void OnUpdate(HC.Widgets.Widget widget, int flag)
    {
      ITalretecNumberEditable numberEditable = widget as ITalretecNumberEditable;
      HwordUIHelper hUIHelper = HwordFrame.GetUIHelper();

      if (hUIHelper == null)
      {
        return;
      }

      TalretecParameterSetModule.TalretecParameterSet tmpSet = hUIHelper.GetParameterSet(ParameterType.Common, -1, -1);

      if (tmpSet.ItemExist(Hword.Define.HwordDefine.Default.Attribute.CONTRAST))
      {
        numberEditable.IsDontCare = false;
        // The stored float is scaled by 100 for display, so 0.3 shows as 30 and -0.5 as -50.
        numberEditable.Value = tmpSet.GetFloat(Hword.Define.HwordDefine.Default.Attribute.CONTRAST) * 100;
      }
      else
      {
        numberEditable.IsDontCare = true;
      }
    }
	} // class PictureContrastUpdater 
} // namespace Hword.Updater.Picture
