/*
 * Sends the editor value as a fraction under key 40961 of a new 32777 set, so 20 becomes 0.2f.
 */
using System;

namespace Hsl.Actor.Background
{
  class BackgroundPictureBrightnessActor:HslNumberEditableActor
  {
    protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
    {
      var set = new TalretecParameterSetModule.TalretecParameterSet(32777);
      set.SetFloat(40961, 10, Convert.ToSingle(value / 100.0));
      return set;
    }
  }
  

}
