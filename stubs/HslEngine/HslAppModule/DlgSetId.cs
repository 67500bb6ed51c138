// Stand-in for the presentation engine's managed face (HslAppModule): DlgSetId.
namespace HslAppModule
{
  public static class DlgSetId
  {
    public const int CreateCustomShowDlg_CandidateInfo = 1;
    public const int CreateCustomShowDlg_Info = 2;
    public const int ViewShowsDlg_Scene = 3;
    public const int ViewShowsDlg_Set = 4;
    public const int CreateCustomShowDlg = 5;
  }
}
