// Stand-in for the presentation engine's managed face (HslAppModule): SvrType.
namespace HslAppModule
{
  public static class SvrType
  {
    public const int HWND = 1;
  }
}
