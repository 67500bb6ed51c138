/*
 * Feeds the limit-and-log gallery's owner-drawn lists with 108 by 68 item images and ApplyDPI on.
 * GetGroupIndex resolves the control id for both the item-count and group-index hooks. The count
 * is read from the active frame's UI helper for the limit-and-log math-preset list and that group,
 * and OnGetSelectedIndex returns -1 unconditionally.
 */
using System.Collections.Generic;
using HC = Talretec.Controls;
using HwordAppModule;
using TalretecParameterSetModule;

namespace Hword.Updater.Equation
{
  /// <summary>
  /// 极限与对数列表极限与对数列表框自适应更新器
  /// </summary>
	class EquationLimitAndLogUpdater : HwordListOwnerDrawUpdater
	{
    /// <summary>
    /// 构造函数
    /// </summary>
    public EquationLimitAndLogUpdater()
    {
      this.ImageWidth = 108 ;
      this.ImageHeight = 68 ; 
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

      if (frame == null)
      {
        return 0;
      }

      HwordUIHelper hwordUIHelper = frame.FrameProxy.GetUIHelper();
      
      if (hwordUIHelper == null)
      {
        return 0;
      }

      // IDC_Function gives group 0 and IDC_CommonFunc gives group 1 of this list, even though
      // EquationFunctionUIUpdater maps IDC_CommonFunc to 4 of its own list. Other ids give -1 and
      // a count of 0.
      int groupIndex = this.GetGroupIndex( id );

      if( groupIndex < 0 )
      {
        return 0;
      }

      return hwordUIHelper.GetMathPresetItemCount( Hword.Define.HwordDefine.Default.List.MATHPRESET_LIST_UI_LIMIT_LOG, groupIndex );
    }

    protected override int OnGetGroupIndex(string id)
    {
      return this.GetGroupIndex( id );
    }

    private int GetGroupIndex( string id )
    {
      if( id == "IDC_Function" )
      {
        return 0 ;
      }

      if( id == "IDC_CommonFunc" )
      {
        return 1 ;
      }

      return -1 ;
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
