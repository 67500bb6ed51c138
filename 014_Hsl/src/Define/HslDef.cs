/*
 * Nests every definition in one static class, so callers write HslDef.HslError.HSL_ERROR_SUCCESS
 * and the like. Most groups are enums with explicit numbers. A few, such as AttributeItem,
 * EntityActionType, HslObjectItem and the item classes, are static classes of int constants, so
 * their values go into int parameters with no cast. Several enums give one number two names, skip
 * numbers or declare members out of numeric order, so convert between them by member, never by
 * position.
 */
namespace Hsl.Define
{
  /// <summary>
  /// Definitions shared by the presentation program's frame, actors, updaters and dialogs: frame
  /// modes and errors, frame and workspace property ids, parameter ids handed to the engine, and
  /// the enumerations that dialogs and the slide show exchange with it.
  /// </summary>
  public static class HslDef
  {
    /// <summary>
    /// Lowest line-spacing value the text editor stores. A stored spacing is the percentage times
    /// 100 plus this value, so anything below it (the -1 of an invalid item too) means none.
    /// </summary>
    public const float HTEXTEDIT_MINLINEGAP = 0f;

    /// <summary>
    /// Holds only HslNormal, which is also default(HslLayout).
    /// </summary>
    public enum HslLayout
    {
      HslNormal = 0,
    }

    /// <summary>
    /// The unknown type is 0, so an unset HslSlideType reads as unknown rather than as a slide
    /// page.
    /// </summary>
    public enum HslSlideType
    {
      HslSlideType_UnKnown = 0,
      HslSlidePage = 1,
      HslSlideMaster = 2,
      HslSlideLayout = 3,
      HslSlideNote = 4,
      HslNoteMaster = 5,
      HslHandoutMaster = 6,
      SLIDE_DEFAULT = 7,
    }

    /// <summary>
    /// The enums from here to HslArgFileType each hold one member at 0, which is also their default
    /// value.
    /// </summary>
    public enum HslParameterSetItemDataType
    {
      HslDataTypeUInt = 0,
    }

    public enum DialogResult
    {
      DialogCancel = 0,
    }

    public enum HslArgFileType
    {
      HslArgFileStandType = 0,
    }

    /// <summary>
    /// Numbered 0 to 19 without gaps. The numbers, not the names, are what reach the engine, so the
    /// members must keep their numbers.
    /// </summary>
    public enum HslParameter
    {
      HSL_PARAMETER_MEDIA_FADE_IN_TIME = 0,
      HSL_PARAMETER_STRING = 1,
      HSL_PARAMETER_MEDIAOBJECT = 2,
      HSL_PARAMETER_MEDIA_STARTTIME = 3,
      HSL_PARAMETER_MEDIA_ENDTIME = 4,
      HSL_PARAMETER_MEDIA_CURRENTTIME = 5,
      HSL_PARAMETER_MEDIAINKOBJECT = 6,
      HSL_PARAMETER_MEDIA_TYPE = 7,
      HSL_PARAMETER_FILENAME = 8,
      HSL_PARAMETER_MEDIAOBJECTSET = 9,
      HSL_PARAMETER_INSERTAUTOPLAY = 10,
      HSL_PARAMETER_INCLUDEDOCUMENT = 11,
      HSL_PARAMETER_PLACEHOLDERTYPE = 12,
      HSL_PARAMETER_DIRECTION = 13,
      HSL_PARAMETER_LAYOUTNAME = 14,
      HSL_PARAMETER_DUPLICATIONNAME = 15,
      HSL_PARAMETER_LAYOUTMASTERNAMELIST = 16,
      HSL_PARAMETER_AFTER = 17,
      HSL_PARAMETER_USE_SELECT_MASTER_AS_LAYOUT = 18,
      HSL_PARAMETER_SLIDEMASTERLAYOUT = 19,
    }

    /// <summary>
    /// Success is 0, so a zero or default HslError means success; cancel is 1.
    /// </summary>
    public enum HslError
    {
      HSL_ERROR_SUCCESS = 0,
      HSL_ERROR_CANCEL = 1,
    }

