// Stand-in for the presentation engine's managed face (HslAppModule): ViewShowsDlgParameterSetId.
namespace HslAppModule
{
  public static class ViewShowsDlgParameterSetId
  {
    public const int Scenes = 1;
    public const int ShowType = 2;
  }
}
