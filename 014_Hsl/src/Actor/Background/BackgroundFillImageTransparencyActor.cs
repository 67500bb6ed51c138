/*
 * Turns an edited transparency number into a background fill set. The value goes into a 32773 set,
 * which is nested in turn inside 32782, 32787, 32788 and 32804 sets. The outermost of these goes
 * under key 28672 of the actor's own set, which is returned to the caller.
 */
namespace Hsl.Actor.Background
{
  class BackgroundFillImageTransparencyActor:HslNumberEditableActor
  {
    protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
    {
      TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);

      var transparency = new TalretecParameterSetModule.TalretecParameterSet(32773);
      // The editor value is read as a percentage, so 40 becomes 0.4f.
      transparency.SetFloat(40961, 10, (float)(value / 100.0));

      var property = new TalretecParameterSetModule.TalretecParameterSet(32782);
      property.SetItemSet(40962, transparency);

      var level4 = new TalretecParameterSetModule.TalretecParameterSet(32787);
      level4.SetItemSet(40974, property);

      var level3 = new TalretecParameterSetModule.TalretecParameterSet(32788);
      level3.SetItemSet(40966, level4);
      level3.SetUInt(40962, 6, 3);
      level3.SetItemSet(40966, level4);

      var level2 = new TalretecParameterSetModule.TalretecParameterSet(32804);
      level2.SetItemSet(40962, level3);
      set.SetItemSet(28672, level2);
      return set;
    }
  }
}
