// Stand-in for the presentation engine's managed face (HslAppModule): DlgParameterSetId_CandidateInfo.
namespace HslAppModule
{
  public static class DlgParameterSetId_CandidateInfo
  {
    public const int SlideName = 1;
    public const int SlideType = 2;
  }
}
