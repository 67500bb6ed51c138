// Stand-in for the engine's frame proxy, its close, show, print, preview and zoom members: a
// document closed with its window, the running show's pages as its show marker holds them (each
// step starts the rehearsal's page time again), the rehearsal's pause and repeat, the print range
// sent to a printer of the printer manager, the preview's options, and the zoom steps and fits of
// the frame's views.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace HslAppModule
{
  public partial class HslFrameProxy
  {
    /// <summary>Closes the document and has the frame close its window (IHslFrameSiteCli.Destroy); false for a frame without one.</summary>
    internal bool CloseInSite()
    {
      if (m_Site == null)
        return false;
      CloseDocument();
      m_Site.Destroy();
      return true;
    }

    /// <summary>
    /// The show marker of a show from the slide startPage: its pages are the slides not hidden,
    /// named by their titles (the in-show slide list), then the empty page that ends the show,
    /// counted with them; it stands on the first slide shown from startPage on.
    /// </summary>
    private unsafe void InitShowMarker(int startPage)
    {
      List<int> showPages = Enumerable.Range(0, m_Pages.Count).Where(i => !IsSlideHide(i)).ToList();
      Show.IHslShowMarker* marker = GetShowMarker().GetNativeMarker();
      List<string> names = marker->GetLists().PageNames;
      names.Clear();
      names.AddRange(showPages.Select(i => GetSlidePageTitle(i, false)));
      int start = showPages.FindIndex(i => i >= startPage);
      marker->PageCount = showPages.Count + 1;
      marker->PageIndex = start >= 0 ? start : showPages.Count;
      marker->DocumentIndex = 0;
    }

    /// <summary>No show runs: the marker holds no page.</summary>
    private unsafe void ClearShowMarker()
    {
      Show.IHslShowMarker* marker = GetShowMarker().GetNativeMarker();
      marker->GetLists().PageNames.Clear();
      marker->PageCount = 0;
      marker->PageIndex = 0;
    }

    /// <summary>Moves the running show by step pages; a step past its end page quits the show (QuitShow, the quit action's). False when no show runs or before the first page.</summary>
    internal unsafe bool StepShow(int step)
    {
      Show.IHslShowMarker* marker = GetShowMarker().GetNativeMarker();
      int page = marker->PageIndex + step;
      if (marker->PageCount == 0 || page < 0)
        return false;
      if (page >= marker->PageCount)
        return QuitShow();
      marker->PageIndex = page;
      Rehearsal()->RestartPage();
      return true;
    }

    /// <summary>Shows the slide at page of the running show (0 the first shown); false when no show runs or it has no such slide.</summary>
    internal unsafe bool GoToShowPage(int page)
    {
      Show.IHslShowMarker* marker = GetShowMarker().GetNativeMarker();
      if (page < 0 || page >= marker->PageCount - 1)
        return false;
      marker->PageIndex = page;
      Rehearsal()->RestartPage();
      return true;
    }

    /// <summary>The rehearsal manager's own state (the one GetRehearsalManager hands out), whose page time each step restarts.</summary>
    private unsafe IHslRehearsalManager* m_Rehearsal;
    private unsafe IHslRehearsalManager* Rehearsal() { GetRehearsalManager(); return m_Rehearsal; }

    /// <summary>The rehearsal tool bar's Pause (stops the page's and the total time, or runs them again) and Repeat (the page's time from zero).</summary>
    internal unsafe bool PauseRehearsal() { Rehearsal()->TogglePause(); return true; }
    internal unsafe bool RepeatRehearsalPage() { Rehearsal()->RestartPage(); return true; }

    /// <summary>
    /// The slide numbers (from 1) a print of scope takes: 0 every slide (hidden ones when the
    /// preview's Print hidden slides is checked, 53696), 1 the working slide, 2 the typed range
    /// ("1-3, 5": numbers and spans separated by commas or semicolons, within the slides); none for
    /// a range that does not read.
    /// </summary>
    internal List<int> PrintRange(int scope, string range)
    {
      List<int> pages = new List<int>();
      if (scope == 1)
      {
        pages.Add(m_WorkingPage + 1);
      }
      else if (scope == 2)
      {
        foreach (string part in (range ?? string.Empty).Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
        {
          string[] span = part.Split('-');
          int first, last;
          if (span.Length > 2 || !int.TryParse(span[0].Trim(), out first) || !int.TryParse(span[span.Length - 1].Trim(), out last) || first < 1 || last < first)
            return new List<int>();
          for (int page = first; page <= Math.Min(last, m_Pages.Count); page++)
          {
            if (!pages.Contains(page))
              pages.Add(page);
          }
        }
      }
      else
      {
        bool isHiddenPrinted = GetUIHelper().IsCheckedAction(PrintHiddenSlideAction);
        pages.AddRange(Enumerable.Range(1, m_Pages.Count).Where(page => isHiddenPrinted || !IsSlideHide(page - 1)));
      }
      return pages;
    }

    /// <summary>
    /// Sends the slides of pages to the printer of that name, a printer of the printer manager
    /// (a device the stand-in does not drive: it keeps the pages it was last sent, "PrintJob" by
    /// the printer's name); false without a document, a printer or a page.
    /// </summary>
    internal bool PrintPages(string printerName, List<int> pages)
    {
      HslPrinterManager printers = HslAppProxy.GetInstance().GetPrinterManager();
      if (!m_IsAttached || printers.FindPrinter(printerName) == null || pages.Count == 0)
        return false;
      StandInState.Set(printers, "PrintJob", printerName, pages);
      return true;
    }

    private const int PrintHiddenSlideAction = 53696;

    /// <summary>The preview tab's option groups, one of each checked (the first until another is picked): targets, colour types, page direction, print order.</summary>
    private static readonly int[][] s_PreviewOptionGroups = { new[] { 53711, 53712, 53713, 53714, 53715, 53716, 53717, 53718, 53719 }, new[] { 53688, 53689, 53690 }, new[] { 53686, 53687 }, new[] { 53697, 53698 } };

    /// <summary>Has the frame show the print preview (layout 7, its view style 8 active) or go back to the normal view.</summary>
    internal bool ShowPreview(bool isShow)
    {
      HslUIHelper helper = GetUIHelper();
      foreach (int[] group in s_PreviewOptionGroups.Where(options => !options.Any(helper.IsCheckedAction)))
        StandInState.Set(helper, "CheckedAction", group[0], true);
      StandInState.Set(this, "ActiveViewStyle", isShow ? PreviewViewStyle : 1);
      return ShowLayout(isShow ? HslUIHelper.LayoutType.SLIDE_PREVIEW : HslUIHelper.LayoutType.SLIDE_EDIT);
    }

    private const int PreviewViewStyle = 8;

    /// <summary>Checks a preview option: one of a group in place of the others, any other option on or off in turn.</summary>
    internal bool SetPreviewOption(int actionId)
    {
      return SetCheckedAction(actionId, s_PreviewOptionGroups.FirstOrDefault(options => options.Contains(actionId)));
    }

    /// <summary>Checks actionId (HslUIHelper.IsCheckedAction) in place of the others of its group, or on or off in turn without a group.</summary>
    internal bool SetCheckedAction(int actionId, int[] group)
    {
      HslUIHelper helper = GetUIHelper();
      foreach (int option in group ?? new[] { actionId })
        StandInState.Set(helper, "CheckedAction", option, group != null ? option == actionId : !helper.IsCheckedAction(actionId));
      return true;
    }

    /// <summary>The document views (HslViewHost's) of this frame, by view style.</summary>
    internal readonly Dictionary<int, HslViewProxy> EditViews = new Dictionary<int, HslViewProxy>();

    /// <summary>The view styles whose zoom is the fit to their window, until another zoom is set.</summary>
    private readonly HashSet<int> m_FitViews = new HashSet<int>();

    internal bool IsFitZoom(int viewStyle) { return m_FitViews.Contains(viewStyle); }

    /// <summary>The active view's zoom to the next step of 10 percent up (step 1) or down (-1).</summary>
    internal bool ZoomStep(int step)
    {
      int viewStyle = GetActiveViewStyle(), zoom = GetViewZoom(viewStyle);
      return SetViewZoom(viewStyle, step > 0 ? (zoom / 10 + 1) * 10 : ((zoom + 9) / 10 - 1) * 10);
    }

    /// <summary>The active document view's zoom at which a slide fits its window (HslViewProxy.GetZoomFit), kept as the fit as long as no other zoom is set; false for a view without a window size.</summary>
    internal bool ZoomFit()
    {
      int viewStyle = GetActiveViewStyle();
      HslViewProxy view;
      Size size = EditViews.TryGetValue(viewStyle, out view) ? view.GetNativeSize() : Size.Empty;
      return !size.IsEmpty && size.Width > 0 && size.Height > 0 && SetFitZoom(viewStyle, view.GetZoomFit(size));
    }

    /// <summary>Zooms the view of viewStyle to fit (the zoom factor at which a slide fits its window) and keeps it fitted.</summary>
    internal bool SetFitZoom(int viewStyle, double fit)
    {
      if (!SetViewZoom(viewStyle, (int)(fit * 100)))
        return false;
      m_FitViews.Add(viewStyle);
      return true;
    }

    /// <summary>The thumbnail view of viewStyle whose zoom its site keeps (IHslViewZoomSiteCli), or null.</summary>
    private IHslViewZoomSiteCli GetZoomSite(int viewStyle)
    {
      return Views.Where(view => view.GetViewID() == viewStyle).Select(view => StandInState.Get<IHslViewZoomSiteCli>(view, "ViewZoomSite")).FirstOrDefault(site => site != null);
    }
  }
}
