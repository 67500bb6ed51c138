// Stand-in for the presentation engine's managed face (HslAppModule): HSL_AnimationActionType.
namespace HslAppModule
{
  public static class HSL_AnimationActionType
  {
    public const int HSL_ANIMATION_ACTION_EFFECT = 1;
    public const int HSL_ANIMATION_ACTION_TIMING = 2;
  }
}
