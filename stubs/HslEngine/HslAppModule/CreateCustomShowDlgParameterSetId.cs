// Stand-in for the presentation engine's managed face (HslAppModule): CreateCustomShowDlgParameterSetId.
namespace HslAppModule
{
  /// <summary>The custom show dialog's items (CreateCustomShowDlg.ItemId), by what they hold.</summary>
  public static class CreateCustomShowDlgParameterSetId
  {
    public const int CandidateSlideTexts = 9;
    public const int CustomSlideShowIndex = 15;
    public const int SlideShowIDs = 13;
    public const int SlideShowName = 0;
    public const int SubsetShowNames = 14;
  }
}
