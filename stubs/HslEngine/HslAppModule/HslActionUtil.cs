// Stand-in for the presentation engine's managed face (HslAppModule): HslActionUtil.
namespace HslAppModule
{
  public partial class HslActionUtil
  {
    public static int GetDirectionInDirectionsByIndex(int supportDirections, int dirIndex) { return StandInState.Get<int>(typeof(HslActionUtil), "DirectionInDirectionsByIndex", supportDirections, dirIndex); }
    public static int GetDirectionsCount(int dirEnable) { return StandInState.Get<int>(typeof(HslActionUtil), "DirectionsCount", dirEnable); }
    // Animation speeds of the speed list, slowest first, as durations in milliseconds:
    // very slow 5 s, slow 3 s, medium 2 s, fast 1 s, very fast 0.5 s.
    private static readonly int[] s_SpeedDurations = { 5000, 3000, 2000, 1000, 500 };
    /// <summary>Duration in milliseconds of the speed list's entry index (out of range: medium).</summary>
    public static int GetDurBySpeedIndex(int index) { return index >= 0 && index < s_SpeedDurations.Length ? s_SpeedDurations[index] : s_SpeedDurations[2]; }
    public static int GetHslAnimationSupportedDirs(int targetId) { return StandInState.Get<int>(typeof(HslActionUtil), "HslAnimationSupportedDirs", targetId); }
    public static int GetIndexInDirections(int supportDirections, int dir) { return StandInState.Get<int>(typeof(HslActionUtil), "IndexInDirections", supportDirections, dir); }
    /// <summary>The speed list's entry whose duration is nearest to duration (milliseconds).</summary>
    public static int GetSpeedIndexByHslDur(int duration)
    {
      int best = 0;
      for (int i = 1; i < s_SpeedDurations.Length; i++)
        if (System.Math.Abs(s_SpeedDurations[i] - duration) < System.Math.Abs(s_SpeedDurations[best] - duration))
          best = i;
      return best;
    }
    public static bool IsExistTalretecDic() { return StandInState.Get<bool>(typeof(HslActionUtil), "ExistTalretecDic"); }
  }
}
