// Stand-in for the presentation engine's managed face (HslAppModule): HslTranslateManager.
namespace HslAppModule
{
  public partial class HslTranslateManager
  {
    /// <summary>
    /// Always false here; no network check is made.
    /// </summary>
    public bool CheckTranslateNetworkState() { return default(bool); }
    // No translation service answers the stand-in, so it has no languages: null, which the
    // translate pane takes as none and greys its language combos out for.
    public System.Collections.Generic.List<string> GetDocumentLanguage() { return StandInState.GetOr<System.Collections.Generic.List<string>>(this, "DocumentLanguage", null); }
    public int GetEndPositionByParaIndex(object paraIndex) { return StandInState.Get<int>(this, "EndPositionByParaIndex", paraIndex); }
    public bool GetIsPaymentFlag(int p0) { return StandInState.Get<bool>(this, "IsPaymentFlag", p0); }
    public int GetLastErrorCode() { return StandInState.Get<int>(this, "LastErrorCode"); }
    public string GetLastErrorMessage() { return StandInState.Get<string>(this, "LastErrorMessage"); }
    public bool GetLogin() { return StandInState.Get<bool>(this, "Login"); }
    public double GetProgressValue() { return StandInState.Get<double>(this, "ProgressValue"); }
    public string GetSlideId() { return StandInState.Get<string>(this, "SlideId"); }
    public int GetStartPositionByParaIndex(int paraIndex) { return StandInState.Get<int>(this, "StartPositionByParaIndex", paraIndex); }
    public System.Collections.Generic.List<string> GetTranslateLanguage(int index) { return StandInState.GetOr<System.Collections.Generic.List<string>>(this, "TranslateLanguage", null, index); }
    /// <summary>
    /// Leaves dataList as it was; nothing is ever added to it.
    /// </summary>
    public void GetTranslateList(ref System.Collections.Generic.List<TranslateData> dataList) { }
    public int GetTranslateState() { return StandInState.Get<int>(this, "TranslateState"); }
    public bool IsErrorState() { return StandInState.Get<bool>(this, "ErrorState"); }
    public bool IsUpdateResult() { return StandInState.Get<bool>(this, "UpdateResult"); }
    public void OnTranslateLanguageStart() { }
    public void OnTranslateReset() { }
    public void RefreshPaidRemainAmount() { }
    public void ResetUpdateResult() { }
    public void SetCancelSessionCheck(bool p0) { StandInState.Set(this, "CancelSessionCheck", p0); }
    public void SetDocumentLanguageCode(int infoDocLang) { StandInState.Set(this, "DocumentLanguageCode", infoDocLang); }
    public void SetErrorState(bool p0) { StandInState.Set(this, "ErrorState", p0); }
    public void SetLogin(bool p0) { StandInState.Set(this, "Login", p0); }
    public void SetTranslateLanguageCode(int infoTransLang) { StandInState.Set(this, "TranslateLanguageCode", infoTransLang); }
    public void UpdateData(int shapeID) { }
  }
}
