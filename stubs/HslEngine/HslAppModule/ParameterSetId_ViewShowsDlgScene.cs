// Stand-in for the presentation engine's managed face (HslAppModule): ParameterSetId_ViewShowsDlgScene.
namespace HslAppModule
{
  public static class ParameterSetId_ViewShowsDlgScene
  {
    public const int SceneName = 1;
    public const int SceneType = 2;
  }
}
