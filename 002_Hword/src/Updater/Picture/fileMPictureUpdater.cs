/*
 * Holds updaters for the picture tools. They cover a visibility hook that reports its control as
 * not visible, menu items for the picture filters, crop enablement and the crop-offset grid. They
 * also cover the object-properties dialog item, the glow gallery and the keep-proportions option.
 * Several read the common parameter set from the UI helper, and the two crop updaters also read a
 * nested set stored under item 551 of it, which they dispose of when done. The property-dialog and
 * keep-proportions items are enabled only while the marker reports a shape selection.
 */
using System;
using HC = Talretec.Controls;
using HP = Talretec.Controls.Panels;
using HwordAppModule;
using Talretec.Controls;
using TalretecParameterSetModule;
using Hword.Util;


namespace Hword.Updater.Picture
{
  /// <summary>
  /// 要编辑的图片汉字图片属性Updater
  /// </summary>
  class EditPicHanPhotoUpdater : HwordIsVisibleUpdater, HC.IOptionalVisibility
  {
    /// <summary>
		/// 根据控件改变纠正更新器
	  /// </summary>
		/// <param name="widget">要编辑的图片汉字图片属性控件</param>
    /// <returns>是否隐藏要编辑的图片汉字图片属性</returns>
    public override bool IsVisible(HC.Widgets.Widget widget)
	  {
		  // The widget is not inspected, so every call answers not visible.
		  return false;
	  }

	}
	
  /// <summary>
  /// 图片图像更正
  /// </summary>
	class PictureCorrectionsUpdater : HwordUpdater
	{
    /// <summary>
    /// 更新MenuItem
    /// </summary>
    /// <param name="widget">ITalretecUI实例</param>
    /// <param name="flag">刷新目标标志</param>
    protected override void OnUpdate(HC.Widgets.Widget widget, int flag)
    {
      // Only button widgets are handled, because the filter menu items are checked or unchecked
      // through Button.IsChecked.
      HC.Widgets.Button menuItem = widget as HC.Widgets.Button;

      if (menuItem == null)
      {
        return;
      }

      HwordUIHelper hUIHelper = HwordFrame.GetUIHelper();

      if (hUIHelper == null)
      {
        return;
      }

      TalretecParameterSetModule.TalretecParameterSet set = hUIHelper.GetParameterSet(ParameterType.Common, -1, -1);

      int filter = set.GetInt(Hword.Define.HwordDefine.Default.Attribute.PICTURE_FILTER);

      // The button is cleared first so that one whose id or filter does not match ends up
      // unchecked. A button is then set only when the filter equals its own constant: a grayscale
      // filter checks IDC_Grayscale and leaves IDC_BlackOrWhite unchecked.
      menuItem.IsChecked = false;
      //灰度
      if (menuItem.Id == "IDC_Grayscale" && filter == Hword.Define.HwordDefine.Default.Constant.PICTURE_FILTER_GRAYSCALE)
      {
        menuItem.IsChecked = true;
      }
      //黑白
      else if (menuItem.Id == "IDC_BlackOrWhite" && filter == Hword.Define.HwordDefine.Default.Constant.PICTURE_FILTER_BLACKANDWHITE)
      {
        menuItem.IsChecked = true;
      }
      //重新着色
      else if (menuItem.Id == "IDC_Sephia" && filter == Hword.Define.HwordDefine.Default.Constant.PICTURE_FILTER_SEPHIA)
      {
        menuItem.IsChecked = true;
      }
    }


	} // class PictureCorrectionsUpdater

