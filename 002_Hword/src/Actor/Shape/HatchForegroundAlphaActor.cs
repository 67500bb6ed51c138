/*
 * Sets the foreground alpha of a hatch fill from a numeric control's value, mirroring the
 * background alpha actor. Chart selections send a 0–1 FillAlpha through the fill slider-change
 * action. Other selections send a 0–100 value in the shape fill's Trans item. The result is the
 * action's return value, or false when there is no frame, no UI helper, or a previous-type
 * command.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Actor.Shape
{
  using ActionIdType = ActionId;

  class HatchForegroundAlphaActor : HwordFrameActor
  {
    protected override bool OnRun(Talretec.Controls.RunEventArgs args)
    {
      var activeFrame = HwordFrameManager.Instance.ActiveFrame;
      if (null == activeFrame) return false;

      if (CommandTypeUtil.IsPrevious(args.CommandType)) return false;

      var uiHelper = activeFrame.FrameProxy.GetUIHelper();
      if (null == uiHelper) return false;

      // Defaults to 0 when the sender is not a numeric editable control, and that 0 is still sent.
      double controlValue = 0;
      if (args.Sender as ITalretecNumberEditable != null)
        controlValue = (args.Sender as ITalretecNumberEditable).Value;

      var smallFrame = HwordFrameManager.Instance.ActiveFrame;
      var marker = smallFrame.Marker;
      var selType = marker.GetSelectionType();
      bool isSucceed = false;
      if (selType == SelectionType.SelectionTypeChart) // 차트
      {
        var frmSet = new TalretecParameterSet((int)ActionParameterType.FillRenderFillSldrChangeCmd);
        var fillSet = new TalretecParameterSet((int)ChartParameterType.Fill);
        // For example, a control value of 25 becomes 0.25f for the chart's FillAlpha.
        fillSet.SetFloat((int)ChartFillItem.FillAlpha, 10, System.Convert.ToSingle(controlValue / 100));
        frmSet.SetItemSet((int)SldrChangeInplaceItem.DataItemset, fillSet);
        frmSet.SetUInt((int)CommandIdLogItem.CommandId, 6, 4);
        isSucceed = smallFrame.ExecuteSetAction((int)ActionIdType.FillRenderFillSldrChangeCmd, frmSet);
        frmSet.Dispose();
        frmSet = null;
        fillSet.Dispose();
        fillSet = null;
      }
      else // 도형
      {
        var set = new TalretecParameterSet((int)ActionParameterType.ShapeFillSettingCmd);
        var dataset = new TalretecParameterSet((int)ShapeParameterType.Fill);
        // Trans is 100 minus the value rounded to one decimal. For example, 25.06 rounds to 25.1,
        // which gives 74.9.
        dataset.SetDouble((int)FillItem.Trans, 11, 100.0 - System.Math.Round(controlValue, 1));
        set.SetItemSet((int)SettingItem.DataItemSet, dataset);
        isSucceed = smallFrame.ExecuteSetAction((int)ActionIdType.ShapeFillSettingCmd, set);
        set.Dispose();
        set = null;
        dataset.Dispose();
        dataset = null;
      }
      return isSucceed;
    }
  }
}
