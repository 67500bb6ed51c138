/*
 * Defines the actors for chart and chart-marker fill and outline. Many only inherit the generic
 * fill and outline actors, and some constructors retarget an inherited actor to action 45841. The
 * two tab actors route by tab index. Tab 0 runs the named "empty" actor through the actor manager,
 * and the brush tabs fetch a recent brush set from the UI helper and execute it. The last tab runs
 * the named "auto" actor, but only when the UI helper reports a selected chart form. The empty and
 * auto actors each share one OnRun between fill and outline, using a protected flag that subclass
 * constructors set.
 */
using Talretec.Controls;
using TalretecParameterSetModule;
using HslAppModule;

namespace Hsl.Actor.Shape {
  /// <summary>차트 채우기 자동 설정에 대한 Actor</summary>
  class ChartFillAutoActor : HslFrameActor {

    /// <summary>
    /// Sends a null parameter set, so this actor's ActionId alone applies automatic fill. The same
    /// holds for ChartLineAutoActor below.
    /// </summary>
    protected override bool OnRun(RunEventArgs args) {
      if (args == null) {
        return false;
      }
      HslFrame current = HslApp.Instance.Current;
      if (current == null) {
        return false;
      }
      return current.ExecuteSetAction(ActionId, null);
    }
  }

  /// <summary>차트 테두리 자동 설정에 대한 Actor</summary>
  class ChartLineAutoActor : HslFrameActor {

    protected override bool OnRun(RunEventArgs args) {
      if (args == null) {
        return false;
      }
      HslFrame current = HslApp.Instance.Current;
      if (current == null) {
        return false;
      }
      return current.ExecuteSetAction(ActionId, null);
    }
  }

  class MarkerFillTabActor : HslFrameActor {
    protected override bool OnRun(RunEventArgs args) {
      if (args == null) {
        return false;
      }

      Talretec.Controls.Widgets.Tab tab = args.Sender as Talretec.Controls.Widgets.Tab;
      if (tab == null) {
        return false;
      }

      HslFrame frame = HslApp.Instance.Current;
      if (frame == null) {
        return false;
      }

      HslAppModule.HslUIHelper uiHelper = frame.GetUIHelper();
      if (uiHelper == null) {
        return false;
      }

      // Tab 0 runs the actor named MarkerFillEmpty. Tabs 1 to 4 use recent brushes, with 3 and 4
      // swapped first, so tab 3 requests recent brush 4. Tab 6 runs MarkerFillAuto only if a chart
      // form is selected, and every other case returns false.
      int selected = tab.SelectedIndex;
      if (selected == 0) {
        return HslApp.ActorManager.Run("MarkerFillEmpty", null);
      }
      else if (selected >= 1 && selected <= 4) {
        if (selected == 3) {
          selected = 4;
        }
        else if (selected == 4) {
          selected = 3;
        }
        // A null recent brush ends the run with false before any action executes.
        TalretecParameterSet hps = uiHelper.GetRecentBrush(selected, false, 0);
        if (hps == null) {
          return false;
        }
        // Marker fill changes always go through action 45841, not this actor's ActionId. The brush
        // set is disposed after execution.
        bool result = frame.ExecuteSetAction(45841, hps);
        hps.Dispose();
        hps = null;

        return result;
      }
      else if (selected == 6 && uiHelper.GetSelectedChartForm() != -1) {
        return HslApp.ActorManager.Run("MarkerFillAuto", null);
      }

      return false;
    }
  }

  class MarkerFillZoneHeaderColorActor : FillZoneHeaderColorActor {
  }

  class MarkerFillColorActor : FillColorActor {
  }

  class MarkerFillColorListActor : FillColorListActor {
  }

  class MarkerSolidBrushActor : SolidBrushActor {
  }

  class MarkerGradientPresetListActor : HslSelectEditableActor {
  }

  class MarkerFillGradationListActor : FillGradationListActor {
    //------------------------------------------------------------------------
    public MarkerFillGradationListActor() : base() {
      ParameterType = ParameterType.MARKER_FILL_GRADATION;
    }
  }

