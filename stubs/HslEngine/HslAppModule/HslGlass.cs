// Stand-in for the presentation engine's managed face (HslAppModule): HslGlass.
namespace HslAppModule
{
  public static class HslGlass
  {
    public const int Prop = 1;
  }
}
