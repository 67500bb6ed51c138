using TalretecParameterSetModule;

namespace Hsl.Actor
{
  /// <summary>
  /// An actor of the presentation program run outside the command path, as a dialog or a drop
  /// handler does it: Init with the command, optionally the defaults, Modify (the dialog) and
  /// Execute with the parameter set. HslActor is the implementation.
  /// </summary>
  public interface IHslActor : Talretec.Controls.IActor
  {
    bool Init(HslCommand command);
    bool GetDefault(ref TalretecParameterSet set);
    int Modify(ref TalretecParameterSet set);
    bool Execute(TalretecParameterSet set);
  }
}
