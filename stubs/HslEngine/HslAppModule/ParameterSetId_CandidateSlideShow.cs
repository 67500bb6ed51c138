// Stand-in for the presentation engine's managed face (HslAppModule): ParameterSetId_CandidateSlideShow.
namespace HslAppModule
{
  public static class ParameterSetId_CandidateSlideShow
  {
    public const int Slides = 1;
  }
}
