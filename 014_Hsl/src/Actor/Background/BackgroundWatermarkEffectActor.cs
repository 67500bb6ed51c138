/*
 * Sends a pair of floats chosen by a checkbox to the current frame through ActionId. When checked,
 * it sends 0.7 at key 40961 and -0.5 at key 40962; when unchecked, both keys get 0. The set is
 * disposed after the action runs, and the action's result is returned. A null args, a sender that
 * isn't a Check, or no current frame returns false.
 */
using Talretec.Controls.Widgets;
using System;

namespace Hsl.Actor.Background
{
  class BackgroundWatermarkEffectActor:HslFrameActor
  {
    protected override bool OnRun(Talretec.Controls.RunEventArgs args)
    {
      if (args == null)
      {
        return false;
      }

      Check check = args.Sender as Check;
      if (check == null)
      {
        return false;
      }

      var st = HslApp.Instance.Current;
      if (st==null)
      {
        return false;
      }

      var set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
      // IsChecked is compared to true, so a null or false state both fall to the zero branch.
      if (check.IsChecked==true)
      {
        set.SetFloat(40961, 10, Convert.ToSingle(0.7 ));
        set.SetFloat(40962, 10, Convert.ToSingle(-0.50));
      }
      else
      {
        set.SetFloat(40961, 10, Convert.ToSingle(0.0));
        set.SetFloat(40962, 10,Convert.ToSingle(0.0));
      }
      bool create = st.ExecuteSetAction(ActionId, set);
      set.Dispose();
      return create;
    }
  }
}