  class MarkerGradientBrushAngleActor : GradientBrushAngleActor {
    /// <summary>
    /// 기울기(Angle) 값을 담은 ParameterSet을 만든다.
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    protected override TalretecParameterSet OnGetParameterSet(double value) {
      //parameter를 set으로 만들어서 value를 넘겨줌
      TalretecParameterSet hps = new TalretecParameterSet(SetId);
      // The angle goes into a nested set 32785 as a float (type code 10) under 40962. The outer
      // set holds that nested set under 40964 plus the unsigned value 2 under 40962.
      TalretecParameterSet hpsItem = new TalretecParameterSet(32785);

      hpsItem.SetFloat(40962, 10, (float)value);

      hps.SetItemSet(40964, hpsItem);
      hps.SetUInt(40962, 6, 2);

      // Disposed only after SetItemSet has attached it to the outer set.
      hpsItem.Dispose();
      hpsItem = null;

      return hps;
    }
  }

  class MarkerGradientStopActor : GradientStopActor {
    //------------------------------------------------------------------------
    public MarkerGradientStopActor() : base() {
      // Redirects the inherited gradient-stop actor to the marker fill action used by
      // MarkerFillTabActor.
      actionId = 45841;
    }
  }

  class MarkerFillHatchListActor : FillHatchListActor {
  }

  class MarkerHatchForegroundColorListActor : HatchForegroundColorListActor {
  }

  class MarkerHatchBackgroundColorListActor : HatchBackgroundColorListActor {
  }

  class MarkerHatchForegroundAlphaActor : HatchForegroundAlphaActor {
  }

  class MarkerHatchBackgroundAlphaActor : HatchBackgroundAlphaActor {
  }

  class MarkerFillPictureDlgActor : FillPictureDlgActor {
  }

  class MarkerFillInsertClipartDlgActor : FillInsertClipartDlgActor {
  }

  class MarkerInsertPictureClipboardActor : InsertPictureClipboardActor {
  }

