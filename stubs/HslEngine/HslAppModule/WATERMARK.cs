// Stand-in for the presentation engine's managed face (HslAppModule): WATERMARK.
namespace HslAppModule
{
  public static class WATERMARK
  {
    public const uint Brightnessp = 1;
    public const uint Contrast = 2;
  }
}