  /// <summary>
  /// PictureCrop的更新器
  /// </summary>
  class PictureCropUpdater : HwordUpdater
  {
    /// <summary>
    /// 当前MenuItem是否可用，需要执行空格状态的Updater集成
    /// </summary>
    /// <returns></returns>
    protected override bool OnIsEnabled()
    {
      // Crop is enabled only for a single shape selection whose nested set marks item 521 true. It
      // is disabled whenever several shapes are selected or the header-footer flag, item 520 or
      // item 519 is true. A missing UI helper, marker or item 551 also disables it.
      HwordUIHelper hUIHelper = HwordFrame.GetUIHelper();

      if (hUIHelper == null)
      {
        return false;
      }

      TalretecParameterSet tmpSet = hUIHelper.GetParameterSet(HwordAppModule.ParameterType.Common, -1, -1);

      HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;

      HwordMarkerProxy marker = frame.Marker;

      if (marker == null)
      {
        return false;
      }

      bool mbIsEnable = false;

      // All flags start false, so an attribute missing from either set counts as false.
      bool mbMultiShapeSelected = marker.IsShapeHandlerMultiSelected();
      bool mbIsInGroup = false;
      bool bIsShapeSel = false;
      bool mbIsInWordArt = false;
      bool pbIsPic = false;
      bool bInCanvas = false;

      if (tmpSet.ItemExist(Hword.Define.HwordDefine.Default.Attribute.IN_HEADER_FOOTER))
      {
        // This first value is only a fallback; item 548 in the nested set replaces it when
        // present.
        mbIsInGroup = (tmpSet.GetUInt(Hword.Define.HwordDefine.Default.Attribute.IN_HEADER_FOOTER) == Hword.Define.HwordDefine.Default.Constant.TRUE);
      }

      HwordAppModule.SelectionType curType = marker.GetSelectionType();

      if (curType == HwordAppModule.SelectionType.ShapeSelection)
      {
        bIsShapeSel = true;
      }

      #region GetGroupPropertyItem

      // Without item 551 there are no nested flags to read, so crop stays disabled.
      if (!tmpSet.ItemExist(551))
      {
        return false;
      }

      TalretecParameterSet groupProSet = tmpSet.GetItemSet(551);
      
      if (groupProSet.ItemExist(548))// 当前是否在页眉中
      {
        mbIsInGroup = (groupProSet.GetUInt(548) == Hword.Define.HwordDefine.Default.Constant.TRUE);
      }
      if (groupProSet.ItemExist(521))
      {
        mbIsInWordArt = (groupProSet.GetUInt(521) == Hword.Define.HwordDefine.Default.Constant.TRUE);
      }
      if (groupProSet.ItemExist(520))
      {
        pbIsPic = (groupProSet.GetUInt(520) == Hword.Define.HwordDefine.Default.Constant.TRUE);
      }
      if (groupProSet.ItemExist(519))
      {
        bInCanvas = (groupProSet.GetUInt(519) == Hword.Define.HwordDefine.Default.Constant.TRUE);
      }

      // The nested set is disposed as soon as the four flags are copied out, since nothing below
      // reads it.
      groupProSet.Dispose();
      groupProSet = null;

      #endregion

      // The enable test runs first and the disable test second, so any blocking flag wins. A
      // single shape selection with item 521 true but item 519 also true therefore ends disabled.
      if (bIsShapeSel && mbIsInWordArt)
      {
        mbIsEnable = true;
      }
      if (mbMultiShapeSelected || mbIsInGroup || pbIsPic || bInCanvas)
      {
        mbIsEnable = false;
      }

      return mbIsEnable;
    }
  } // class PictureCropUpdater

