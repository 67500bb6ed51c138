// Stand-in for the presentation engine's managed face (HslAppModule): ViewUpdateState.
namespace HslAppModule
{
  public enum ViewUpdateState
  {
    UpdateView = 0,
    UpdateAllData = 1,
    Invalidate = 2,
    PageSelectChanged = 3,
  }
}
