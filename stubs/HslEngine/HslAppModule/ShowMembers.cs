// Stand-in for the member functions of the engine's native show types (navigator, show marker, presenter views) that 013's wrappers call.
using System;
using System.Collections.Generic;
using HslAppModule;

namespace Show
{
  public unsafe partial struct CHslShowNavigator
  {
    /// <summary>The page's GUID; a page the engine never named gets a fresh one.</summary>
    public string GetPageGuid(uint index)
    {
      fixed (CHslShowNavigator* self = &this)
      {
        List<string> guids = Module1.SideState<List<string>>(self);
        while (guids.Count <= index) guids.Add(Guid.NewGuid().ToString("B"));
        return index < PageCount ? guids[(int) index] : null;
      }
    }
    public int GetPageIndex(string guid)
    {
      fixed (CHslShowNavigator* self = &this)
      {
        int index = Module1.SideState<List<string>>(self).IndexOf(guid);
        return index < PageCount ? index : -1;
      }
    }
  }

  /// <summary>What a running show's marker knows: the documents and pages it can go to and its ink.</summary>
  public partial struct IHslShowMarker
  {
    public int PageIndex;
    public int PageCount;
    public int DocumentIndex;
    public int HasErasableInk;

    public sealed class Lists
    {
      public readonly List<string> DocumentTitles = new List<string>();
      public readonly List<string> PageNames = new List<string>();
    }
    public unsafe Lists GetLists()
    {
      fixed (IHslShowMarker* self = &this) return Module1.SideState<Lists>(self);
    }
  }

  /// <summary>The presenter's slide view: the shown page, and when the show and the page started.</summary>
  public partial struct CHslPresentatorMainView
  {
    public int IsTransitionDelay;
    public int PageIndex;
    public int PageCount;
    public long ShowStartTicks;
    public long PageStartTicks;

    public void ChangePage(int pageIndex)
    {
      if (0 == ShowStartTicks) ShowStartTicks = DateTime.Now.Ticks;
      PageIndex = pageIndex;
      PageStartTicks = DateTime.Now.Ticks;
    }
    public bool IsNullPage() { return PageIndex < 0 || PageIndex >= PageCount; }
    public string GetCurrentTimeString() { return DateTime.Now.ToString("HH:mm:ss"); }
    public string GetPresentationTimeString() { return Elapsed(ShowStartTicks); }
    public string GetTransitionTimeString() { return Elapsed(PageStartTicks); }
    public string GetPresentationSlide() { return (PageIndex + 1).ToString(); }
    public string GetTotalPageCount() { return PageCount.ToString(); }
    private static string Elapsed(long startTicks)
    {
      TimeSpan span = (0 == startTicks) ? TimeSpan.Zero : TimeSpan.FromTicks(DateTime.Now.Ticks - startTicks);
      return span.ToString(@"hh\:mm\:ss");
    }
  }

  public partial struct CHslNewPresentatorNoteView
  {
    /// <summary>The zoom steps by 10 between 10 and 400 percent.</summary>
    public void SetZoom(int zoom) { Zoom = (uint) Math.Max(10, Math.Min(400, zoom)); }
  }
}
