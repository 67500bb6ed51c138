/*
 * Applies the gradient direction picked in a list to an outline. The selected list index is
 * translated through tables inherited from BaseGradientDirectionActor. For a chart, the index
 * picks a preset line set from the UI helper, which is nested in a redraw set and run as a chart
 * action. For a shape, two table columns give the gradation type and flip, which are sent through
 * the shape outline-gradient action.
 */
using Talretec.Controls;
using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Actor.Shape
{
  using ActionIdType = ActionId;

  class OutlineGradientDirectionActor : BaseGradientDirectionActor
  {
    #region ### 오버라이드 ###
    protected override bool OnRun(RunEventArgs args)
    {
      var activeFrame = HwordFrameManager.Instance.ActiveFrame;
      if (null == activeFrame) return false;

      var sender = args.Sender as Talretec.Controls.Widgets.List;
      // The sender must be a List widget with a non-null Id. Any other sender is ignored with
      // false.
      if (null == sender || null == sender.Id) return false;

      HwordMarkerProxy marker = activeFrame.Marker;
      SelectionType selType = marker.GetSelectionType();
      var uiHelper = activeFrame.FrameProxy.GetUIHelper();
      if (null == uiHelper) return false;

      // The selected index is used to index the tables; -1 means no entry is picked.
      var index = sender.SelectedIndex;
      if (index < 0) return false;
      bool isSucceed = false;

      if (selType == SelectionType.SelectionTypeChart) // 차트
      {
        var paramSet = uiHelper.GetParameterSet(ParameterType.CardRedraw, -1, -1);
        if (null == paramSet) return false;

        // gradationDirectionUIIndex converts the list position into the preset index that the UI
        // helper expects. The helper is called with 1 as its middle argument.
        var valueSet = uiHelper.GetParameterSet(ParameterType.ChrtLnKindGradPreset, 1, gradationDirectionUIIndex[index]);
        var set = new TalretecParameterSet((int)ChartParameterType.Line);
        set.SetItemSet((int)LineItem.LineFillBase, valueSet);
        set.SetUInt((int)LineItem.LineKind, 6, 2);
        paramSet.SetItemSet((int)CartParameterItem.DataItemset, set);

        isSucceed = activeFrame.ExecuteSetAction((int)ActionIdType.NoCheckAndStatusReflectChrtcmd, paramSet);

        set.Dispose();
        set = null;
        paramSet.Dispose();
        paramSet = null;

      }
      else // 차트 아님
      {
        // Row index of shapeUImap holds the pair used for shapes: column 0 is the gradation type
        // and column 1 is the flip.
        int nTileType = shapeUImap[index, 0];
        int nFlipType = shapeUImap[index, 1];
        var set = new TalretecParameterSet((int)ParamSetId.HPS_FILLPARABASE);
        set.SetUInt((int)ShapeFillGradAngleItem.GradationType, 9, nTileType);
        set.SetUInt((int)ShapeFillGradAngleItem.GradationFlip, 9, nFlipType);
        isSucceed = activeFrame.ExecuteSetAction((int)ActionIdType.ShapeOutlineGradPropertySettingCmd, set); ;
        set.Dispose();
        set = null;
      }

      return isSucceed;
    }
    #endregion

  }
}
