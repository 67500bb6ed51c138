// Stand-in for the presentation engine's managed face (HslAppModule): HslActionManager.
using TalretecParameterSetModule;

namespace HslAppModule
{
  public partial class HslActionManager
  {
    public TalretecAction CreateAction(HslMarker marker, int actionID) { return default(TalretecAction); }
    public void DoAction(HslMarker oMarker, int saveOptionActionId) { }
    public bool ExecuteAction(HslMarker p0, int actionID) { return default(bool); }
    public static HslActionManager GetInstance() { return StandInState.Get<HslActionManager>(typeof(HslActionManager), "Instance"); }
    public bool HasParam(int actionId) { return StandInState.Get<bool>(this, "Param", actionId); }
    public bool IsEnabledAction(HslMarker p0, int actionId) { return StandInState.Get<bool>(this, "EnabledAction", p0, actionId); }
    public bool IsPreEnabledAction(HslMarker p0, int actionID) { return StandInState.Get<bool>(this, "PreEnabledAction", p0, actionID); }
  }
}
