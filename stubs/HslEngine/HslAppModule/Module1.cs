// Stand-in for the HslAppModule engine's native functions that 013's wrappers call; the state lives in the native stand-in structs and in the tables below.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using HslAppModule;
using Show;
using TalretecOfficeUtil.ThemeManager;

public static unsafe partial class Module1
{
  #region memory
  /// <summary>Allocates a zeroed native object, as the engine's operator new does.</summary>
  public static T* New<T>() where T : unmanaged
  {
    T* p = (T*) Marshal.AllocHGlobal(sizeof(T));
    *p = default(T);
    return p;
  }
  public static void delete(void* p, uint size)
  {
    if (null != p)
    {
      s_Themes.Remove((IntPtr) p);
      s_ShowHelpers.Remove((IntPtr) p);
      s_SideStates.Remove((IntPtr) p);
      Marshal.FreeHGlobal((IntPtr) p);
    }
  }
  /// <summary>
  /// What a native object keeps that a blittable struct cannot hold (strings, lists), made on
  /// first use and dropped when the object is deleted.
  /// </summary>
  public static T SideState<T>(void* native) where T : class, new()
  {
    Dictionary<Type, object> states;
    if (!s_SideStates.TryGetValue((IntPtr) native, out states))
    {
      states = new Dictionary<Type, object>();
      s_SideStates[(IntPtr) native] = states;
    }
    object state;
    if (!states.TryGetValue(typeof(T), out state))
    {
      state = new T();
      states[typeof(T)] = state;
    }
    return (T) state;
  }
  #endregion

  #region show navigator and pages
  public static CHslShowPage* dro(CHslShowNavigator* navigator, uint index)
  {
    return (index < navigator->PageCount && null != navigator->Pages) ? navigator->Pages + index : null;
  }
  public static int drf(CHslShowPage* page) { return page->IsNullPage; }
  public static int drg(CHslShowPage* page) { return page->IsHidden; }
  /// <summary>The page's timing of the given kind; kind 0 is the main sequence, the only one kept.</summary>
  public static CHslTiming* drk(CHslShowPage* page, int kind) { return (0 == kind) ? page->Timing : null; }
  public static CHslNextTransitionInfo* drj(CHslShowPage* page) { return page->NextTransition; }
  public static CHslActiveSlide* drl(CHslShowPage* page) { return page->Slide; }
  public static int dtm(CHslBaseSlide* slide) { return slide->IsEdited; }
  public static uint drn(CHslShowNavigator* navigator) { return navigator->PageCount; }
  public static uint drp(CHslShowNavigator* navigator) { return navigator->CurrentIndex; }
  #endregion

  #region presenter
  public static IHslMarker* duq(CHslFramePresentator* presenter) { return presenter->Marker; }
  public static IHslFrameShowManager* dus(CHslFramePresentator* presenter) { return presenter->ShowManager; }
  public static int dbx(CHslPresentatorMainView* view) { return view->IsTransitionDelay; }
  public static int dnz(CHslNewPresentatorNoteView* view, int bar) { return (view->ScrollBars >> bar) & 1; }
  public static uint dnv(CHslNewPresentatorNoteView* view) { return view->Zoom; }
  /// <summary>Scrolls the note view: the code carries the scroll command, the position is kept for thumb commands.</summary>
  public static void doa(CHslNewPresentatorNoteView* view, uint code, uint pos, int redraw)
  {
    view->LastScrollCode = code;
    view->ScrollPos = pos;
  }
  /// <summary>Deleting destructor of a native site: flag 1 frees it.</summary>
  public static void caf(HslViewScrollSiteProxy* site, int flags)
  {
    if (0 != (flags & 1))
    {
      if (IntPtr.Zero != site->Site) GCHandle.FromIntPtr(site->Site).Free();
      delete(site, (uint) sizeof(HslViewScrollSiteProxy));
    }
  }
  public static void cam(HslRecordShowSiteProxy* site, int flags)
  {
    if (0 != (flags & 1)) delete(site, (uint) sizeof(HslRecordShowSiteProxy));
  }
  #endregion

  #region printer
  /// <summary>The printer's property dialog: no printer driver UI here, so it reports a cancel (2) and changes nothing.</summary>
  public static int dql(CHslPrinter* printer, HWND__* parent) { return 2; }
  public static void dqm(CHslPrinter* printer, int isVirtual, int index, short defaultSource)
  {
    printer->IsVirtual = isVirtual;
    printer->VirtualIndex = index;
    printer->OldDefaultSource = printer->DefaultSource;
    printer->DefaultSource = defaultSource;
  }
  public static int dqh(CHslPrinter* printer) { return printer->MaxCopies; }
  public static void dqk(CHslPrinter* printer) { printer->IsDevModeCommitted = 1; }
  public static void dqn(CHslPrinter* printer, int isPDF) { printer->IsPDF = isPDF; }
  public static void dqi(CHslPrinter* printer, bool isCollate) { printer->IsCollate = isCollate ? 1 : 0; }
  public static void dqg(CHslPrinter* printer, short copies) { printer->Copies = copies; }
  #endregion

