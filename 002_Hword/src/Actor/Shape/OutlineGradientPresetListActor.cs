/*
 * Applies a gradient preset chosen from a list to an outline. OnRun validates the list sender and
 * its selected index, then sends the index to a chart or shape helper based on the selection type.
 * The shape helper sends the raw index as GradationPresetIndex to the outline preset action. The
 * chart helper asks the UI helper for a redraw set and a preset line-fill set for that index,
 * nests them, and runs the chart status-reflect action.
 */
using Talretec.Controls;
using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Actor.Shape
{
  using ActionIdType = ActionId;

  class OutlineGradientPresetListActor : HwordFrameActor
  {
    /// <summary>
    /// The list index is used as the preset index as is, with no table lookup.
    /// </summary>
    private bool ShapeOutlineGradientPresetListActor(int itemIndex)
    {
      var activeFrame = HwordFrameManager.Instance.ActiveFrame;
      if (null == activeFrame) return false;

      var set = new TalretecParameterSet((int)ActionParameterType.ApplyGradPreset);
      set.SetUInt((int)GradtationPresetItem.GradationPresetIndex, 9, itemIndex);
      bool isSucceed = activeFrame.ExecuteSetAction((int)ActionIdType.OutlineGradientPresetOutlineGradPresetCmd, set);
      set.Dispose();
      set = null;

      return isSucceed;
    }

    private bool ChartOutlineGradientPresetListActor(int itemIndex)
    {
      var activeFrame = HwordFrameManager.Instance.ActiveFrame;
      if (null == activeFrame) return false;

      var uiHelper = activeFrame.FrameProxy.GetUIHelper();
      if (null == uiHelper) return false;

      var paramSet = uiHelper.GetParameterSet(ParameterType.CardRedraw, -1, -1);
      if (null == paramSet) return false;

      // Unlike the direction actor, the chart path here passes -1 as the middle argument and the
      // raw list index as the last one. A null result ends the call with false.
      var valueSet = uiHelper.GetParameterSet(ParameterType.ChrtLnKindGradPreset, -1, itemIndex);
      if (null == valueSet) return false;

      var set = new TalretecParameterSet((int)ChartParameterType.Line);
      set.SetItemSet((int)LineItem.LineFillBase, valueSet);
      // LineKind is set to 2, the same value as in the other chart outline-gradient actors.
      set.SetUInt((int)LineItem.LineKind, 6, 2);
      paramSet.SetItemSet((int)CartParameterItem.DataItemset, set);

      var isSucceed = activeFrame.ExecuteSetAction((int)ActionIdType.NoCheckAndStatusReflectChrtcmd, paramSet);

      // Only after the action has run are all three sets disposed: the value set first, then the
      // line set, then the redraw set.
      valueSet.Dispose();
      valueSet = null;
      set.Dispose();
      set = null;
      paramSet.Dispose();
      paramSet = null;

      return isSucceed;
    }

    #region ### 오버라이드 ###

    /// <summary>
    /// Returns false for no active frame, a sender that is not a List with an Id, or a negative
    /// SelectedIndex. Otherwise it returns the result of the helper it chose.
    /// </summary>
    protected override bool OnRun(RunEventArgs args)
    {
      var activeFrame = HwordFrameManager.Instance.ActiveFrame;
      if (null == activeFrame) return false;

      var sender = args.Sender as Talretec.Controls.Widgets.List;
      if (null == sender || null == sender.Id) return false;

      var itemIndex = sender.SelectedIndex;
      if (0 > itemIndex) return false;

      HwordMarkerProxy marker = activeFrame.Marker;
      SelectionType selType = marker.GetSelectionType();
      bool isSucceed = false;
      if (selType == SelectionType.SelectionTypeChart) // 차트
      {
        isSucceed = ChartOutlineGradientPresetListActor(itemIndex);
      }
      else // 차트 아님
      {
        isSucceed = ShapeOutlineGradientPresetListActor(itemIndex);
      }
      return isSucceed;
    }

    #endregion
  }
}
