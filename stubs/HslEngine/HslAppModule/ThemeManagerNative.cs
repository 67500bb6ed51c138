// Stand-in for the office engine's native theme manager that CHslThemeManager is.
namespace TalretecOfficeUtil.ThemeManager
{
  public struct ThemeManager
  {
    /// <summary>The kinds of theme the manager lists; the values are those of HslAppModule.ThemeType.</summary>
    public enum ThemeType
    {
      CurrentTheme = 0,
      UserTheme = 1,
      DefaultTheme = 2,
    }
  }
}
