/*
 * Defines the actors behind the picture menu and its list widgets. Many classes only call the base
 * constructor, so the base actor does all their work. Select-list actors turn a list's group and
 * item selection into an action id and a parameter set. Dialog actors open the object property
 * workspace at tab 4, naming a zone where one is needed. The art-effect actors write the chosen
 * effect index under key 16392 in a set with this actor's SetId. Preset lists give item 0 its own
 * action or group and shift or regroup the later items, so their indices line up with the plain
 * lists.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using Hsl.Actor.Shape;
using Hsl.Define;
using HslAppModule;

namespace Hsl.Actor.Picture {
  /// <summary>그림 원래대로에 대한 Actor</summary>
  class OriginPictureActor : HslActor {
    public OriginPictureActor() : base() { }
  }

  /// <summary>그림 속성에 대한 Actor</summary>
  class PictureObjectPropertyDlgActor : ObjectPropertyWorkspaceBaseActor {
    /// <summary>
    /// Targets property tab 4 with no zone id. The effect and art-effect dialog actors below use
    /// the same tab but name a zone.
    /// </summary>
    public PictureObjectPropertyDlgActor() : base() {
      TabIndex = 4;
      ZoneId = "";
      DetailTabId = "";
      DetailTabIndex = -1;
    }
  }

  /// <summary>그림 테두리 선 스타일을 설정하는 Actor</summary>
  class PictureBorderStyleListActor : HslSelectEditableActor {
    /// <summary>
    /// Writes the picked item index as an unsigned value (type code 9) under key 28673 in a new set
    /// with this actor's SetId. The group index is ignored.
    /// </summary>
    protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex) {
      TalretecParameterSet hpsItem = new TalretecParameterSet(SetId);
      hpsItem.SetUInt(28673,
              9, itemIndex);

      return hpsItem;
    }

    protected override bool OnIsInitSelection() {
      return true;
    }
  }

  /// <summary>그림 테두리 없음을 설정하는 Actor</summary>
  class PictureBorderStyleNoneActor : HslActor {
    public PictureBorderStyleNoneActor() : base() { }
  }

  /// <summary>그림의 광선효과 Widget에 대한 Actor</summary>
  class PictureGlowListActor : ShapeGlowListActor { }

  /// <summary>그림의 그림자 옵션 대화상자에 대한 Actor</summary>
  class PictureShadowOptionDlgActor : ShapeShadowOptionDlgActor { }

  /// <summary>그림의 반사 옵션 대화상자에 대한 Actor</summary>
  class PictureReflectionOptionDlgActor : ShapeReflectionOptionDlgActor { }

  /// <summary>그림의 광선 옵션 대화상자에 대한 Actor</summary>
  class PictureGlowOptionDlgActor : ShapeGlowOptionDlgActor { }

  /// <summary>그림의 부드러운 가장자리 옵션 대화상자에 대한 Actor</summary>
  class PictureSoftEdgeOptionDlgActor : ShapeSoftEdgeOptionDlgActor { }

  /// <summary>그림의 입체 옵션 대화상자에 대한 Actor</summary>
  class PictureBevelOptionDlgActor : ShapeBevelOptionDlgActor { }

  /// <summary>그림의 3차원 회전 옵션 대화상자에 대한 Actor</summary>
  class PictureRotation3DOptionDlgActor : ShapeRotation3DOptionDlgActor { }


  /// <summary>그림 다시 칠하기 효과에 대한 Actor</summary>
  class PictureRecolorListActor : HslSelectEditableActor {
    //------------------------------------------------------------------------
    public PictureRecolorListActor() : base() {
      // Read by the base OnGetParameterSet, which here only serves the Duotone group.
      ParameterType = ParameterType.PICTURE_RECOLOR;
    }

    //------------------------------------------------------------------------
    protected override int OnGetGroupIndex(string id) {
      // Maps the zone id of the clicked list to a PictureRepaintTabItem group. Any other id yields
      // -1.
      switch(id) {
      case "IDC_Default":
        return (int)PictureRepaintTabItem.Default;
      case "IDC_Duotone":
        return (int)PictureRepaintTabItem.Duotone;
      }

      return -1;
    }

    protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex) {
      // Default-group recolors send no parameter set, so the action id chosen in OnGetActionId
      // alone selects the effect.
      if(groupIndex == (int)PictureRepaintTabItem.Default) {
        return null;
      }

      return base.OnGetParameterSet(groupIndex, itemIndex);
    }

    protected override int OnGetActionId(int groupIndex, int itemIndex) {
      // Default items 0, 1 and 2 map to 45553, 45555 and 45554, so items 1 and 2 are not in
      // numeric order, and any other Default item gives -1. Every non-Default group, including -1,
      // goes to 45556.
      if(groupIndex == (int)PictureRepaintTabItem.Default) {
        switch(itemIndex) {
        case 0:
          return 45553;
        case 1:
          return 45555;
        case 2:
          return 45554;
        }
      }
      else {
        return 45556;
      }
      return -1;
    }
  }

  /// <summary>"바꾸지 않음" 버튼을 눌렀을 때 적용 됨</summary>
  class RecolorNoneActor : HslActor {
    public RecolorNoneActor() : base() { }
  }

  class PictureOtherColorListActor : HslColorPickerActor {
    public PictureOtherColorListActor() : base(HslDef.HslFrameProperty.HSL_PROPERTY_NONE) { }
  }

  /// <summary>투명화 Widget에 대한 Actor</summary>
  class RepaintTransparentActor : HslActor {
    public RepaintTransparentActor() : base() { }
  }
}


#region brightness
namespace Hsl.Actor.Picture {
  /// <summary>그림 밝기 ListControl에 대한 Actor</summary>
  class PictureBrightnessListActor : HslSelectEditableActor {
    public PictureBrightnessListActor() : base() {
      ParameterType = ParameterType.PICTURE_BRIGHTNESS;
    }

    /// <summary>
    /// The Light zone is group 0 and the Dark zone is group 1. Any other id gives -1.
    /// </summary>
    protected override int OnGetGroupIndex(string id) {
      switch(id) {
      case "IDC_Light": return 0;
      case "IDC_Dark": return 1;
      }
      return -1;
    }
  }
}
#endregion brightness

#region contrast
namespace Hsl.Actor.Picture {
  /// <summary>그림 대비 ListControl에 대한 Actor</summary>
  class PictureContrastListActor : HslSelectEditableActor {
    public PictureContrastListActor() : base() {
      ParameterType = ParameterType.PICTURE_CONTRAST;
    }

    /// <summary>
    /// The High zone is group 0 and the Low zone is group 1. Any other id gives -1.
    /// </summary>
    protected override int OnGetGroupIndex(string id) {
      switch(id) {
      case "IDC_High": return 0;
      case "IDC_Low": return 1;
      }

      return -1;
    }
  }
}
#endregion contrast

#region brightness, contrast none
namespace Hsl.Actor.Picture {
  /// <summary> "밝기: 0% (표준)" 버튼을 눌렀을 때 적용 됨</summary>
  class BrightnessNoneActor : HslActor {
    public BrightnessNoneActor() : base() { }
  }

  /// <summary> "대비: 0% (표준)" 버튼을 눌렀을 때 적용 됨</summary>
  class ContrastNoneActor : HslActor {
    public ContrastNoneActor() : base() { }
  }
}
#endregion brightness, contrast none

namespace Hsl.Actor.Picture {
  /// <summary>그림 기타효과에 대한 Actor</summary>
  class PictureEffectOptionDlgActor : ObjectPropertyWorkspaceBaseActor {

    /// <summary>
    /// Uses the same property tab 4 as the other dialog actors but opens it at the IDC_Correction
    /// zone.
    /// </summary>
    public PictureEffectOptionDlgActor() : base() {
      TabIndex = 4;
      ZoneId = "IDC_Correction";
      DetailTabId = "";
      DetailTabIndex = -1;
    }
  }

  /// <summary>그림 예술 효과의 헤더에 대한 Actor</summary>
  class PictureArtEffectZoneHeaderActor : HslFrameActor {
    /// <summary>
    /// Runs only for a Button sender when a current frame and a UI helper are present; otherwise it
    /// returns false. The button id picks an art-effect index from 0 to 4.
    /// </summary>
    protected override bool OnRun(RunEventArgs args) {
      Button button = args.Sender as Button;
      if(button == null) {
        return false;
      }

      HslFrame frame = HslApp.Instance.Current;
      if(frame == null) {
        return false;
      }

      HslAppModule.HslUIHelper uiHelper = frame.GetUIHelper();
      if(uiHelper == null) {
        return false;
      }

      TalretecParameterSet hps = new TalretecParameterSet(SetId);

      // A button id outside IDC_Effect1 to IDC_Effect5 leaves -1, which is still written into the
      // set.
      int setItem = -1;
      switch(button.Id) {
      case "IDC_Effect1": setItem = 0; break;
      case "IDC_Effect2": setItem = 1; break;
      case "IDC_Effect3": setItem = 2; break;
      case "IDC_Effect4": setItem = 3; break;
      case "IDC_Effect5": setItem = 4; break;
      }
      // Uses the same key and type code as PictureArtEffectListActor, so header buttons and the
      // list share one effect index space.
      hps.SetUInt(16392,
              9, setItem);

      bool result = true;
      if(hps == null) {
        result = frame.ExecuteAction(ActionId);
      }
      else {
        // The set is disposed after the action returns; the frame's result is passed back to the
        // caller.
        result = frame.ExecuteSetAction(ActionId, hps);
        hps.Dispose();
        hps = null;
      }

      return result;
    }
  }

  /// <summary>그림 예술 효과 ListControl에 대한 Actor.</summary>
  class PictureArtEffectListActor : HslSelectEditableActor {
    /// <summary>
    /// Sixteen effects, so the last plain-list index is 15.
    /// </summary>
    private int MAX_ART_EFFECT_NUM = 16;

    /// <summary>
    /// Finds the list that raised the run: for a menu item it is the second entry of AddedDatas,
    /// otherwise the sender itself. Either one must implement the select-editable interface and
    /// belong to a known group.
    /// </summary>
    protected override bool OnRun(RunEventArgs args) {
      if(args == null) {
        return false;
      }

      HslFrame current = HslApp.Instance.Current;
      if(current == null) {
        return false;
      }

      Talretec.Foundation.Interface.ITalretecSelectEditable sender = null;
      if(OnIsMenuItem(args)) {
        sender = args.AddedDatas[1] as Talretec.Foundation.Interface.ITalretecSelectEditable;
      }
      else {
        sender = args.Sender as Talretec.Foundation.Interface.ITalretecSelectEditable;
      }
      if(sender == null) {
        return false;
      }

      if(OnGetGroupIndex(sender.Id) == -1) {
        return false;
      }

      // Choosing art effect 15 without HCM.dll in the program folder starts the add-in download and
      // cancels the command.
      if((sender.SelectedIndex - (this is PictureArtEffectPresetListActor ? 1 : 0) == MAX_ART_EFFECT_NUM - 1) && !Talretec.Util.InternalAddin.TalretecExistInternalAddin(string.Format("{0}HCM.dll", Talretec.Controls.Manager.PathManager.ExeDir))) {
        // The preset subclass subtracts 1 because its item 0 is an extra entry. Picking preset
        // item 16 therefore gives 16 - 1 = 15, which equals MAX_ART_EFFECT_NUM - 1 and triggers
        // the download.
        Talretec.Util.InternalAddin.TalretecDownloadInternalAddin("IDS_PictureArtEffect15");
        return false;
      }

      // The base run builds the action from OnGetActionId and OnGetParameterSet.
      return base.OnRun(args);
    }


    //------------------------------------------------------------------------
    protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex) {
      // The plain list's item index is the effect index, with no offset.
      TalretecParameterSet hps = new TalretecParameterSet(SetId);
      hps.SetUInt(16392,
              9, itemIndex);

      return hps;
    }
  }

  /// <summary>그림 예술 효과 프리셋 ListControl에 대한 Actor</summary>
  class PictureArtEffectPresetListActor : PictureArtEffectListActor {
    /// <summary>
    /// Item 0 runs action 45651 with no parameters. -1 yields no action, and every other item uses
    /// this actor's own ActionId.
    /// </summary>
    protected override int OnGetActionId(int groupIndex, int itemIndex) {
      if(itemIndex == -1) {
        return -1;
      }
      if(itemIndex == 0) {
        return 45651;
      }
      return ActionId;
    }

    /// <summary>
    /// Item 0 sends no set. Other items are decremented, so preset item 1 sends effect 0 and item
    /// 16 sends effect 15, which matches the offset in OnRun.
    /// </summary>
    protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex) {
      if(itemIndex == 0) {
        return null;
      }
      else { itemIndex--; }

      TalretecParameterSet hps = new TalretecParameterSet(SetId);
      hps.SetUInt(16392,
            9, itemIndex);

      return hps;
    }
  }

  /// <summary>그림 선명하게/부드럽게 프리셋 ListControl에 대한 Actor</summary>
  class PictureSharpenSoftenPresetListActor : HslSelectEditableActor {
    public PictureSharpenSoftenPresetListActor() : base() {
      // Only the parameter type differs. Building the set is left to the base actor.
      ParameterType = ParameterType.PICTURE_SHARPEN_SOFTEN_PRESET;
    }
  }

  /// <summary>그림 밝기/대비 프리셋 ListControl에 대한 Actor</summary>
  class PictureLuminancePresetListActor : HslSelectEditableActor {
    public PictureLuminancePresetListActor() : base() {
      ParameterType = ParameterType.PICTURE_LUMINANCE_PRESET;
    }
  }

  /// <summary>그림 채도 프리셋 ListControl에 대한 Actor</summary>
  class PictureSaturationPresetListActor : HslSelectEditableActor {
    public PictureSaturationPresetListActor() : base() {
      ParameterType = ParameterType.PICTURE_SATURATION_PRESET;
    }
  }

  /// <summary>그림 색조 프리셋 ListControl에 대한 Actor</summary>
  class PictureColorTemperaturePresetListActor : HslSelectEditableActor {
    public PictureColorTemperaturePresetListActor() : base() {
      ParameterType = ParameterType.PICTURE_COLOR_TEMPERATURE_PRESET;
    }
  }

  /// <summary>그림 다시 칠하기 프리셋 ListControl에 대한 Actor</summary>
  class PictureRepaintPresetListActor : HslSelectEditableActor {
    public PictureRepaintPresetListActor() : base() {
      ParameterType = ParameterType.PICTURE_REPAINT_PRESET;
    }

    /// <summary>
    /// Items 0 to 3 each have their own action, and items 4 to 6 share 45583. Item 7 and above, and
    /// any negative index, fall to 45556.
    /// </summary>
    protected override int OnGetActionId(int groupIndex, int itemIndex) {
      switch(itemIndex) {
      case 0:
        return 45559;
      case 1:
        return 45553;
      case 2:
        return 45554;
      case 3:
        return 45558;
      case 4:
      case 5:
      case 6:
        return 45583;
      default:
        return 45556;
      }
    }

    protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex) {
      // Preset items 0 to 6 are sent as Default-group items unchanged. Later items become Duotone
      // items offset by 7, so preset item 9 becomes Duotone item 2.
      if(0 <= itemIndex && itemIndex < 7) {
        groupIndex = (int)PictureRepaintTabItem.Default;
        return base.OnGetParameterSet(groupIndex, itemIndex);
      }
      else {
        groupIndex = (int)PictureRepaintTabItem.Duotone;
        itemIndex = itemIndex - 7;
        return base.OnGetParameterSet(groupIndex, itemIndex);
      }

    }
  }

  /// <summary>예술 효과 효과없음에 대한 Actor</summary>
  class ArtEffectNoneActor : HslActor {
    public ArtEffectNoneActor() : base() { }
  }

  /// <summary>그림 예술 효과에 대한 Actor</summary>
  class ArtEffectDlgActor : ObjectPropertyWorkspaceBaseActor {
    /// <summary>
    /// Opens property tab 4 at the IDC_Effect zone.
    /// </summary>
    public ArtEffectDlgActor() : base() {
      TabIndex = 4;
      ZoneId = "IDC_Effect";
      DetailTabId = "";
      DetailTabIndex = -1;
    }
  }

  /// <summary>사진 전문 편집에 대한 Actor</summary>
  class EditPicHanPhotoActor : HslActor {
    public EditPicHanPhotoActor() : base() { }
  }

  /// <summary>앨범 메이커 모듈 실행에 대한 Actor</summary>
  class EditAlbumMakerPicHanPhotoActor : HslActor {
    public EditAlbumMakerPicHanPhotoActor() : base() { }
  }

  /// <summary>"그림 자르기"에 대한 Actor </summary>
  class PictureCropActor : HslActor {
    //------------------------------------------------------------------------
    public PictureCropActor() : base() { }
  }
}