    /// <summary>
    /// 0 names no property.
    /// </summary>
    public enum HslFrameProperty
    {
      HSL_PROPERTY_NONE = 0,
      HSL_PROPERTY_SLIDE = 1,
      HSL_PROPERTY_OUTLINE_COLOR = 2,
      HSL_PROPERTY_LAYOUTMASTERLIST = 3,
      HSL_PROPERTY_TEXT_HIGHLIGHT = 4,
      HSL_PROPERTY_SHAPE_COLOR = 5,
      HSL_PROPERTY_INIT_SEARCH_KEYWORD = 6,
      HSL_PROPERTY_RECENT_EMAIL_LIST = 7,
      HSL_PROPERTY_RECENT_WEB_LIST = 8,
      HSL_PROPERTY_STATUSBAR_STATE = 9,
      HSL_PROPERTY_TABLE_OUTLINE_COLOR = 10,
      HSL_PROPERTY_TABLE_BORDER_STYLE = 11,
      HSL_PROPERTY_RECENT_FILE_LIST = 12,
      HSL_PROPERTY_RECENT_PROGRAM_LIST = 13,
      HSL_PROPERTY_CONFIG_DLG_LAST_TAB = 14,
      HSL_PROPERTY_TEXT_COLOR = 15,
      HSL_PROPERTY_TEXT_OUTLINE_COLOR = 16,
      HSL_PROPERTY_CONTINUEAPPLY_ANIMATION_ETC = 17,
      HSL_PROPERTY_PREVIEW_ANIMATION = 18,
    }

    /// <summary>
    /// None is 0, so an unset object type means no object.
    /// </summary>
    public enum HslObjectType
    {
      HslObjectTypeNone = 0,
      HslObjectTypeShape = 1,
      HslObjectTypeFreeShape = 2,
      HslObjectTypeTextBox = 3,
      HslObjectTypeConnection = 4,
    }

    public enum HslExternalAddinType
    {
      LayoutDesigner = 0,
      ImageAnalyzer = 1,
      SpeechToText = 2,
    }

    /// <summary>
    /// Int constants rather than an enum; ATTR_ITEM_INTERVAL and ATTR_ITEM_VALUE are items 0 and 1.
    /// </summary>
    public static class AttributeItem
    {
      public const int ATTR_ITEM_INTERVAL = 0;
      public const int ATTR_ITEM_VALUE = 1;
    }

    public enum AttributeType
    {
      ATTR_TYPE_UINT32 = 0,
      ATTR_TYPE_NATIVE_UINT32 = 1,
    }

    /// <summary>
    /// Transition actions of the slide entity (ACTION_SET_ENTITY_ANIM), on the numbers of the
    /// transition commands that run them (HslCommandManager); integer constants, since the
    /// actors pass them straight as action numbers.
    /// </summary>
    public static class EntityActionType
    {
      /// <summary>
      /// The numbers are neither ordered nor consecutive, so no action can be worked out from
      /// another by arithmetic; keep each one exactly as listed.
      /// </summary>
      public const int TRANSITION_AUTOMATIC_TIME = 34398;
      public const int TRANSITION_SPEED = 34389;
      public const int TRANSITION_SOUND = 34424;
      public const int TRANSITION_APPLY_TO_ALL = 34392;
      public const int TRANSITION_PATTERN_SUB = 34385;
      public const int TRANSITION_SOUND_LOOP = 34395;
      public const int TRANSITION_START = 34396;
    }

    public static class HslObjectItem
    {
      public const int HSL_OBJECT_ITEM_COLORVALUE = 0;
    }

    public enum SplitterDragState
    {
      Start = 0,
      Complete = 1,
    }

    public static class TransSoundItem
    {
      public const int TRANS_SOUND_ITEM_INDEX = 0;
    }

    public static class MemoItem
    {
      public const int MEMO_ITEM_RECEIPIENT = 0;
    }