  /// <summary>
  /// 图片组框更新器
  /// </summary>
  class PictureCropGridUpdater : HwordUpdater
  {
    /// <summary>
    /// 更新组框
    /// </summary>
    /// <param name="widget">ITalretecUI实例</param>
    /// <param name="flag">刷新目标标志</param>
    protected override void OnUpdate(HC.Widgets.Widget widget, int flag)
    {
      // Fills the four crop spin boxes inside the grid and sets their enablement with the same
      // flag logic as PictureCropUpdater. Non-grid widgets and a missing UI helper leave
      // everything untouched.
      HC.Panels.Grid widgetGrid = widget as HC.Panels.Grid;

      if (widgetGrid == null)
      {
        return;
      }

      HwordUIHelper hUIHelper = HwordFrame.GetUIHelper();

      if (hUIHelper == null)
      {
        return;
      }

      TalretecParameterSetModule.TalretecParameterSet tmpSet = hUIHelper.GetParameterSet(HwordAppModule.ParameterType.Common, -1, -1);

      HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;

      HwordMarkerProxy marker = frame.Marker;

      bool mbEnable = false;

      bool mbMultiShapeSelected = marker.IsShapeHandlerMultiSelected();
      bool mbIsInGroup = false;
      bool bIsShapeSel = false;
      bool mbIsInWordArt = false;
      bool pbIsPic = false;
      bool bInCanvas = false;

      if (tmpSet.ItemExist(Hword.Define.HwordDefine.Default.Attribute.IN_HEADER_FOOTER))
      {
        mbIsInGroup = (tmpSet.GetUInt(Hword.Define.HwordDefine.Default.Attribute.IN_HEADER_FOOTER) == Hword.Define.HwordDefine.Default.Constant.TRUE);
      }

      HwordAppModule.SelectionType selType = marker.GetSelectionType();

      if (selType == HwordAppModule.SelectionType.ShapeSelection)
      {
        bIsShapeSel = true;
      }

      // Without item 551 the method returns before touching any spin box, so the boxes keep their
      // previous values and enablement.
      if (!tmpSet.ItemExist(551))
      {
        return;
      }
      TalretecParameterSet groupProSet = tmpSet.GetItemSet(551);
      if (groupProSet.ItemExist(548))// 当前是否在页眉中
      {
        mbIsInGroup = (groupProSet.GetUInt(548) == Hword.Define.HwordDefine.Default.Constant.TRUE);
      }
      if (groupProSet.ItemExist(521))
      {
        mbIsInWordArt = (groupProSet.GetUInt(521) == Hword.Define.HwordDefine.Default.Constant.TRUE);
      }
      if (groupProSet.ItemExist(520))
      {
        pbIsPic = (groupProSet.GetUInt(520) == Hword.Define.HwordDefine.Default.Constant.TRUE);
      }
      if (groupProSet.ItemExist(519))
      {
        bInCanvas = (groupProSet.GetUInt(519) == Hword.Define.HwordDefine.Default.Constant.TRUE);
      }

      if (bIsShapeSel && mbIsInWordArt)
      {
        mbEnable = true;
      }

      if (mbMultiShapeSelected || mbIsInGroup || pbIsPic || bInCanvas)
      {
        mbEnable = false;
      }

      // Width and height come from the outer common set, while the four crop values below come
      // from the nested set.
      float width = tmpSet.GetFloat(525);
      float height = tmpSet.GetFloat(530);

      float left = groupProSet.GetFloat(514);
      float top = groupProSet.GetFloat(515);
      float right = groupProSet.GetFloat(516);
      float bottom = groupProSet.GetFloat(517);

      // The crop values are used as fractions of the full size: dividing the visible size by the
      // uncropped fraction recovers the full size. For example, width 80 with left 0.1 and right
      // 0.1 gives scaleH = 80 / 0.8 = 100, so left and right become 10 each.
      float scaleH = width / (1 - (left + right));
      float scaleV = height / (1 - (top + bottom));

      left *= scaleH;
      top *= scaleV;
      right *= scaleH;
      bottom *= scaleV;

      // Each spin is looked up by id in the grid, with true as the second Find argument, and is
      // skipped if it is absent or not a Spin. Its value is passed through
      // HwordUnitConverter.ConvertTwipToEmu.
      HC.Widgets.Spin spinLeft = widgetGrid.Find("IDC_Left", true) as HC.Widgets.Spin;
      if (spinLeft != null)
      {
        spinLeft.Value = HwordUnitConverter.ConvertTwipToEmu(left);
        spinLeft.IsEnabled = mbEnable;
      }

      HC.Widgets.Spin spinTop = widgetGrid.Find("IDC_Top", true) as HC.Widgets.Spin;
      if (spinTop != null)
      {
        spinTop.Value = HwordUnitConverter.ConvertTwipToEmu(top);
        spinTop.IsEnabled = mbEnable;
      }

      HC.Widgets.Spin spinRight = widgetGrid.Find("IDC_Right", true) as HC.Widgets.Spin;
      if (spinRight != null)
      {
        spinRight.Value = HwordUnitConverter.ConvertTwipToEmu(right);
        spinRight.IsEnabled = mbEnable;
      }

      HC.Widgets.Spin spinBottom = widgetGrid.Find("IDC_Bottom", true) as HC.Widgets.Spin;
      if (spinBottom != null)
      {
        spinBottom.Value = HwordUnitConverter.ConvertTwipToEmu(bottom);
        spinBottom.IsEnabled = mbEnable;
      }

		// The grid is only disabled here; Update has enabled it before OnUpdate runs.
		if(!mbEnable)
      {
        widget.IsEnabled = false;
      }

      // The nested set is disposed only after the four crop floats have been read from it above;
      // moving this earlier would read a disposed set.
      groupProSet.Dispose();
      groupProSet = null;
    }
  } // class PictureCropGridUpdater

