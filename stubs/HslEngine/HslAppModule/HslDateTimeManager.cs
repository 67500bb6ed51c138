// Stand-in for the presentation engine's managed face (HslAppModule): HslDateTimeManager.
namespace HslAppModule
{
  public partial class HslDateTimeManager
  {
    public HslDateTimeManager() { }
    public System.Collections.Generic.List<string> GetDateTimeStrings(string p0, int p1) { return StandInState.Get<System.Collections.Generic.List<string>>(this, "DateTimeStrings", p0, p1); }
  }
}
