// Stand-in for the engine's frame proxy members that 014 calls: the frame's document (path, title, slides, modified and read-only state) kept in memory and saved as a plain Open XML package, and the engine helpers it hands out.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using TalretecParameterSetModule;

namespace HslAppModule
{
  public partial class HslFrameProxy
  {
    public void ChangedCulture() { }
    public void ChangedTheme() { }
    public bool CheckWebURL(string url) { return default(bool); }
    public void ClearFindAllData() { }
    public void CloseDocument() { m_IsAttached = false; m_DocumentPath = null; m_Title = null; m_Pages.Clear(); m_HiddenPages.Clear(); m_SlideXml.Clear(); m_Transitions.Clear(); m_Effects.Clear(); m_Sections.Clear(); m_Objects.Clear(); m_WorkingPage = -1; m_IsModified = false; m_IsReadOnly = false; }
    public void CreateBackupFile() { }
    public void CreateFontList() { }
    public HslPresenterProxy CreateNativePresentator() { return new HslPresenterProxy(); }
    public void DestroyPresentator() { }
    /// <summary>The show's view in a show window: an empty child window of hParent, as the stand-in's views are, that hands its keys and clicks to the show (OnShowViewMessage); it is the active show view until the show is quit.</summary>
    public System.IntPtr ExecuteRunShow(int showMode, System.IntPtr hParent, int nTitleBarSize) { return m_ShowView = new HslViewProxy(this, 0).InitShowView(hParent); }
    public System.IntPtr GetActiveShowView() { return m_ShowView; }
    /// <summary>The view that has the focus: the slide editor (view style 1) unless set otherwise.</summary>
    public int GetActiveViewStyle() { return StandInState.GetOr(this, "ActiveViewStyle", 1); }
    public TalretecOfficeModule.CommCtrlProxy GetCommCtrl() { return StandInState.Get<TalretecOfficeModule.CommCtrlProxy>(this, "CommCtrl"); }
    public TalretecOfficeModule.CommCtrlProxy GetCommCtrl(System.IntPtr hwndParent) { return StandInState.Get<TalretecOfficeModule.CommCtrlProxy>(this, "CommCtrl", hwndParent); }
    public int GetCustomShowsCount() { return StandInState.Get<int>(this, "CustomShowsCount"); }
    public int GetCustomShowsFirstIndex(int customShowindex) { return StandInState.Get<int>(this, "CustomShowsFirstIndex", customShowindex); }
    public string GetCustomShowsName(int index) { return StandInState.Get<string>(this, "CustomShowsName", index); }
    public string GetDocumentPath() { return m_DocumentPath; }
    public string GetDocumentTitle() { return m_Title; }
    public System.IntPtr GetFontListInfo() { return TalretecOfficeModule.FontListInfo.Installed.Handle; }
    public System.IntPtr GetFrameSite() { return StandInState.Get<System.IntPtr>(this, "FrameSite"); }
    public string GetHptPathName() { return m_DocumentPath; }
    public HslMarker GetMarker() { return m_IsAttached ? (m_Marker ?? (m_Marker = new HslMarker { Frame = this })) : null; }
    public bool GetNormalViewProperty(TalretecParameterSet set) { return StandInState.Get<bool>(this, "NormalViewProperty", set); }
    public string GetOLEClientAppName() { return StandInState.Get<string>(this, "OLEClientAppName"); }
    public int GetPageShapeCount() { return StandInState.Get<int>(this, "PageShapeCount"); }
    public bool GetPageShapeIdAt(int index, ref int shapeID) { return StandInState.Get<bool>(this, "PageShapeIdAt", index); }
    public bool GetPageShapeIndexById(int shapeID, ref int comboIndex) { return StandInState.Get<bool>(this, "PageShapeIndexById", shapeID); }
    public bool GetPageShapeNameAt(int index, ref string shapeName) { return StandInState.Get<bool>(this, "PageShapeNameAt", index); }
    public unsafe HslRehearsalManagerProxy GetRehearsalManager() { if (m_RehearsalManager == null) m_RehearsalManager = new HslRehearsalManagerProxy(m_Rehearsal = Module1.New<IHslRehearsalManager>()); return m_RehearsalManager; }
    public int GetSelectAnimationAddOnCount() { return StandInState.Get<int>(this, "SelectAnimationAddOnCount"); }
    public int GetSelectPageCount() { return StandInState.Get<int>(this, "SelectPageCount"); }
    public int GetSelectShapeAnimationDelay() { return StandInState.Get<int>(this, "SelectShapeAnimationDelay"); }
    public int GetSelectShapeAnimationDuration() { return StandInState.Get<int>(this, "SelectShapeAnimationDuration"); }
    public int GetSelectShapeAnimationStartBy() { return StandInState.Get<int>(this, "SelectShapeAnimationStartBy"); }
    public int GetSelectShapeCount() { return GetObjectTypeAtFirst() != 0 ? 1 : 0; }
    /// <summary>The shape ids of the selection (the selected object's, HslWSSelectObjectBase's numbering); none when no object of the working slide is selected.</summary>
    public TalretecParameterArray GetSelectShapeIDs()
    {
      TalretecParameterArray shapeIDs = new TalretecParameterArray(GetSelectShapeCount());
      if (shapeIDs.GetCount() > 0)
        shapeIDs.SetUInt(0, (int)TalretecTypeEnum.UInt, m_SelectedObject.Value + 1);
      return shapeIDs;
    }
    /// <summary>The shortcut map (Talretec.Controls.ShortCutMode) of the selection: shape (4) for a selected text box or shape, object (14) for a picture, none edit (18) with nothing selected; -1 (no map) without a document.</summary>
    public int GetShortCutMode()
    {
      if (!m_IsAttached)
        return -1;
      switch (GetObjectTypeAtFirst())
      {
        case HslActionManager.ObjectShape:
        case HslActionManager.ObjectTextBox:
          return 4;
        case HslActionManager.ObjectPicture:
          return 14;
      }
      return 18;
    }
    public int GetShowCursorType() { return StandInState.Get<int>(this, "ShowCursorType"); }
    public unsafe HslShowMarker GetShowMarker() { if (m_ShowMarker == null) m_ShowMarker = new HslShowMarker(Module1.New<Show.IHslShowMarker>()); return m_ShowMarker; }
    public TalretecParameterSet GetShowPenColor() { return StandInState.Get<TalretecParameterSet>(this, "ShowPenColor"); }
    public int GetShowPenType() { return StandInState.Get<int>(this, "ShowPenType"); }
    public int GetShowStampType() { return StandInState.Get<int>(this, "ShowStampType"); }
    public int GetShowStateEditorMode() { return StandInState.Get<int>(this, "ShowStateEditorMode"); }
    public void GetSlideNoteSize(ref float width, ref float height) { }
    public string GetSlideNoteText(int pageIndex) { return StandInState.Get<string>(this, "SlideNoteText", pageIndex); }
    public int GetSlidePageCount() { return m_Pages.Count; }
    public string GetSlidePageGUID(int pageIndex) { return (pageIndex >= 0 && pageIndex < m_Pages.Count) ? m_Pages[pageIndex] : null; }
    public int GetSlidePageIndex() { return m_WorkingPage; }
    public int GetSlidePageIndex(string pageGUID) { return m_Pages.IndexOf(pageGUID); }
    /// <summary>
    /// The text of the slide's title placeholder (a p:ph of type title or ctrTitle, its paragraphs
    /// joined by a space); a slide without one is "Slide n", or untitled ("") with isForceUseTitle.
    /// </summary>
    public string GetSlidePageTitle(int pageIndex, bool isForceUseTitle)
    {
      string guid = GetSlidePageGUID(pageIndex);
      XElement slide;
      if (guid == null)
        return string.Empty;
      XNamespace p = "http://schemas.openxmlformats.org/presentationml/2006/main";
      XElement shape = m_SlideXml.TryGetValue(guid, out slide) ? slide.Descendants(p + "sp").FirstOrDefault(sp => sp.Descendants(p + "ph").Any(ph => (string)ph.Attribute("type") == "title" || (string)ph.Attribute("type") == "ctrTitle")) : null;
      string title = shape == null ? string.Empty : string.Join(" ", ParagraphTexts(shape).Select(text => text.Trim()).Where(text => text.Length > 0));
      return title.Length > 0 || isForceUseTitle ? title : "Slide " + (pageIndex + 1);
    }
    /// <summary>The text of each paragraph (a:p) in the element, its runs (a:t) joined.</summary>
    private static IEnumerable<string> ParagraphTexts(XElement element)
    {
      XNamespace a = "http://schemas.openxmlformats.org/drawingml/2006/main";
      return element.Descendants(a + "p").Select(para => string.Concat(para.Descendants(a + "t").Select(t => t.Value)));
    }
    /// <summary>Slide size in points: the package's p:sldSz (EMU / 12700), 960 x 540 (16:9) for a new document.</summary>
    public void GetSlideSize(ref float width, ref float height) { width = m_SlideWidth; height = m_SlideHeight; }
    /// <summary>Width over height of the slides.</summary>
    public double GetPageSizeRatio() { return m_SlideHeight > 0 ? m_SlideWidth / (double)m_SlideHeight : 16d / 9d; }
    public unsafe HslSoundList GetSoundList() { if (m_SoundList == null) m_SoundList = new HslSoundList(Module1.New<CHslUserSoundList>()); return m_SoundList; }
    public HslTextFontHelper GetTextFontHelper() { return m_TextFontHelper ?? (m_TextFontHelper = new HslTextFontHelper { Frame = this }); }
    public int GetTransitionDelayedTime() { return StandInState.Get<int>(this, "TransitionDelayedTime"); }
    public int GetTransitionDuration() { return StandInState.Get<int>(this, "TransitionDuration"); }
    public bool GetTransitionIsDelayed() { return StandInState.Get<bool>(this, "TransitionIsDelayed"); }
    public bool GetTransitionIsMouseClick() { return StandInState.Get<bool>(this, "TransitionIsMouseClick"); }
    public bool GetTransitionIsSoundRepeat() { return StandInState.Get<bool>(this, "TransitionIsSoundRepeat"); }
    public int GetTransitionSoundIndex() { return StandInState.Get<int>(this, "TransitionSoundIndex"); }
    public HslTranslateManager GetTranslateManager() { return m_TranslateManager ?? (m_TranslateManager = new HslTranslateManager()); }
    public HslUIHelper GetUIHelper() { return m_UIHelper ?? (m_UIHelper = new HslUIHelper { Frame = this }); }
    public HslUIImageManager GetUIImageManager() { return m_UIImageManager ?? (m_UIImageManager = new HslUIImageManager { Frame = this }); }
    public int GetWorkPageSlideType() { return m_IsAttached ? 1 : 0; }
    public HslWorkspaceManager GetWorkspaceManager() { return m_WorkspaceManager ?? (m_WorkspaceManager = new HslWorkspaceManager { Frame = this }); }
    public void InitDocTemplate() { }
    /// <summary>
    /// The document's file goes to the recent list when isRegisterFilePath; once the frame's window
    /// has loaded and a document is attached, the frame lays out the normal view (layout 8) and
    /// makes it active.
    /// </summary>
    public void InitFrameLayout(bool isRegisterFilePath)
    {
      if (isRegisterFilePath)
        RegisterRecentFile();
      if (m_Site == null || !m_IsAttached || !StandInState.Get<bool>(this, "Loaded"))
        return;
      m_Site.InitLayout(HslUIHelper.LayoutType.SLIDE_EDIT, true);
      m_Site.SetActiveLayout(HslUIHelper.LayoutType.SLIDE_EDIT, IsRTLView());
    }
    public bool InitializeVFSPath() { return default(bool); }
    public bool IsAnimationSpeedSupport() { return StandInState.Get<bool>(this, "AnimationSpeedSupport"); }
    public bool IsAttachDocument() { return m_IsAttached; }
    public bool IsAvailableInsertObject() { return StandInState.Get<bool>(this, "AvailableInsertObject"); }
    public bool IsClosePathAnimationAddOn() { return StandInState.Get<bool>(this, "ClosePathAnimationAddOn"); }
    public bool IsCommunicating() { return StandInState.Get<bool>(this, "Communicating"); }
    public bool IsEncrypt() { return StandInState.Get<bool>(this, "Encrypt"); }
    public bool IsFileTypeModified() { return StandInState.Get<bool>(this, "FileTypeModified"); }
    public bool IsFocusCommentView() { return StandInState.Get<bool>(this, "FocusCommentView"); }
    public bool IsInk() { return StandInState.Get<bool>(this, "Ink"); }
    public bool IsMail(string url) { return StandInState.Get<bool>(this, "Mail", url); }
    public bool IsModifiedDocument() { return m_IsModified; }
    /// <summary>The Netffice subscription cannot be confirmed without its service, so it counts as expired.</summary>
    public bool IsNetfficeExpired() { return true; }
    public bool IsOLEServerMode() { return StandInState.Get<bool>(this, "OLEServerMode"); }
    public bool IsRTLView() { return StandInState.Get<bool>(this, "RTLView"); }
    public bool IsReadOnlyFile() { return m_IsReadOnly; }
    public bool IsSavePassword() { return StandInState.Get<bool>(this, "SavePassword"); }
    public bool IsSaveTempFolder() { return StandInState.Get<bool>(this, "SaveTempFolder"); }
    public bool IsSlideHide(int pageIndex) { string guid = GetSlidePageGUID(pageIndex); return guid != null && m_HiddenPages.Contains(guid); }

