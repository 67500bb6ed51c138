// Stand-in for engine constants 014 passes to the engine (HslAppModule): action numbers named by
// the engine (on the numbers of the commands that run them) and fill type codes.
namespace HslAppModule
{
  /// <summary>Picture actions: the glow and artistic-effect lists' actions (commands PictureGlowList, PictureArtEffectList).</summary>
  public enum HsetCode
  {
    AI_SET_PICTURE_GLOW = 45461,
    AI_SET_PICTURE_ART_EFFECT = 45650,
  }

  public static class ActionCommandModule
  {
    /// <summary>Engine commands run by number.</summary>
    public static class ActionCommands
    {
      /// <summary>Applies the theme file named in the set (command ThemeList, 33974).</summary>
      public const int Theme_ApplyTheme = 33974;
    }
  }

  /// <summary>Fill type codes of a fill set's fill-type item: none, solid colour.</summary>
  public enum FillType
  {
    Talretec_NoFill = 0,
    Talretec_SolidFill = 1,
  }

  public static class TalretecColorParameterSet
  {
    /// <summary>Kinds of colour fill, on the fill type codes (FillType).</summary>
    public enum ColorType
    {
      None = FillType.Talretec_NoFill,
      Color = FillType.Talretec_SolidFill,
    }
  }
}

namespace HslAppModule
{
  /// <summary>Engine feature numbers asked through IsEnabledAction (their names carry the numbers): the colour-type and view-direction groups.</summary>
  public enum ISF
  {
    ISF_2041 = 2041,
    ISF_2042 = 2042,
  }
}

namespace HslAppModule
{
  /// <summary>Special background skin ids of the theme show, beyond the index range of the regular skins: the logo skin, which shows the set's logo image.</summary>
  public enum enumBackgroundSkinSpecialId
  {
    enumBKSkinID_Logo = 0xFFFF,
  }
}

namespace HslAppModule
{
  /// <summary>Items of the show pen's ink set (ParameterType.InkSet): the line width, in logical units (float).</summary>
  public enum eHPPenAttributes
  {
    ePenAttr_ColorScheme_txLineWidth = 2,
  }
}

namespace HslAppModule
{
  /// <summary>Kinds of paragraph bullet in the bullet property (PropertyID.oBulletProperty).</summary>
  public enum BulletType
  {
    None = 0,
    Character = 1,
    Picture = 2,
    Number = 3,
  }
}

namespace HslAppModule
{
  /// <summary>Format actions asked through IsCheckedAction: whether the selected line can carry arrowheads (command ArrowBeginStyle, 45455).</summary>
  public enum ActionIndex
  {
    EA_FORMATSHAPE_ARROWED = 45455,
  }
}

namespace HslAppModule
{
  /// <summary>Workspace update flags the engine raises towards the workspace panels: a selection change, and the 2005/2006 change notices the comment list reacts to.</summary>
  public enum WSUF
  {
    WSUF_SELECT = 0x1,
    WSUF_CHANGE_2005 = 0x20,
    WSUF_CHANGE_2006 = 0x800,
  }

  /// <summary>Camera kinds of the 3-D rotation toolbar (HslUIHelper.GetCameraType): 1 is the right-angle axonometric camera, the one with a field of view to edit.</summary>
  public enum ToolbarCheckID
  {
    RightAngleAxonometric = 1,
  }
}

namespace HslAppModule
{
  /// <summary>Item type codes as the engine's interface names them: an item that holds no value.</summary>
  public enum TalretecInterfaceType
  {
    OADT_VOID = TalretecParameterSetModule.TalretecTypeEnum.Invalid,
  }
}

namespace HslAppModule
{
  /// <summary>When an animation starts, as the timeline's selection menu names it (the enter types of HShowModule.Anim).</summary>
  public enum AnimationEffectActionType
  {
    AEAT_ONCLICK = HShowModule.Anim.HSHOW_ENTER_TYPE.HSHOW_ENTER_TYPE_CLICK,
    AEAT_WITHPREVIOUS = HShowModule.Anim.HSHOW_ENTER_TYPE.HSHOW_ENTER_TYPE_WITH,
    AEAT_AFTERPREVIOUS = HShowModule.Anim.HSHOW_ENTER_TYPE.HSHOW_ENTER_TYPE_AFTER,
  }

  /// <summary>Commands of the animation timeline's media button.</summary>
  public enum HslCommandType
  {
    eCommandType_Play = 0,
    eCommandType_Pause = 1,
    eCommandType_Stop = 2,
  }

  /// <summary>Layout kinds under the layout definition's names (the layout types HslLayoutManager reports).</summary>
  public static class HslLayoutDef
  {
    public enum HslLayoutType
    {
      Workspace = AnimationLayout.Type.Workspace,
      Grid = AnimationLayout.Type.Grid,
    }
  }
}

namespace HslAppModule
{
  /// <summary>The chart engine's UI helper names: the chart format panels (HslUIHelper.GetSelectedChartForm); the trendline panels take the numbers from ChartTrendlinePanel up to ChartErrorBarPanel.</summary>
  public static class TalretecChartUIHelper
  {
    public enum PanelType
    {
      ChartAreaPanel = 0,
      ChartPlotAreaPanel = 1,
      ChartAxisPanel = 2,
      ChartAxisPanel3D = 3,
      ChartDataLabelPanel = 4,
      ChartDataLabelPanel3D = 5,
      ChartTrendlinePanel = 6,
      ChartTrendlinePanel3D = 7,
      ChartErrorBarPanel = 8,
    }
  }
}
