// Stand-in for the presentation engine's managed face (HslAppModule): CustomShowDlgParameterSetId.
namespace HslAppModule
{
  public static class CustomShowDlgParameterSetId
  {
    public const int Scenes = 1;
    public const int SelectedIndex = 2;
  }
}
