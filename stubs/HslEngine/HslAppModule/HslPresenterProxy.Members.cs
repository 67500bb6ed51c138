// Stand-in for the presentation engine's managed face (HslAppModule): HslPresenterProxy.
namespace HslAppModule
{
  public partial class HslPresenterProxy
  {
    public void PageEditClick(int p0) { }
    public bool RestoreSpotlightMode() { return default(bool); }
    public void SetPresenterSite(IHslPresenterSiteCli presenterSite) { StandInState.Set(this, "PresenterSite", presenterSite); }
  }
}