    public static class PersonItem
    {
      public const int PERSON_ITEM_NAME = 0;
      public const int PERSON_ITEM_EMAIL_ADDRESS = 1;
    }

    /// <summary>
    /// obj is 0, so an unset placeholder type means an object placeholder.
    /// </summary>
    public enum ST_PlaceholderType
    {
      ST_PlaceholderType_obj = 0,
      ST_PlaceholderType_body = 1,
      ST_PlaceholderType_tbl = 2,
      ST_PlaceholderType_pic = 3,
      ST_PlaceholderType_media = 4,
      ST_PlaceholderType_clipArt = 5,
      ST_PlaceholderType_chart = 6,
    }

    public static class FileItem
    {
      public const int FILE_ITEM_PATH = 0;
    }

    /// <summary>
    /// Horizontal is 0 and the default.
    /// </summary>
    public enum ST_Direction
    {
      ST_Direction_horz = 0,
      ST_Direction_vert = 1,
    }

    public enum HyperlinkType
    {
      HyperlinkType_NoAction = 0,
      HyperlinkType_Pres = 1,
      HyperlinkType_File = 2,
      HyperlinkType_SlideJump = 3,
      HyperlinkType_ShowJump = 4,
      HyperlinkType_CustomShow = 5,
      HyperlinkType_UrlOrEmail = 6,
      /// <summary>
      /// Program and Macro have no short alias below.
      /// </summary>
      HyperlinkType_Program = 7,
      HyperlinkType_Macro = 8,
      /// <summary>
      /// Each short name from here down aliases a long one; for example Url and
      /// HyperlinkType_UrlOrEmail are both 6. A switch may list only one name per value, and
      /// ToString of an aliased value may return either name.
      /// </summary>
      None = HyperlinkType_NoAction,
      File = HyperlinkType_File,
      Presentation = HyperlinkType_Pres,
      Slide = HyperlinkType_SlideJump,
      CustomShow = HyperlinkType_CustomShow,
      Show = HyperlinkType_ShowJump,
      Url = HyperlinkType_UrlOrEmail,
    }

    public enum SetUpShowDlgId
    {
      HSL_SET_SHOW_DLG_COLOR = 0,
    }

    public enum HslDialogControlId
    {
      HSL_SETUP_TTS_INPUT_TEXT = 0,
      HSL_SETUP_TTS_LAST_PAGE_NUM = 1,
      HSL_SETUP_TTS_ALL_SPEAKER_NAMES = 2,
      HSL_SHOW_SUBTITLE_POSITION_RADIO = 3,
    }

    public enum ParameterId
    {
      HSL_PARAM_TTS_LAST_PAGE_NUM = 0,
      HSL_PARAM_TTS_ALL_SPEAKER_NAMES = 1,
      HSL_PARAM_TTS_INPUT_TEXT = 2,
      HSL_PARAM_SHOW_NOTE_START_SHOW_INDEX = 3,
      HSL_PARAM_SHOW_NOTE_STAMP_WIDTH = 4,
      HSL_PARAM_SHOW_NOTE_STAMP_HEIGHT = 5,
      HSL_PARAM_SHOW_NOTE_STAMP_TYPE = 6,
    }

    /// <summary>
    /// Numbered 0 to 22 in declaration order without gaps. These are not the numbers of
    /// HslSetUpShowDlgControlID, so map between the two by name.
    /// </summary>
    public enum SlideShowIds
    {
      IDC_SHOW_PLAY_TYPE = 0,
      IDC_ARROW_COLOR = 1,
      IDC_ARROW_WIDTH_STYLE = 2,
      IDC_CURSOR_STYLE = 3,
      IDC_CUSTOM_PEN_CURSOR = 4,
      IDC_INK_WIDTH_STYLE_INDEX = 5,
      IDC_SHOW_TYPE = 6,
      IDC_RANGE_SHOW_TYPE = 7,
      IDC_SHOW_PAGE_RANGE = 8,
      IDC_TOTAL_SHOW_PAGE = 9,
      IDC_RANGE_START_INDEX = 10,
      IDC_RANGE_END_INDEX = 11,
      IDC_SHOW_CUNSTOM_INDEX = 12,
      IDC_SHOW_RESOLUTION_TYPE = 13,
      IDC_SHOW_PROGRESS_POSITION = 14,
      IDC_SHOW_STAMP_POSITION = 15,
      IDC_SHOW_MONITOR = 16,
      IDC_SUBTITLE_STYLE = 17,
      IDC_EMPHASIS_STYLE = 18,
      IDC_SWIITCH_SHOW = 19,
      IDC_SHOW_PAGE_SET = 20,
      IDC_SHOW_CURR_PAGE_INDEX = 21,
      IDC_SELECT_SHOW_PAGE_INDEX = 22,
    }

