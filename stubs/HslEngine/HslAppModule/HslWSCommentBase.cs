// Stand-in for the presentation engine's managed face (HslAppModule): HslWSCommentBase.
namespace HslAppModule
{
  public partial class HslWSCommentBase
  {
    public HslWSCommentBase(object p0) { }
    public System.Collections.Generic.KeyValuePair<int, int> GetHoverCommentIndex() { return StandInState.Get<System.Collections.Generic.KeyValuePair<int, int>>(this, "HoverCommentIndex"); }
    public System.Collections.Generic.List<HslCommentItemData> GetPageCommentItems() { return StandInState.Get<System.Collections.Generic.List<HslCommentItemData>>(this, "PageCommentItems"); }
    public System.Collections.Generic.KeyValuePair<int, int> GetSelectedCommentIndex() { return StandInState.Get<System.Collections.Generic.KeyValuePair<int, int>>(this, "SelectedCommentIndex"); }
    public bool IsExistCommentCurrentPage() { return StandInState.Get<bool>(this, "ExistCommentCurrentPage"); }
    public void IsExistCommentDocument() { }
  }
}
