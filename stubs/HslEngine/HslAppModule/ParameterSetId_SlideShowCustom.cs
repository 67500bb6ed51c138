// Stand-in for the presentation engine's managed face (HslAppModule): ParameterSetId_SlideShowCustom.
namespace HslAppModule
{
  public static class ParameterSetId_SlideShowCustom
  {
    public const int CandidateSlideShow = 1;
    public const int SlideShowIndex = 2;
    public const int CustomSlideShow = 3;
    public const int SubsetSlideShow = 4;
  }
}
