// Stand-in for the presentation engine's managed face (HslAppModule): HSL_TextAnimationType.
namespace HslAppModule
{
  public static class HSL_TextAnimationType
  {
    public const int HSL_TEXTANIMATION_BY_LETTERS = 1;
    public const int HSL_TEXTANIMATION_OFF = 2;
  }
}
