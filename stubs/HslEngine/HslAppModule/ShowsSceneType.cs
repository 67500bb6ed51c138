// Stand-in for the presentation engine's managed face (HslAppModule): ShowsSceneType.
namespace HslAppModule
{
  public static class ShowsSceneType
  {
    public const int enumViewShowsScene_Normal = 1;
  }
}
