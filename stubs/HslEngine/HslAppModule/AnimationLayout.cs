// Stand-in for the engine's layout kinds in which the animation timeline works
// (HslAppModule.AnimationLayout, VSTOLayout): the layout types HslLayoutManager reports.
namespace HslAppModule
{
  public static class AnimationLayout
  {
    public enum Type
    {
      /// <summary>Normal view with the outline icon (layout type 1).</summary>
      Workspace = 1,
      /// <summary>Normal view (layout type 8).</summary>
      Grid = 8,
    }
  }

  public static class VSTOLayout
  {
    public enum Type
    {
      /// <summary>The add-in animation layout (9), a type the program's own layout manager never reports.</summary>
      Animation = 9,
    }
  }
}
