// Stand-in for the presentation engine's managed face (HslAppModule): HslActionUtil.
namespace HslAppModule
{
  public partial class HslActionUtil
  {
    public static int GetAnimationEffectItemCount(int p0) { return StandInState.Get<int>(typeof(HslActionUtil), "AnimationEffectItemCount", p0); }
    public static int GetDirectionInDirectionsByIndex(int supportDirections, int dirIndex) { return StandInState.Get<int>(typeof(HslActionUtil), "DirectionInDirectionsByIndex", supportDirections, dirIndex); }
    public static int GetDirectionsCount(int dirEnable) { return StandInState.Get<int>(typeof(HslActionUtil), "DirectionsCount", dirEnable); }
    public static object GetDurBySpeedIndex(int index) { return StandInState.Get<object>(typeof(HslActionUtil), "DurBySpeedIndex", index); }
    public static int GetGroupAnimationCount(int p0, int i) { return StandInState.Get<int>(typeof(HslActionUtil), "GroupAnimationCount", p0, i); }
    public static int GetHslAnimationSupportedDirs(int targetId) { return StandInState.Get<int>(typeof(HslActionUtil), "HslAnimationSupportedDirs", targetId); }
    public static int GetIndexInDirections(int supportDirections, int dir) { return StandInState.Get<int>(typeof(HslActionUtil), "IndexInDirections", supportDirections, dir); }
    public static int GetSpeedIndexByHslDur(int item) { return StandInState.Get<int>(typeof(HslActionUtil), "SpeedIndexByHslDur", item); }
    public static bool IsExistTalretecDic() { return StandInState.Get<bool>(typeof(HslActionUtil), "ExistTalretecDic"); }
  }
}
