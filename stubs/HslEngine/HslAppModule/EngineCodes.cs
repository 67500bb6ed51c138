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