    // Page edits the action manager stand-in runs (HslActionManager): each marks the document
    // modified and is shown in the frame's thumbnail views.
    /// <summary>Whether a document is attached to the frame.</summary>
    internal bool IsAttached { get { return m_IsAttached; } }
    /// <summary>Makes pageIndex the working slide; false when out of range.</summary>
    internal bool SetWorkingPage(int pageIndex)
    {
      if (pageIndex < 0 || pageIndex >= m_Pages.Count)
        return false;
      m_WorkingPage = pageIndex;
      m_SelectedSection = -1;
      NotifyViews(null);
      return true;
    }
    /// <summary>Inserts a new slide at index (clamped to the slide range), with the content of the slide at copyOf when given, and makes it the working slide.</summary>
    internal int InsertPage(int index, int copyOf = -1)
    {
      index = Math.Max(0, Math.Min(index, m_Pages.Count));
      string guid = Guid.NewGuid().ToString("B").ToUpperInvariant();
      XElement content;
      if (copyOf >= 0 && copyOf < m_Pages.Count && m_SlideXml.TryGetValue(m_Pages[copyOf], out content))
        m_SlideXml[guid] = new XElement(content);
      if (copyOf >= 0 && copyOf < m_Pages.Count)
        CopySlideProperties(m_Pages[copyOf], guid);
      m_Pages.Insert(index, guid);
      ShiftSections(index, 1);
      m_WorkingPage = index;
      m_IsModified = true;
      NotifyViews(view => view.InsertSlidePage(guid, index));
      return index;
    }
    /// <summary>Removes the slide at index, keeping at least one slide; the working slide moves to the nearest remaining one.</summary>
    internal bool RemovePage(int index)
    {
      if (index < 0 || index >= m_Pages.Count || m_Pages.Count <= 1)
        return false;
      string guid = m_Pages[index];
      m_HiddenPages.Remove(guid);
      m_SlideXml.Remove(guid);
      m_Transitions.Remove(guid);
      m_Effects.Remove(guid);
      m_Objects.Remove(guid);
      m_Pages.RemoveAt(index);
      ShiftSections(index, -1);
      m_WorkingPage = Math.Min(m_WorkingPage, m_Pages.Count - 1);
      m_IsModified = true;
      NotifyViews(view => view.RemoveSlidePage(guid));
      return true;
    }
    /// <summary>Moves the slide at index to the gap before slot (0 to the slide count, as the thumbnails drop it) and makes it the working slide.</summary>
    internal bool MovePage(int index, int slot)
    {
      if (index < 0 || index >= m_Pages.Count || slot < 0 || slot > m_Pages.Count)
        return false;
      string guid = m_Pages[index];
      int to = slot > index ? slot - 1 : slot;
      m_Pages.RemoveAt(index);
      ShiftSections(index, -1);
      m_Pages.Insert(to, guid);
      ShiftSections(to, 1);
      m_WorkingPage = to;
      m_IsModified = true;
      NotifyViews(view => { view.RemoveSlidePage(guid); view.InsertSlidePage(guid, to); });
      return true;
    }
    /// <summary>Shows or hides the slide at index in the show.</summary>
    internal bool SetPageHidden(int index, bool hidden)
    {
      string guid = GetSlidePageGUID(index);
      if (guid == null)
        return false;
      if (hidden)
        m_HiddenPages.Add(guid);
      else
        m_HiddenPages.Remove(guid);
      m_IsModified = true;
      NotifyViews(view => view.NotifyChangePageProperty(guid, 0));
      return true;
    }
    /// <summary>The thumbnail views over this frame's document (HslViewProxy registers them).</summary>
    internal readonly List<HslViewProxy> Views = new List<HslViewProxy>();
    /// <summary>Tells each view of the edit (notify, when given) and of the working slide, the animation pane of the working slide's effects, and the frame of a selection the working slide no longer holds.</summary>
    private void NotifyViews(Action<IHslNotifyPropertyChangedCli> notify)
    {
      if (m_SelectedObject.Key != null && GetObjectTypeAtFirst() == 0)
        SelectObject(default(KeyValuePair<string, int>), 0, 0);
      foreach (HslViewProxy view in Views.ToArray())
      {
        IHslNotifyPropertyChangedCli site = StandInState.Get<IHslNotifyPropertyChangedCli>(view, "NotifyPropertyChanged");
        if (notify != null && site != null)
          notify(site);
        IHslViewUpdateCli update = StandInState.Get<IHslViewUpdateCli>(view, "ViewUpdate");
        if (update != null)
          update.UpdateChangePage(false);
      }
      UpdateAnimationWorkspace();
    }

