// Stand-in for the presentation engine's managed face (HslAppModule): ParameterSetId_AutorunId.
namespace HslAppModule
{
  public static class ParameterSetId_AutorunId
  {
    public const int Id = 1;
    public const int SkinId = 2;
    public const int TransitionId = 3;
    public const int SetupType = 4;
    public const int RepeatCount = 5;
    public const int AutoStopFlag = 6;
    public const int SwitchStyleTime = 7;
    public const int EffectAttributeId = 8;
    public const int TransitionSoundTime = 9;
    public const int TransitionSoundId = 10;
    public const int TransitionCommonSoundId = 11;
    public const int TransitionExtSoundPath = 12;
    public const int LogoPath = 13;
  }
}
