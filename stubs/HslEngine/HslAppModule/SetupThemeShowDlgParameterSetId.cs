// Stand-in for the presentation engine's managed face (HslAppModule): SetupThemeShowDlgParameterSetId.
// The items of the theme show dialog's set, each on the number of the SetupThemeShowDlg.ItemId it
// stands for (the dialog hands the same choices to the engine in this order, SetupThemeShowDlg.ToEngineSet).
namespace HslAppModule
{
  public static class SetupThemeShowDlgParameterSetId
  {
    public const int AutorunId = 15;        // IDC_ThemeShowID
    public const int BackgroundSkinId = 16; // IDC_SkinID
    public const int TransitionId = 17;     // IDC_TransitionID
    public const int SetupType = 3;         // IDC_UseTransitionSetDocument
    public const int RepeatTimes = 4;       // IDC_ByClick
    public const int AutoStopAfter = 5;     // IDC_TransitionAfterTime
    public const int AutoSwitchDelay = 6;   // IDC_TransitionAfterTimeSpin
    public const int AttributeId = 18;      // IDC_AttributeID
    public const int FadeTime = 12;         // IDC_TransitionSpeed
    public const int SoundIndex = 13;       // IDC_TransitionSound
    public const int SoundGlobalIndex = 14; // IDC_TransitionSoundLoop
    public const int SoundUserDefine = 19;  // IDC_SoundFilePath
    public const int LogoPath = 20;         // IDC_CustomSkinPath
  }
}
