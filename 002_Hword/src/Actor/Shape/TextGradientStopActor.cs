/*
 * Pushes the stops of a gradient slider to a shape's text fill. It builds each stop as the shape
 * paths of the other gradient-stop actors do, collects the stops into an array under a fill-base
 * set, and runs the text gradient action. OnRun acts only for non-chart selections. For a chart
 * selection it returns false.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using Hword.Util;
using HwordAppModule;

namespace Hword.Actor.Shape
{
  using ActionIdType = ActionId;

  class TextGradientStopActor : HwordFrameActor
  {
    /// <summary>
    /// Returns the result of the text gradient action, or false when no frame is active.
    /// </summary>
    private bool TextFillGradientBrush(GradationSlider gradientSlider)
    {
      var activeFrame = HwordFrameManager.Instance.ActiveFrame;
      if (null == activeFrame) return false;

      var strParamSet = new TalretecParameterSet((int)ParamSetId.HPS_FILLPARABASE);

      GradientStopData[] arrGsData = gradientSlider.GetGradientStops();

      var arrGsSet = new TalretecParameterArray(arrGsData.Length);

      for (int i = 0; i < arrGsData.Length; i++)
      {
        double dblOffsetValue = arrGsData[i].Offset;
        // Opacity is 1 minus Alpha percent. For example, Alpha 50 gives 0.5, and Alpha 100 gives
        // 0.
        float fAlphaValue = 1.0f - ((GradientStopData)arrGsData[i]).Alpha * 0.01f;
        ColorInfo tmpColorInfo = arrGsData[i].ColorInfo;
        var colorSet = HwordParameterSetUtil.ToColorParameterSet(tmpColorInfo);
        var gsSet = new TalretecParameterSet((int)ParamSetId.HPS_GRADSTOP);
        gsSet.SetItemSet((int)GradationStopItem.GradationStopFillColor, colorSet);
        gsSet.SetFloat((int)GradationStopItem.GradationStopPosition, 10, (float)dblOffsetValue);
        gsSet.SetFloat((int)GradationStopItem.GradationStopOpacity, 10, fAlphaValue);
        arrGsSet.SetItemSet(i, gsSet);
        colorSet.Dispose();
        colorSet = null;
        gsSet.Dispose();
        gsSet = null;
      }
      strParamSet.SetItemArray((int)FillParaBaseItem.GradientStopList, arrGsSet);
      // The action runs before the stop array and the outer set are disposed, so both are still
      // live when it executes.
      bool isSucceed = activeFrame.ExecuteSetAction((int)ActionIdType.ShapeTextGradPropertySettingCmd, strParamSet);
      arrGsSet.Dispose();
      arrGsSet = null;
      strParamSet.Dispose();
      strParamSet = null;

      return isSucceed;
    }

    #region ### 오버라이드 ###
    protected override bool OnRun(RunEventArgs args)
    {
      // Returns false for a null argument, no active frame, or a sender that is not a
      // GradationSlider. Previous-type commands are not filtered out.
      if (null == args) return false;
      var activeFrame = HwordFrameManager.Instance.ActiveFrame;
      if (null == activeFrame) return false;
      var sender = args.Sender as GradationSlider;
      if (null == sender) return false;

      bool isSucceed = false;
      HwordMarkerProxy marker = activeFrame.Marker;
      SelectionType selType = marker.GetSelectionType();
      if (selType != SelectionType.SelectionTypeChart) // 차트 아님 도형
      {
        isSucceed = TextFillGradientBrush(sender);
      }
      return isSucceed;
    }
    #endregion
  }
}
