// Stand-in for the engine's action manager, continued: the View tab's views (outline, slide sorter,
// notes, in s_ViewLayouts) lay the frame out as the normal and master views do; its toggles (ruler, grid, guides,
// balloon tips) and its choices of one (colour type, view direction) keep the check the UI helper
// reports for them, the ruler's also the frame's ruler; the notes text has the frame show or hide
// it; the record show's start opens the rehearsal
// tool bar and starts its timer; the selection pane's move up and down move the selected object
// one place in the working slide's order; Memo > Insert memo adds a comment to the working slide.
// Each then has the framework update the window.
using System;

namespace HslAppModule
{
  public partial class HslActionManager
  {
    public const int ActionViewOutline = 53349;
    public const int ActionViewSorter = 53316;
    public const int ActionViewNotes = 53317;
    /// <summary>View > Notes text: the frame shows or hides its notes text (HslFrameProxy.ToggleNoteTextView).</summary>
    public const int ActionViewNoteText = 53354;
    public const int ActionToggleRuler = 53334;
    /// <summary>The record show's start (HslRecordShowFrame.Show runs it once its window shows).</summary>
    public const int ActionRecordShowStart = 34506;
    public const int ActionMoveObjectUp = 45512;
    public const int ActionMoveObjectDown = 45514;
    public const int ActionInsertMemo = 33488;

    /// <summary>Registers the handlers above but the views' (the constructor runs it before the others; it reads no static field, which s_Instance's initializer may reach first).</summary>
    private void AddViewAndPaneHandlers()
    {
      // The toggles: ruler, balloon tips, guides, grid, shape guides.
      foreach (int toggle in new[] { ActionToggleRuler, 53331, 53332, 45634, 45633 })
      {
        int action = toggle;
        m_Handlers[action] = (frame, set) =>
        {
          frame.SetCheckedAction(action, null);
          if (action == ActionToggleRuler)
            StandInState.Set(frame, "UseRuler", frame.GetUIHelper().IsCheckedAction(action));
          return UpdateFramework();
        };
      }
      // The choices of one: colour, grayscale, black and white; left to right, right to left.
      foreach (int[] choices in new[] { new[] { 53321, 53322, 53323 }, new[] { 33032, 33033 } })
      {
        int[] group = choices;
        foreach (int choice in group)
        {
          int action = choice;
          m_Handlers[action] = (frame, set) => frame.SetCheckedAction(action, group) && UpdateFramework();
        }
      }
      m_Handlers[ActionRecordShowStart] = (frame, set) => frame.StartRehearsalTimer();
      m_Handlers[ActionViewNoteText] = (frame, set) => frame.ToggleNoteTextView() && UpdateFramework();
      m_Handlers[ActionMoveObjectUp] = (frame, set) => frame.MoveSelectedObject(1) && UpdateFramework();
      m_Handlers[ActionMoveObjectDown] = (frame, set) => frame.MoveSelectedObject(-1) && UpdateFramework();
      m_Handlers[ActionInsertMemo] = (frame, set) => frame.AddComment(Environment.UserName) && UpdateFramework();
    }
  }
}