  class MarkerFillTextureListActor : FillTextureListActor {
    protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex) {
      // Writes the texture index under key 28673 in set 12289 and ignores the group index.
      TalretecParameterSet hpsTransparent = new TalretecParameterSet(12289);
      hpsTransparent.SetUInt(28673, 9, itemIndex);
      return hpsTransparent;
    }
  }

  class MarkerImageTileWidgetSetActor : ImageTileWidgetSetActor {
    //------------------------------------------------------------------------
    public MarkerImageTileWidgetSetActor() : base() {
      // Retargets the inherited tile-widget actor to marker fill action 45841.
      actionID = 45841;
    }
  }

  class SetMarkerTileStyleActor : SetTileStyleActor {
    /// <summary>
    /// Retargets the inherited tile-style actor to marker fill action 45841.
    /// </summary>
    public SetMarkerTileStyleActor() : base() { actionID = 45841; }
  }

  class MarkerImageStretchWidgetSetActor : ImageStretchWidgetSetActor {
    //------------------------------------------------------------------------
    public MarkerImageStretchWidgetSetActor() : base() {
      // Retargets the inherited stretch-widget actor to marker fill action 45841.
      actionID = 45841;
    }
  }

  class MarkerFillImageTransparencyActor : FillImageTransparencyActor {
  }

  class MarkerFillEmptyActor : HslFrameActor {
    /// <summary>
    /// False for fill. MarkerOutlineEmptyActor sets it to true in its constructor.
    /// </summary>
    protected bool isOutline = false;

    protected override bool OnRun(RunEventArgs args) {
      if (args == null) {
        return false;
      }
      HslFrame current = HslApp.Instance.Current;
      if (current == null) {
        return false;
      }

      TalretecParameterSet hps = new TalretecParameterSet(SetId);
      // Both branches write 0 under key 40962. The outline form nests it in a set stored under
      // 40971, while the fill form writes it directly into the outer set.
      if (isOutline) {
        TalretecParameterSet hpsItem = new TalretecParameterSet(40971);

        hpsItem.SetUInt(40962, 6, 0);

        hps.SetItemSet(40971, hpsItem);

        hpsItem.Dispose();
        hpsItem = null;
      }
      else {
        hps.SetUInt(40962, 6, 0);
      }

      // The set is disposed whether the action succeeds or not.
      bool result = current.ExecuteSetAction(ActionId, hps);

      hps.Dispose();
      hps = null;

      return result;
    }
  }

  class MarkerFillAutoActor : HslFrameActor {
    /// <summary>
    /// False for fill. MarkerLineAutoActor and MarkerOutlineAutoActor set it to true.
    /// </summary>
    protected bool isPen = false;

    protected override bool OnRun(RunEventArgs args) {
      if (args == null) {
        return false;
      }
      HslFrame current = HslApp.Instance.Current;
      if (current == null) {
        return false;
      }

      TalretecParameterSet hps = new TalretecParameterSet(SetId);

      // The pen form writes 1 under key 40964 and the fill form writes 1 under 40963.
      if (isPen) {
        hps.SetUInt(40964, 6, 1);
      }
      else {
        hps.SetUInt(40963, 6, 1);
      }

      bool result = current.ExecuteSetAction(ActionId, hps);

      hps.Dispose();
      hps = null;

      return result;
    }
  }

  class MarkerLineAutoActor : MarkerFillAutoActor {
    public MarkerLineAutoActor() {
      // Reuses the fill auto logic with the pen key.
      isPen = true;
    }
  }

  class MarkerOutlineZoneHeaderColorActor : OutlineZoneHeaderColorActor {
  }

  class MarkerOutlineSolidBrushActor : OutlineSolidBrushActor {
  }

  class MarkerOutlineColorListActor : OutlineColorListActor {
  }

  class MarkerOutlineColorActor : OutlineColorActor {
  }

  class MarkerLineTabActor : LineTabActor {
    protected override bool OnRun(RunEventArgs args) {
      if (args == null) {
        return false;
      }

      Talretec.Controls.Widgets.Tab tab = args.Sender as Talretec.Controls.Widgets.Tab;
      if (tab == null) {
        return false;
      }

      HslFrame frame = HslApp.Instance.Current;
      if (frame == null) {
        return false;
      }
      HslAppModule.HslUIHelper uiHelper = frame.GetUIHelper();
      if (uiHelper == null) {
        return false;
      }

      // Tab 0 runs MarkerOutlineEmpty. Tabs 1 and 2 use recent brushes with no index swap, unlike
      // the fill tab. Tab 3 runs MarkerLineAuto only when a chart form is selected, and any other
      // tab returns false.
      int tabSelectedIndex = tab.SelectedIndex;
      if (tabSelectedIndex == 0) {
        return HslApp.ActorManager.Run("MarkerOutlineEmpty", null);
      }
      else if (tabSelectedIndex >= 1 && tabSelectedIndex <= 2) {
        TalretecParameterSet hpsInner = uiHelper.GetRecentBrush(tabSelectedIndex, false, 0);
        if (hpsInner == null) {
          return false;
        }
        // The brush is wrapped under key 40971 in set 32789 and sent to outline action 45842. The
        // outer set is disposed before the inner one.
        TalretecParameterSet hps = new TalretecParameterSet(32789);

        hps.SetItemSet(40971, hpsInner);

        bool result = frame.ExecuteSetAction(45842, hps);

        hps.Dispose();
        hps = null;

        hpsInner.Dispose();
        hpsInner = null;

        return result;
      }
      else if (tabSelectedIndex == 3 && uiHelper.GetSelectedChartForm() != -1) {
        return HslApp.ActorManager.Run("MarkerLineAuto", null);
      }
      else
        return false;
    }
  }

  class MarkerOutlineGradientPresetListActor : OutlineGradientPresetListActor {
  }

  class MarkerOutlineGradationListActor : OutlineGradationListActor {
    //------------------------------------------------------------------------
    public MarkerOutlineGradationListActor() : base() {
      ParameterType = ParameterType.MARKER_OUTLINE_GRADATION;
    }
  }

  class MarkerOutlineGradientBrushAngleActor : OutlineGradientBrushAngleActor {
  }

  class MarkerOutlineGradientStopActor : OutlineGradientStopActor {
  }

  class MarkerOutlineEmptyActor : MarkerFillEmptyActor {
    public MarkerOutlineEmptyActor() {
      // Makes the shared OnRun nest the zero value under 40971.
      isOutline = true;
    }
  }

  class MarkerOutlineAutoActor : MarkerFillAutoActor {
    public MarkerOutlineAutoActor() {
      // Makes the shared OnRun write under the pen key 40964.
      isPen = true;
    }
  }
}
