/*
 * Feeds the default-equation gallery, whose items are drawn at 328 by 103 with ApplyDPI on. The
 * item count is read from the active frame's UI helper for the default math-preset list, and
 * OnGetSelectedIndex returns -1 unconditionally.
 */
using System.Collections.Generic;
using HC = Talretec.Controls;
using HwordAppModule;
using TalretecParameterSetModule;

namespace Hword.Updater.Equation
{
  /// <summary>
  /// 公式列表默认公式列表框自适应更新器
  /// </summary>
	class EquationDefaultUIUpdater  : HwordListOwnerDrawUpdater
	{
    /// <summary>
    /// 构造函数
    /// </summary>
    public EquationDefaultUIUpdater()
    {
      this.ImageWidth = 328 ;
      this.ImageHeight = 103 ; 
      this.ApplyDPI = true ;
    }

    /// <summary>
    /// 取得列表项的数量
    /// </summary>
    /// <param name="id">窗体按钮定义</param>
    /// <returns>ListEditableItem项数</returns>
    protected override int OnGetItemCount(string id) 
    {
      HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;

      // Without an active frame or its UI helper there is nothing to query, so the list is
      // reported empty.
      if (frame == null)
      {
        return 0;
      }

      HwordUIHelper hwordUIHelper = frame.FrameProxy.GetUIHelper();
      
      if (hwordUIHelper == null)
      {
        return 0;
      }

      // Group 0 is requested whatever the id is, because this list has no group mapping and no
      // OnGetGroupIndex override.
      return hwordUIHelper.GetMathPresetItemCount( Hword.Define.HwordDefine.Default.List.MATHPRESET_LIST_UI_DEFAULT, 0 );
    }
    
    /// <summary>
    /// 取得当前选中位置的下标
    /// </summary>
    /// <param name="id">控件的编号</param>
    /// <returns>选中下标，为-1时，列表框中没有被选中的项</returns>
    protected override int OnGetSelectedIndex(string id)
    {
      return -1;
    }
	}
}
