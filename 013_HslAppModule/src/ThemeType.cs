namespace HslAppModule
{
  /// <summary>
  /// The groups of themes the theme manager lists: the current document's, the user's own, and the
  /// defaults. The value is also the group index of the theme galleries. User, USER,
  /// HWPML_PACKAGE_USER and TT_CUSTOM are the names the callers use for the user's themes.
  /// </summary>
  public enum ThemeType
  {
    CurrentTheme = 0,
    UserTheme = 1,
    DefaultTheme = 2,
    User = UserTheme,
    USER = UserTheme,
    HWPML_PACKAGE_USER = UserTheme,
    TT_CUSTOM = UserTheme,
  }
}
