/*
 * Pushes the stops of a gradient slider to the active frame, taking one of two paths depending on
 * whether the current selection is a chart. OnRun reads the selection type from the frame's marker
 * and calls either the chart builder or the shape builder. Each builder turns every slider stop
 * into a stop parameter set holding its color, position and opacity, and collects the stops into
 * an array. It then wraps the array in the set shape that its action expects and runs one set
 * action. The two paths encode opacity differently, so a stop's Alpha does not reach the chart and
 * the shape as the same number.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using Hword.Util;
using HwordAppModule;

namespace Hword.Actor.Shape
{
  using ActionIdType = ActionId;

  class GradientStopActor : HwordFrameActor
  {
    /// <summary>
    /// Builds the shape form of the gradient: a fill-base set whose GradientStopList item is the
    /// stop array. It runs the shape gradient-stop action and returns that action's result, or
    /// false when no frame is active.
    /// </summary>
    private bool ShapeGradientStopActor(GradationSlider gradientSlider)
    {
      var activeFrame = HwordFrameManager.Instance.ActiveFrame;
      if (null == activeFrame) return false;

      var strParamSet = new TalretecParameterSet((int)ParamSetId.HPS_FILLPARABASE);

      GradientStopData[] arrGsData = gradientSlider.GetGradientStops();

      var arrGsSet = new TalretecParameterArray(arrGsData.Length);

      for (int i = 0; i < arrGsData.Length; i++)
      {
        double dblOffsetValue = arrGsData[i].Offset;
        // The shape path stores opacity as 1 minus Alpha percent. For example, Alpha 30 gives 1 -
        // 0.3 = 0.7, and Alpha 0 gives 1.0.
        float fAlphaValue = 1.0f - ((GradientStopData)arrGsData[i]).Alpha * 0.01f;
        ColorInfo tmpColorInfo = arrGsData[i].ColorInfo;
        var colorSet = HwordParameterSetUtil.ToColorParameterSet(tmpColorInfo);
        var gsSet = new TalretecParameterSet((int)ParamSetId.HPS_GRADSTOP);
        gsSet.SetItemSet((int)GradationStopItem.GradationStopFillColor, colorSet);
        gsSet.SetFloat((int)GradationStopItem.GradationStopPosition, 10, (float)dblOffsetValue);
        gsSet.SetFloat((int)GradationStopItem.GradationStopOpacity, 10, fAlphaValue);
        arrGsSet.SetItemSet(i, gsSet);
        // The color set and stop set for each stop are disposed at the end of that loop pass,
        // after SetItemSet has stored them in the array.
        colorSet.Dispose();
        colorSet = null;
        gsSet.Dispose();
        gsSet = null;
      }

      // The array is attached to the outer set before it is disposed, so it must be fully filled
      // first.
      strParamSet.SetItemArray((int)FillParaBaseItem.GradientStopList, arrGsSet);
      arrGsSet.Dispose();
      arrGsSet = null;
      bool isSucceed = activeFrame.ExecuteSetAction((int)ActionIdType.ShapeGradientStopActorCmd, strParamSet);
      strParamSet.Dispose();
      strParamSet = null;

      return isSucceed;
    }

    /// <summary>
    /// Builds the chart form of the gradient: the stop array goes inside a gradation set, which
    /// sits under the LineFillBase item of a set created with this actor's SetId, along with a
    /// LineKind value.
    /// </summary>
    private bool ChartGradientStopActor(GradationSlider gradientSlider)
    {
      var activeFrame = HwordFrameManager.Instance.ActiveFrame;
      if (null == activeFrame) return false;

      var paramSet = new TalretecParameterSet(SetId);
      var fillSet = new TalretecParameterSet((int)ChartParameterType.Gradation);
      GradientStopData[] arrGsData = gradientSlider.GetGradientStops();
      var grdSet = new TalretecParameterArray(arrGsData.Length);
      for (int i = 0; i < arrGsData.Length; i++)
      {
        double dblOffsetValue = arrGsData[i].Offset; // Offset
        // Unlike the shape path, the chart path uses Alpha / 100 directly. Alpha 30 gives 0.3 here
        // but 0.7 in the shape path.
        float fAlphaValue = ((GradientStopData)arrGsData[i]).Alpha / 100f; // Alpha
        ColorInfo tmpColorInfo = arrGsData[i].ColorInfo; // Color
        var colorSet = Talretec.Office.Util.ParameterSetUtil.ToColorParameterSet(tmpColorInfo);
        var gsSet = new TalretecParameterSet((int)ChartParameterType.GradationStop);
        gsSet.SetItemSet((int)ChartGradationStopItem.GradationStopFillColor, colorSet);
        gsSet.SetFloat((int)ChartGradationStopItem.GradationStopOpacity, 10, fAlphaValue);
        gsSet.SetFloat((int)ChartGradationStopItem.GradationStopPosition, 10, (float)dblOffsetValue);
        grdSet.SetItemSet(i, gsSet);
        colorSet.Dispose();
        colorSet = null;
        gsSet.Dispose();
        gsSet = null;
      }
      fillSet.SetItemArray((int)ChartGradationStopItem.GradationStopList, grdSet);
      paramSet.SetItemSet((int)LineItem.LineFillBase, fillSet);
      paramSet.SetUInt((int)LineItem.LineKind, 6, 2);
      // The action runs before the nested sets are disposed, so every set is still live while it
      // executes. Disposal goes from the innermost array out to the outer set.
      var isSucceed = activeFrame.ExecuteSetAction((int)ActionIdType.FillRenderFillSldrChangeCmd, paramSet);
      grdSet.Dispose();
      grdSet = null;
      fillSet.Dispose();
      fillSet = null;
      paramSet.Dispose();
      paramSet = null;

      return isSucceed;
    }

    #region ### 오버라이드 ###
    /// <summary>
    /// Entry point. It returns false for a null argument, a previous-type command, a sender that is
    /// not a GradationSlider, or no active frame. Otherwise it returns the result of the branch it
    /// picked.
    /// </summary>
    protected override bool OnRun(RunEventArgs args)
    {
      if (null == args) return false;
      if (CommandTypeUtil.IsPrevious(args.CommandType)) return false;

      var sender = args.Sender as GradationSlider;
      if (null == sender) return false;

      var activeFrame = HwordFrameManager.Instance.ActiveFrame;
      if (null == activeFrame) return false;

      HwordMarkerProxy marker = activeFrame.Marker;
      SelectionType selType = marker.GetSelectionType();
      bool isSucceed = false;
      // Only a chart selection takes the chart path. Every other selection type is treated as a
      // shape.
      if (selType == SelectionType.SelectionTypeChart) // 차트
      {
        isSucceed = ChartGradientStopActor(sender);
      }
      else // 차트 아님 도형
      {
        isSucceed = ShapeGradientStopActor(sender);
      }
      return isSucceed;
    }
    #endregion
  }
}
