// Stand-in for the presentation engine's managed face (HslAppModule): HslTransitionUtil.
namespace HslAppModule
{
  public partial class HslTransitionUtil
  {
    public static string GetAttributeName(int transitionID, int attributeID) { return StandInState.Get<string>(typeof(HslTransitionUtil), "AttributeName", transitionID, attributeID); }
    public static string GetExtTransitionTypeName(int i) { return StandInState.Get<string>(typeof(HslTransitionUtil), "ExtTransitionTypeName", i); }
    /// <summary>Names of the theme show background skins; the stand-in knows none unless set.</summary>
    public static System.Collections.Generic.List<string> GetThemeSkinNames() { return StandInState.GetOr(typeof(HslTransitionUtil), "ThemeSkinNames", new System.Collections.Generic.List<string>()); }
  }
}
