// Stand-in for the HslAppModule engine's recorded-show site: the native object through which the rehearsal manager calls the managed recorded-show frame back.
using HslAppModule;

public static unsafe partial class Module1
{
  /// <summary>The managed site a native recorded-show site stands for.</summary>
  public sealed class RecordShowSite
  {
    public IHslRecordShowSiteCli Site;
  }

  public static HslRecordShowSiteProxy* CreateRecordShowSite(IHslRecordShowSiteCli site)
  {
    HslRecordShowSiteProxy* proxy = New<HslRecordShowSiteProxy>();
    SideState<RecordShowSite>(proxy).Site = site;
    return proxy;
  }
}
