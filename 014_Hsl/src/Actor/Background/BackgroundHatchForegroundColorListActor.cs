/*
 * Converts a picked color into a background hatch set. The ColorInfo is turned into a color set,
 * placed under key 40962 of a 32786 set, then nested under a 32788 set with type 4, a 32804 set
 * and the actor's set. A null color, or a color the converter returns null for, yields null, so no
 * set reaches the caller. It mirrors the background color actor except for the color key.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using Hsl.Define;

namespace Hsl.Actor.Background
{
  class BackgroundHatchForegroundColorListActor:HslColorPickerActor
  {
    public BackgroundHatchForegroundColorListActor()
      :base(HslDef.HslFrameProperty.HSL_PROPERTY_NONE)
    {
    }

    protected override TalretecParameterSetModule.TalretecParameterSet OnToParameterSet(Talretec.Controls.Widgets.ColorInfo colorInfo)
    {
      if (colorInfo == null)
      {
        return null;
      }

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

      var level5 = Talretec.Office.Util.ParameterSetUtil.ToColorParameterSet(colorInfo);
      if (level5 == null)
      {
        return null;
      }

      // Key 40962 is what sets this apart from the background color actor, which writes its color
      // at key 40963.
      level4.SetItemSet(40962, level5);
      level3.SetUInt(40962, 6, 4);
      level3.SetItemSet(40965, level4);
      level2.SetItemSet(40962, level3);
      set.SetItemSet(28672, level2);

      return set;
    }
  }
}
