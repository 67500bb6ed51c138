// Stand-in for the engine's action manager (HslAppModule.HslActionManager): creates and runs the
// engine actions the program's commands name. Slide actions (insert, duplicate, hide, remove,
// move, move between slides, change the working slide) edit the frame's in-memory document; new,
// open, save and save as make, open and write documents; the show actions open and close the
// frame's show windows; every other action keeps the last parameter set it ran with and hands it
// back as its defaults (TalretecParameterSetModule.TalretecAction without handlers).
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
    public const int ActionRemoveSlide = 34158;
    /// <summary>Moves the working slide to the gap given at item MoveSlotItem (the thumbnails' drop).</summary>
    public const int ActionMoveSlide = 34170;
    public const int MoveSlotItem = 16384;
    public const int ActionNew = 53760;
    /// <summary>Opens the files of the array at item OpenListItem, read-only when item OpenReadOnlyItem is not 0.</summary>
    public const int ActionOpen = 53761;
    public const int OpenListItem = 23;
    public const int OpenReadOnlyItem = 24;
    /// <summary>Saves (as) to the path at item SavePathItem.</summary>
    public const int ActionSave = 53766;
    public const int ActionSaveAs = 53767;
    public const int SavePathItem = 0;
    public const int ActionRunShow = 53443;
    public const int ActionCurrentShow = 53445;
    public const int ActionRehearsal = 53446;
    public const int ActionPresenterShow = 34312;
    public const int ActionQuitShow = 34501;
    public const int ActionPrevPage = 53680;
    public const int ActionNextPage = 53681;
    public const int ActionGotoFirstPage = 53702;
    public const int ActionGotoLastPage = 53703;
    /// <summary>Makes the slide at item WorkingPageIndexItem of the set the working slide.</summary>
    public const int ActionChangeWorkingPage = 53704;
    public const int WorkingPageIndexItem = 0;

    private static readonly HslActionManager s_Instance = new HslActionManager();

    private readonly Dictionary<int, Func<HslFrameProxy, TalretecParameterSet, bool>> m_Handlers = new Dictionary<int, Func<HslFrameProxy, TalretecParameterSet, bool>>();
    /// <summary>The handled actions that take a parameter set.</summary>
    private static readonly HashSet<int> s_WithSet = new HashSet<int> { ActionChangeWorkingPage, ActionMoveSlide, ActionOpen, ActionSave, ActionSaveAs };
    /// <summary>The handled actions that run without a document (from the launcher).</summary>
    private static readonly HashSet<int> s_WithoutDocument = new HashSet<int> { ActionNew, ActionOpen };

    private HslActionManager()
    {
      m_Handlers[ActionInsertSlide] = (frame, set) => frame.InsertPage(frame.GetSlidePageIndex() + 1) >= 0;
      m_Handlers[ActionDuplicateSlide] = (frame, set) =>
      {
        int index = frame.GetSlidePageIndex();
        bool hidden = frame.IsSlideHide(index);
        int copy = frame.InsertPage(index + 1, index);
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
      m_Handlers[ActionRemoveSlide] = (frame, set) => frame.RemovePage(frame.GetSlidePageIndex());
      m_Handlers[ActionMoveSlide] = (frame, set) => set != null && set.ItemExist(MoveSlotItem) && frame.MovePage(frame.GetSlidePageIndex(), set.GetUInt(MoveSlotItem));
      m_Handlers[ActionNew] = (frame, set) => HslAppProxy.GetInstance().NewDocument();
      m_Handlers[ActionOpen] = (frame, set) => set != null && HslAppProxy.GetInstance().OpenDocuments(set.GetItemArray(OpenListItem), set.ItemExist(OpenReadOnlyItem) && set.GetUInt(OpenReadOnlyItem) != 0);
      m_Handlers[ActionSave] = (frame, set) => set != null && frame.SaveDocument(set.GetString(SavePathItem), false, false) == 0;
      m_Handlers[ActionSaveAs] = (frame, set) => set != null && frame.SaveDocument(set.GetString(SavePathItem), true, false) == 0;
      m_Handlers[ActionRunShow] = (frame, set) => frame.StartShow(HslFrameProxy.ShowSlides);
      m_Handlers[ActionCurrentShow] = (frame, set) => frame.StartShow(HslFrameProxy.ShowSlides);
      m_Handlers[ActionPresenterShow] = (frame, set) => frame.StartShow(HslFrameProxy.ShowPresenter);
      m_Handlers[ActionRehearsal] = (frame, set) => frame.StartShow(HslFrameProxy.ShowRehearsal);
      m_Handlers[ActionQuitShow] = (frame, set) => frame.QuitShow();
    }

    public static HslActionManager GetInstance() { return s_Instance; }

    /// <summary>
    /// A new action: the handled actions run on the marker's frame (and fail without a document,
    /// but new and open); any other action keeps its last set.
    /// </summary>
    public TalretecAction CreateAction(HslMarker marker, int actionID)
    {
      Func<HslFrameProxy, TalretecParameterSet, bool> handler;
      if (m_Handlers.TryGetValue(actionID, out handler))
      {
        HslFrameProxy frame = marker != null ? marker.Frame : null;
        bool isWithoutDocument = s_WithoutDocument.Contains(actionID);
        return new TalretecAction(actionID, 0, set => (isWithoutDocument || frame != null && frame.IsAttached) && handler(frame, set), set => set != null);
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

    /// <summary>Whether the action takes a parameter set: of the handled actions only those in s_WithSet do.</summary>
    public bool HasParam(int actionId)
    {
      return !m_Handlers.ContainsKey(actionId) || s_WithSet.Contains(actionId);
    }

    /// <summary>
    /// An action is enabled on a frame with a document (new and open also without one); moving
    /// between slides also needs a slide to move to.
    /// </summary>
    public bool IsEnabledAction(HslMarker marker, int actionId)
    {
      HslFrameProxy frame = marker != null ? marker.Frame : null;
      if (frame == null || !frame.IsAttached)
        return s_WithoutDocument.Contains(actionId);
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
        case ActionRemoveSlide:
          return count > 1;
      }
      return true;
    }

    public bool IsPreEnabledAction(HslMarker marker, int actionID) { return IsEnabledAction(marker, actionID); }
  }
}
