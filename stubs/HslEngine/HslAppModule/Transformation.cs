// Stand-in for the presentation engine's managed face (HslAppModule): Transformation.
namespace HslAppModule
{
  public static class Transformation
  {
    public const uint CROPPING_WIDTH = 1;
    public const uint CROPPING_HEIGHT = 2;
    public const uint CROPPING_LEFT = 3;
    public const uint CROPPING_TOP = 4;
    public const uint CROPPING_RIGHT = 5;
    public const uint CROPPING_BOTTOM = 6;
  }
}
