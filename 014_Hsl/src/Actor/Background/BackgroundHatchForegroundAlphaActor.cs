/*
 * Builds a background hatch set from an edited alpha value. The value, read as a percentage, goes
 * under key 40964 of a 32786 set. That set is nested in a 32788 set with type 4, then a 32804 set,
 * and finally under key 28672 of the actor's set. This matches the background alpha actor except
 * that it uses key 40964 instead of 40965.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;

namespace Hsl.Actor.Background
{
  class BackgroundHatchForegroundAlphaActor:HslNumberEditableActor
  {
    protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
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

      var level3 = new TalretecParameterSetModule.TalretecParameterSet(32788);
      if (level3 == null)
      {
        return null;
      }

      var level4 = new TalretecParameterSetModule.TalretecParameterSet(32786);
      if (level4 == null)
      {
        return null;
      }

      // For example, an editor value of 80 becomes 0.8f.
      level4.SetFloat(40964, 10, Convert.ToSingle(value / 100.0));
      level3.SetItemSet(40965, level4);
      level3.SetUInt(40962, 6, 4);
      level2.SetItemSet(40962, level3);
      set.SetItemSet(28672, level2);

      return set;
    }
  }
}
