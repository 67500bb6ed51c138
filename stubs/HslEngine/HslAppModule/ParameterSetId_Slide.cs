// Stand-in for the presentation engine's managed face (HslAppModule): ParameterSetId_Slide.
namespace HslAppModule
{
  public static class ParameterSetId_Slide
  {
    public const int SlideName = 1;
    public const int SlideType = 2;
  }
}