    /// <summary>
    /// The overlay top and bottom positions are 0 and 3, with the text size steps between them at 1
    /// and 2.
    /// </summary>
    public enum HslDialogItemAction
    {
      HSL_DIALOG_ITEM_ACTION_SUBTITLE_POSITION_OVERLAY_TOP = 0,
      HSL_DIALOG_ITEM_ACTION_SUBTITLE_TEXT_SIZE_DECREASE = 1,
      HSL_DIALOG_ITEM_ACTION_SUBTITLE_TEXT_SIZE_INCREASE = 2,
      HSL_DIALOG_ITEM_ACTION_SUBTITLE_POSITION_OVERLAY_BOTTOM = 3,
    }

    /// <summary>
    /// Stamp numbers differ across enums: StampType runs GOOD 0 to YES 4, HslSlideShowStampType
    /// runs None 0 then Yes 1 to Good 5, and BmpResource runs YES 0 to GOOD 4. Example: good is 0
    /// here, 5 in HslSlideShowStampType and 4 in BmpResource.
    /// </summary>
    public enum StampType
    {
      HSL_SHOW_STAMP_GOOD = 0,
      HSL_SHOW_STAMP_DOWN = 1,
      HSL_SHOW_STAMP_NO = 2,
      HSL_SHOW_STAMP_UP = 3,
      HSL_SHOW_STAMP_YES = 4,
    }

    /// <summary>
    /// Like the other one-member enums, its only value is 0, the default.
    /// </summary>
    public enum StampWidthHeight
    {
      STAMP_WIHE_HEIGHT = 0,
    }

    public enum ShadowId
    {
      HSL_PARAM_FO_SHADOW_MO_SHADOW_STYLE = 0,
      HSL_PARAM_FO_SHADOW_MO_SHADOW_FILL_COLOR = 1,
      HSL_PARAM_FO_SHADOW_MO_SHADOW_ALING = 2,
      HSL_PARAM_FO_SHADOW_MO_SHADOW_TRANSPARENCY = 3,
      HSL_PARAM_FO_SHADOW_MO_SHADOW_BLUR_SIZE = 4,
      HSL_PARAM_FO_SHADOW_MO_SHADOW_OFFSET = 5,
      HSL_PARAM_FO_SHADOW_MO_SHADOW_OFFSET_DISTANCE = 6,
    }

    public enum ShadowConstStyle
    {
      HSL_SHADOW_CONST_STYLE_1 = 0,
    }

    public enum HslDialogType
    {
      HSL_PROPERTY_DLG_TYPE = 0,
    }

