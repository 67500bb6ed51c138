// Stand-in for the presentation engine's managed face (HslAppModule): HslRGBAPixel.
namespace HslAppModule
{
  public static class HslRGBAPixel
  {
    public const int Prop = 1;
  }
}