    // The show the action manager stand-in starts and quits: the engine shows nothing itself, it
    // has the frame open its show windows, on the primary screen, with the presenter view on
    // another screen; the show marker holds its pages from the slide it starts at.
    internal const int ShowSlides = 0;
    internal const int ShowPresenter = 1;
    internal const int ShowRehearsal = 2;
    internal bool StartShow(int kind, int startPage = 0)
    {
      if (m_Site == null)
        return false;
      InitShowMarker(startPage);
      m_ShowShortCutMode = kind == ShowRehearsal ? ShortCutRecordSlideShow : ShortCutSlideShow;
      System.Drawing.Rectangle main = PrimaryScreenBounds();
      if (kind == ShowRehearsal)
        m_Site.CreateRecordShowFrame(0, main.Left, main.Top, main.Right, main.Bottom, IsRTLView());
      else
        m_Site.CreateWebShowFrame(0, main.Left, main.Top, main.Right, main.Bottom);
      if (kind == ShowPresenter)
      {
        System.Windows.Forms.Screen other = Array.Find(System.Windows.Forms.Screen.AllScreens, screen => !screen.Primary) ?? System.Windows.Forms.Screen.PrimaryScreen;
        m_Site.CreatePresentator(IsRTLView());
        m_Site.ShowPresenterFrame(other.Bounds.Left, other.Bounds.Top, other.Bounds.Right, other.Bounds.Bottom);
      }
      return true;
    }
    /// <summary>The primary screen's bounds, where the show opens; empty where no screen can be read (a machine without a display).</summary>
    private static System.Drawing.Rectangle PrimaryScreenBounds()
    {
      try
      {
        return System.Windows.Forms.Screen.PrimaryScreen.Bounds;
      }
      catch (TypeInitializationException)
      {
        return System.Drawing.Rectangle.Empty;
      }
    }
    internal bool QuitShow()
    {
      if (m_Site == null)
        return false;
      m_Site.DestroyPresentator();
      m_Site.DestroyWebShowFrame();
      m_Site.DestroyRecordShowFrame();
      StopRehearsalTimer();
      m_ShowView = IntPtr.Zero;
      ClearShowMarker();
      return true;
    }
    /// <summary>The shortcut maps (Talretec.Controls.ShortCutMode) of a show and of a recorded (rehearsal) show.</summary>
    private const int ShortCutSlideShow = 7;
    private const int ShortCutRecordSlideShow = 20;
    private int m_ShowShortCutMode = ShortCutSlideShow;
    private IntPtr m_ShowView;
    /// <summary>The show view hands a key (virtual key and scan code) to the frame's shortcuts of the show (Esc quits it); false when no shortcut took it.</summary>
    internal bool ProcessShowKey(int virtualKey, int scanCode)
    {
      return m_Site != null && m_Site.ProcessShortCut(m_ShowShortCutMode, virtualKey, scanCode);
    }
    /// <summary>The show menu (the program's CommandType.NewShowPopupMenu, its IDC_ShowPopupMenu).</summary>
    public const int ShowPopupMenu = 37;
    private const int WM_KEYDOWN = 0x0100;
    private const int WM_LBUTTONUP = 0x0202;
    private const int WM_RBUTTONUP = 0x0205;
    /// <summary>
    /// A message of the show's view window, taken as the engine's show view takes it: a key goes to
    /// the frame's shortcuts of the show, a click steps to the next page, a right click opens the show
    /// menu through the program's framework (PopupMenu); false when nothing took it.
    /// </summary>
    public bool OnShowViewMessage(int message, IntPtr wParam, IntPtr lParam)
    {
      if (message == WM_KEYDOWN)
        return ProcessShowKey(wParam.ToInt32(), (int)((lParam.ToInt64() >> 16) & 0xFF));
      if (message == WM_LBUTTONUP)
        return StepShow(1);
      Talretec.Controls.Framework framework = HslAppProxy.GetInstance().Framework as Talretec.Controls.Framework;
      if (message != WM_RBUTTONUP || framework == null)
        return false;
      framework.PopupMenu(ShowPopupMenu);
      return true;
    }
    /// <summary>Puts the document's file first in the program's recent list (the framework's RecentManager, under the program's name), as the engine does for a file opened or saved.</summary>
    private void RegisterRecentFile()
    {
      Talretec.Controls.Framework framework = HslAppProxy.GetInstance().Framework as Talretec.Controls.Framework;
      Talretec.Controls.Engine engine = framework != null ? framework.Engine : null;
      if (m_IsAttached && !string.IsNullOrEmpty(m_DocumentPath) && engine != null && engine.RecentManager != null)
        engine.RecentManager.AddRecentFileList(new Talretec.Controls.Manager.RecentFileData(engine.PathManager.AppName, m_DocumentPath, false, string.Empty));
    }
    /// <summary>Opens filePath in this frame (unless it is open already), lays it out and shows the frame's window.</summary>
    internal bool OpenInSite(string filePath, bool isReadOnly)
    {
      if (m_Site == null || (!string.Equals(filePath, m_DocumentPath, StringComparison.OrdinalIgnoreCase) && OpenDocument(filePath, null, false, isReadOnly, false) != 0))
        return false;
      InitFrameLayout(true);
      m_Site.ShowWindow(true);
      m_Site.Activate();
      return true;
    }
    /// <summary>A presentation's normal view splits (View > Split screen).</summary>
    public bool IsSupportSplitScreen() { return m_IsAttached; }
    /// <summary>No licence is granted here (the licence library refuses every check), so the trial counts as over.</summary>
    public bool IsTrialDaysOver() { return true; }
    public bool IsUseRuler() { return StandInState.Get<bool>(this, "UseRuler"); }
    /// <summary>Whether the active printer (the printer manager's) is one it finds.</summary>
    public bool IsValidActivePrinter() { HslPrinterManager printers = HslAppProxy.GetInstance().GetPrinterManager(); return printers.FindPrinter(printers.GetActivePrinter()) != null; }
    public bool IsValidSaveFile() { return m_IsAttached && !m_IsReadOnly; }
    public void NewDocument() { AttachNew(); }
    public void NewDocumentDramezaTheme() { AttachNew(); }
    public void OnAnimationWorkspaceVisibleChanged() { }
    public void OnClosedContextMenu() { }
    public void OnMenuTabChanged() { }
    /// <summary>
    /// Opens filePath: 0 on success, -1 when the file does not exist or can't be read (CheckReadable:
    /// the program is told so, the frame keeps what it had). The pages are the slides of an Open
    /// XML package (in the order ReadPackageSlides reads them, hidden where show="0"), their content kept to be saved
    /// again; one page for a package without slides or an empty file.
    /// </summary>
    public int OpenDocument(string filePath, string password, bool isRecover, bool isReadOnly, bool isShowOnly)
    {
      if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath) || !CheckReadable(filePath))
        return -1;
      AttachNew();
      m_DocumentPath = filePath;
      m_Title = Path.GetFileName(filePath);
      m_IsReadOnly = isReadOnly || (File.GetAttributes(filePath) & FileAttributes.ReadOnly) != 0;
      ReadPackageSlideSize(filePath, ref m_SlideWidth, ref m_SlideHeight);
      List<XElement> slides = ReadPackageSlides(filePath) ?? new List<XElement>();
      for (int i = 0; i < slides.Count; i++)
      {
        if (i > 0)
          m_Pages.Add(Guid.NewGuid().ToString("B").ToUpperInvariant());
        m_SlideXml[m_Pages[i]] = slides[i];
        string show = (string)slides[i].Attribute("show");
        if (show == "0" || show == "false")
          m_HiddenPages.Add(m_Pages[i]);
      }
      return 0;
    }
    public void PostSaveDocument(string filePath) { }
    public bool PreSaveDocument(string filePath) { return m_IsAttached && !string.IsNullOrEmpty(filePath); }
    public bool ProcessOleCmdMsg(int actionID) { return default(bool); }
    public void RegisterStartPluginActionModule() { }
    public void RegisterStartPluginWorkspaceModule() { }
    public void ResultHImm() { }
    public void SaveAutoSaveDocument() { }
    public void SaveAutoSaveDocument_DramezaSpace() { }
    /// <summary>
    /// Saves the document kept in memory to filePath (its own path when empty), new or opened
    /// alike, as the package open reads (WritePackage): 0 on success, -1 when there is no document
    /// or path. The document then stands at filePath, which goes to the recent list.
    /// </summary>
    public int SaveDocument(string filePath, bool isSaveAs, bool isResetPassword)
    {
      if (!m_IsAttached)
        return -1;
      if (string.IsNullOrEmpty(filePath))
        filePath = m_DocumentPath;
      if (string.IsNullOrEmpty(filePath))
        return -1;
      WritePackage(filePath);
      m_DocumentPath = filePath;
      m_Title = Path.GetFileName(filePath);
      m_IsModified = false;
      m_IsReadOnly = false;
      RegisterRecentFile();
      return 0;
    }
    public void SetAutoSave(IHslAutoSaveCli autoSave) { StandInState.Set(this, "AutoSave", autoSave); }
    public void SetFocusMainView() { }
    public void SetFrameSite(IHslFrameSiteCli frameSite, object frameAutomationSite) { m_Site = frameSite; m_AutomationSite = frameAutomationSite; }
    public void SetLoaded(bool loaded) { StandInState.Set(this, "Loaded", loaded); }
    public bool SetNormalViewProperty(TalretecParameterSet set) { return default(bool); }
    public void SetWindowHandle(System.IntPtr windowHandle) { StandInState.Set(this, "WindowHandle", windowHandle); }
    public bool StopPreviewShow() { return default(bool); }
    public void UpdateChangedPosition() { }
    public void UpdateChangedSize() { }
    public void UpdatePresenterLayout() { }
  
    private IHslFrameSiteCli m_Site;
    private object m_AutomationSite;
    private bool m_IsAttached;
    private bool m_IsModified;
    private bool m_IsReadOnly;
    private string m_DocumentPath;
    private string m_Title;
    private readonly List<string> m_Pages = new List<string>();
    private int m_WorkingPage = -1;
    private readonly HashSet<string> m_HiddenPages = new HashSet<string>();
    /// <summary>The p:sld element of each page read from a package or copied from one, by page GUID; a page without one is empty.</summary>
    private readonly Dictionary<string, XElement> m_SlideXml = new Dictionary<string, XElement>();
    private float m_SlideWidth = 960f;
    private float m_SlideHeight = 540f;
    private HslMarker m_Marker;
    private HslUIHelper m_UIHelper;
    private HslTextFontHelper m_TextFontHelper;
    private HslUIImageManager m_UIImageManager;
    private HslTranslateManager m_TranslateManager;
    private HslWorkspaceManager m_WorkspaceManager;
    private HslSoundList m_SoundList;
    private HslRehearsalManagerProxy m_RehearsalManager;
    private HslShowMarker m_ShowMarker;

    /// <summary>A new, unsaved document with one slide.</summary>
    private void AttachNew()
    {
      m_IsAttached = true;
      Document = new object();
      m_IsModified = false;
      m_IsReadOnly = false;
      m_DocumentPath = string.Empty;
      m_Title = string.Empty;
      m_Pages.Clear();
      m_HiddenPages.Clear();
      m_SlideXml.Clear();
      m_Transitions.Clear();
      m_Effects.Clear();
      m_Sections.Clear();
      m_Objects.Clear();
      m_TransitionDirections.Clear();
      m_MasterGuid = null;
      m_Pages.Add(Guid.NewGuid().ToString("B").ToUpperInvariant());
      m_WorkingPage = 0;
      m_Marker = null;
      m_SlideWidth = 960f;
      m_SlideHeight = 540f;
      ResetTheme();
    }

    /// <summary>Reads p:sldSz (cx, cy in EMU) of ppt/presentation.xml into points; leaves the sizes as they are for other files.</summary>
    private static void ReadPackageSlideSize(string filePath, ref float width, ref float height)
    {
      try
      {
        using (ZipArchive zip = ZipFile.OpenRead(filePath))
        {
          ZipArchiveEntry entry = zip.GetEntry("ppt/presentation.xml");
          if (entry == null)
            return;
          using (Stream stream = entry.Open())
          {
            XNamespace p = "http://schemas.openxmlformats.org/presentationml/2006/main";
            XElement size = XDocument.Load(stream).Root.Element(p + "sldSz");
            long cx, cy;
            if (size != null && long.TryParse((string)size.Attribute("cx"), out cx) && long.TryParse((string)size.Attribute("cy"), out cy) && cx > 0 && cy > 0)
            {
              width = cx / 12700f;
              height = cy / 12700f;
            }
          }
        }
      }
      catch (InvalidDataException)
      {
      }
    }

    /// <summary>Prints every slide (PrintRange) on printerName, the active printer when none is given (the command line's print); nothing is rendered.</summary>
    public bool PrintDocument(string printerName, int printOption, int pageCount, int colorType)
    {
      return PrintPages(string.IsNullOrEmpty(printerName) ? HslAppProxy.GetInstance().GetPrinterManager().GetActivePrinter() : printerName, PrintRange(0, null));
    }

    /// <summary>
    /// Whether the stand-in reads filePath: an Open XML presentation package (parts under ppt/,
    /// its presentation part, with its relationships, and slide parts well-formed XML), or an empty file (a new presentation made in its place). For any other file the program is
    /// told, through the framework the engine was handed, that the file can't be read
    /// (IDS_FILE_READERROR).
    /// </summary>
    internal static bool CheckReadable(string filePath)
    {
      bool isReadable = false;
      try
      {
        if (new FileInfo(filePath).Length == 0)
          return true;
        using (ZipArchive zip = ZipFile.OpenRead(filePath))
        {
          isReadable = zip.Entries.Any(entry => entry.FullName.StartsWith("ppt/", StringComparison.OrdinalIgnoreCase));
          foreach (ZipArchiveEntry entry in zip.Entries.Where(entry => entry.FullName.Equals("ppt/presentation.xml", StringComparison.OrdinalIgnoreCase) || entry.FullName.Equals("ppt/_rels/presentation.xml.rels", StringComparison.OrdinalIgnoreCase) || entry.FullName.StartsWith("ppt/slides/slide", StringComparison.OrdinalIgnoreCase)))
            using (Stream stream = entry.Open())
              XDocument.Load(stream);
        }
      }
      catch (Exception e) when (e is InvalidDataException || e is IOException || e is UnauthorizedAccessException || e is System.Xml.XmlException)
      {
        isReadable = false;
      }
      Talretec.Controls.Framework framework = HslAppProxy.GetInstance().Framework as Talretec.Controls.Framework;
      if (!isReadable && framework != null && framework.Engine != null && framework.Engine.StringManager != null)
        framework.ErrorMessageUsingKey("IDS_FILE_READERROR");
      return isReadable;
    }

    /// <summary>Building a document from JSON needs the document engine, so the import fails.</summary>
    public bool ImportJson(string sourceFileName, string zipFileName, string extractDir) { return false; }

    /// <summary>
    /// Writes the document to destPath: "txt" as one block per slide of its text, "json" as the
    /// document id (docId), the DB and collection flags and a slides array of text runs, an image
    /// format (png, jpg, bmp, gif, tif) as one image a slide. The text is read from the Open XML
    /// package's slides (a:t runs). Other formats need the renderer and fail.
    /// </summary>
    public bool ExportDocument(string destPath, string format, float resolution, int width, int height, string docId, bool isDB, bool isCollection)
    {
      if (!m_IsAttached || string.IsNullOrEmpty(m_DocumentPath) || !File.Exists(m_DocumentPath))
        return false;
      if (CreateImageEncoder(format) != null)
        return ExportImages(destPath, format, m_Pages.Count, resolution, width, height);
      List<List<string>> slides = ReadPackageText(m_DocumentPath);
      if (slides == null)
        return false;
      StringBuilder sb = new StringBuilder();
      if (format == "txt")
      {
        foreach (List<string> slide in slides)
        {
          foreach (string run in slide)
            sb.AppendLine(run);
          sb.AppendLine();
        }
      }
      else if (format == "json")
      {
        sb.Append("{\"docId\":").Append(docId == null ? "null" : "\"" + JsonEscape(docId) + "\"").Append(",\"db\":").Append(isDB ? "true" : "false").Append(",\"collection\":").Append(isCollection ? "true" : "false").Append(",\"slides\":[");
        for (int i = 0; i < slides.Count; i++)
        {
          if (i > 0)
            sb.Append(',');
          sb.Append("{\"index\":").Append(i + 1).Append(",\"text\":[");
          for (int j = 0; j < slides[i].Count; j++)
          {
            if (j > 0)
              sb.Append(',');
            sb.Append('"').Append(JsonEscape(slides[i][j])).Append('"');
          }
          sb.Append("]}");
        }
        sb.Append("]}");
      }
      else
      {
        return false;
      }
      File.WriteAllText(destPath, sb.ToString(), Encoding.UTF8);
      return true;
    }

    /// <summary>
    /// Writes count images of format to destPath (numbered from 1 before the extension when more
    /// than one): blank pages, since nothing is rendered, width x height pixels when given (one of
    /// them alone keeps the slide's shape), else the slide's size at resolution dots an inch (96
    /// when not given).
    /// </summary>
    private bool ExportImages(string destPath, string format, int count, float resolution, int width, int height)
    {
      double dpi = resolution > 0 ? resolution : 96;
      if (width <= 0 && height <= 0)
      {
        width = (int)Math.Round(m_SlideWidth * dpi / 72);
        height = (int)Math.Round(m_SlideHeight * dpi / 72);
      }
      else if (width <= 0)
        width = (int)Math.Round(height * m_SlideWidth / m_SlideHeight);
      else if (height <= 0)
        height = (int)Math.Round(width * m_SlideHeight / m_SlideWidth);
      if (!Path.HasExtension(destPath))
        destPath += "." + format;
      byte[] page = new byte[width * 3 * height];
      for (int i = 0; i < page.Length; i++)
        page[i] = 255;
      for (int i = 0; i < count; i++)
      {
        System.Windows.Media.Imaging.BitmapEncoder encoder = CreateImageEncoder(format);
        encoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(System.Windows.Media.Imaging.BitmapSource.Create(width, height, dpi, dpi, System.Windows.Media.PixelFormats.Rgb24, null, page, width * 3)));
        string path = count == 1 ? destPath : Path.Combine(Path.GetDirectoryName(Path.GetFullPath(destPath)), Path.GetFileNameWithoutExtension(destPath) + (i + 1) + Path.GetExtension(destPath));
        using (FileStream stream = File.Create(path))
          encoder.Save(stream);
      }
      return true;
    }

    private static System.Windows.Media.Imaging.BitmapEncoder CreateImageEncoder(string format)
    {
      switch (format)
      {
        case "png": return new System.Windows.Media.Imaging.PngBitmapEncoder();
        case "jpg":
        case "jpeg": return new System.Windows.Media.Imaging.JpegBitmapEncoder();
        case "bmp": return new System.Windows.Media.Imaging.BmpBitmapEncoder();
        case "gif": return new System.Windows.Media.Imaging.GifBitmapEncoder();
        case "tif":
        case "tiff": return new System.Windows.Media.Imaging.TiffBitmapEncoder();
      }
      return null;
    }

    /// <summary>The text runs (a:t) of each of the package's slides, in the order ReadPackageSlides reads them; null for a file that is no package.</summary>
    private static List<List<string>> ReadPackageText(string filePath)
    {
      XNamespace a = "http://schemas.openxmlformats.org/drawingml/2006/main";
      List<XElement> slides = ReadPackageSlides(filePath);
      return slides == null ? null : slides.ConvertAll(slide => slide.Descendants(a + "t").Select(t => t.Value).ToList());
    }

    private static string JsonEscape(string text)
    {
      StringBuilder sb = new StringBuilder();
      foreach (char c in text)
      {
        switch (c)
        {
          case '"': sb.Append("\\\""); break;
          case '\\': sb.Append("\\\\"); break;
          case '\n': sb.Append("\\n"); break;
          case '\r': sb.Append("\\r"); break;
          case '\t': sb.Append("\\t"); break;
          default:
            if (c < ' ')
              sb.AppendFormat("\\u{0:x4}", (int)c);
            else
              sb.Append(c);
            break;
        }
      }
      return sb.ToString();
    }

    /// <summary>
    /// The p:sld elements of an Open XML package's slides, in the order of the presentation part's slide list (p:sldIdLst, its
    /// r:id through ppt/_rels/presentation.xml.rels), or of ppt/slides/slideN.xml by N without one; null for a file that is no package.
    /// </summary>
    private static List<XElement> ReadPackageSlides(string filePath)
    {
      SortedDictionary<int, XElement> slides = new SortedDictionary<int, XElement>();
      try
      {
        using (ZipArchive zip = ZipFile.OpenRead(filePath))
        {
          List<string> listed = ReadPackageSlideList(zip);
          foreach (ZipArchiveEntry entry in zip.Entries)
          {
            string name = entry.FullName;
            int number;
            if (name.StartsWith("ppt/slides/slide", StringComparison.OrdinalIgnoreCase) && name.EndsWith(".xml", StringComparison.OrdinalIgnoreCase)
              && int.TryParse(name.Substring("ppt/slides/slide".Length, name.Length - "ppt/slides/slide".Length - 4), out number))
            {
              if (listed.Count > 0)
                number = listed.IndexOf(name.ToLowerInvariant());
              using (Stream stream = entry.Open())
              {
                if (number >= 0)
                  slides[number] = XDocument.Load(stream).Root;
              }
            }
          }
        }
      }
      catch (InvalidDataException)
      {
        return null;
      }
      return new List<XElement>(slides.Values);
    }

    /// <summary>The part names (lower case) of the slides the presentation part lists, in its order; none without a list.</summary>
    private static List<string> ReadPackageSlideList(ZipArchive zip)
    {
      XNamespace p = "http://schemas.openxmlformats.org/presentationml/2006/main", r = "http://schemas.openxmlformats.org/officeDocument/2006/relationships", rels = "http://schemas.openxmlformats.org/package/2006/relationships";
      ZipArchiveEntry presentation = zip.GetEntry("ppt/presentation.xml"), relationships = zip.GetEntry("ppt/_rels/presentation.xml.rels");
      if (presentation == null || relationships == null)
        return new List<string>();
      Dictionary<string, string> targets = new Dictionary<string, string>();
      using (Stream stream = relationships.Open())
      {
        foreach (XElement rel in XDocument.Load(stream).Root.Elements(rels + "Relationship"))
        {
          string id = (string)rel.Attribute("Id"), target = (string)rel.Attribute("Target") ?? string.Empty;
          if (id != null)
            targets[id] = target.StartsWith("/") ? target.Substring(1) : "ppt/" + target;
        }
      }
      using (Stream stream = presentation.Open())
        return XDocument.Load(stream).Root.Elements(p + "sldIdLst").Elements(p + "sldId").Select(id => (string)id.Attribute(r + "id")).Where(id => id != null && targets.ContainsKey(id)).Select(id => targets[id].ToLowerInvariant()).ToList();
    }

    /// <summary>
    /// Writes the document to filePath as a plain Open XML presentation package: ppt/presentation.xml
    /// with the slide list and p:sldSz (points as EMU), ppt/slides/slideN.xml a page in order, each
    /// with the content it was read with (an empty slide for a new one) and show="0" when hidden, and
    /// the content types and relationships that join them.
    /// </summary>
    private void WritePackage(string filePath)
    {
      XNamespace p = "http://schemas.openxmlformats.org/presentationml/2006/main";
      XNamespace r = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
      XNamespace rels = "http://schemas.openxmlformats.org/package/2006/relationships";
      XNamespace types = "http://schemas.openxmlformats.org/package/2006/content-types";
      XElement contentTypes = new XElement(types + "Types",
        new XElement(types + "Default", new XAttribute("Extension", "rels"), new XAttribute("ContentType", "application/vnd.openxmlformats-package.relationships+xml")),
        new XElement(types + "Default", new XAttribute("Extension", "xml"), new XAttribute("ContentType", "application/xml")),
        new XElement(types + "Override", new XAttribute("PartName", "/ppt/presentation.xml"), new XAttribute("ContentType", "application/vnd.openxmlformats-officedocument.presentationml.presentation.main+xml")));
      XElement slideList = new XElement(p + "sldIdLst");
      XElement presentationRels = new XElement(rels + "Relationships");
      using (ZipArchive zip = new ZipArchive(File.Create(filePath), ZipArchiveMode.Create))
      {
        for (int i = 0; i < m_Pages.Count; i++)
        {
          string name = "slide" + (i + 1) + ".xml", id = "rId" + (i + 1);
          XElement content;
          XElement slide = m_SlideXml.TryGetValue(m_Pages[i], out content) ? new XElement(content) : new XElement(p + "sld", new XAttribute(XNamespace.Xmlns + "p", p), new XElement(p + "cSld", new XElement(p + "spTree")));
          slide.SetAttributeValue("show", m_HiddenPages.Contains(m_Pages[i]) ? "0" : null);
          WritePackagePart(zip, "ppt/slides/" + name, slide);
          contentTypes.Add(new XElement(types + "Override", new XAttribute("PartName", "/ppt/slides/" + name), new XAttribute("ContentType", "application/vnd.openxmlformats-officedocument.presentationml.slide+xml")));
          presentationRels.Add(new XElement(rels + "Relationship", new XAttribute("Id", id), new XAttribute("Type", r.NamespaceName + "/slide"), new XAttribute("Target", "slides/" + name)));
          slideList.Add(new XElement(p + "sldId", new XAttribute("id", 256 + i), new XAttribute(r + "id", id)));
        }
        WritePackagePart(zip, "ppt/presentation.xml", new XElement(p + "presentation", new XAttribute(XNamespace.Xmlns + "p", p), new XAttribute(XNamespace.Xmlns + "r", r), slideList,
          new XElement(p + "sldSz", new XAttribute("cx", (long)Math.Round(m_SlideWidth * 12700d)), new XAttribute("cy", (long)Math.Round(m_SlideHeight * 12700d)))));
        WritePackagePart(zip, "ppt/_rels/presentation.xml.rels", presentationRels);
        WritePackagePart(zip, "_rels/.rels", new XElement(rels + "Relationships",
          new XElement(rels + "Relationship", new XAttribute("Id", "rId1"), new XAttribute("Type", r.NamespaceName + "/officeDocument"), new XAttribute("Target", "ppt/presentation.xml"))));
        WritePackagePart(zip, "[Content_Types].xml", contentTypes);
      }
    }

    private static void WritePackagePart(ZipArchive zip, string name, XElement root)
    {
      using (Stream stream = zip.CreateEntry(name).Open())
        new XDocument(new XDeclaration("1.0", "UTF-8", "yes"), root).Save(stream);
    }
  }
}
