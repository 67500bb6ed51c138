// Stand-in for the presentation engine's managed face (HslAppModule): HslHatch.
namespace HslAppModule
{
  public static class HslHatch
  {
    public enum Prop
    {
      backAlpha = 0,
      backColor = 1,
      foreAlpha = 2,
      foreColor = 3,
    }
  }
}
