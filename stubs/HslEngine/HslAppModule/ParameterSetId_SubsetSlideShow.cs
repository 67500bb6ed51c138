// Stand-in for the presentation engine's managed face (HslAppModule): ParameterSetId_SubsetSlideShow.
namespace HslAppModule
{
  public static class ParameterSetId_SubsetSlideShow
  {
    public const int Subsets = 1;
  }
}