    /// <summary>
    /// Items of the show setup dialog's set, as SetupShowDlgActor's converter names them: each on
    /// the number of the SetupShowDlg.ItemId it stands for (the stamp states on the two stamp
    /// lists); those the dialog has no control for lie past its items and pass through unchanged.
    /// </summary>
    public enum HslSetUpShowDlgControlID
    {
      /// <summary>
      /// Values are unique but unordered, and some lie far below their neighbours, for example
      /// CURSOR_SET 4 after CURSOR_INDEX 38. A new item must take a number not used here, or two
      /// items would share one number.
      /// </summary>
      STAMP_VISIBLE = 0,            // IDC_Config: the tab page shown
      CURSOR_COLOR = 36,
      CURSOR_WIDTH = 37,
      CURSOR_INDEX = 38,
      CURSOR_SET = 4,               // IDC_PenColor
      INK_WIDTH_INDEX = 39,
      RANGE = 15,                   // IDC_ShowTypeSpeaker
      RANGE_TYPE = 6,               // IDC_SymmetryAll
      PAGE_NOW = 32,                // IDC_StartNumber
      PAGE_COUNT = 34,              // IDC_PageCount
      RANGE_START_INDEX = 8,        // IDC_StartSpin
      RANGE_END_INDEX = 10,         // IDC_EndSpin
      CUSTOM_INDEX = 12,            // IDC_CustomShowList
      RESOLUTION = 40,
      PROGRESS_POSITION = 41,
      STAMP_POSITION_HSTATE = 18,   // IDC_Stamp1List
      STAMP_POSITION_VSTATE = 23,   // IDC_Stamp2List
      SHOW_MONITOR = 13,            // IDC_DisplayShowMonitorList
      SUBTITLE_STYLE_TEXT = 42,
      SUBTITLE_STYLE_OPACITY = 43,
      SUBTITLE_STYLE_FADE_IN = 44,
      SUBTITLE_STYLE_FADE_OUT = 45,
      SUBTITLE_STYLE_COLOR = 46,
      EMPHASIS_STYLE_TEXT = 47,
      EMPHASIS_STYLE_OPACITY = 48,
      EMPHASIS_STYLE_FADE_IN = 49,
      EMPHASIS_STYLE_FADE_OUT = 50,
      EMPHASIS_STYLE_COLOR = 28,    // IDC_EmphasisColor
      SWITCH = 51,
      MONITOR_INFO_LIST = 31,       // IDC_DisplayShowMonitorListData
      CURRENT_MONITOR_INFO = 52,
    }

    /// <summary>The show's slide range, on the positions of the setup dialog's range radios (all 0, from-to 1, custom show 2).</summary>
    public enum HslPresentationRangeType
    {
      /// <summary>
      /// No member stands for 0 (all slides), so a default HslPresentationRangeType means all, and
      /// it matches neither RANGE nor CUSTOM.
      /// </summary>
      HSL_PR_TYPE_RANGE = 1,
      HSL_PR_TYPE_CUSTOM = 2,
    }

    public enum BmpResource
    {
      HSL_PNG_SHOW_STAMP_YES = 0,
      HSL_PNG_SHOW_STAMP_NO = 1,
      HSL_PNG_SHOW_STAMP_UP = 2,
      HSL_PNG_SHOW_STAMP_DOWN = 3,
      HSL_PNG_SHOW_STAMP_GOOD = 4,
      HSL_PNG_SHOW_STAMP_HEIGHT = 5,
      HSL_PNG_SHOW_STAMP_MAX_HEIGHT = 6,
      HSL_PNG_SHOW_STAMP_QUESTION = 7,
      HSL_PNG_SHOW_STAMP_SHOW = 8,
      HSL_PNG_SHOW_STAMP_SPACE = 9,
    }

    public enum HslResourceFileType
    {
      HSL_RC_PNG = 0,
    }

    /// <summary>
    /// NotVert (7) is a member apart from TextVerticalNone (0), so a test against one does not
    /// catch the other.
    /// </summary>
    public enum TextVerticalType
    {
      TextVerticalNone = 0,
      TextVerticalType_Vert270 = 1,
      TextVerticalType_Horiz = 2,
      TextVerticalType_EaVert = 3,
      TextVerticalType_Vert = 4,
      TextVerticalType_WordArtVert = 5,
      TextVerticalType_WordArtVertRtl = 6,
      TextVerticalType_NotVert = 7,
    }

    /// <summary>
    /// Bottom is 1 and vertical centre is 2, so the numbers do not follow top-to-bottom order;
    /// compare members, never ranges.
    /// </summary>
    public enum TextVAlignment
    {
      TextAlignTop = 0,
      TextAlignBottom = 1,
      TextAlignVCenter = 2,
    }

