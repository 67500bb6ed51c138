// Stand-in for the presentation engine's managed face (HslAppModule): ParameterSetId_ViewShowsDlgSet.
namespace HslAppModule
{
  public static class ParameterSetId_ViewShowsDlgSet
  {
    public const int SlideShows = 1;
    public const int CurrentSlideShow = 2;
    public const int SceneType = 3;
  }
}
