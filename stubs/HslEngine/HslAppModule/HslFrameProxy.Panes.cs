// Stand-in for the engine's frame proxy, continued: the rehearsal tool bar and its timer, which
// the engine has the frame open and start while a rehearsal runs (the timer's tick refreshes the
// tool bar's time display); the notes text view, which it has the frame show or hide; the order of
// the working slide's objects, which the selection pane's
// move up and down change; and each slide's comments, which the comment pane lists (kept in
// memory, not written with the slides).
using System;
using System.Collections.Generic;

namespace HslAppModule
{
  public partial class HslFrameProxy
  {
    /// <summary>The frame's rehearsal timer (HslTimerManager counts its period in milliseconds) and its period.</summary>
    internal const int RehearsalTimerKey = 5678;
    private const int RehearsalTimerPeriod = 500;

    /// <summary>Opens the rehearsal tool bar and starts its timer.</summary>
    internal bool StartRehearsalTimer()
    {
      if (m_Site == null)
        return false;
      m_Site.ShowRehearsalToolbar(true, true);
      return m_Site.StartTimer(RehearsalTimerKey, RehearsalTimerPeriod);
    }

    /// <summary>Has the frame show or hide its notes text (View > Notes text), as the engine calls the frame back for the other views.</summary>
    internal bool ToggleNoteTextView()
    {
      if (m_Site == null)
        return false;
      m_Site.ToggleShowHideNoteTextView();
      return true;
    }

    /// <summary>Stops the rehearsal timer and closes the rehearsal tool bars.</summary>
    internal void StopRehearsalTimer()
    {
      if (m_Site == null)
        return;
      m_Site.StopTimer(RehearsalTimerKey);
      m_Site.ShowRehearsalToolbar(false, true);
    }

    /// <summary>
    /// Moves the selected object of the working slide step places forward (1, the selection pane's
    /// move up: nearer the front, which the pane lists on top) or back (-1), keeping it selected;
    /// its name, hidden and locked flags and its effects go with it. False with nothing selected or
    /// no place to move to.
    /// </summary>
    internal bool MoveSelectedObject(int step)
    {
      List<int> objects = GetWorkingObjects();
      KeyValuePair<string, uint> selected = GetSelectedShape();
      int from = (int)selected.Value - 1, to = from + step;
      if (selected.Value == 0 || to < 0 || to >= objects.Count)
        return false;
      int type = objects[from];
      objects[from] = objects[to];
      objects[to] = type;
      foreach (string name in new[] { "ShapeName", "ShapeHidden", "ShapeLocked" })
      {
        object moved = StandInState.GetOr<object>(this, name, null, selected.Key, from + 1);
        StandInState.Set(this, name, selected.Key, from + 1, StandInState.GetOr<object>(this, name, null, selected.Key, to + 1));
        StandInState.Set(this, name, selected.Key, to + 1, moved);
      }
      foreach (AnimItemDataType effect in GetWorkingEffects())
      {
        int target;
        if (m_EffectObjects.TryGetValue(effect.TimenodeID, out target) && (target == from || target == to))
          m_EffectObjects[effect.TimenodeID] = target == from ? to : from;
      }
      m_IsModified = true;
      SelectShape((uint)to + 1);
      return true;
    }

    /// <summary>A comment: its author (with the author's place among the document's authors and initial), text and time.</summary>
    internal sealed class Comment
    {
      public string Author;
      public string AuthorInitial;
      public int AuthorIndex;
      public int Index;
      public string Text;
      public DateTime Time;
    }

    /// <summary>The comments of each slide that has some, in the order they were added, by page GUID.</summary>
    private readonly Dictionary<string, List<Comment>> m_Comments = new Dictionary<string, List<Comment>>();

    /// <summary>The working slide's comments (an empty list when it has none).</summary>
    internal List<Comment> GetWorkingComments()
    {
      string guid = GetSlidePageGUID(m_WorkingPage);
      List<Comment> comments;
      return guid != null && m_Comments.TryGetValue(guid, out comments) ? comments : new List<Comment>();
    }

    /// <summary>Adds an empty comment by author to the working slide, now; false without a slide.</summary>
    internal bool AddComment(string author)
    {
      string guid = GetSlidePageGUID(m_WorkingPage);
      if (guid == null)
        return false;
      List<string> authors = new List<string>();
      foreach (List<Comment> slide in m_Comments.Values)
        slide.ForEach(comment => { if (!authors.Contains(comment.Author)) authors.Add(comment.Author); });
      List<Comment> comments;
      if (!m_Comments.TryGetValue(guid, out comments))
        m_Comments[guid] = comments = new List<Comment>();
      int authorIndex = authors.Contains(author) ? authors.IndexOf(author) : authors.Count;
      comments.Add(new Comment { Author = author, AuthorInitial = string.IsNullOrEmpty(author) ? string.Empty : author.Substring(0, 1).ToUpperInvariant(),
        AuthorIndex = authorIndex, Index = comments.FindAll(comment => comment.AuthorIndex == authorIndex).Count, Text = string.Empty, Time = DateTime.Now });
      m_IsModified = true;
      return true;
    }
  }
}
