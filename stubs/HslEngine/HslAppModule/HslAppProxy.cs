// Stand-in for the presentation engine's managed face (HslAppModule): HslAppProxy.
namespace HslAppModule
{
  public partial class HslAppProxy
  {
    public void ClearMemory() { }
    public bool CloseDocument(HslFrameProxy frameProxy, int p1, int p2) { return default(bool); }
    public int ConvertNetfficeProtocolToUrl(string filePath, ref string path) { return default(int); }
    public void CreateInstance(TalretecOfficeModule.IOfficeFrameworkSiteCli p0, TalretecOfficeModule.IShapeEngineResSiteCli shapeEngineResSite, TalretecOfficeModule.IUIEngineResSiteCli uIEngineResSite, TalretecOfficeModule.IEditorResSiteCli editorResSite, TalretecOfficeModule.ITableResSiteCli tableResSite, TalretecOfficeModule.IChartResSiteCli chartResSite, TalretecOfficeModule.IDiagramEngineResSiteCli diagramEngineResSite) { }
    public HslFrameProxy CreateNewFrame() { return default(HslFrameProxy); }
    public void DestroyFrame(HslFrameProxy frameProxy) { }
    public void ExitInstance() { }
    public int FindDocumentOpened(string filePath) { return default(int); }
    public static HslAppProxy GetInstance() { return StandInState.Get<HslAppProxy>(typeof(HslAppProxy), "Instance"); }
    public object GetPrinterManager() { return StandInState.Get<object>(this, "PrinterManager"); }
    public System.IntPtr GetThemeThumbnail(string filePath) { return StandInState.Get<System.IntPtr>(this, "ThemeThumbnail", filePath); }
    public string GetUserDesignFolderPath() { return StandInState.Get<string>(this, "UserDesignFolderPath"); }
    public bool InitInstance() { return default(bool); }
    public int InitSaveFilterIndex() { return default(int); }
    public bool IsNetfficeProtocol(string filePath) { return StandInState.Get<bool>(this, "NetfficeProtocol", filePath); }
    public bool IsSavePasswordOption() { return StandInState.Get<bool>(this, "SavePasswordOption"); }
    public void LoadOptionProperty() { }
    public bool PostInitInstance() { return default(bool); }
    public bool PreTranslateMessage(System.Windows.Interop.MSG msg) { return default(bool); }
    public bool RecoverAutoSave() { return default(bool); }
    public void RegisterClassObjects() { }
    public void RegisterDRMModule() { }
    public void RegisterDocObject() { }
    public void RegisterServer(bool p0, bool isOnce) { }
    public void SaveOptionProperty() { }
    public void SendExternalAddinData(int p0, HslFrameProxy frameProxy, bool p2, string data) { }
    public void SetActiveFrame(HslFrameProxy frameProxy, bool p1) { StandInState.Set(this, "ActiveFrame", frameProxy, p1); }
    public void SetAppPropertySite(object appProperty) { StandInState.Set(this, "AppPropertySite", appProperty); }
    public void SetAutomated(bool p0) { StandInState.Set(this, "Automated", p0); }
    public void SetEmbedded(bool p0) { StandInState.Set(this, "Embedded", p0); }
    public void SetSite(IHslAppSiteCli instance) { StandInState.Set(this, "Site", instance); }
  }
}
