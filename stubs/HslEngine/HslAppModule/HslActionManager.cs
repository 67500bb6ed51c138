// Stand-in for the engine's action manager (HslAppModule.HslActionManager): creates and runs the
// engine actions the program's commands name. Slide actions (insert, duplicate, hide,
// move between slides, change the working slide) edit the frame's in-memory document; every
// other action keeps the last parameter set it ran with and hands it back as its defaults
// (TalretecParameterSetModule.TalretecAction without handlers).
using System;
using System.Collections.Generic;
using TalretecParameterSetModule;

namespace HslAppModule
{
  public partial class HslActionManager
  {
    // Action numbers of the slide commands (the program's command table, HslCommandManager).
    public const int ActionInsertSlide = 34146;
    public const int ActionDuplicateSlide = 34149;
    public const int ActionHideSlide = 34304;
    public const int ActionPrevPage = 53680;
    public const int ActionNextPage = 53681;
    public const int ActionGotoFirstPage = 53702;
    public const int ActionGotoLastPage = 53703;
    /// <summary>Makes the slide at item WorkingPageIndexItem of the set the working slide.</summary>
    public const int ActionChangeWorkingPage = 53704;
    public const int WorkingPageIndexItem = 0;

    private static readonly HslActionManager s_Instance = new HslActionManager();

    private readonly Dictionary<int, Func<HslFrameProxy, TalretecParameterSet, bool>> m_Handlers = new Dictionary<int, Func<HslFrameProxy, TalretecParameterSet, bool>>();

    private HslActionManager()
    {
      m_Handlers[ActionInsertSlide] = (frame, set) => frame.InsertPage(frame.GetSlidePageIndex() + 1) >= 0;
      m_Handlers[ActionDuplicateSlide] = (frame, set) =>
      {
        int index = frame.GetSlidePageIndex();
        bool hidden = frame.IsSlideHide(index);
        int copy = frame.InsertPage(index + 1);
        return !hidden || frame.SetPageHidden(copy, true);
      };
      m_Handlers[ActionHideSlide] = (frame, set) =>
      {
        int index = frame.GetSlidePageIndex();
        return frame.SetPageHidden(index, !frame.IsSlideHide(index));
      };
      m_Handlers[ActionPrevPage] = (frame, set) => frame.SetWorkingPage(frame.GetSlidePageIndex() - 1);
      m_Handlers[ActionNextPage] = (frame, set) => frame.SetWorkingPage(frame.GetSlidePageIndex() + 1);
      m_Handlers[ActionGotoFirstPage] = (frame, set) => frame.SetWorkingPage(0);
      m_Handlers[ActionGotoLastPage] = (frame, set) => frame.SetWorkingPage(frame.GetSlidePageCount() - 1);
      m_Handlers[ActionChangeWorkingPage] = (frame, set) => set != null && set.ItemExist(WorkingPageIndexItem) && frame.SetWorkingPage(set.GetUInt(WorkingPageIndexItem));
    }

    public static HslActionManager GetInstance() { return s_Instance; }

    /// <summary>
    /// A new action: slide actions run on the marker's frame (and fail without a document);
    /// any other action keeps its last set.
    /// </summary>
    public TalretecAction CreateAction(HslMarker marker, int actionID)
    {
      Func<HslFrameProxy, TalretecParameterSet, bool> handler;
      if (m_Handlers.TryGetValue(actionID, out handler))
      {
        HslFrameProxy frame = marker != null ? marker.Frame : null;
        return new TalretecAction(actionID, 0, set => frame != null && frame.IsAttached && handler(frame, set), set => set != null);
      }
      return new TalretecAction(actionID, 0);
    }

    /// <summary>Runs the action without a set: 0 on success, -1 when it failed.</summary>
    public int DoAction(HslMarker oMarker, int actionId) { return ExecuteAction(oMarker, actionId) ? 0 : -1; }

    public bool ExecuteAction(HslMarker marker, int actionID)
    {
      using (TalretecAction action = CreateAction(marker, actionID))
      {
        return action.Execute(null);
      }
    }

    /// <summary>Whether the action takes a parameter set: the slide actions take none (changing the working slide takes the index).</summary>
    public bool HasParam(int actionId)
    {
      return !m_Handlers.ContainsKey(actionId) || actionId == ActionChangeWorkingPage;
    }

    /// <summary>
    /// An action is enabled on a frame with a document; moving between slides also needs a slide
    /// to move to.
    /// </summary>
    public bool IsEnabledAction(HslMarker marker, int actionId)
    {
      HslFrameProxy frame = marker != null ? marker.Frame : null;
      if (frame == null || !frame.IsAttached)
        return false;
      int index = frame.GetSlidePageIndex();
      int count = frame.GetSlidePageCount();
      switch (actionId)
      {
        case ActionPrevPage:
        case ActionGotoFirstPage:
          return index > 0;
        case ActionNextPage:
        case ActionGotoLastPage:
          return index < count - 1;
      }
      return true;
    }

    public bool IsPreEnabledAction(HslMarker marker, int actionID) { return IsEnabledAction(marker, actionID); }
  }
}
