// Stand-in for the presentation engine's managed face (HslAppModule): HslTransitionUtil.
namespace HslAppModule
{
  public partial class HslTransitionUtil
  {
    public static string GetAttributeName(int transitionID, int attributeID) { return StandInState.Get<string>(typeof(HslTransitionUtil), "AttributeName", transitionID, attributeID); }
    public static string GetExtTransitionTypeName(int i) { return StandInState.Get<string>(typeof(HslTransitionUtil), "ExtTransitionTypeName", i); }
    public static object GetThemeSkinNames() { return StandInState.Get<object>(typeof(HslTransitionUtil), "ThemeSkinNames"); }
  }
}
