// Stand-in for the presentation engine's managed face (HslAppModule): HslGlass.
namespace HslAppModule
{
  public static class HslGlass
  {
    public enum Prop
    {
      filling = 0,
      gradient = 1,
      hatch = 2,
    }
  }
}
