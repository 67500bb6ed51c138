/*
 * Reuses the hatch list choice built by the inherited shape fill hatch list actor and nests it
 * inside background sets, so the same list item is sent under background keys.
 */
using HslAppModule;

namespace Hsl.Actor.Background
{
  class BackgroundFillHatchListActor:Shape.FillHatchListActor
  {
    /// <summary>
    /// Points the inherited list handling at the background hatch list instead of the shape one.
    /// </summary>
    public BackgroundFillHatchListActor()
    {
      ParameterType = HslAppModule.ParameterType.Background_Fill_HatchList;
    }

    protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
    {
      TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
      if (set == null)
      {
        return null;
      }

      var level2 = new TalretecParameterSetModule.TalretecParameterSet(32804);
      if (level2 == null)
      {
        return null;
      }

      var level3 = base.OnGetParameterSet(groupIndex, itemIndex);
      // The base item is stored as returned, under key 40962 of a 32804 set, which in turn goes
      // under key 28672 of the actor's own set.
      level2.SetItemSet(40962, level3);
      set.SetItemSet(28672, level2);

      return set;
    }
  }
}
