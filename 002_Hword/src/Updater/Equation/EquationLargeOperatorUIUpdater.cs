/*
 * Feeds the large-operator gallery's owner-drawn lists with 108 by 68 item images and ApplyDPI on.
 * GetGroupIndex resolves the control id for both the item-count and group-index hooks. The count
 * is read from the active frame's UI helper for the large-operator math-preset list and that
 * group, and OnGetSelectedIndex returns -1 unconditionally.
 */
using System.Collections.Generic;
using HC = Talretec.Controls;
using HwordAppModule;
using TalretecParameterSetModule;

namespace Hword.Updater.Equation
{
  /// <summary>
  /// 大型运算符列表大型运算符列表框自适应更新器
  /// </summary>
	class EquationLargeOperatorUIUpdater : HwordListOwnerDrawUpdater
	{
    /// <summary>
    /// 构造函数
    /// </summary>
    public EquationLargeOperatorUIUpdater()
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

      // IDC_Summation, IDC_ProductsAndCoProducts, IDC_UnionsAndIntersections,
      // IDC_OtherLargeOperators and IDC_CommonLargeOperators map to groups 0 to 4 in that order,
      // so IDC_OtherLargeOperators queries group 3. An unknown id yields -1 and an empty list
      // without querying the helper.
      int groupIndex = this.GetGroupIndex( id );

      if( groupIndex < 0 )
      {
        return 0;
      }

      return hwordUIHelper.GetMathPresetItemCount( Hword.Define.HwordDefine.Default.List.MATHPRESET_LIST_UI_LARGE_OPERATOR, groupIndex );
    }

    protected override int OnGetGroupIndex(string id)
    {
      return this.GetGroupIndex( id );
    }

    private int GetGroupIndex( string id )
    {
      if( id == "IDC_Summation" )
      {
        return 0 ;
      }

      if( id == "IDC_ProductsAndCoProducts" )
      {
        return 1 ;
      }

      if( id == "IDC_UnionsAndIntersections" )
      {
        return 2 ;
      }
      if( id == "IDC_OtherLargeOperators" )
      {
        return 3 ;
      }
      if( id == "IDC_CommonLargeOperators" )
      {
        return 4 ;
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
