namespace Lannelia.Updater
{
  /// <summary>Ids of the slide show and shape buttons whose state the updaters ask the frame for (IsEnabledAction).</summary>
  public static class SHOW_ACTION_INDEX
  {
    public const int SHOW_ACTION_INSERT_SHAPE_BUTTON = 1;
    public const int SHOW_ACTION_INSERT_HORIZTEXTBOX_BUTTON = 2;
    public const int SHOW_ACTION_INSERT_VERTTEXTBOX_BUTTON = 3;
    public const int SHOW_ACTION_CHANGE_SHAPE_BUTTON = 4;
    public const int SHOW_ACTION_THEMESHOW_BUTTON = 5;
    public const int SHOW_ACTION_EMPHASIS_COLOR = 6;
    public const int SHOW_ACTION_CUSTOMSHOW_BUTTON = 7;
    public const int SHOW_ACTION_STAMP_BUTTON = 8;
    public const int SHOW_ACTION_STAMP_1_BUTTON = 9;
    public const int SHOW_ACTION_STAMP_2_BUTTON = 10;
    public const int SHOW_ACTION_MEMO_BUTTON = 11;
    public const int SHOW_ACTION_INK_COLOR_BUTTON = 12;
    public const int SHOW_ACTION_TTSINPUT_BUTTON = 13;
  }
}
