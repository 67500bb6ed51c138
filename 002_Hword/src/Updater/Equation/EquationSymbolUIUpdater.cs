/*
 * Feeds the symbol gallery's owner-drawn lists with small 38 by 38 item images and ApplyDPI on.
 * GetGroupIndex resolves the control id for both the item-count and group-index hooks. The count
 * is read from the active frame's UI helper for the character math-preset list and that group. It
 * also supplies its own dispatcher priority for presenting the list, and OnGetSelectedIndex
 * returns -1 unconditionally.
 */
using System.Collections.Generic;
using HC = Talretec.Controls;
using HwordAppModule;
using TalretecParameterSetModule;
using System.Windows.Threading;

namespace Hword.Updater.Equation
{
  /// <summary>
  /// 字符列表字符自适应列表框更新器
  /// </summary>
	class EquationSymbolUIUpdater : HwordListOwnerDrawUpdater
	{
    /// <summary>
    /// 构造函数
    /// </summary>
    public EquationSymbolUIUpdater()
    {
      this.ImageWidth = 38 ;
      this.ImageHeight = 38 ;
      this.ApplyDPI = true ;
    }

    /// <summary>
    /// 获取列表展现优先级
    /// </summary>
    /// <returns>列表展现优先级</returns>
    protected override DispatcherPriority GetDispatcherPriority()
    {
      // Of the equation updaters here, only this one overrides the list presentation priority,
      // giving WPF's DispatcherPriority.Render.
      return DispatcherPriority.Render;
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

      // Eight ids map to groups 0 to 7 in declaration order: IDC_BasicMath is 0, IDC_Arrows is 4,
      // IDC_Script is 6 and IDC_Geometry is 7. An unknown id yields -1 and a count of 0.
      int groupIndex = this.GetGroupIndex( id );

      if( groupIndex < 0 )
      {
        return 0;
      }

      return hwordUIHelper.GetMathPresetItemCount( Hword.Define.HwordDefine.Default.List.MATHPRESET_LIST_UI_CHARACTER, groupIndex );
    }

    protected override int OnGetGroupIndex(string id)
    {
      return this.GetGroupIndex( id );
    }

    private int GetGroupIndex( string id )
    {
      if( id == "IDC_BasicMath" )
      {
        return 0 ;
      }

      if( id == "IDC_GreekLetters" )
      {
        return 1 ;
      }

      if( id == "IDC_LetterLikeSymbols" )
      {
        return 2 ;
      }

      if( id == "IDC_Operator" )
      {
        return 3 ;
      }

      if( id == "IDC_Arrows" )
      {
        return 4 ;
      }

      if( id == "IDC_NagatedRelations" )
      {
        return 5 ;
      }

      if( id == "IDC_Script" )
      {
        return 6 ;
      }

      if( id == "IDC_Geometry" )
      {
        return 7 ;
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
