// Stand-in for the presentation engine's managed face (HslAppModule): HslGradientStop.
namespace HslAppModule
{
  public static class HslGradientStop
  {
    public enum Prop
    {
      alpha = 0,
      color = 1,
      position = 2,
    }
  }
}
