// Stand-in for the presentation engine's managed face (HslAppModule): ParameterSetId_ViewShowSlideScene.
namespace HslAppModule
{
  public static class ParameterSetId_ViewShowSlideScene
  {
    public const int SceneName = 1;
  }
}