    /// <summary>
    /// screen4x3 is 0 and the default; custom is 3, in the middle of the list rather than at its
    /// end.
    /// </summary>
    public enum ST_SlideSizeType
    {
      ST_SlideSizeType_screen4x3 = 0,
      ST_SlideSizeType_screen16x9 = 1,
      ST_SlideSizeType_screen16x10 = 2,
      ST_SlideSizeType_custom = 3,
      ST_SlideSizeType_letter = 4,
      ST_SlideSizeType_ledger = 5,
      ST_SlideSizeType_A3 = 6,
      ST_SlideSizeType_A4 = 7,
      ST_SlideSizeType_B4ISO = 8,
      ST_SlideSizeType_B5ISO = 9,
      ST_SlideSizeType_35mm = 10,
      ST_SlideSizeType_overhead = 11,
      ST_SlideSizeType_banner = 12,
    }

    public enum TextHAlignment
    {
      TextAlignLeft = 0,
      TextAlignHCenter = 1,
      TextAlignRight = 2,
      TextAlignShare = 3,
      TextAlignEven = 4,
    }

    /// <summary>View styles under the names the layouts use (numbers of Hsl.Constant.ViewStyle).</summary>
    public enum ViewStyle
    {
      /// <summary>
      /// The values come from Hsl.Constant.ViewStyle, so they follow any change there and cannot be
      /// assumed to be small or adjacent.
      /// </summary>
      eViewSilideSorter = Hsl.Constant.ViewStyle.enumViewStyleSlideSorter,
      eViewSilideNoteText = Hsl.Constant.ViewStyle.enumViewStyleSlideNote,
    }

    public enum HslParaSetType
    {
      eParaHslNormalView = 0,
    }

    /// <summary>
    /// The vertical settings take 0 to 2 and the horizontal ones 4 and 5, with the constant-view
    /// flag at 3 between them.
    /// </summary>
    public enum HslParaSetID
    {
      eVertSnapMode = 0,
      eVertRecoverRatio = 1,
      eVertSpliterState = 2,
      eExpandConstantView = 3,
      eHorzRecoverRatio = 4,
      eHorzSpliterState = 5,
    }

    public enum HslValueSetType
    {
      eValSetRadio = 0,
      eValSetDouble = 1,
    }

    /// <summary>Split-screen modes of the normal view; 0 stands for "not set" (HslNormalViewProperty.IsSplitScreen).</summary>
    public enum HslSplitScreenType
    {
      /// <summary>
      /// Starts at 1, so default(HslSplitScreenType), which is 0, is the not-set value rather than
      /// eScreenTypeSplitNone; check for 0 before treating a value as a mode.
      /// </summary>
      eScreenTypeSplitNone = 1,
      eScreenTypeSplitHoriz = 2,
      eScreenTypeSplitVert = 3,
      eScreenTypeSplitAll = 4,
    }

    public enum HslWorkspaceProperty
    {
      HSL_TIMELINE_SCROLL_POSITION = 0,
      HSL_TIMELINE_SECONDS_UNITSIZE = 1,
    }

    /// <summary>
    /// No is 0, so an unset frame error means none.
    /// </summary>
    public enum FrameErrorType
    {
      No = 0,
      TooManyWindow = 1,
    }

    public enum FrameModeFlag
    {
      FrameModeNone = 0,
      Normal = 1,
      NormalNoLauncher = 2,
      Ole = 3,
      /// <summary>
      /// None aliases FrameModeNone (0).
      /// </summary>
      None = FrameModeNone,
    }

    public enum ShowJumpType
    {
      ShowJumpType_NextSlide = 0,
      ShowJumpType_PreviousSlide = 1,
      ShowJumpType_FirstSlide = 2,
      ShowJumpType_LastSlide = 3,
      ShowJumpType_EndShow = 4,
      ShowJumpType_PrevSlide = ShowJumpType_PreviousSlide,
      /// <summary>
      /// PrevSlide aliases PreviousSlide (1); 5 has no name, and LastSlideViewed is 6.
      /// </summary>
      ShowJumpType_LastSlideViewed = 6,
    }

