/*
 * Pushes the stops of a gradient slider to the outline of the selection. It follows the same
 * per-stop building as the fill gradient-stop actor, but targets outline actions. OnRun checks the
 * sender and frame, then picks the chart or shape builder from the marker's selection type. The
 * shape builder wraps the stop array in a fill-base set for the outline-gradient action. The chart
 * builder nests the array in a gradation set, then in a line set with a LineKind value, then in a
 * SetId set, and runs the chart status-reflect action.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using Hword.Util;
using HwordAppModule;

namespace Hword.Actor.Shape
{
  using ActionIdType = ActionId;

  class OutlineGradientStopActor : HwordFrameActor
  {
    /// <summary>
    /// Returns the result of the shape outline-gradient action, or false when no frame is active.
    /// </summary>
    private bool ShapeOutlineGradientStopActor(GradationSlider gradientSlider)
    {
      var activeFrame = HwordFrameManager.Instance.ActiveFrame;
      if (null == activeFrame) return false;

      var strParamSet = new TalretecParameterSet((int)ParamSetId.HPS_FILLPARABASE);

      GradientStopData[] arrGsData = gradientSlider.GetGradientStops();

      var arrGsSet = new TalretecParameterArray(arrGsData.Length);

      for (int i = 0; i < arrGsData.Length; i++)
      {
        double dblOffsetValue = arrGsData[i].Offset;
        // Shape opacity is the inverse of Alpha percent. For example, Alpha 20 gives 1 - 0.2 =
        // 0.8.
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

      // The stop array is placed under GradientStopList of the fill-base set. Unlike in the other
      // builders, arrGsSet is not disposed in this method.
      strParamSet.SetItemArray((int)FillParaBaseItem.GradientStopList, arrGsSet);
      bool isSucceed = activeFrame.ExecuteSetAction((int)ActionIdType.ShapeOutlineGradPropertySettingCmd, strParamSet);
      strParamSet.Dispose();
      strParamSet = null;

      return isSucceed;
    }

    /// <summary>
    /// Builds the chart outline gradient as four nested layers and runs
    /// NoCheckAndStatusReflectChrtcmd. The method returns that result, or false with no active
    /// frame.
    /// </summary>
    private bool ChartOutlineGradientStopActor(GradationSlider gradientSlider)
    {
      var activeFrame = HwordFrameManager.Instance.ActiveFrame;
      if (null == activeFrame) return false;

      // The outer set uses this actor's SetId rather than a redraw set from the UI helper, as the
      // chart angle and preset actors use.
      var paramSet = new TalretecParameterSet(SetId);
      var fillSet = new TalretecParameterSet((int)ChartParameterType.Line);
      var grpSet = new TalretecParameterSet((int)ChartParameterType.Gradation);
      GradientStopData[] arrGsData = gradientSlider.GetGradientStops();
      var gslSet = new TalretecParameterArray(arrGsData.Length);
      for (int i = 0; i < arrGsData.Length; i++)
      {
        double dblOffsetValue = arrGsData[i].Offset; // Offset
        // The chart opacity is Alpha / 100 without inversion. Alpha 20 gives 0.2 here, compared
        // with 0.8 on the shape path.
        float fAlphaValue = ((GradientStopData)arrGsData[i]).Alpha / 100f; // Alpha
        ColorInfo tmpColorInfo = arrGsData[i].ColorInfo; // Color
        var colorSet = Talretec.Office.Util.ParameterSetUtil.ToColorParameterSet(tmpColorInfo);
        var gsSet = new TalretecParameterSet((int)ChartParameterType.GradationStop);
        gsSet.SetItemSet((int)ChartGradationStopItem.GradationStopFillColor, colorSet);
        gsSet.SetFloat((int)ChartGradationStopItem.GradationStopOpacity, 10, fAlphaValue);
        gsSet.SetFloat((int)ChartGradationStopItem.GradationStopPosition, 10, (float)dblOffsetValue);
        gslSet.SetItemSet(i, gsSet);
        colorSet.Dispose();
        colorSet = null;
        gsSet.Dispose();
        gsSet = null;
      }
      // Nesting order is stop array, then gradation set, then line set under LineFillBase, then
      // outer set under DataItemset. The line set also gets LineKind 2.
      grpSet.SetItemArray((int)ChartGradationStopItem.GradationStopList, gslSet);
      fillSet.SetItemSet((int)LineItem.LineFillBase, grpSet);
      fillSet.SetUInt((int)LineItem.LineKind, 6, 2);
      paramSet.SetItemSet((int)CartParameterItem.DataItemset, fillSet);

      var isSucceed = activeFrame.ExecuteSetAction((int)ActionIdType.NoCheckAndStatusReflectChrtcmd, paramSet);
      // Every set is disposed only after the action returns, from the inner stop array out to the
      // outer set.
      gslSet.Dispose();
      gslSet = null;
      grpSet.Dispose();
      grpSet = null;
      fillSet.Dispose();
      fillSet = null;
      paramSet.Dispose();
      paramSet = null;

      return isSucceed;
    }

    #region ### 오버라이드 ###
    /// <summary>
    /// Returns false for a null argument, no active frame, or a sender that is not a
    /// GradationSlider. Unlike the fill gradient-stop actor, it does not filter out previous-type
    /// commands.
    /// </summary>
    protected override bool OnRun(RunEventArgs args)
    {
      if (null == args) return false;
      var activeFrame = HwordFrameManager.Instance.ActiveFrame;
      if (null == activeFrame) return false;
      var sender = args.Sender as GradationSlider;
      if (null == sender) return false;

      bool isSucceed = false;
      HwordMarkerProxy marker = activeFrame.Marker;
      SelectionType selType = marker.GetSelectionType();
      if (selType == SelectionType.SelectionTypeChart) // 차트
      {
        isSucceed = ChartOutlineGradientStopActor(sender);
      }
      else // 차트 아님 도형
      {
        isSucceed = ShapeOutlineGradientStopActor(sender);
      }
      return isSucceed;
    }
    #endregion
  }
}
