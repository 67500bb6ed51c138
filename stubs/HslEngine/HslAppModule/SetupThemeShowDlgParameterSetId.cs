// Stand-in for the presentation engine's managed face (HslAppModule): SetupThemeShowDlgParameterSetId.
namespace HslAppModule
{
  public static class SetupThemeShowDlgParameterSetId
  {
    public const int AutorunId = 1;
    public const int BackgroundSkinId = 2;
    public const int TransitionId = 3;
    public const int SetupType = 4;
    public const int RepeatTimes = 5;
    public const int AutoStopAfter = 6;
    public const int AutoSwitchDelay = 7;
    public const int AttributeId = 8;
    public const int FadeTime = 9;
    public const int SoundIndex = 10;
    public const int SoundGlobalIndex = 11;
    public const int SoundUserDefine = 12;
    public const int LogoPath = 13;
  }
}
