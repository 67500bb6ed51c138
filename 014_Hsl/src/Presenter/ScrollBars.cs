namespace Hsl.Presenter
{
  /// <summary>Scroll bars of a native view (the Win32 SB_HORZ and SB_VERT codes).</summary>
  public static class ScrollBars
  {
    public const int BarX = 0;
    public const int BarY = 1;
  }

  /// <summary>Scroll commands passed to a native view (the Win32 SB_* scroll codes).</summary>
  public static class ScrollBarCommands
  {
    public const int SmallDecrement = 0;
    public const int SmallIncrement = 1;
    public const int LargeDecrement = 2;
    public const int LargeIncrement = 3;
    public const int ThumbPosition = 4;
    public const int ThumbTrack = 5;
    public const int First = 6;
    public const int Last = 7;
    public const int EndScroll = 8;
  }
}