    public enum AnimationEffectType
    {
      Color = 0,
      TwoColor = 1,
      Spin = 2,
      DirectionInOut = 3,
      FontName = 4,
      FontStyle = 5,
      FontSize = 6,
      Opacity = 7,
    }

    public enum AnimationEventPathRotation
    {
      SelfDefined = 0,
    }

    public enum AnimationEventIsEnablePathRotation
    {
      Enable = 0,
    }

    public enum HyperlinkRadio
    {
      HyperlinkRadio_None = 0,
      HyperlinkRadio_RunMacro = 1,
    }

    /// <summary>
    /// All is 0, word 1 and char 2, so the unit gets finer as the number rises.
    /// </summary>
    public enum TextAnimationUnit
    {
      textAnimationUnitAll = 0,
      textAnimationUnitWord = 1,
      textAnimationUnitChar = 2,
    }

    public enum AnimationSoundType
    {
      NoSound = 0,
      StopPreSound = 1,
      SoundBuiltIn = 2,
      SoundFromFile = 3,
    }

    public enum AnimationEventDurationType
    {
      Sec = 0,
      KeyFrameInterval = 1,
      OneKeyFrameList = 2,
    }

    /// <summary>Object types the engine reports for the first selected object (HslFrameProxy.GetObjectTypeAtFirst): a table is 6, one of the types the object property pane shows its text and picture pages for (ShapePropertyTabUpdater).</summary>
    public enum ObjectType
    {
      /// <summary>
      /// Only Table is named; any other reported type number falls outside this enum, and ToString
      /// gives it as a number.
      /// </summary>
      Table = 6,
    }

    public enum AnimationTabType
    {
      Effect = 0,
      Timing = 1,
      AudioPlay = 2,
      TextGroup = 3,
    }

    /// <summary>The effect dialog's audio start radios: from the beginning (IDC_AudioStart) 0, from a time (IDC_AudioAfterTime) 1.</summary>
    public enum AnimationEffectAudioPlay
    {
      DistinctClicked = 1,
    }

    /// <summary>The effect dialog's audio stop radios: on click (IDC_AudioEndClick) 0, after a number of slides (IDC_AudioEndAfterPage) 1.</summary>
    public enum AnimationEffectAudioStop
    {
      SlideShowEnd = 1,
    }

    public enum AnimationCanTextAnimation
    {
      Can = 0,
    }

    public enum AnimationIsExistText
    {
      Exist = 0,
    }

    public enum AnimationEventStartType
    {
      PreviousEffect = 0,
    }

    /// <summary>
    /// Asawhole and Allatonce take 0 and 1, so level n builds at n + 1: FirstLevel is 2 and
    /// FifthLevel is 6.
    /// </summary>
    public enum AnimationParaBuildType
    {
      Asawhole = 0,
      Allatonce = 1,
      FirstLevel = 2,
      SecondLevel = 3,
      ThirdLevel = 4,
      FourthLevel = 5,
      FifthLevel = 6,
    }

    /// <summary>
    /// Normal, 0, is the default workspace name type.
    /// </summary>
    public enum HslWS_NameType
    {
      HSL_WS_TYPE_NORMAL = 0,
      HSL_WS_TYPE_ANIMATION = 1,
      HSL_WS_TYPE_TRANSLATION = 2,
    }

    /// <summary>The theme galleries' groups on the engine's theme types (HslAppModule.ThemeType): current 0, user 1, default 2.</summary>
    public enum ThemeType
    {
      /// <summary>
      /// Declared out of numeric order; the default value is CurrentTheme (0), not DefaultTheme,
      /// which is 2.
      /// </summary>
      DefaultTheme = 2,
      CurrentTheme = 0,
      UserTheme = 1,
    }

    /// <summary>
    /// RecorderStateEnd is 0, so an unset recorder state reads as ended.
    /// </summary>
    public enum HslRecorderState
    {
      RecorderStateEnd = 0,
      RecorderStatePause = 1,
      RecorderStateReady = 2,
      RecorderStateRecording = 3,
    }

