/*
 * Sends the editor value as a fraction under key 40962 of a new 32777 set, so 30 becomes 0.3f.
 */
using System;

namespace Hsl.Actor.Background
{
  class BackgroundPictureContrastActor:HslNumberEditableActor
  {
    protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
    {
      var set = new TalretecParameterSetModule.TalretecParameterSet(32777);
      set.SetFloat(40962, 10, Convert.ToSingle(value / 100.0));
      return set;
    }
  }
}
