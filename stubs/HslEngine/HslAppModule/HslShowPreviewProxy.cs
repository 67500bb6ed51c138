// Stand-in for the presentation engine's managed face (HslAppModule): HslShowPreviewProxy.
namespace HslAppModule
{
  public partial class HslShowPreviewProxy
  {
    public int GetCurrentPageIndex() { return StandInState.Get<int>(this, "CurrentPageIndex"); }
    public int GetPageCount() { return StandInState.Get<int>(this, "PageCount"); }
    public string GetPageGUID(int i) { return StandInState.Get<string>(this, "PageGUID", i); }
    public int GetPageIndex(string pageGuid) { return StandInState.Get<int>(this, "PageIndex", pageGuid); }
  }
}