  #region sounds
  public static uint dnk(CHslUserSoundList* list) { return list->Count; }
  public static bool dno(CHslUserSoundList* list) { return 0 != list->IsChanged; }
  public static void dnp(CHslUserSoundList* list, bool isChanged) { list->IsChanged = isChanged ? 1 : 0; }
  /// <summary>The running program's engine object, made on first use.</summary>
  public static CHslApp* dti()
  {
    if (null == s_App) s_App = New<CHslApp>();
    return s_App;
  }
  /// <summary>The engine's sound resources; the built-in sound list starts empty.</summary>
  public static CHslSoundResource* dth(CHslApp* app)
  {
    if (null == s_SoundResource) s_SoundResource = New<CHslSoundResource>();
    return s_SoundResource;
  }
  public static HINSTANCE__* GetHslAppInstance()
  {
    return (HINSTANCE__*) Marshal.GetHINSTANCE(typeof(Module1).Module);
  }
  #endregion

  #region spelling
  public static int dch(CSpellCheckSubject* subject) { return subject->HelpInfo; }
  #endregion

  #region theme manager
  /// <summary>The themes of one manager, by group, and the groups flagged to be loaded again.</summary>
  private sealed class ThemeState
  {
    public readonly Dictionary<ThemeManager.ThemeType, List<string>> Paths = new Dictionary<ThemeManager.ThemeType, List<string>>();
    public readonly HashSet<ThemeManager.ThemeType> Flagged = new HashSet<ThemeManager.ThemeType>();
    public int DefaultIndex;
  }
  private static ThemeState Themes(ThemeManager* manager)
  {
    ThemeState state;
    if (!s_Themes.TryGetValue((IntPtr) manager, out state))
    {
      state = new ThemeState();
      s_Themes[(IntPtr) manager] = state;
    }
    return state;
  }
  private static List<string> ThemePaths(ThemeManager* manager, ThemeManager.ThemeType type)
  {
    ThemeState state = Themes(manager);
    List<string> list;
    if (!state.Paths.TryGetValue(type, out list))
    {
      list = new List<string>();
      state.Paths[type] = list;
    }
    return list;
  }
  public static uint dvd(ThemeManager* manager) { return (uint) Themes(manager).DefaultIndex; }
  public static void dvb(ThemeManager* manager, ThemeManager.ThemeType type) { Themes(manager).Flagged.Add(type); }
  public static uint duw(ThemeManager* manager, ThemeManager.ThemeType type) { return (uint) ThemePaths(manager, type).Count; }
  /// <summary>The name and path of the index-th theme of a group, as engine string handles (0 for none).</summary>
  public static int dux(ThemeManager* manager, ThemeManager.ThemeType type, uint index)
  {
    List<string> paths = ThemePaths(manager, type);
    return (index < paths.Count) ? TalretecBaseModule.MarshalUtil.ToNativeString(System.IO.Path.GetFileNameWithoutExtension(paths[(int) index])) : 0;
  }
  public static int duy(ThemeManager* manager, ThemeManager.ThemeType type, uint index)
  {
    List<string> paths = ThemePaths(manager, type);
    return (index < paths.Count) ? TalretecBaseModule.MarshalUtil.ToNativeString(paths[(int) index]) : 0;
  }
  public static void duv(ThemeManager* manager) { s_Themes.Remove((IntPtr) manager); }
  /// <summary>A theme manager of its own, for a proxy that has no document.</summary>
  public static CHslThemeManager* CreateThemeManager() { return New<CHslThemeManager>(); }
  /// <summary>The theme's title: its file name without the extension.</summary>
  public static int ThemeRealName(ThemeManager* manager, ThemeManager.ThemeType type, uint index) { return dux(manager, type, index); }
  /// <summary>The theme's preview picture, the .png beside the theme file.</summary>
  public static int ThemeImagePath(ThemeManager* manager, ThemeManager.ThemeType type, uint index)
  {
    List<string> paths = ThemePaths(manager, type);
    return (index < paths.Count) ? TalretecBaseModule.MarshalUtil.ToNativeString(System.IO.Path.ChangeExtension(paths[(int) index], ".png")) : 0;
  }
  /// <summary>A rendered thumbnail bitmap: the renderer is not rebuilt, so there is none.</summary>
  public static IntPtr ThemeThumbnailImage(ThemeManager* manager, ThemeManager.ThemeType type, uint index, int width, int height) { return IntPtr.Zero; }
  /// <summary>
  /// Reads the flagged groups again. The stand-in has no theme folders, so the lists stay as
  /// they are and nothing changes.
  /// </summary>
  public static bool ReloadTheme(ThemeManager* manager)
  {
    Themes(manager).Flagged.Clear();
    return false;
  }
  #endregion

