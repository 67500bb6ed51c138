// Stand-in for the presentation engine's managed face (HslAppModule): HslRGBAPixel.
namespace HslAppModule
{
  public static class HslRGBAPixel
  {
    public enum Prop
    {
      alpha = 0,
      color = 1,
    }
  }
}
