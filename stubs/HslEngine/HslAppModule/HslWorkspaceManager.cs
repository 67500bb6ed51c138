// Stand-in for the presentation engine's managed face (HslAppModule): HslWorkspaceManager.
namespace HslAppModule
{
  public partial class HslWorkspaceManager
  {
    public object GetAnimationBase() { return StandInState.Get<object>(this, "AnimationBase"); }
    public object GetCommentBase() { return StandInState.Get<object>(this, "CommentBase"); }
    public object GetSelectObjectBase() { return StandInState.Get<object>(this, "SelectObjectBase"); }
    public HslWSItem GetUserCatalog() { return StandInState.Get<HslWSItem>(this, "UserCatalog"); }
    public void SetSite(IHslWorkspaceSite workspaceSite) { StandInState.Set(this, "Site", workspaceSite); }
  }
}
