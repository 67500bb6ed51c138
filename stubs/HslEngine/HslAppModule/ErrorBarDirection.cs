// Stand-in for the presentation engine's managed face (HslAppModule): ErrorBarDirection.
namespace HslAppModule
{
  public static class ErrorBarDirection
  {
    public const int Horizontal = 1;
  }
}
