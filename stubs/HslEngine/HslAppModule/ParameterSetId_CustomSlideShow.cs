// Stand-in for the presentation engine's managed face (HslAppModule): ParameterSetId_CustomSlideShow.
namespace HslAppModule
{
  public static class ParameterSetId_CustomSlideShow
  {
    public const int SlideIDs = 1;
    public const int SlideShowName = 2;
  }
}
