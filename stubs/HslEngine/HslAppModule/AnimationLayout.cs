// Stand-in for the presentation engine's managed face (HslAppModule): AnimationLayout.
namespace HslAppModule
{
  public static class AnimationLayout
  {
    public const int Type = 1;
  }
}
