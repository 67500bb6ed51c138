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
      { 2, new[] { 11, 14, 6, 5 } },
      { 3, new[] { 10, 2, 10, 17 } },
      { 4, new[] { 5, 10, 12, 3 } },
    };

    /// <summary>
    /// The preset numbers of each kind's effects across the groups, where the program numbers
    /// them: the basic group is the kind's gallery (HslAnimationDef's tables; the emphasis group
    /// first the font effects, change font, font colour, size and style, as the file format numbers
    /// them 2 to 5, then spin, grow/shrink, fill and line colour, transparency, pulse and colour
    /// pulse, in the order of its list, IDD_AnimationEmphasisEtcBase), the motion paths'
    /// other groups the option lists' paths (AnimationOptionShapesListActor's shapes, the line,
    /// arc and turn families by direction as AnimationOptionPathListActor gives them, the repeats).
    /// </summary>
    private static readonly Dictionary<int, uint[]> s_EffectIds = new Dictionary<int, uint[]>
    {
      { 1, new uint[] { 1, 10, 2, 22, 16, 21, 14, 23, 3, 4, 5, 6, 8, 9, 13, 18, 20, 24 } },
      { 2, new uint[] { 2, 3, 4, 5, 8, 6, 1, 7, 9, 26, 27 } },
      { 3, new uint[] { 1, 10, 2, 22, 16, 21, 14, 23, 9, 24 } },
      { 4, new uint[] { 123, 124, 122, 4, 5, 18, 13, 21, 19, 24, 25, 17, 22, 20, 16, 123, 138, 133, 140, 124, 134, 129, 141, 122, 125, 139, 127, 101, 100, 102 } },
    };
    /// <summary>The number the stand-in gives an effect the program does not number (an entrance, emphasis or exit effect past the basic group): this plus its index across the groups.</summary>
    private const uint UnnumberedEffectBase = 1000;

    /// <summary>The preset number of the effect at index across a kind's groups (as the "more effects" dialog's actor counts a pick); false past the kind's last effect.</summary>
    public static bool GetEtcEffectId(int type, int index, out uint effectId)
    {
      uint[] ids;
      effectId = 0;
      if (index < 0 || index >= GetAnimationEffectItemCount(type) || !s_EffectIds.TryGetValue(type, out ids))
        return false;
      effectId = index < ids.Length ? ids[index] : UnnumberedEffectBase + (uint)index;
      return true;
    }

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
