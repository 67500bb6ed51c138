// Stand-in for the engine's callback interface through which the workspace manager reaches the program's workspace (implemented by 014's HslWorkspace).
namespace HslAppModule
{
  public interface IHslWorkspaceSite
  {
    /// <summary>Refreshes the animation pane after the working slide's effects changed.</summary>
    void UpdateAnimationWorkspace();
  }
}
