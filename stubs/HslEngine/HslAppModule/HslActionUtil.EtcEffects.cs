// Stand-in for the presentation engine's managed face (HslAppModule): HslActionUtil, the effect
// lists of the "more effects" dialogs. The engine numbers each kind's effects across the dialog's
// four groups (basic, soft, mild, spectacular), which the dialog's lists show in that order; an
// effect picked there reaches the engine as its number across the groups (AnimationEtcBaseDlgActor).
using System.Collections.Generic;

namespace HslAppModule
{
  public partial class HslActionUtil
  {
    /// <summary>
    /// The number of effects in each group, by kind (HslAnimationDef.AnimationType: 1 entrance,
    /// 2 emphasis, 3 exit, 4 motion path), as the dialogs' lists hold them (HShow_data_sources.xml,
    /// IDD_Animation*Etc*): the basic group is the kind's gallery, the entrance, exit and emphasis
    /// groups as many as the dialog counts, the motion path groups the option lists' paths.
    /// </summary>
    private static readonly Dictionary<int, int[]> s_EffectGroupCounts = new Dictionary<int, int[]>
    {
      { 1, new[] { 18, 2, 10, 17 } },
      { 2, new[] { 8, 14, 6, 5 } },
      { 3, new[] { 10, 2, 10, 17 } },
      { 4, new[] { 5, 10, 12, 3 } },
    };

    /// <summary>The number of effects of a kind, all groups together (0 for a kind without effects).</summary>
    public static int GetAnimationEffectItemCount(int type)
    {
      int count = 0;
      for (int group = 0; group < 4; group++)
        count += GetGroupAnimationCount(type, group);
      return count;
    }

    /// <summary>The number of effects in a group of a kind (0 for a kind or group without effects).</summary>
    public static int GetGroupAnimationCount(int type, int group)
    {
      int[] counts;
      return s_EffectGroupCounts.TryGetValue(type, out counts) && group >= 0 && group < counts.Length ? counts[group] : 0;
    }
  }
}
