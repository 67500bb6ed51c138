// Stand-in for the presentation engine's managed face (HslAppModule): HSL_Action.
namespace HslAppModule
{
  public static class HSL_Action
  {
    public const int CHANGE_CUSTOM_PATH_OPEN = 1;
    public const int CHANGE_CUSTOM_PATH_CLOSE = 2;
    public const int CHANGE_ANIMATION_PATH_REVERSE_DIRECTION = 3;
    public const int INSERT_ACTION_ENTRYTYPE = 4;
  }
}
