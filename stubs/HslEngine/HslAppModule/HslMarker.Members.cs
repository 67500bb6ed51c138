// Stand-in for the presentation engine's managed face (HslAppModule): HslMarker.
using System;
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
    /// <summary>
    /// Creates one proxy on the first call and returns that same instance afterwards.
    /// </summary>
    public HslAxObjectManagerProxy GetAxObjectManager() { return m_AxObjectManager ?? (m_AxObjectManager = new HslAxObjectManagerProxy()); }
    private HslAxObjectManagerProxy m_AxObjectManager;
    public string GetCurrentFilePath() { return StandInState.Get<string>(this, "CurrentFilePath"); }
    /// <summary>The face the selected object keeps, as the UI helper answers it (the size box's list reads it).</summary>
    public string GetCurrentFontFaceName() { return Frame != null ? Frame.GetUIHelper().GetCurrentFontFaceName() : string.Empty; }
    public string GetCurrentPackagePath() { return StandInState.Get<string>(this, "CurrentPackagePath"); }
    public string GetDocumentFilePath() { return StandInState.Get<string>(this, "DocumentFilePath"); }
    public System.IntPtr GetImage(int p0, int p1, bool p2) { return StandInState.Get<System.IntPtr>(this, "Image", p0, p1, p2); }
    public string GetModifiedTime() { return StandInState.Get<string>(this, "ModifiedTime"); }
    public System.IntPtr GetOriginImage() { return StandInState.Get<System.IntPtr>(this, "OriginImage"); }
    public int GetPageCount(int p0) { return StandInState.Get<int>(this, "PageCount", p0); }
    /// <summary>
    /// With no Frame this stub returns a fixed 16:9 ratio, about 1.778.
    /// </summary>
    public float GetPageSizeRatio() { return Frame != null ? (float)Frame.GetPageSizeRatio() : 16f / 9f; }
    public System.IntPtr GetPageThumbnail(string path) { return StandInState.Get<System.IntPtr>(this, "PageThumbnail", path); }
    public uint GetSelectIndex() { return StandInState.Get<uint>(this, "SelectIndex"); }
    public bool GetSelectedContentsProperties(TalretecParameterSet paramSet) { return StandInState.Get<bool>(this, "SelectedContentsProperties", paramSet); }
    public System.IntPtr GetSelectedThumbImage() { return StandInState.Get<System.IntPtr>(this, "SelectedThumbImage"); }
    /// <summary>
    /// The frame's slide size: its type (28672; 4:3 screen 0, 16:9 screen 1, any other size custom 3)
    /// and its width and height in EMU (28673, 28674; 12700 to the point).
    /// </summary>
    public bool GetSlideSize(TalretecParameterSet xSlideSize)
    {
      float width = 0, height = 0;
      if (Frame == null || !Frame.IsAttached || xSlideSize == null)
        return false;
      Frame.GetSlideSize(ref width, ref height);
      xSlideSize.SetUInt(28672, 6, width == 720 && height == 540 ? 0 : width == 720 && height == 405 ? 1 : 3);
      xSlideSize.SetUInt(28673, 8, (int)Math.Round(width * 12700));
      xSlideSize.SetUInt(28674, 8, (int)Math.Round(height * 12700));
      return true;
    }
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
