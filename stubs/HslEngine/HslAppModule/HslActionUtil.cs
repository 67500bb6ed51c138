// Stand-in for the presentation engine's managed face (HslAppModule): HslActionUtil.
using System.Collections.Generic;

namespace HslAppModule
{
  public partial class HslActionUtil
  {
    // The directions an entrance or exit effect supports, by its number, as direction bits
    // (Hsl.Define.HslAnimationDef.HslDirection: up 1, right 2, down 4, left 8, the diagonals 0x10
    // to 0x80, horizontal 0x100, vertical 0x200): fly in, wipe, blinds, checkerboard, random bars
    // and strips; the others none.
    private static readonly Dictionary<int, int> s_SupportedDirs = new Dictionary<int, int> { { 2, 0xFF }, { 22, 0x0F }, { 3, 0x300 }, { 5, 0x300 }, { 14, 0x300 }, { 18, 0xF0 } };
    /// <summary>The dirIndex-th of the supported directions, lowest bit first; 0 past the last.</summary>
    public static int GetDirectionInDirectionsByIndex(int supportDirections, int dirIndex)
    {
      for (int bit = 1; bit != 0 && dirIndex >= 0; bit <<= 1)
        if ((supportDirections & bit) != 0 && dirIndex-- == 0)
          return bit;
      return 0;
    }
    public static int GetDirectionsCount(int dirEnable) { int count = 0; for (; dirEnable != 0; dirEnable &= dirEnable - 1) count++; return count; }
    // Animation speeds of the speed list, slowest first, as durations in milliseconds:
    // very slow 5 s, slow 3 s, medium 2 s, fast 1 s, very fast 0.5 s.
    private static readonly int[] s_SpeedDurations = { 5000, 3000, 2000, 1000, 500 };
    /// <summary>Duration in milliseconds of the speed list's entry index (out of range: medium).</summary>
    public static int GetDurBySpeedIndex(int index) { return index >= 0 && index < s_SpeedDurations.Length ? s_SpeedDurations[index] : s_SpeedDurations[2]; }
    public static int GetHslAnimationSupportedDirs(int targetId) { int dirs; return s_SupportedDirs.TryGetValue(targetId, out dirs) ? dirs : 0; }
    /// <summary>The index of dir among the supported directions; -1 for one they don't hold.</summary>
    public static int GetIndexInDirections(int supportDirections, int dir) { return dir != 0 && (dir & (dir - 1)) == 0 && (supportDirections & dir) != 0 ? GetDirectionsCount(supportDirections & (dir - 1)) : -1; }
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
