// Stand-in for the engine's action manager (HslAppModule.HslActionManager), its file, show, print,
// preview and zoom actions: File > Close closes the frame's document and has the frame close its
// window, Exit does so for every frame; the show's steps, the rehearsal's go and the in-show slide
// list move the show marker (a step past its end page quits the show as the quit action does), the
// rehearsal's pause and repeat stop its clocks and restart its page time; File > Print prints
// the dialog's range on the active printer; Preview and its tab's close switch the window to the
// preview layout and back, the tab's options are kept as its checks show them; the zoom steps and
// fits change the active view's zoom.
using TalretecParameterSetModule;

namespace HslAppModule
{
  public partial class HslActionManager
  {
    public const int ActionClose = 53763;
    public const int ActionExit = 53791;
    /// <summary>The show's steps (its shortcuts and menus): next, previous, first and last page.</summary>
    public const int ActionShowNext = 34504;
    public const int ActionShowPrevious = 34503;
    public const int ActionShowFirst = 34509;
    public const int ActionShowLast = 34510;
    /// <summary>The rehearsal tool bar's go (the next page), pause and repeat (HslFrameProxy.PauseRehearsal, RepeatRehearsalPage).</summary>
    public const int ActionRehearsalGo = 53453;
    public const int ActionRehearsalPause = 53454;
    public const int ActionRehearsalRepeat = 53455;
    /// <summary>The in-show slide list's entries (NavigatorPageListActor runs the first plus the entry's index).</summary>
    public const int ActionShowGoToBegin = 35074;
    public const int ActionShowGoToEnd = 35583;
    /// <summary>File > Print (set 546): the print option set at item Const.D.PrintOption, its scope (0 all, 1 the working slide, 2 the typed range) and range.</summary>
    public const int ActionPrint = 32784;
    public const int ActionPreview = 53319;
    public const int ActionClosePreview = 53700;
    public const int ActionEditCurrentSlide = 53722;
    /// <summary>The preview tab's options, checks kept per frame (HslFrameProxy.SetPreviewOption): page direction, colour types, fit to paper, slide border, hidden slides, print order, note lines, memos, ink, targets.</summary>
    private static readonly int[] s_PreviewOptions = { 53686, 53687, 53688, 53689, 53690, 53692, 53694, 53696, 53697, 53698, 53699, 53707, 53710, 53711, 53712, 53713, 53714, 53715, 53716, 53717, 53718, 53719 };
    /// <summary>View > Fit and the zoom steps: the status bar's plus and minus, the View tab's and the preview tab's zoom in and out.</summary>
    public const int ActionFitZoom = 53347;
    private static readonly int[] s_ZoomInActions = { 53417, 53326, 53684 };
    private static readonly int[] s_ZoomOutActions = { 53418, 53327, 53685 };
    /// <summary>Item of the status bar's zoom move (set 12318): position type 1 fits the view to its window (PaneZoomFitPageActor).</summary>
    public const int ZoomPositionTypeItem = 28673;

    /// <summary>The handlers of this part, added as the action manager is made.</summary>
    private void AddCloseShowPrintAndZoomHandlers()
    {
      m_Handlers[ActionClose] = (frame, set) => frame.CloseInSite();
      m_Handlers[ActionExit] = (frame, set) => HslAppProxy.GetInstance().CloseAllFrames();
      m_Handlers[ActionShowNext] = (frame, set) => frame.StepShow(1);
      m_Handlers[ActionShowPrevious] = (frame, set) => frame.StepShow(-1);
      m_Handlers[ActionShowFirst] = (frame, set) => frame.GoToShowPage(0);
      m_Handlers[ActionShowLast] = (frame, set) => frame.GoToShowPage(frame.GetShowMarker().GetNavigatorPageCount() - 2);
      m_Handlers[ActionRehearsalGo] = (frame, set) => frame.StepShow(1);
      m_Handlers[ActionRehearsalPause] = (frame, set) => frame.PauseRehearsal();
      m_Handlers[ActionRehearsalRepeat] = (frame, set) => frame.RepeatRehearsalPage();
      for (int action = ActionShowGoToBegin; action <= ActionShowGoToEnd; action++)
      {
        int page = action - ActionShowGoToBegin;
        m_Handlers[action] = (frame, set) => frame.GoToShowPage(page);
      }
      m_Handlers[ActionPrint] = (frame, set) =>
      {
        TalretecParameterSet option = set != null && set.ItemExist(Const.D.PrintOption) ? set.GetItemSet(Const.D.PrintOption) : null;
        if (option == null)
          return false;
        TalretecParameterSet kept = new TalretecParameterSet(Const.D.PrintOption);
        option.Clone(kept);
        StandInState.Set(frame, "PrintOption", kept);
        return frame.PrintPages(HslAppProxy.GetInstance().GetPrinterManager().GetActivePrinter(), frame.PrintRange(option.GetUInt(Const.D.PrintScope), option.GetString(Const.D.PageRange)));
      };
      // The dialog opens on the options last printed with, on the active printer.
      m_Defaults[ActionPrint] = (frame, set) =>
      {
        TalretecParameterSet option = new TalretecParameterSet(Const.D.PrintOption), kept = StandInState.Get<TalretecParameterSet>(frame, "PrintOption");
        if (kept != null)
          kept.Clone(option);
        string printer = HslAppProxy.GetInstance().GetPrinterManager().GetActivePrinter();
        if (!string.IsNullOrEmpty(printer))
          option.SetString(Const.D.PrinterName, printer);
        set.SetItemSet(Const.D.PrintOption, option);
        return true;
      };
      m_Handlers[ActionPreview] = (frame, set) => frame.ShowPreview(true);
      m_Handlers[ActionClosePreview] = (frame, set) => frame.ShowPreview(false);
      m_Handlers[ActionEditCurrentSlide] = (frame, set) => frame.ShowPreview(false);
      foreach (int option in s_PreviewOptions)
      {
        int actionId = option;
        m_Handlers[actionId] = (frame, set) => frame.SetPreviewOption(actionId) && UpdateFramework();
      }
      m_Handlers[ActionFitZoom] = (frame, set) => frame.ZoomFit() && UpdateFramework();
      foreach (int zoomIn in s_ZoomInActions)
        m_Handlers[zoomIn] = (frame, set) => frame.ZoomStep(1) && UpdateFramework();
      foreach (int zoomOut in s_ZoomOutActions)
        m_Handlers[zoomOut] = (frame, set) => frame.ZoomStep(-1) && UpdateFramework();
      // The status bar's zoom move: the slider's zoom, or with position type 1 a fit.
      m_Handlers[ActionStatusBarZoom] = (frame, set) => set != null && (set.GetUInt(ZoomPositionTypeItem) == 1 ? frame.ZoomFit() : set.ItemExist(ZoomItem) && frame.SetViewZoom(frame.GetActiveViewStyle(), set.GetUInt(ZoomItem))) && UpdateFramework();
    }
  }
}