    public enum HslShowStateEditorMode
    {
      eShowStateEditorModeNull = 0,
      eShowStateEditorModeArrow = 1,
      eShowStateEditorModeDefault = 2,
      eShowStateEditorModeStamp = 3,
    }

    /// <summary>
    /// None is 0, so an unset cursor type means none; the pointers follow at 1 to 4.
    /// </summary>
    public enum HslShowCursorType
    {
      None = 0,
      Arrow = 1,
      Finger = 2,
      Cat = 3,
      LaserSpot = 4,
    }

    /// <summary>
    /// Eraser (5) and Erase (6) are two members with separate numbers; the laser is 7, the highest.
    /// </summary>
    public enum HslSlideShowPenType
    {
      eShowPenNone = 0,
      eShowPenPen = 1,
      eShowPenSignPen = 2,
      eShowPenMarkerSignPen = 3,
      eShowPenMarkerPen = 4,
      eShowPenEraser = 5,
      eShowPenErase = 6,
      eShowPenLaser = 7,
    }

    /// <summary>The show pen kinds the show toolbar names apart: the laser pointer draws nothing.</summary>
    public static class PEN_TYPE
    {
      /// <summary>
      /// A const of the enum type, so it compares with HslSlideShowPenType values directly, with no
      /// cast.
      /// </summary>
      public const HslSlideShowPenType PEN_TYPE_LASER = HslSlideShowPenType.eShowPenLaser;
    }

    public enum HslSlideShowStampType
    {
      eShowStampNone = 0,
      eShowStampYes = 1,
      eShowStampNo = 2,
      eShowStampUp = 3,
      eShowStampDown = 4,
      eShowStampGood = 5,
    }

    public enum UpdateViewFlag
    {
      VIEW_SINGLE_DOC = 0,
    }

    public enum HslShowKind
    {
      eShowKindRehearsal = 0,
    }

    public enum HslRehearsalParameterType
    {
      eRehearsalGeneral = 0,
    }

    public enum HslRehearsalAction
    {
      ActionRehearsalRecord = 0,
      ActionRehearsalResume = 1,
      ActionRehearsalPause = 2,
      ActionRehearsalStop = 3,
    }

    /// <summary>
    /// Numbered 0 to 13 in declaration order without gaps.
    /// </summary>
    public enum HslCommonAction
    {
      ActionShowPrevSlide = 0,
      ActionShowRehearsalNextSlide = 1,
      ActionShowNextSlide = 2,
      ActionShowArrow = 3,
      ActionShowBigArrow = 4,
      ActionShowFinger = 5,
      ActionShowCat = 6,
      ActionShowLaserSpot = 7,
      ActionShowInkPen = 8,
      ActionShowInkSignPen = 9,
      ActionShowInkMarkerPen = 10,
      ActionShowInkErase = 11,
      ActionShowInkEraseAll = 12,
      ActionShowSetInkColor = 13,
    }

    public enum PenSetId
    {
      HSL_PEN_WIDTH = 0,
    }

    public enum Locale
    {
      None = 0,
      SPA = 1,
      ESP = 2,
    }

    /// <summary>
    /// ACTION_SET_ENTITY_ANIM is 1, between the two memo actions at 0 and 2.
    /// </summary>
    public enum HslActionType
    {
      ACTION_MODIFY_MEMO_PROPERTY = 0,
      ACTION_SET_ENTITY_ANIM = 1,
      ACTION_SHOW_ALL_MEMO = 2,
    }

    /// <summary>
    /// The two delete kinds take 0 and 1, and the background and opacity property changes take 2
    /// and 3.
    /// </summary>
    public enum MemoModifyType
    {
      MODIFY_MEMO_DELETE = 0,
      MODIFY_MEMO_DELETE_ALL = 1,
      MODIFY_MEMO_PROPERTY_BACKGROUND = 2,
      MODIFY_MEMO_PROPERTY_OPACITY = 3,
    }
  }
}
