namespace Hsl
{
  // Ids and names HslFrame hands the engine and the framework.

  /// <summary>Results of HslFrame's document calls: the engine's 0 for success.</summary>
  public enum ReturnTypeValue
  {
    Success = 0,
    Error = -1,
  }

  /// <summary>Layout types HslFrame tells apart (HslLayoutManager numbers them).</summary>
  public enum LayoutType
  {
    Normal = 1,
    Preview = 7,
  }

  /// <summary>Engine actions HslFrame runs itself.</summary>
  public enum CR_ACTION
  {
    eWCmdViewFrameUpdate = Hsl.Define.HslAID.HSLAID_SHOW_UPDATE_VIEW,
    eWSearchEditActionFindDoc = 32931,
    eWAnimationEtcActionPreviewTts = 34827,
    CRMAIN_STOPREHEARSAL = Hsl.Define.HslAID.HSLAID_SHOW_QUIT_RUN_SHOW,
  }

  public static class ActionIdentifierValues
  {
    /// <summary>Actions that run in every layout (HslFrame.IsEnabledAction skips the layout check for them).</summary>
    public enum CR_ACTION
    {
      eWCmdActionInsertLink = Hsl.Define.HslAID.HSLAID_HYPERLINK,
    }
  }

  /// <summary>Workspace ids HslFrame asks the workspace about.</summary>
  public enum CR_WORKSPACE
  {
    CR_UCATALOG_WORKSPACE = 53280,
  }

  /// <summary>Set id of the find parameter set the search box hands the find action.</summary>
  public enum ActionParamIDSearchMenuBar
  {
    PIDSearchMenuBar_Normal_Find = 547,
  }

  /// <summary>Set id of the parameter set of the text-to-speech preview.</summary>
  public enum ActionParamIDPreviewTts
  {
    PID_PreviewTts = 603,
  }

  /// <summary>Item ids of the find and text-to-speech preview parameter sets.</summary>
  public static class HshowParamSet
  {
    public const int PID_FindSearchText = 1;
    public const int PID_CommonFlag = 2;
    public const int PID_PreViewTTSData = 3;
    public const int PID_PreviewTTSIndex = 4;
  }

  /// <summary>Flags of the find parameter set.</summary>
  public enum HslDefine
  {
    eRAFindExcuteShowFlag = 6,
  }

  /// <summary>
  /// Framework update flags HslFrame raises (Framework.Update): the bits the command table gives
  /// the commands each refreshes (HslUpdaterFlag; HslUpdater.IsUpdaterRun tests them), the status
  /// bar's, the rehearsal tool bar's timer display and the translate pane's.
  /// </summary>
  public enum MainFrameworkUpdateFlagValues
  {
    MFUF_STATUSBAR_WIDGET = Hsl.Updater.HslUpdaterFlag.StatusBar,
    MFUF_REHEARSAL_TIMEVALUE = Hsl.Updater.HslUpdaterFlag.RehearsalToolbar,
    MFUF_TRANSLATOR = Hsl.Updater.HslUpdaterFlag.ChangeTranslateWS,
  }

  /// <summary>
  /// Framework update flags raised by the actors (Framework.Update takes the int):
  /// UpdateBindingConsumer refreshes the widgets bound to the signed-in account after a login,
  /// load or save through the web drive.
  /// </summary>
  public static class FrameworkUpdateFlag
  {
    public const int UpdateBindingConsumer = 0x8000;
  }

  public static class ConstCore
  {
    public const string EmptyString = "";
  }

  /// <summary>Names of the modeless animation dialogs, the layout ids and the close commands HslFrame uses.</summary>
  public static class ConstString
  {
    public const string EmptyString = "";
    public const string AnimationAppearEtcDlg = "AnimationAppearEtcDlg";
    public const string AnimationEmphasisEtcDlg = "AnimationEmphasisEtcDlg";
    public const string AnimationFinishEtcDlg = "AnimationFinishEtcDlg";
    public const string AnimationMovepathEtcDlg = "AnimationMovepathEtcDlg";
    public const string IDC_Preview = "IDC_Preview";
    public const string IDC_SlideMaster = "IDC_SlideMaster";
    public const string IDC_NoteMaster = "IDC_NoteMaster";
    public const string IDC_HandoutMaster = "IDC_HandoutMaster";
    public const string PreviewClose = "PreviewClose";
    public const string CloseMaster = "CloseMaster";
  }
}
