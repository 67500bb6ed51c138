// Stand-in for the presentation engine's application object (HslAppProxy): its frames, start-up and option state, kept in memory, and the keys of their show windows.
using System;
using System.Collections.Generic;
using System.IO;
using TalretecOfficeModule;
using TalretecParameterSetModule;

namespace HslAppModule
{
  public partial class HslAppProxy
  {
    private static HslAppProxy s_Instance;
    private readonly List<HslFrameProxy> m_Frames = new List<HslFrameProxy>();
    private HslFrameProxy m_ActiveFrame;
    private IHslAppSiteCli m_Site;
    private object m_AppPropertySite;
    private bool m_IsEmbedded;
    private bool m_IsAutomated;
    private bool m_IsInitialized;
    private readonly HslPrinterManager m_PrinterManager = new HslPrinterManager();

    private HslAppProxy()
    {
    }

    public static HslAppProxy GetInstance()
    {
      if (s_Instance == null)
        s_Instance = new HslAppProxy();
      return s_Instance;
    }

    /// <summary>The framework and the resource sites through which the engine asks the program for strings and images.</summary>
    public void CreateInstance(IOfficeFrameworkSiteCli framework, IShapeEngineResSiteCli shapeEngineResSite, IUIEngineResSiteCli uiEngineResSite, IEditorResSiteCli editorResSite, ITableResSiteCli tableResSite, IChartResSiteCli chartResSite, IDiagramEngineResSiteCli diagramEngineResSite)
    {
      Framework = framework;
    }

    public IOfficeFrameworkSiteCli Framework { get; private set; }

    public void SetSite(IHslAppSiteCli site) { m_Site = site; }
    public void SetAppPropertySite(object appProperty) { m_AppPropertySite = appProperty; }

    public bool InitInstance() { m_IsInitialized = true; return true; }
    public bool PostInitInstance() { return m_IsInitialized; }

    public void ExitInstance()
    {
      foreach (HslFrameProxy frame in m_Frames.ToArray())
        DestroyFrame(frame);
      m_IsInitialized = false;
      m_Site = null;
      m_AppPropertySite = null;
    }

    public HslFrameProxy CreateNewFrame()
    {
      HslFrameProxy frame = new HslFrameProxy();
      m_Frames.Add(frame);
      return frame;
    }

    public void DestroyFrame(HslFrameProxy frameProxy)
    {
      if (frameProxy == null)
        return;
      m_Frames.Remove(frameProxy);
      if (m_ActiveFrame == frameProxy)
        m_ActiveFrame = null;
    }

    /// <summary>A new document (action 53760) in a frame the program makes, or its empty current frame.</summary>
    internal bool NewDocument() { return m_Site != null && m_Site.CreateFrame(true, true) != null; }

    /// <summary>
    /// Opens each file of the list (action 53761) in a frame the program makes, or its empty current
    /// frame; a file that is open already only brings its frame to the front, one the stand-in
    /// can't read asks for no frame (the window keeps its presentation).
    /// </summary>
    internal bool OpenDocuments(TalretecParameterArray files, bool isReadOnly)
    {
      bool isOpened = false;
      for (int i = 0; files != null && m_Site != null && i < files.GetCount(); i++)
      {
        int index = FindDocumentOpened(files.GetString(i));
        if (index < 0 && File.Exists(files.GetString(i)) && !HslFrameProxy.CheckReadable(files.GetString(i)))
          continue;
        HslFrameProxy frame = index >= 0 ? m_Frames[index] : m_Site.CreateFrame(true, false);
        isOpened |= frame != null && frame.OpenInSite(files.GetString(i), isReadOnly);
      }
      return isOpened;
    }

    /// <summary>Closes every frame's document and has each frame close its window (Exit, action 53791).</summary>
    internal bool CloseAllFrames()
    {
      foreach (HslFrameProxy frame in m_Frames.ToArray())
        frame.CloseInSite();
      return true;
    }

    public void SetActiveFrame(HslFrameProxy frameProxy, bool isActivate) { m_ActiveFrame = frameProxy; }
    public HslFrameProxy GetActiveFrame() { return m_ActiveFrame; }

    /// <summary>Closes the frame's document; the flags are the close options (save prompt, force).</summary>
    public bool CloseDocument(HslFrameProxy frameProxy, int saveOption, int closeOption)
    {
      if (frameProxy == null || !m_Frames.Contains(frameProxy))
        return false;
      frameProxy.CloseDocument();
      return true;
    }

    /// <summary>The index of the frame whose document is filePath (case ignored), or -1.</summary>
    public int FindDocumentOpened(string filePath)
    {
      if (string.IsNullOrEmpty(filePath))
        return -1;
      for (int i = 0; i < m_Frames.Count; i++)
      {
        if (string.Equals(m_Frames[i].GetDocumentPath(), filePath, StringComparison.OrdinalIgnoreCase))
          return i;
      }
      return -1;
    }

    /// <summary>No document was left behind by an earlier session, so nothing is recovered.</summary>
    public bool RecoverAutoSave() { return false; }

    public void ClearMemory() { }

    public void RegisterServer(bool isRegister, bool isOnce) { IsServerRegistered = isRegister; }
    public bool IsServerRegistered { get; private set; }
    public void RegisterClassObjects() { }
    public void RegisterDocObject() { }
    public void RegisterDRMModule() { }
    public void SetEmbedded(bool isEmbedded) { m_IsEmbedded = isEmbedded; }
    public bool IsEmbedded() { return m_IsEmbedded; }
    public void SetAutomated(bool isAutomated) { m_IsAutomated = isAutomated; }
    public bool IsAutomated() { return m_IsAutomated; }

