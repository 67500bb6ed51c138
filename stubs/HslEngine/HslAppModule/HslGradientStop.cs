// Stand-in for the presentation engine's managed face (HslAppModule): HslGradientStop.
namespace HslAppModule
{
  public static class HslGradientStop
  {
    public const int Prop = 1;
  }
}
