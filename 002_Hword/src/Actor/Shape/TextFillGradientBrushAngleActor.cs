/*
 * Sets the gradient angle of a shape's text fill from a numeric control. It puts the angle in a
 * fill-base set under the same outline-angle item that the outline angle actor uses, then runs the
 * text gradient action. Chart selections are left untouched and return false.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Actor.Shape
{
  using ActionIdType = ActionId;

  class TextFillGradientBrushAngleActor : HwordFrameActor
  {
    #region ### 오버라이드 ###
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
      // There is no chart branch. For a chart selection, isSucceed stays false and nothing runs.
      if (selType != SelectionType.SelectionTypeChart) // 도형
      {
        var set = new TalretecParameterSet((int)ParamSetId.HPS_FILLPARABASE);
        set.SetFloat((int)ShapeOutlineGradAngleFloatItem.OutlineGradationAngle, 10, System.Convert.ToSingle(controlValue));
        isSucceed = activeFrame.ExecuteSetAction((int)ActionIdType.ShapeTextGradPropertySettingCmd, set);
        set.Dispose();
        set = null;
      }
      return isSucceed;
    }
    #endregion


  }
}
