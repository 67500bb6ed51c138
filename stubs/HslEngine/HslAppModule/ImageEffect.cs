// Stand-in for the presentation engine's managed face (HslAppModule): ImageEffect.
namespace HslAppModule
{
  public static class ImageEffect
  {
    public const uint WATERMARK_NO = 1;
    public const uint ART_NO = 2;
  }
}
