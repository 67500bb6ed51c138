// Stand-in for the presentation engine's managed face (HslAppModule): DlgParameterSetId_CandidateInfo.
namespace HslAppModule
{
  /// <summary>A slide's items in the custom show dialog's slide list: its title and its hidden flag (CreateCustomShowDlg.ItemId).</summary>
  public static class DlgParameterSetId_CandidateInfo
  {
    public const int SlideName = 11;
    public const int SlideType = 12;
  }
}
