// Stand-in for the engine's layout kinds (HslAppModule.AppType.LayoutKind): the layout types
// HslLayoutManager reports, under the names the translation updaters use.
namespace HslAppModule
{
  public static class AppType
  {
    public enum LayoutKind
    {
      OUTLINE = 1,
      THUMBNAIL = 2,
      NOTE = 3,
      SLIDE = 4,
      HANDOUT_PAGE = 5,
      EDIT = 8,
    }
  }
}
