namespace Hsl.Messenger
{
  /// <summary>
  /// Ids of the user actions whose state the format updaters ask the frame for
  /// (HslFrame.IsCheckedAction / IsEnabledAction): text direction, paragraph alignment, bullets and
  /// page direction. They sit above the engine's own action id blocks (HslAID ends at 57343).
  /// </summary>
  public static class UserActionID
  {
    public const int CmdFormatTurn = 61440;
    public const int CmdParaBottomCenter = 61441;
    public const int CmdParaBullet = 61442;
    public const int CmdParaMiddleCenter = 61443;
    public const int CmdParaTopCenter = 61444;
    public const int CmdTextDirectionEastAsianVertical = 61445;
    public const int CmdTextDirectionHorizontal = 61446;
    public const int CmdTextDirectionVertical = 61447;
    public const int CmdTextDirectionVertical270 = 61448;
    public const int CmdTextDirectionWordArtVertical = 61449;
    public const int CmdTextDirectionWordArtVerticalRtl = 61450;
    public const int PageDirectionHoriz = 61451;
    public const int PageDirectionVert = 61452;
  }
}