  #region theme show helper
  /// <summary>The transitions a theme-show helper knows: each with its skin, attributes and sound.</summary>
  private sealed class ShowHelperState
  {
    public readonly List<int> ExtTransitionTypes = new List<int>();
    public readonly List<int> AdditionalTypes = new List<int>();
    public readonly Dictionary<int, List<int>> Attributes = new Dictionary<int, List<int>>();
    public readonly List<int> Skins = new List<int>();
  }
  private static ShowHelperState Helper(CHslThemeShowHelper* helper)
  {
    ShowHelperState state;
    if (!s_ShowHelpers.TryGetValue((IntPtr) helper, out state))
    {
      state = new ShowHelperState();
      s_ShowHelpers[(IntPtr) helper] = state;
    }
    return state;
  }
  private static List<int> Attributes(CHslThemeShowHelper* helper, int transitionID)
  {
    List<int> list;
    return Helper(helper).Attributes.TryGetValue(transitionID, out list) ? list : new List<int>();
  }
  public static int cxm(CHslThemeShowHelper* helper) { return Helper(helper).ExtTransitionTypes.Count; }
  public static int cxn(CHslThemeShowHelper* helper) { return Helper(helper).AdditionalTypes.Count; }
  public static int cxo(CHslThemeShowHelper* helper, int index)
  {
    List<int> list = Helper(helper).AdditionalTypes;
    return (index >= 0 && index < list.Count) ? list[index] : -1;
  }
  /// <summary>Whether a transition type needs a warning: one the helper does not know does.</summary>
  public static bool cxp(CHslThemeShowHelper* helper, int typeID) { return !Helper(helper).ExtTransitionTypes.Contains(typeID) && !Helper(helper).AdditionalTypes.Contains(typeID); }
  public static int cxq(CHslThemeShowHelper* helper, int typeID) { return helper->SkinID; }
  public static int cxr(CHslThemeShowHelper* helper, int typeID) { return typeID; }
  public static int cxs(CHslThemeShowHelper* helper, int typeID)
  {
    List<int> list = Attributes(helper, typeID);
    return list.Count > 0 ? list[0] : -1;
  }
  /// <summary>The sound a transition type plays: none (-1).</summary>
  public static int cxt(CHslThemeShowHelper* helper, int typeID) { return -1; }
  public static int cxu(CHslThemeShowHelper* helper, int transitionID, int index)
  {
    List<int> list = Attributes(helper, transitionID);
    return (index >= 0 && index < list.Count) ? list[index] : -1;
  }
  public static int cxv(CHslThemeShowHelper* helper, int transitionID) { return Attributes(helper, transitionID).Count; }
  public static int cxw(CHslThemeShowHelper* helper, int transitionID, int attributeID) { return Attributes(helper, transitionID).IndexOf(attributeID); }
  /// <summary>The preview window: no renderer here, so the parent window stands in for it.</summary>
  public static HWND__* cxx(CHslThemeShowHelper* helper, HWND__* parent, HINSTANCE__* instance, int width, int height) { return parent; }
  public static void cxy(CHslThemeShowHelper* helper, CTalretecParameterSet* set, HWND__* window, int width, int height) { helper->IsPreviewing = 1; }
  public static void cxz(CHslThemeShowHelper* helper) { helper->IsPreviewing = 0; helper->IsSoundPlaying = 0; }
  public static void cya(CHslThemeShowHelper* helper, int skinID) { helper->SkinID = skinID; }
  public static void cyc(CHslThemeShowHelper* helper) { helper->IsSoundPlaying = 0; }
  /// <summary>Draws the skin's preview into the device context: the renderer is not rebuilt, so nothing is drawn.</summary>
  public static void DrawThemeShowPreview(CHslThemeShowHelper* helper, IntPtr hdc, int width, int height, string skinPath) { }
  /// <summary>Whether a transition is a script (JS) type: none of the stand-in's are.</summary>
  public static bool cyd(CHslThemeShowHelper* helper, int typeID) { return false; }
  public static int cye(CHslThemeShowHelper* helper) { return Helper(helper).Skins.Count; }
  public static void cxl(CHslThemeShowHelper* helper) { s_ShowHelpers.Remove((IntPtr) helper); }
  #endregion

  private static CHslApp* s_App;
  private static CHslSoundResource* s_SoundResource;
  private static readonly Dictionary<IntPtr, ThemeState> s_Themes = new Dictionary<IntPtr, ThemeState>();
  private static readonly Dictionary<IntPtr, Dictionary<Type, object>> s_SideStates = new Dictionary<IntPtr, Dictionary<Type, object>>();
  private static readonly Dictionary<IntPtr, ShowHelperState> s_ShowHelpers = new Dictionary<IntPtr, ShowHelperState>();
}