    /// <summary>
    /// A key pressed in a show window (the show view or the window holding it) goes to that show's
    /// view, which hands it to its frame's show shortcuts; true when one ran. The engine handles
    /// no other message.
    /// </summary>
    public bool PreTranslateMessage(System.Windows.Interop.MSG msg)
    {
      if (msg.message != WM_KEYDOWN)
        return false;
      IntPtr root = GetAncestor(msg.hwnd, GA_ROOT);
      foreach (HslFrameProxy frame in m_Frames)
      {
        IntPtr view = frame.GetActiveShowView();
        if (view != IntPtr.Zero && (view == msg.hwnd || GetAncestor(view, GA_ROOT) == root))
          return frame.ProcessShowKey(msg.wParam.ToInt32(), (int)((msg.lParam.ToInt64() >> 16) & 0xFF));
      }
      return false;
    }

    private const int WM_KEYDOWN = 0x0100;
    private const uint GA_ROOT = 2;

    [System.Runtime.InteropServices.DllImport("user32.dll")]
    private static extern IntPtr GetAncestor(IntPtr hwnd, uint flags);

    /// <summary>A Netffice (cloud document) link: a path with the netffice: scheme.</summary>
    public bool IsNetfficeProtocol(string filePath)
    {
      return !string.IsNullOrEmpty(filePath) && filePath.StartsWith("netffice:", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>Netffice links need the cloud service, which is not reachable, so the conversion fails.</summary>
    public int ConvertNetfficeProtocolToUrl(string filePath, ref string path)
    {
      path = null;
      return (int)HnNetfficeDef.HnNetfficeConvertErrorCode.HNNETFFICECONVERTERRORCODE_FAIL;
    }

    public IntPtr GetThemeThumbnail(string filePath) { return IntPtr.Zero; }

    /// <summary>Where the user's own designs (.potx) are kept.</summary>
    public string GetUserDesignFolderPath()
    {
      return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Talretec", "HShow", "Design") + Path.DirectorySeparatorChar;
    }

    /// <summary>The save dialog starts on the first (native) file type.</summary>
    public int InitSaveFilterIndex() { return 0; }

    public bool IsSavePasswordOption() { return StandInState.Get<bool>(this, "SavePasswordOption"); }
    public void SetSavePasswordOption(bool isSavePassword) { StandInState.Set(this, "SavePasswordOption", isSavePassword); }
    public void LoadOptionProperty() { }
    public void SaveOptionProperty() { }

    public HslPrinterManager GetPrinterManager() { return m_PrinterManager; }

    /// <summary>The clipboard panes that are told about clipboard changes.</summary>
    public void RegisterClipboardSite(IClipboardSiteCli site)
    {
      if (site != null && !m_ClipboardSites.Contains(site))
        m_ClipboardSites.Add(site);
    }

    public void UnregisterClipboardSite(IClipboardSiteCli site)
    {
      m_ClipboardSites.Remove(site);
    }

    private readonly List<IClipboardSiteCli> m_ClipboardSites = new List<IClipboardSiteCli>();

    /// <summary>Data for an external add-in; the stand-in keeps the last one per add-in type.</summary>
    public void SendExternalAddinData(int addinType, HslFrameProxy frameProxy, bool isAsync, string data)
    {
      StandInState.Set(this, "ExternalAddinData", addinType, data);
    }
  }

  /// <summary>Error codes of the Netffice link conversion.</summary>
  public static class HnNetfficeDef
  {
    public enum HnNetfficeConvertErrorCode
    {
      HNNETFFICECONVERTERRORCODE_NOERROR = 0,
      HNNETFFICECONVERTERRORCODE_FAIL = 1,
      HNNETFFICECONVERTERRORCODE_ACCOUNT_NOT_MATCH = 2,
      HNNETFFICECONVERTERRORCODE_USER_CANCEL = 3,
    }
  }

  /// <summary>The engine's printers: devices the stand-in does not drive.</summary>
  public partial class HslPrinterManager
  {
    private readonly Dictionary<string, HslPrinter> m_Printers = new Dictionary<string, HslPrinter>();

    /// <summary>
    /// The printer of that name, as the print dialog lists the system's printers: one is taken to
    /// be there under any name, ready (status 0), printing up to 9999 copies; null for no name.
    /// </summary>
    public unsafe HslPrinter FindPrinter(string printerName)
    {
      HslPrinter printer;
      if (string.IsNullOrEmpty(printerName))
        return null;
      if (!m_Printers.TryGetValue(printerName, out printer))
      {
        CHslPrinter* native = Module1.New<CHslPrinter>();
        native->Name = TalretecBaseModule.MarshalUtil.ToNativeString(printerName);
        native->MaxCopies = 9999;
        m_Printers[printerName] = printer = new HslPrinter(native);
      }
      return printer;
    }

    /// <summary>
    /// Whether each part of the print dialog's typed range, read as the print reads it
    /// (HslFrameProxy.PrintRange), names slides of the active document, all of them within
    /// startIndex..endIndex (1-based).
    /// </summary>
    public bool IsValidCheckPageNumber(string range, int startIndex, int endIndex)
    {
      HslFrameProxy frame = HslAppProxy.GetInstance().GetActiveFrame();
      string[] parts = (range ?? string.Empty).Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
      if (frame == null || parts.Length == 0)
        return false;
      foreach (string part in parts)
      {
        List<int> pages = frame.PrintRange(2, part);
        if (pages.Count == 0 || !pages.TrueForAll(page => page >= startIndex && page <= endIndex))
          return false;
      }
      return true;
    }
  }
}
