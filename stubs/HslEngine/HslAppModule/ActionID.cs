// Stand-in for the presentation engine's managed face (HslAppModule): ActionID.
namespace HslAppModule
{
  public static class ActionID
  {
    public const int ACTION_INSERT_NOTE_DIRECTION = 1;
    public const int ACTION_INSERT_HANDOUT_SLIDE_COUNT = 2;
    public const int ACTION_INSERT_PRINT_DIRECTION = 3;
    public const int ACTION_INSERT_DIAGRAM_NEW = 4;
    public const int ACTION_INSERT_MULTIMEDIA = 5;
    public const int ACTION_INSERT_WORDSHOP = 6;
    public const int ACTION_INSERT_CHART = 7;
  }
}
