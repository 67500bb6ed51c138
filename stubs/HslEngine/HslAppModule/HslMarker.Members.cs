// Stand-in for the presentation engine's managed face (HslAppModule): HslMarker.
using TalretecParameterSetModule;

namespace HslAppModule
{
  public partial class HslMarker
  {
    public void AddFormFromFile(string path) { }
    public void AddFormsFromGVMLStream(System.Collections.Generic.List<byte> streamData, uint width, uint height) { }
    public void AddPageFromFile(string path) { }
    public void ApplyLayoutFromStream(System.Collections.Generic.List<byte> streamData) { }
    public void BeginRecord() { }
    public void ChangeSelectPage(int lastWorkingPageIndex) { }
    public int EditText() { return default(int); }
    public void EndRecord() { }
    public HslAxObjectManagerProxy GetAxObjectManager() { return m_AxObjectManager ?? (m_AxObjectManager = new HslAxObjectManagerProxy()); }
    private HslAxObjectManagerProxy m_AxObjectManager;
    public string GetCurrentFilePath() { return StandInState.Get<string>(this, "CurrentFilePath"); }
    public string GetCurrentFontFaceName() { return StandInState.Get<string>(this, "CurrentFontFaceName"); }
    public string GetCurrentPackagePath() { return StandInState.Get<string>(this, "CurrentPackagePath"); }
    public string GetDocumentFilePath() { return StandInState.Get<string>(this, "DocumentFilePath"); }
    public System.IntPtr GetImage(int p0, int p1, bool p2) { return StandInState.Get<System.IntPtr>(this, "Image", p0, p1, p2); }
    public string GetModifiedTime() { return StandInState.Get<string>(this, "ModifiedTime"); }
    public System.IntPtr GetOriginImage() { return StandInState.Get<System.IntPtr>(this, "OriginImage"); }
    public int GetPageCount(int p0) { return StandInState.Get<int>(this, "PageCount", p0); }
    public float GetPageSizeRatio() { return Frame != null ? (float)Frame.GetPageSizeRatio() : 16f / 9f; }
    public System.IntPtr GetPageThumbnail(string path) { return StandInState.Get<System.IntPtr>(this, "PageThumbnail", path); }
    public uint GetSelectIndex() { return StandInState.Get<uint>(this, "SelectIndex"); }
    public bool GetSelectedContentsProperties(TalretecParameterSet paramSet) { return StandInState.Get<bool>(this, "SelectedContentsProperties", paramSet); }
    public System.IntPtr GetSelectedThumbImage() { return StandInState.Get<System.IntPtr>(this, "SelectedThumbImage"); }
    public bool GetSlideSize(TalretecParameterSet xSlideSize) { return StandInState.Get<bool>(this, "SlideSize", xSlideSize); }
    public string GetTempFilePath() { return StandInState.Get<string>(this, "TempFilePath"); }
    public string GetTextString(bool p0, bool p1) { return StandInState.Get<string>(this, "TextString", p0, p1); }
    /// <summary>The frame's working slide.</summary>
    public int GetWorkingPageIndex() { return Frame != null ? Frame.GetSlidePageIndex() : -1; }
    public bool IsContainedShape(int p0) { return StandInState.Get<bool>(this, "ContainedShape", p0); }
    public bool IsContainedShape(int p0, bool p1) { return StandInState.Get<bool>(this, "ContainedShape", p0, p1); }
    public bool IsEmbeddedFontSave() { return StandInState.Get<bool>(this, "EmbeddedFontSave"); }
    public bool IsReadOnlyFile() { return StandInState.Get<bool>(this, "ReadOnlyFile"); }
    public bool IsSelectionText() { return StandInState.Get<bool>(this, "SelectionText"); }
    public bool IsTempFile() { return StandInState.Get<bool>(this, "TempFile"); }
    public bool IsTextEditing() { return StandInState.Get<bool>(this, "TextEditing"); }
    public void LockDocumentFile() { }
    public void PauseRecord(bool p0) { }
    public string SaveSelectForm() { return default(string); }
    public void SelectAllText() { }
    public System.Collections.Generic.List<byte> SelectFormsGVMLStream() { return default(System.Collections.Generic.List<byte>); }
    public void SelectTextByParaIndex(int p0, int paraIndex, int p2, int p3, int row, int col) { }
    public void SetSelectStateEditor() { }
    public void UnlockDocumentFile(bool p0) { }
  }
}
