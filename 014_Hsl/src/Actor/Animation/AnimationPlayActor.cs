/*
 * Before the inherited action runs, the application framework is cast to the control framework and
 * told to update with an argument of -1.
 */
namespace Hsl.Actor.Animation
{
  class AnimationPlayActor:HslActor
  {
    protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
    {
      ((Talretec.Controls.Framework)HslApp.Framework).Update(-1);
      return base.OnExecute(set);
    }
  }
}
