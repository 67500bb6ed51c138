// Stand-in for the presentation engine's managed face (HslAppModule): CreateCustomShowDlgParameterSetId.
namespace HslAppModule
{
  public static class CreateCustomShowDlgParameterSetId
  {
    public const int CandidateSlideTexts = 1;
    public const int CustomSlideShowIndex = 2;
    public const int SlideShowIDs = 3;
    public const int SlideShowName = 4;
    public const int SubsetShowNames = 5;
  }
}
