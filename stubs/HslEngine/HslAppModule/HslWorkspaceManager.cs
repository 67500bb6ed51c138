// Stand-in for the presentation engine's managed face (HslAppModule): HslWorkspaceManager.
namespace HslAppModule
{
  public partial class HslWorkspaceManager
  {
    /// <summary>The frame whose panes this manager serves.</summary>
    internal HslFrameProxy Frame;
    /// <summary>The program's panes (HslWorkspace), told when the working slide's effects change.</summary>
    internal IHslWorkspaceSite Site;
    /// <summary>The frame's animation list, which HslWSAnimationBase reads: the working slide's effects.</summary>
    public object GetAnimationBase() { return Frame; }
    /// <summary>The frame's comments, which HslWSCommentBase reads: the working slide's.</summary>
    public object GetCommentBase() { return Frame; }
    /// <summary>The frame's object list, which HslWSSelectObjectBase reads: the working slide's objects.</summary>
    public object GetSelectObjectBase() { return Frame; }
    public HslWSItem GetUserCatalog() { return StandInState.Get<HslWSItem>(this, "UserCatalog"); }
    public void SetSite(IHslWorkspaceSite workspaceSite) { Site = workspaceSite; }
  }
}
