// Stand-in for the presentation engine's managed face (HslAppModule): HslGradient.
namespace HslAppModule
{
  public static class HslGradient
  {
    public enum Prop
    {
      direction = 0,
      gradientStops = 1,
    }
  }
}
