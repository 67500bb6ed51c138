// Stand-in for the presentation engine's managed face (HslAppModule): HslCommentItemData.
namespace HslAppModule
{
  public partial class HslCommentItemData
  {
    public string m_Author { get; set; }
    public int m_AuthorIdx { get; set; }
    public string m_AuthorInitial { get; set; }
    public System.Collections.Generic.List<HslCommentItemData> m_Child { get; set; }
    public System.Windows.Media.Color m_CommentColor { get; set; }
    public int m_CommentIdx { get; set; }
    public System.DateTime m_DateTime { get; set; }
    public bool m_IsExpanded { get; set; }
    public string m_Text { get; set; }
  }
}