  /// <summary>
  /// 图片的属性対話框MenuItem的更新器
  /// </summary>
  internal class PictureObjectPropertyDlgUpdater : HwordWorkspaceCheckedUpdater
  {
    /// <summary>
    /// 当前MenuItem是否可用，需要执行空格状态的Updater集成
    /// </summary>
    /// <returns>(空格状态)MenuItem是否可用</returns>
    protected override bool OnIsEnabled()
    {
      //　取得HwordMarkerProxy对象
      HwordAppModule.HwordMarkerProxy marker = HwordFrameManager.Instance.ActiveFrame.Marker;
      
      // The properties dialog item is enabled only when the active frame's marker reports a shape
      // selection; a null marker disables it.
      if (marker == null)
      {
        return false;
      }

      return (HwordAppModule.SelectionType.ShapeSelection == marker.GetSelectionType());
    }
  } // class PictureObjectPropertyDlgUpdater

  /// <summary>
  /// 图片发光效果列表的更新器
  /// </summary>
  class PictureGlowListUpdater : HwordListOwnerDrawUpdater
  {
    /// <summary>
    /// 构造函数
    /// </summary>
    public PictureGlowListUpdater()
    {
      // Glow thumbnails are 50 by 50, and unlike the equation galleries ApplyDPI is not set here.
      this.ImageWidth = 50 ;
      this.ImageHeight = 50 ;
    }

    /// <summary>
    /// 获取列表项的数量
    /// </summary>
    /// <param name="id">窗体按钮定义</param>
    /// <returns>ListEditableItem项数</returns>
    protected override int OnGetItemCount(string id)
    {
      //都返回18
      return 18;
    }
    
    /// <summary>
    /// 获取当前选中位置的下标
    /// </summary>
    /// <param name="id">控件的编号</param>
    /// <returns>返回要改变的下标值</returns>
    protected override int OnGetSelectedIndex(string id)
    {
      // The highlighted glow entry is whatever GetShapeGlowIndex reports. A missing frame or
      // helper gives -1, so nothing is highlighted.
      HwordFrame hwordFrame = HwordFrameManager.Instance.ActiveFrame;

      if (hwordFrame == null)
      {
        return -1;
      }

      HwordUIHelper hwordUIHelper = hwordFrame.FrameProxy.GetUIHelper();

      if (hwordUIHelper == null)
      {
        return -1;
      }
      //取得当前选择的位置
      int index = hwordUIHelper.GetShapeGlowIndex();

      //返回要改变的下标值
      return index;
    }
  } // class PictureGlowListUpdater

  /// <summary>
  /// 图片等比调整MenuItem的更新器
  /// </summary>
  class RelativeOriginalSizeUpdater : HwordCheckableUpdater
  {
    /// <summary>
    /// 当前MenuItem是否可用，需要执行空格状态的Updater集成
    /// </summary>
    /// <returns>(空格状态)MenuItem是否可用</returns>
    protected override bool OnIsEnabled()
    {
      //　取得HwordMarkerProxy对象
      HwordAppModule.HwordMarkerProxy marker = HwordFrameManager.Instance.ActiveFrame.Marker;
      
      // This uses the same shape-selection test as the properties dialog item; a null marker
      // disables the option.
      if (marker == null)
      {
        return false;
      }

      return (HwordAppModule.SelectionType.ShapeSelection == marker.GetSelectionType());
    }

    /// <summary>
    /// 取得当前选项是否被选择需要执行空格状态的Updater集成
    /// </summary>
    /// <returns>返回是否被选择</returns>
    protected override bool OnIsChecked()
    {
      //取得HwordFrame对象
      HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;

      if (frame == null)
      {
        return false; 
      }

      //取得HwordUIHelper对象
      HwordUIHelper hwordUIHelper = frame.FrameProxy.GetUIHelper();
      
      if (hwordUIHelper == null)
      {
        return false;
      }

      //获得HEL曾的图形参数集。
      TalretecParameterSet selectGroupSet = hwordUIHelper.GetParameterSet(HwordAppModule.ParameterType.Common, -1, -1);

      //判断结点是否存在
      if (selectGroupSet.ItemExist(Hword.Define.HwordDefine.Default.Attribute.VALUE_VALIDITY))
      {
        // The option is checked only when VALUE_VALIDITY exists and equals the TRUE constant. An
        // absent item or any other value, like a missing frame or helper, leaves it unchecked.
        if (selectGroupSet.GetUInt(Hword.Define.HwordDefine.Default.Attribute.VALUE_VALIDITY) != Hword.Define.HwordDefine.Default.Constant.TRUE)
        {
          return false;
        }
        return true;
      }

      return false;
    }


  } // class RelativeOriginalSizeUpdater
  

} // namespace Hword.Updater.Picture
