// Stand-in for the presentation engine's managed face (HslAppModule): CommandState.
namespace HslAppModule
{
  public static class CommandState
  {
    public const int UndoRedo = 1;
  }
}
