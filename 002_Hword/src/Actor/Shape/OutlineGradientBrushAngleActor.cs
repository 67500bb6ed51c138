/*
 * Sets the angle of an outline gradient from a numeric control. For a chart selection, it takes a
 * redraw set from the UI helper and nests a line set inside it. That line set carries a gradation
 * set with the angle and a LineKind value, and runs the chart status-reflect action. For other
 * selections, it puts the angle in a fill-base set and runs the shape outline-gradient action. It
 * returns that action's result.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using HwordAppModule;


namespace Hword.Actor.Shape
{
  using ActionIdType = ActionId;

  class OutlineGradientBrushAngleActor : HwordFrameActor
  {
    #region ### 오버라이드 ###
    /// <summary>
    /// Returns false for a null argument, a previous-type command, or a missing UI helper. The
    /// selection type is read before the UI helper is checked.
    /// </summary>
    protected override bool OnRun(RunEventArgs args)
    {
      if (null == args) return false;
      if (CommandTypeUtil.IsPrevious(args.CommandType)) return false;
      var activeFrame = HwordFrameManager.Instance.ActiveFrame;
      HwordMarkerProxy marker = activeFrame.Marker;
      SelectionType selType = marker.GetSelectionType();
      var uiHelper = activeFrame.FrameProxy.GetUIHelper();
      if (null == uiHelper) return false;

      double controlValue = 0;
      // The angle defaults to 0 when the sender is not a numeric editable control.
      if (args.Sender as ITalretecNumberEditable != null)
        controlValue = (args.Sender as ITalretecNumberEditable).Value;

      bool isSucceed = false;
      if (selType == SelectionType.SelectionTypeChart) // 차트
      {

        // The chart path starts from an existing set that the UI helper returns for the CardRedraw
        // type, called with -1, -1, and stops with false when none comes back.
        var paramSet = uiHelper.GetParameterSet(ParameterType.CardRedraw, -1, -1);
        if (null == paramSet) return false;
        var valueSet = new TalretecParameterSet((int)ChartParameterType.Line);
        var grdSet = new TalretecParameterSet((int)ChartParameterType.Gradation);
        // The control value is passed through unchanged, only narrowed to float. For example, 45
        // is sent as 45f.
        grdSet.SetFloat((int)GradationAngleItem.GradationAngle, 10, (float)controlValue);
        valueSet.SetItemSet((int)LineItem.LineFillBase, grdSet);
        valueSet.SetUInt((int)LineItem.LineKind, 6, 2);
        paramSet.SetItemSet((int)CartParameterItem.DataItemset, valueSet);
        isSucceed = activeFrame.ExecuteSetAction((int)ActionIdType.NoCheckAndStatusReflectChrtcmd, paramSet);
        // grdSet is created here but is not disposed among these calls. Only valueSet and paramSet
        // are released.
        valueSet.Dispose();
        valueSet = null;
        paramSet.Dispose();
        paramSet = null;
      }
      else // 도형
      {
        var set = new TalretecParameterSet((int)ParamSetId.HPS_FILLPARABASE);
        set.SetFloat((int)ShapeOutlineGradAngleFloatItem.OutlineGradationAngle, 10, System.Convert.ToSingle(controlValue));
        isSucceed = activeFrame.ExecuteSetAction((int)ActionIdType.ShapeOutlineGradPropertySettingCmd, set);
        set.Dispose();
        set = null;
      }

      return isSucceed;
    }
    #endregion

  }
}
