/*
 * Sets the background alpha of a hatch fill from a numeric control's value on the active frame.
 * Chart selections receive a 0–1 alpha through the fill slider-change action. All other selections
 * receive a 0–100 transparency through the shape fill-setting action. The method returns the
 * action's result, or false when there is no frame, no UI helper, or a previous-type command.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Actor.Shape
{
  using ActionIdType = ActionId;

  class HatchBackgroundAlphaActor : HwordFrameActor
  {
    protected override bool OnRun(Talretec.Controls.RunEventArgs args)
    {
      var activeFrame = HwordFrameManager.Instance.ActiveFrame;
      if (null == activeFrame) return false;

      // Previous-type commands are rejected only after the active-frame check, and args itself is
      // not null-checked first.
      if (CommandTypeUtil.IsPrevious(args.CommandType)) return false;

      var uiHelper = activeFrame.FrameProxy.GetUIHelper();
      if (null == uiHelper) return false;

      // If the sender does not expose a numeric value, controlValue stays 0 and is still applied.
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
        // The chart alpha is the control value divided by 100. For example, 40 becomes 0.4f.
        fillSet.SetFloat((int)ChartFillItem.BackgroundAlpha, 10, System.Convert.ToSingle(controlValue / 100));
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
        // Shapes receive the inverse. The value is rounded to one decimal and subtracted from 100,
        // so 40.04 becomes 40.0 and gives a transparency of 60.0.
        dataset.SetDouble((int)SolidFillItem.FillSolidTransparency, 11, 100.0 - System.Math.Round(controlValue, 1));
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
