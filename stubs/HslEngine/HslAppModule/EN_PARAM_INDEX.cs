// Stand-in for the presentation engine's managed face (HslAppModule): EN_PARAM_INDEX.
namespace HslAppModule
{
  /// <summary>The theme dialogs' items; the colour ones are CreateThemeColorDlg.ItemId's (name, scheme, user and default schemes).</summary>
  public static class EN_PARAM_INDEX
  {
    public const int CreateThemeColor_ThemeName = 0;
    public const int CreateThemeColor_Scheme = 30;
    public const int CreateThemeColor_Dk2Lt2 = 31;
    public const int CreateThemeColor_Accents = 32;
    public const int CreateThemeFont_ThemeName = 5;
    public const int CreateThemeFont_ChineseHeadingFont = 6;
    public const int CreateThemeFont_ChineseBodyFont = 7;
    public const int CreateThemeFont_LatinHeadingFont = 8;
    public const int CreateThemeFont_LatinBodyFont = 9;
    public const int CreateThemeFont_JapaneseHeadingFont = 10;
    public const int CreateThemeFont_JapaneseBodyFont = 11;
  }
}
