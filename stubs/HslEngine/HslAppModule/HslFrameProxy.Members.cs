// Stand-in for the presentation engine's managed face (HslAppModule): HslFrameProxy.
using TalretecParameterSetModule;

namespace HslAppModule
{
  public partial class HslFrameProxy
  {
    public void ChangedCulture() { }
    public void ChangedTheme() { }
    public bool CheckWebURL(string url) { return default(bool); }
    public void ClearFindAllData() { }
    public void CloseDocument() { }
    public int ConvertAttToDir(int transitionID, int attributeID) { return default(int); }
    public int ConvertDirToAtt(int transitionID, int dir) { return default(int); }
    public void CreateBackupFile() { }
    public void CreateFontList() { }
    public HslPresenterProxy CreateNativePresentator() { return default(HslPresenterProxy); }
    public void DestroyPresentator() { }
    public System.IntPtr ExecuteRunShow(int showMode, System.IntPtr hParent, int nTitleBarSize) { return default(System.IntPtr); }
    public System.IntPtr GetActiveShowView() { return StandInState.Get<System.IntPtr>(this, "ActiveShowView"); }
    public int GetActiveViewStyle() { return StandInState.Get<int>(this, "ActiveViewStyle"); }
    public int GetAttributeCount(int transitionID) { return StandInState.Get<int>(this, "AttributeCount", transitionID); }
    public int GetAttributeID(int transitionID, int index) { return StandInState.Get<int>(this, "AttributeID", transitionID, index); }
    public int GetAttributeType(int transitionID) { return StandInState.Get<int>(this, "AttributeType", transitionID); }
    public TalretecOfficeModule.CommCtrlProxy GetCommCtrl() { return StandInState.Get<TalretecOfficeModule.CommCtrlProxy>(this, "CommCtrl"); }
    public TalretecOfficeModule.CommCtrlProxy GetCommCtrl(System.IntPtr hwndParent) { return StandInState.Get<TalretecOfficeModule.CommCtrlProxy>(this, "CommCtrl", hwndParent); }
    public int GetCustomShowsCount() { return StandInState.Get<int>(this, "CustomShowsCount"); }
    public int GetCustomShowsFirstIndex(int customShowindex) { return StandInState.Get<int>(this, "CustomShowsFirstIndex", customShowindex); }
    public string GetCustomShowsName(int index) { return StandInState.Get<string>(this, "CustomShowsName", index); }
    public string GetDocumentPath() { return StandInState.Get<string>(this, "DocumentPath"); }
    public string GetDocumentTitle() { return StandInState.Get<string>(this, "DocumentTitle"); }
    public System.IntPtr GetFontListInfo() { return StandInState.Get<System.IntPtr>(this, "FontListInfo"); }
    public System.IntPtr GetFrameSite() { return StandInState.Get<System.IntPtr>(this, "FrameSite"); }
    public string GetHptPathName() { return StandInState.Get<string>(this, "HptPathName"); }
    public int GetLayoutIndexAtWorkingPage(int masterIndex) { return StandInState.Get<int>(this, "LayoutIndexAtWorkingPage", masterIndex); }
    public string GetLayoutNameAtWorkingPage() { return StandInState.Get<string>(this, "LayoutNameAtWorkingPage"); }
    public HslMarker GetMarker() { return StandInState.Get<HslMarker>(this, "Marker"); }
    public bool GetNormalViewProperty(TalretecParameterSet set) { return StandInState.Get<bool>(this, "NormalViewProperty", set); }
    public string GetOLEClientAppName() { return StandInState.Get<string>(this, "OLEClientAppName"); }
    public int GetObjectTypeAtFirst() { return StandInState.Get<int>(this, "ObjectTypeAtFirst"); }
    public int GetPageShapeCount() { return StandInState.Get<int>(this, "PageShapeCount"); }
    public bool GetPageShapeIdAt(int index, ref int shapeID) { return StandInState.Get<bool>(this, "PageShapeIdAt", index); }
    public bool GetPageShapeIndexById(int shapeID, ref int comboIndex) { return StandInState.Get<bool>(this, "PageShapeIndexById", shapeID); }
    public bool GetPageShapeNameAt(int index, ref string shapeName) { return StandInState.Get<bool>(this, "PageShapeNameAt", index); }
    public HslRehearsalManagerProxy GetRehearsalManager() { return StandInState.Get<HslRehearsalManagerProxy>(this, "RehearsalManager"); }
    public int GetSelectAnimationAddOnCount() { return StandInState.Get<int>(this, "SelectAnimationAddOnCount"); }
    public int GetSelectPageCount() { return StandInState.Get<int>(this, "SelectPageCount"); }
    public int GetSelectShapeAnimationDelay() { return StandInState.Get<int>(this, "SelectShapeAnimationDelay"); }
    public int GetSelectShapeAnimationDuration() { return StandInState.Get<int>(this, "SelectShapeAnimationDuration"); }
    public int GetSelectShapeAnimationProperty(TalretecParameterSet set) { return StandInState.Get<int>(this, "SelectShapeAnimationProperty", set); }
    public int GetSelectShapeAnimationStartBy() { return StandInState.Get<int>(this, "SelectShapeAnimationStartBy"); }
    public int GetSelectShapeCount() { return StandInState.Get<int>(this, "SelectShapeCount"); }
    public TalretecParameterArray GetSelectShapeIDs() { return StandInState.Get<TalretecParameterArray>(this, "SelectShapeIDs"); }
    public int GetShortCutMode() { return StandInState.Get<int>(this, "ShortCutMode"); }
    public int GetShowCursorType() { return StandInState.Get<int>(this, "ShowCursorType"); }
    public HslShowMarker GetShowMarker() { return StandInState.Get<HslShowMarker>(this, "ShowMarker"); }
    public TalretecParameterSet GetShowPenColor() { return StandInState.Get<TalretecParameterSet>(this, "ShowPenColor"); }
    public int GetShowPenType() { return StandInState.Get<int>(this, "ShowPenType"); }
    public int GetShowStampType() { return StandInState.Get<int>(this, "ShowStampType"); }
    public int GetShowStateEditorMode() { return StandInState.Get<int>(this, "ShowStateEditorMode"); }
    public int GetSlideLayoutCount(int index) { return StandInState.Get<int>(this, "SlideLayoutCount", index); }
    public System.Collections.Generic.List<string> GetSlideLayoutNames(int index) { return StandInState.Get<System.Collections.Generic.List<string>>(this, "SlideLayoutNames", index); }
    public int GetSlideMasterCount() { return StandInState.Get<int>(this, "SlideMasterCount"); }
    public string GetSlideMasterName() { return StandInState.Get<string>(this, "SlideMasterName"); }
    public System.Collections.Generic.List<string> GetSlideMasterNames() { return StandInState.Get<System.Collections.Generic.List<string>>(this, "SlideMasterNames"); }
    public void GetSlideNoteSize(ref float width, ref float height) { }
    public string GetSlideNoteText(int pageIndex) { return StandInState.Get<string>(this, "SlideNoteText", pageIndex); }
    public int GetSlidePageCount() { return StandInState.Get<int>(this, "SlidePageCount"); }
    public string GetSlidePageGUID(int pageIndex) { return StandInState.Get<string>(this, "SlidePageGUID", pageIndex); }
    public int GetSlidePageIndex() { return StandInState.Get<int>(this, "SlidePageIndex"); }
    public int GetSlidePageIndex(string pageGUID) { return StandInState.Get<int>(this, "SlidePageIndex", pageGUID); }
    public string GetSlidePageTitle(int pageIndex, bool isForceUseTitle) { return StandInState.Get<string>(this, "SlidePageTitle", pageIndex, isForceUseTitle); }
    public void GetSlideSize(ref float width, ref float height) { }
    public HslSoundList GetSoundList() { return StandInState.Get<HslSoundList>(this, "SoundList"); }
    public HslTextFontHelper GetTextFontHelper() { return StandInState.Get<HslTextFontHelper>(this, "TextFontHelper"); }
    public int GetTransitionDelayedTime() { return StandInState.Get<int>(this, "TransitionDelayedTime"); }
    public int GetTransitionDirection() { return StandInState.Get<int>(this, "TransitionDirection"); }
    public int GetTransitionDuration() { return StandInState.Get<int>(this, "TransitionDuration"); }
    public int GetTransitionID() { return StandInState.Get<int>(this, "TransitionID"); }
    public bool GetTransitionIsDelayed() { return StandInState.Get<bool>(this, "TransitionIsDelayed"); }
    public bool GetTransitionIsMouseClick() { return StandInState.Get<bool>(this, "TransitionIsMouseClick"); }
    public bool GetTransitionIsSoundRepeat() { return StandInState.Get<bool>(this, "TransitionIsSoundRepeat"); }
    public int GetTransitionSoundIndex() { return StandInState.Get<int>(this, "TransitionSoundIndex"); }
    public HslTranslateManager GetTranslateManager() { return StandInState.Get<HslTranslateManager>(this, "TranslateManager"); }
    public HslUIHelper GetUIHelper() { return StandInState.Get<HslUIHelper>(this, "UIHelper"); }
    public HslUIImageManager GetUIImageManager() { return StandInState.Get<HslUIImageManager>(this, "UIImageManager"); }
    public int GetWorkPageSlideType() { return StandInState.Get<int>(this, "WorkPageSlideType"); }
    public HslWorkspaceManager GetWorkspaceManager() { return StandInState.Get<HslWorkspaceManager>(this, "WorkspaceManager"); }
    public void InitDocTemplate() { }
    public void InitFrameLayout(bool isRegisterFilePath) { }
    public bool InitializeVFSPath() { return default(bool); }
    public bool IsAnimationSpeedSupport() { return StandInState.Get<bool>(this, "AnimationSpeedSupport"); }
    public bool IsAttachDocument() { return StandInState.Get<bool>(this, "AttachDocument"); }
    public bool IsAvailableInsertObject() { return StandInState.Get<bool>(this, "AvailableInsertObject"); }
    public bool IsClosePathAnimationAddOn() { return StandInState.Get<bool>(this, "ClosePathAnimationAddOn"); }
    public bool IsCommunicating() { return StandInState.Get<bool>(this, "Communicating"); }
    public bool IsEncrypt() { return StandInState.Get<bool>(this, "Encrypt"); }
    public bool IsFileTypeModified() { return StandInState.Get<bool>(this, "FileTypeModified"); }
    public bool IsFocusCommentView() { return StandInState.Get<bool>(this, "FocusCommentView"); }
    public bool IsInk() { return StandInState.Get<bool>(this, "Ink"); }
    public bool IsMail(string url) { return StandInState.Get<bool>(this, "Mail", url); }
    public bool IsModifiedDocument() { return StandInState.Get<bool>(this, "ModifiedDocument"); }
    public bool IsNetfficeExpired() { return StandInState.Get<bool>(this, "NetfficeExpired"); }
    public bool IsOLEServerMode() { return StandInState.Get<bool>(this, "OLEServerMode"); }
    public bool IsRTLView() { return StandInState.Get<bool>(this, "RTLView"); }
    public bool IsReadOnlyFile() { return StandInState.Get<bool>(this, "ReadOnlyFile"); }
    public bool IsSavePassword() { return StandInState.Get<bool>(this, "SavePassword"); }
    public bool IsSaveTempFolder() { return StandInState.Get<bool>(this, "SaveTempFolder"); }
    public bool IsSlideHide(int pageIndex) { return StandInState.Get<bool>(this, "SlideHide", pageIndex); }
    public bool IsSupportSplitScreen() { return StandInState.Get<bool>(this, "SupportSplitScreen"); }
    public bool IsTrialDaysOver() { return StandInState.Get<bool>(this, "TrialDaysOver"); }
    public bool IsUseRuler() { return StandInState.Get<bool>(this, "UseRuler"); }
    public bool IsValidActivePrinter() { return StandInState.Get<bool>(this, "ValidActivePrinter"); }
    public bool IsValidSaveFile() { return StandInState.Get<bool>(this, "ValidSaveFile"); }
    public void NewDocument() { }
    public void NewDocumentDramezaTheme() { }
    public void OnAnimationWorkspaceVisibleChanged() { }
    public void OnClosedContextMenu() { }
    public void OnMenuTabChanged() { }
    public int OpenDocument(string filePath, string password, bool isRecover, bool isReadOnly, bool isShowOnly) { return default(int); }
    public void PostSaveDocument(string filePath) { }
    public bool PreSaveDocument(string filePath) { return default(bool); }
    public bool ProcessOleCmdMsg(int actionID) { return default(bool); }
    public void RegisterStartPluginActionModule() { }
    public void RegisterStartPluginWorkspaceModule() { }
    public void ResultHImm() { }
    public void SaveAutoSaveDocument() { }
    public void SaveAutoSaveDocument_DramezaSpace() { }
    public int SaveDocument(string filePath, bool isSaveAs, bool isResetPassword) { return default(int); }
    public void SetAutoSave(IHslAutoSaveCli autoSave) { StandInState.Set(this, "AutoSave", autoSave); }
    public void SetFocusMainView() { }
    public void SetFrameSite(IHslFrameSiteCli p0, object frameAutomationSite) { StandInState.Set(this, "FrameSite", p0, frameAutomationSite); }
    public void SetLoaded(bool p0) { StandInState.Set(this, "Loaded", p0); }
    public bool SetNormalViewProperty(TalretecParameterSet set) { return default(bool); }
    public void SetWindowHandle(System.IntPtr p0) { StandInState.Set(this, "WindowHandle", p0); }
    public bool StopPreviewShow() { return default(bool); }
    public void UpdateChangedPosition() { }
    public void UpdateChangedSize() { }
    public void UpdatePresenterLayout() { }
  }
}
