// Stand-in for the presentation engine's managed face (HslAppModule): HslWSCommentBase, the
// comment pane's view of the frame's comments (HslWorkspaceManager.GetCommentBase): the working
// slide's comments, each with its author, initial, colour, text and time.
namespace HslAppModule
{
  public partial class HslWSCommentBase
  {
    private readonly HslFrameProxy m_Frame;
    public HslWSCommentBase(object frame) { m_Frame = frame as HslFrameProxy; }
    public System.Collections.Generic.KeyValuePair<int, int> GetHoverCommentIndex() { return StandInState.Get<System.Collections.Generic.KeyValuePair<int, int>>(this, "HoverCommentIndex"); }

    /// <summary>The working slide's comments in the order they were added (no replies), each shown expanded.</summary>
    public System.Collections.Generic.List<HslCommentItemData> GetPageCommentItems()
    {
      System.Collections.Generic.List<HslCommentItemData> items = new System.Collections.Generic.List<HslCommentItemData>();
      if (m_Frame != null)
        foreach (HslFrameProxy.Comment comment in m_Frame.GetWorkingComments())
          items.Add(new HslCommentItemData { m_Author = comment.Author, m_AuthorIdx = comment.AuthorIndex, m_AuthorInitial = comment.AuthorInitial, m_CommentColor = System.Windows.Media.Colors.Orange,
            m_CommentIdx = comment.Index, m_DateTime = comment.Time, m_IsExpanded = true, m_Text = comment.Text });
      return items;
    }

    public System.Collections.Generic.KeyValuePair<int, int> GetSelectedCommentIndex() { return StandInState.Get<System.Collections.Generic.KeyValuePair<int, int>>(this, "SelectedCommentIndex"); }
    public bool IsExistCommentCurrentPage() { return m_Frame != null && m_Frame.GetWorkingComments().Count > 0; }
    public void IsExistCommentDocument() { }
  }
}
